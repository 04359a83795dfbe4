/*
 * A tappable lucky box. When opened it plays a sound, shows a floating reward balloon taken from
 * the pool, credits the reward, bumps two mission counters and then asks its update controller to
 * remove it. Opening can come from a UI button or from the "InGameTouch" tag delivered to
 * Listener.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csLuckyBoxBase : csPoolingObjectBase
{
    public csUpdateController mUpdateController;
	public GameObject mBalloonPivot;
	// Use this for initialization
	void Start ()
	{
		
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	/// <summary>
	/// Button Acition
	/// </summary>
	public void ButtonAcitonBox()
	{
		csSoundDelegater.PlayEffect("Snd_BoxOpen");

		ShowGetGoldBalloon();

		// Removal comes after the reward is granted and the counters are raised.
		mUpdateController.DeleteLuckyBox(this.gameObject);



	}

	public override void Listener(string _tag, Dictionary<string, string> _info = null)
	{
		base.Listener(_tag, _info);
		if(_tag == "InGameTouch")
		{
			ButtonAcitonBox();
		}
	}

	/// <summary>
	/// 골드 띄우기
	/// </summary>
	void ShowGetGoldBalloon()
	{
		GameObject _obj = csPoolingController.GetPoolingController().GetPoolingObject(csPoolingController.PoolingTag.PoolingTag_GetGoldInfoBase);


		// Range with int bounds excludes the top value: rand is 0 or 1, an even gem/honor split,
		// and amount is 1, 2 or 3.
		int rand = UnityEngine.Random.Range(0, 2);
		int amount = UnityEngine.Random.Range(1, 4);


		if (rand == 0)
		{
			// The balloon stays one second at mBalloonPivot and shows the same amount that is
			// credited just below.
			_obj.GetComponent<csPopGetGoldBase>().SettingData(amount.ToString(), mBalloonPivot.transform, 1, csPopGetGoldBase.CashType.CashType_Gem);

			//지급
			csCashItemInfoManager.GetInstance().AddItemCountCash(csCashItemInfoManager.CashStateType.CashStateType_GEM, amount, true);
		}
		else
		{
			_obj.GetComponent<csPopGetGoldBase>().SettingData(amount.ToString(), mBalloonPivot.transform, 1, csPopGetGoldBase.CashType.CashType_Honor);
			//지급
			csCashItemInfoManager.GetInstance().AddItemCountCash(csCashItemInfoManager.CashStateType.CashStateType_HONOR, amount, true);

		}

		// 미션포션 증가
		csUpdateController.GetUpdateController().AddMissionCount(csUpdateController.UpdateMissionType.UpdateMissionType_Day_4, 1);
		// Both the daily and the total counter rise by one for each box opened.
		csUpdateController.GetUpdateController().AddMissionCount(csUpdateController.UpdateMissionType.UpdateMissionType_Total_4, 1);
	}

}

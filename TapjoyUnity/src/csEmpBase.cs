/*
 * Drives one wandering staff member. Update walks it toward random targets or pauses it. Timed
 * reward popups pay out through ShowPopReward. Fever mode freezes movement and locks the dance
 * animation until SettingFeverMode(false) resumes walking. mIsIdle, mIsMoving and mIsFeverMode
 * together decide what each frame does.
 */
using UnityEngine;
using System.Collections.Generic;


public class csEmpBase : csEventListener {	

	public Animator mAnimator;

	/// <summary>
	/// True while walking toward mMoveToPos; Update clears it on arrival.
	/// </summary>
	public bool mIsMoving;
	public Vector2 mMoveToPos = Vector2.zero;
	public float mSpeed = 40.0f;
	public string mAnimState = "default";


	/// <summary>
	/// While true, Update does nothing; TryToBuyAnim sets it and ChangeStateIdle clears it two
	/// seconds later.
	/// </summary>
	public bool mIsIdle;

	public string mStaffKey = string.Empty;

	private bool mIsFeverMode = false;

	public GameObject mBalloonPivot;

	public enum StaffState
	{
		StaffState_Idle = 0,
		StaffState_Walk = 1,
	}

	public csStaffController mStaffController;

	/// <summary>
	/// While this is non-null, the reward methods drop their reward instead of showing a second
	/// popup.
	/// </summary>
	public GameObject mRewardInfoObject;
		
	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// Each known key gets its own repeating reward: "emp_01" every 420s, "emp_02" every 600s and
	/// "emp_03" every 300s. Other keys get none.
	/// </summary>
	public void InitData(string _staffKey)
	{
		mStaffKey = _staffKey;

		if (mStaffKey == "emp_01")
		{
			StartInvoking ("InvokingTypeEmp_01", 420.0f);
		}
		else if (mStaffKey == "emp_02")
		{
			StartInvoking ("InvokingTypeEmp_02", 600.0f);
		}
		else if (mStaffKey == "emp_03")
		{
			StartInvoking ("InvokingTypeEmp_03", 300.0f);
		}

		InitCostume ();
	}

	void StartInvoking(string _method, float _repeatSec)
	{
		// Cancelling first keeps a repeated InitData from stacking repeats. The first call comes
		// at a random point within one period, so staff do not all fire at once.
		CancelInvoke (_method);
		float ranRepeat = Random.Range (0f, _repeatSec);
		InvokeRepeating (_method, ranRepeat, _repeatSec);
	}

	public void InitCostume()
	{
		this.gameObject.GetComponent<csEmpCostumeBase>().RefreshImages(mStaffKey);
	}

	public override void Listener (string _tag, Dictionary<string, string> _info = null)
	{
		base.Listener (_tag, _info);

		if (_tag == "TouchAction") 
		{
			ButtonActionCharacter ();
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if(mIsIdle == true)
		{
			return;
		}

		if(mIsMoving == false)
		{
			TryToMove();
		}
		else
		{
			float distance = Vector2.Distance(transform.localPosition, mMoveToPos);
			
			// Stopping within 10 units covers targets that MoveTowards steps could otherwise hover
			// around.
			if(distance < 10.0f)
			{
				mIsMoving = false;
			}else
			{	
				Vector2 newPos = Vector2.MoveTowards(transform.localPosition, mMoveToPos, Time.deltaTime * mSpeed);
				
				if(transform.localPosition.x > mMoveToPos.x)
				{
					SetAnimationState("LEFT");
				}
				else
				{
					SetAnimationState("RIGHT");
				}
				
				// The z coordinate is set to the new y value.
				transform.localPosition = new Vector3(newPos.x, newPos.y, newPos.y);
			}
		}
	}
	
	public void TryToNextAction()
	{

	}

	public void TryToMove()
	{
		if (mIsFeverMode) {
			return;
		}

		// Int Random.Range(0, 2) yields 0 or 1, giving an even split between a two-second pause
		// and a new walk.
		int ranResult = Random.Range (0, 2);

		if (ranResult == 0) 
		{
			//
			if(IsInvoking("ChangeStateIdle") == false)
				TryToBuyAnim ();
		} 
		else
		{
			float moveTargetX = 0.0f;
			if(mStaffController != null)
			{
				moveTargetX = mStaffController.GetStaffRandPositionX(mStaffKey);
			}
			else
			{
				// Without a staff controller the target x falls anywhere in ±358 local units.
				moveTargetX = Random.Range(-358.0f, 358.0f);
			}
			
			//
			float moveTargetY = Random.Range(-30.0f, 10.0f);
			mMoveToPos = new Vector2(moveTargetX, moveTargetY);
			
			mIsMoving = true;
		}
	}
	
	public void TryToBuyAnim()
	{
		mIsIdle = true;
		SetAnimationState("IDLE");
		
		if(IsInvoking("ChangeStateIdle") == true)
			CancelInvoke("ChangeStateIdle");
		
		Invoke("ChangeStateIdle", 2.0f);
	}
	
	public void ChangeStateIdle()
	{
		mIsIdle = false;
	}
	
	public void SetAnimationState(string _state)
	{
		// Repeated states are ignored so triggers are not re-fired every frame, and fever blocks
		// every change.
		if(_state == mAnimState || mIsFeverMode)
		{
			return;
		}
		
		mAnimState = _state;
		
		if (mAnimState == "LEFT") 
		{
			// LEFT keeps positive x scale and RIGHT mirrors it with -80.
			transform.localScale = new Vector3 (80.0f, 80.0f, 1.0f);
			mAnimator.SetTrigger("walk");
		} 
		else if(mAnimState == "RIGHT")
		{
			transform.localScale = new Vector3 (-80.0f, 80.0f, 1.0f);
			mAnimator.SetTrigger("walk");
		}
		else if(mAnimState == "IDLE")
		{
			mAnimator.SetTrigger("idle");
		}
		else
		{
			mAnimator.SetTrigger("dance");
		}
	}
	
	public void ButtonActionCharacter()
	{
		csSoundDelegater.PlayEffect("Snd_Button_Default_New");
		csPlayGameController.GetPlayGameController().mPopupController.ShowPopupStaffInfo(mStaffKey);
	}
	
	public void SettingFeverMode(bool _isFever)
	{
		mIsFeverMode = _isFever;
		
		if(mIsFeverMode == true)
		{
			// Targeting the current position makes Update stop the walk on its next frame. "fever"
			// differs from every normal state, so the first state after fever re-fires its
			// trigger.
			mMoveToPos = transform.localPosition;
			mAnimState = "fever";
			mAnimator.SetTrigger("dance");
		}
		else
		{
			TryToMove();
		}
	}

	public void InvokingTypeEmp_01()
	{
		BigInteger curLevel = csGameInfoController.GetGameInfoController ().GetCharLevel (mStaffKey);
		// Example: level 3 reads row "LEV_03" of the employee level table and takes the column
		// named by the staff key.
		string targetLevel = "LEV_" + curLevel.ToString().PadLeft (2, '0');
		Dictionary<string, string> curEmpCoinInfo = csTableManager.GetInstance ().GetTableDictionary (csTableManager.TableKey.TableKey_EmpoloyeeLevel, targetLevel);
		string result = curEmpCoinInfo [mStaffKey];

		Dictionary<string, string> rewardInfo = new Dictionary<string, string> ();
		rewardInfo ["TYPE"] = "GEM";
		rewardInfo ["REWARD"] = result;

		if (mRewardInfoObject != null) {
			return;
		}

		mRewardInfoObject = csPoolingController.GetPoolingController().GetPoolingObject(csPoolingController.PoolingTag.PoolingTag_RewardToStaff);
		mRewardInfoObject.GetComponent<csPopStaffGetReward>().SettingData(this, mBalloonPivot.transform, rewardInfo);
	}

	public void InvokingTypeEmp_02()
	{
		BigInteger expensiveFoodPrice = csGameInfoController.GetGameInfoController().GetExpensiveFoodPrice();
		BigInteger curLevel = csGameInfoController.GetGameInfoController ().GetCharLevel (mStaffKey);
		string targetLevel = "LEV_" + curLevel.ToString().PadLeft (2, '0');

		Dictionary<string, string> curEmpCoinInfo = csTableManager.GetInstance ().GetTableDictionary (csTableManager.TableKey.TableKey_EmpoloyeeLevel, targetLevel);
		string result = curEmpCoinInfo [mStaffKey];

		BigInteger foodPreocessCount = new BigInteger (result, 10);
		// Example: a most-expensive food price of 500 and a table value of "3" give a gold reward
		// of 1500.
		expensiveFoodPrice *= foodPreocessCount;

		Dictionary<string, string> rewardInfo = new Dictionary<string, string> ();
		rewardInfo ["TYPE"] = "GOLD";
		rewardInfo ["REWARD"] = expensiveFoodPrice.ToString();

		if (mRewardInfoObject != null) {
			return;
		}

		mRewardInfoObject = csPoolingController.GetPoolingController().GetPoolingObject(csPoolingController.PoolingTag.PoolingTag_RewardToStaff);
		mRewardInfoObject.GetComponent<csPopStaffGetReward>().SettingData(this, mBalloonPivot.transform, rewardInfo);
	}

	public void InvokingTypeEmp_03()
	{		
		BigInteger curLevel = csGameInfoController.GetGameInfoController ().GetCharLevel (mStaffKey);
		string targetLevel = "LEV_" + curLevel.ToString().PadLeft (2, '0');
		Dictionary<string, string> curEmpCoinInfo = csTableManager.GetInstance ().GetTableDictionary (csTableManager.TableKey.TableKey_EmpoloyeeLevel, targetLevel);
		string result = curEmpCoinInfo [mStaffKey];
		
		Dictionary<string, string> rewardInfo = new Dictionary<string, string> ();
		rewardInfo ["TYPE"] = "HONOR";
		rewardInfo ["REWARD"] = result;
				
		if (mRewardInfoObject != null) {
			return;
		}

		mRewardInfoObject = csPoolingController.GetPoolingController().GetPoolingObject(csPoolingController.PoolingTag.PoolingTag_RewardToStaff);
		mRewardInfoObject.GetComponent<csPopStaffGetReward>().SettingData(this, mBalloonPivot.transform, rewardInfo);
	}
		
	
	public Vector2 GetRandomPos(string _emp)
	{
		Vector2 retVector2 = Vector2.zero;
		
		return retVector2;
	}
	
	public void ShowResultBalloon(Dictionary<string,string> _data)
	{
		
	}
	
	/// <summary>
	/// The value is parsed in base 10. A type outside gem, gold and honor credits nothing but still
	/// shows the popup.
	/// </summary>
	public void ShowPopReward(csPopGetGoldBase.CashType _type, string _value)
	{	
		csSoundDelegater.PlayEffect("Snd_GetTheCoin");
		
		if (_type == csPopGetGoldBase.CashType.CashType_Gem) 
		{
			csCashItemInfoManager.GetInstance().AddItemCountCash(csCashItemInfoManager.CashStateType.CashStateType_GEM, new BigInteger(_value, 10), true);
		} 
		else if (_type == csPopGetGoldBase.CashType.CashType_Gold) 
		{
			csCashItemInfoManager.GetInstance().AddItemCountCash(csCashItemInfoManager.CashStateType.CashStateType_GOLD, new BigInteger(_value, 10), true);
		}
		else if( _type == csPopGetGoldBase.CashType.CashType_Honor)
		{
			csCashItemInfoManager.GetInstance().AddItemCountCash(csCashItemInfoManager.CashStateType.CashStateType_HONOR, new BigInteger(_value, 10), true);
		}
		
		GameObject tempGetInfo = csPoolingController.GetPoolingController().GetPoolingObject(csPoolingController.PoolingTag.PoolingTag_GetGoldInfoBase);
		
		string setDataValue = csStringNumberConverter.ConvertStringToAlphabet(new BigInteger(_value, 10), 1);
		float setDataScaleValue = 1.0f;
			
		tempGetInfo.GetComponent<csPopGetGoldBase>().SettingData(setDataValue, mBalloonPivot.transform, setDataScaleValue, _type);
	}
}

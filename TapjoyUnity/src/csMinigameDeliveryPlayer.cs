/*
 * Handles the player's collisions in the delivery minigame. Trigger contacts tagged as hurdles
 * cost one of three HP and start a blink effect; contacts tagged as goods are collected and
 * credited through the controller. HP changes go to the controller's bar, and reaching zero
 * reports the death to it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class csMinigameDeliveryPlayer : MonoBehaviour
{
	public csMinigameDelivery mMiniGameController;
	public GameObject mEffectDestObject;

	/// <summary>
	/// Three hits end the run.
	/// </summary>
	private int mHP = 3;
	private int mHPMax = 3;
	private void OnTriggerEnter(Collider _col)
	{

		switch (_col.tag)
		{
			case "MiniGameHurdle":
				Debug.Log("Collision!!");
				Hit();
				break;
			case "MiniGameGoods":
				GetGoods(_col.gameObject);
				break;
		}


	}

	private void Hit()
	{
		mHP -= 1;
		// At zero HP, PlayerDie is reported first; the hit sound, blink and HP bar update below
		// still run for that last hit.
		if(mHP <= 0)
		{
			mHP = 0;
			PlayerDie();
		}


		
		csSoundDelegater.PlayMiniEffect("Snd_Mini_Hit");
		gameObject.SetActive(true);


		// Stopping by name first makes a hit during a running blink restart it from the beginning.
		StopCoroutine("HitEffectLoop");
		StartCoroutine("HitEffectLoop");
		mMiniGameController.SetHPBar(mHP, mHPMax);

	}

	/// <summary>
	/// 피격 깜빡임 효과 표시
	/// </summary>
	private IEnumerator HitEffectLoop()
	{

		// Toggles mEffectDestObject every 0.05 s for 0.8 s, about 16 toggles, and always ends with
		// it shown.
		bool spriteState = true;
		float time = 0;
		float tempTime = 0f;

		mEffectDestObject.SetActive(true);

		yield return null;

		while (true)
		{
			time += Time.deltaTime;
			tempTime += Time.deltaTime;

			if(tempTime >= 0.05f)
			{
				tempTime = 0;
				mEffectDestObject.SetActive(spriteState);
				spriteState = !spriteState;
			}

			if (time >= 0.8f)
			{
				break;
			}
			yield return null;
		}


		mEffectDestObject.SetActive(true);
	}

	private void PlayerDie()
	{
		Debug.Log("Player Die!!");
		mMiniGameController.PlayerDie();
	}


	private void GetGoods(GameObject _goods)
	{
		// Deactivated first so the same item cannot be collected twice; this also stops its
		// MoveLoop.
		_goods.SetActive(false);

		// Sprite names set in GetHurdle map to reward types; unlisted names give nothing.
		switch(_goods.GetComponent<csMinigameDeliveryHurdle>().mHurdleName)
        {
			case "Ui_Money_Dia":
				mMiniGameController.AddItem("GEM");
				break;
			case "Ui_Icon_Gold":
				mMiniGameController.AddItem("GOLD");
				break;
			case "Ui_Icon_Badge":
				mMiniGameController.AddItem("HONOR");
				break;

        }
	}
}

/*
 * Runs one kitchen slot's chef through a repeating production cycle. SettingSlotState shows or
 * hides the slot and calls RefreshChefInfo. That method turns table values into the "min~max"
 * strings and material map that TryToWorking reads. TryToWorking checks and consumes materials,
 * picks a random duration and schedules WorkingDone. WorkingDone returns the chef to idle, starts
 * the next cycle at once, then credits the finished food through MakeFoodDone. Cycles are driven
 * only by Invoke/CancelInvoke on "TryToWorking" and "WorkingDone". IsInvoking guards keep at most
 * one of each pending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class csChefBase : MonoBehaviour {

	public GameObject mCharacterSpriteBase;
	public GameObject mPlusSprite;

	/// <summary>
	/// Idle means no batch is timed; work means a "WorkingDone" invoke is expected to end the
	/// batch.
	/// </summary>
	public enum ChefState
	{
		ChefState_idle = 0,
		ChefState_work = 1,
	};
		
	public ChefState mCurrentChefState;
	public Animator mMainAnimator;

	public bool mIsSuperMode;


	// info
	public string mCurrentChefKey = string.Empty;
	/// <summary>
	/// Seconds per batch as "min~max", already reduced by the chef's speed bonus.
	/// </summary>
	public string mMakingSpeed = string.Empty;
	/// <summary>
	/// Food per batch as "min~max", already raised by the chef's product bonus.
	/// </summary>
	public string mMakingCount = string.Empty;
	/// <summary>
	/// Percent strings parsed with float.Parse and compared against a 0–100 roll.
	/// </summary>
	public string mCriPercent = string.Empty;
	public string mSuperPercent = string.Empty;
	/// <summary>
	/// Holds keys "mat1".."mat4" and "mat1_count".."mat4_count"; a key value of "NONE" marks an
	/// unused slot.
	/// </summary>
	public Dictionary<string,string> mMaterialInfo = new Dictionary<string, string>();

	public GameObject mCreateFoodPivot;
	public GameObject mParticlePivot;

	/// <summary>
	/// The one pooled need-material popup this chef currently owns, or null when none is shown.
	/// </summary>
	public GameObject mRefNeedMat;

	/// <summary>
	/// Non-null only while the super-mode particle exists, which keeps ShowParticle from spawning a
	/// second one.
	/// </summary>
	public GameObject mSuperModeParticle;

	public SpriteRenderer mPotSpriteRenderer;

	/// <summary>
	/// Disable hides the whole object, Enable shows only the plus sprite, and Ing shows the chef.
	/// </summary>
	public enum SlotState
	{
		SlotState_Ing = 0,
		SlotState_Enable = 1,
		SlotState_Disable = 2,
	};

	public SlotState mCurrentSlotState = SlotState.SlotState_Disable;
		
	// Use this for initialization
	void Start () {
		mMainAnimator.SetTrigger ("idle");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void AnimationWork()
	{
		mMainAnimator.SetTrigger ("work");
		mPotSpriteRenderer.gameObject.GetComponent<Animator> ().SetTrigger ("work");
	}

	public void AnimationIdle()
	{
		mMainAnimator.SetTrigger ("idle");
		mPotSpriteRenderer.gameObject.GetComponent<Animator> ().SetTrigger ("idle");
	}

	/// <summary>
	/// RefreshChefInfo runs for every state, so a slot that becomes visible with a chef key starts
	/// working.
	/// </summary>
	public void SettingSlotState( SlotState _slotState)
	{
		mCurrentSlotState = _slotState;
		if(mCurrentSlotState == SlotState.SlotState_Disable)
		{			
			gameObject.SetActive(false);
		}
		else if(mCurrentSlotState == SlotState.SlotState_Enable)
		{
			gameObject.SetActive(true);
			mPlusSprite.gameObject.SetActive(true);
			mCharacterSpriteBase.gameObject.SetActive(false);
		}
		else if(mCurrentSlotState == SlotState.SlotState_Ing)
		{
			gameObject.SetActive(true);
			mPlusSprite.gameObject.SetActive(false);
			mCharacterSpriteBase.gameObject.SetActive(true);
		}
		RefreshChefInfo();
	}

	public void RefreshChefInfo()
	{
		if(mCurrentChefKey == string.Empty)
			return;

		// setting speed
		string addSpeed = csGameInfoController.GetGameInfoController().GetChefADDSpeed(mCurrentChefKey);
		string defaultSpeed = csGameInfoController.GetGameInfoController().GetChefOriginalSpeed(mCurrentChefKey);
		string defaultMinSpeed = defaultSpeed.Split('~')[0];
		string defaultMaxSpeed = defaultSpeed.Split('~')[1];
		float makingMinSpeed = float.Parse(defaultMinSpeed) - float.Parse(addSpeed);
		float makingMaxSpeed = float.Parse(defaultMaxSpeed) - float.Parse(addSpeed);
		mMakingSpeed = makingMinSpeed.ToString() + "~" + makingMaxSpeed.ToString();
		//
		string addPoroduct = csGameInfoController.GetGameInfoController().GetChefAddProduct(mCurrentChefKey);
		string defaultPoroduct = csGameInfoController.GetGameInfoController().GetChefOriginalProduct(mCurrentChefKey);
		string defaultMinProduct = defaultPoroduct.Split('~')[0];
		string defaultMaxProduct = defaultPoroduct.Split('~')[1];
		// Example: original product "3~5" with add product "1" gives "4~6".
		int makingMinProduct = int.Parse (defaultMinProduct) + int.Parse (addPoroduct);
		int makingMaxProduct = int.Parse (defaultMaxProduct) + int.Parse (addPoroduct);
		mMakingCount = makingMinProduct.ToString() + "~" + makingMaxProduct.ToString();
		//
		mCriPercent = csGameInfoController.GetGameInfoController().GetChefTotalCritacal(mCurrentChefKey);
		//
		mSuperPercent = csGameInfoController.GetGameInfoController().GetChefTotalSuperCri(mCurrentChefKey);
		//
		mMaterialInfo = csGameInfoController.GetGameInfoController().GetChefMakeFoodMaterial(mCurrentChefKey);


		// refresh state 
		if(IsInvoking("TryToWorking") == false && IsInvoking("WorkingDone") == false)
			Invoke ("TryToWorking", 0f);
	}

	public void RefresCostumeState()
	{
		if (mCurrentChefKey != string.Empty) 
		{
			this.GetComponent<csChefCostumeController> ().RefreshImages (mCurrentChefKey);
		}
	}

	/// <summary>
	/// When the chef is not idle or materials are short, it retries every second, guarded so only
	/// one retry is pending.
	/// </summary>
	public void TryToWorking()
	{
		//
		if (mCurrentChefState == ChefState.ChefState_idle)
		{
			// check material
			if(IsEnableWork())
			{
				string minSpeed = mMakingSpeed.Split('~')[0];
				string maxSpeed =mMakingSpeed.Split('~')[1];
				
				float makingMinSpeed = float.Parse(minSpeed);
				float makingMaxSpeed = float.Parse(maxSpeed);				
				
				// Float Random.Range includes both ends, so with "8~18" any duration from 8 to 18
				// seconds can come out.
				float makingSpeed = UnityEngine.Random.Range(makingMinSpeed, makingMaxSpeed);
				// Only the first matching boost applies. For a 12-second roll, fever gives 4s, the
				// speed buff gives 6s and super mode gives 7.92s. Animator speed is 3x, 2x and 2x.
				if(csPlayGameController.GetPlayGameController().GetIsFeverMode() == true)
				{
					makingSpeed = makingSpeed/3.0f;
					mMainAnimator.speed = 3.0f;
				}
				else if(csGameInfoController.GetGameInfoController().IsBuffEnable(csGameInfoController.BuffType.BuffType_Speed) == true)
				{
					makingSpeed = makingSpeed/2.0f;
					mMainAnimator.speed = 2.0f;
				}
				else if(mIsSuperMode == true)
				{
					makingSpeed = makingSpeed * 0.66f;
					mMainAnimator.speed = 2.0f;
				}
				else
				{
					mMainAnimator.speed = 1.0f;
				}
				
				//
				if(csPlayGameController.GetPlayGameController().GetIsFeverMode() == false)
				{
					// During fever no materials are consumed, which matches IsEnableWork skipping
					// the check.
					SubMaterialItem();
				}
				
				//
				mCurrentChefState = ChefState.ChefState_work;
				AnimationWork();

				//
				TryToSuperMode();

				Invoke("WorkingDone", makingSpeed);
			}
			else
			{
				if(IsInvoking("TryToWorking") == false)
					Invoke ("TryToWorking", 1f);
			}
		}
		else
		{
			if(IsInvoking("TryToWorking") == false)
				Invoke ("TryToWorking", 1f);
		}
	}

	/// <summary>
	/// A batch in progress is cut short. The flag is set after WorkingDone, so this forced
	/// completion can still advance the tutorial. Later completions cannot while mIsWaitTuto is
	/// true. On an idle chef WorkingDone does nothing and only the flag is set.
	/// </summary>
	public void CheckTutoWorkingDone()
	{
		if (IsInvoking ("WorkingDone") == true) 
		{
			CancelInvoke("WorkingDone");
		}

		WorkingDone ();

		mIsWaitTuto = true;
	}

	public bool mIsWaitTuto = false;

	/// <summary>
	/// Acts only in the work state, so a stray or duplicate call on an idle chef is ignored.
	/// </summary>
	public void WorkingDone()
	{
		if(mCurrentChefState == ChefState.ChefState_work)
		{
			mCurrentChefState = ChefState.ChefState_idle;
			
			CancelInvoke("TryToWorking");
			CancelInvoke("WorkingDone");

			AnimationIdle();
			// The next cycle is started, and its materials consumed, before the finished batch is
			// credited below.
			TryToWorking ();
			//
			MakeFoodDone();



			if (csPlayGameController.GetPlayGameController ().mIsTutorialMode == true) 
			{
				// Only the chef keyed "chef_01" advances the tutorial.
				if (mCurrentChefKey == "chef_01") 
				{
					if(csPlayGameController.GetPlayGameController().mTutorialController != null)
					{
						if(mIsWaitTuto == false)
						{
							csPlayGameController.GetPlayGameController().mTutorialController.NextStep();
						}
					}
				}
			}
		}
	}

	public void ChefFeverStateAnim()
	{
		if(csGameInfoController.GetGameInfoController().IsBuffEnable(csGameInfoController.BuffType.BuffType_Speed) == true || mIsSuperMode == true || csPlayGameController.GetPlayGameController().GetIsFeverMode() == true)
		{
			mMainAnimator.speed = 2.0f;
		}
		else
		{
			mMainAnimator.speed = 1.0f;
		}
	}
		
	/// <summary>
	/// Returns true at once in fever. Otherwise it checks mat1 through mat4 and stops at the first
	/// one whose stock is below its required count. That material's icon is shown in the
	/// need-material popup. Any missing key makes it return false without showing anything. On
	/// success the popup is released.
	/// </summary>
	public bool IsEnableWork()
	{
		if(csPlayGameController.GetPlayGameController().GetIsFeverMode() == true)
		{
			TryDisableNeedMatInfo();
			return true;
		}

		bool result = true;
		
		//
		if(mMaterialInfo == null)
		{
			return false;
		}
		
		for(int ii=1; ii<=4; ii++)	
		{
			string matKey = string.Empty;
			string matCount = string.Empty;
			try
			{
				matKey = mMaterialInfo["mat" + ii.ToString()];
				matCount = mMaterialInfo["mat" + ii.ToString() + "_count"];
			}
			catch(System.Exception)
			{
				return false;
			}
			
			//
			if (matKey == "NONE") 
			{
				continue;
			} 
			else 
			{
				BigInteger matCurCount = csCashItemInfoManager.GetInstance().GetItemCount(matKey);
				
				if(matCurCount >= new BigInteger(matCount, 10))
				{
					// enough material
				}
				else
				{
					// not enough material
					
					ShowNeedMatInfo(matKey);

					result = false;
					break;
				}
			}
		}
		
		
		if(result == true)
		{
			TryDisableNeedMatInfo();
		}
		
		return result;
	}
	
	/// <summary>
	/// It indexes the map directly and relies on IsEnableWork having just found every key and
	/// enough stock.
	/// </summary>
	public bool SubMaterialItem()
	{
		bool result = false;
		
		for(int ii=1; ii<=4; ii++)	
		{
			string matKey = mMaterialInfo["mat" + ii.ToString()];
			string matCount = mMaterialInfo["mat" + ii.ToString() + "_count"];

			if (matKey == "NONE") 
			{
				continue;
			} 
			else 
			{
				BigInteger matCurCount = csCashItemInfoManager.GetInstance().GetItemCount(matKey);
				
				if(matCurCount >= new BigInteger(matCount, 10))
				{
					// enough material
					// sub
					csCashItemInfoManager.GetInstance().SubItemCount(matKey, new BigInteger(matCount, 10));
				}
				else
				{		
					result = false;
					break;
				}
			}
		}
		
		return result;
	}
	
	public void MakeFoodDone()
	{
		string minCount = mMakingCount.Split('~')[0];
		string maxCount = mMakingCount.Split('~')[1];
		// Int Random.Range excludes its upper bound, hence the +1: "4~6" yields 4, 5 or 6.
		int makingCount = UnityEngine.Random.Range(int.Parse(minCount), int.Parse(maxCount)+1);
		
		csGameInfoController.GetGameInfoController().AddFoodCount(mCurrentChefKey, new BigInteger(makingCount));
		csPlayGameController.GetPlayGameController().mStandFoodController.RefreshFoodList();
		
		//
		string superLev = csGameInfoController.GetGameInfoController().GetChefSuperLevel(mCurrentChefKey).ToString();
		// Example: chef key "chef_02" at super level 3 gives "chef_02_03", then icon key
		// "icon_food_02_03".
		superLev = superLev.PadLeft(2, '0');
		
		string foodIconKey = mCurrentChefKey + "_" + superLev;
		foodIconKey = foodIconKey.Replace("chef", "icon_food");
		
		ShowFoodInfo(foodIconKey, makingCount.ToString());
		
		
		// A critical hit credits the same count a second time after 0.2 seconds, doubling the
		// batch.
		float criResult = UnityEngine.Random.Range(0f, 100f);
		if(criResult <= float.Parse(mCriPercent))
		{
			// shwo critrcal effect;
			
			StartCoroutine(MakeFoodDoneCriSub(0.2f, makingCount));
		}
	}
		
	public IEnumerator MakeFoodDoneCriSub(float _delay, int _count)
	{
		yield return new WaitForSeconds(_delay);

		csGameInfoController.GetGameInfoController().AddFoodCount(mCurrentChefKey, new BigInteger(_count));
		csPlayGameController.GetPlayGameController().mStandFoodController.RefreshFoodList();
		
		//
		string chefSuperLev = csGameInfoController.GetGameInfoController().GetChefSuperLevel(mCurrentChefKey).ToString();
		chefSuperLev = chefSuperLev.PadLeft(2, '0');
		
		string foodIconKey = mCurrentChefKey + "_" + chefSuperLev;
		foodIconKey = foodIconKey.Replace("chef", "icon_food");
		
		ShowFoodInfo(foodIconKey, _count.ToString());
	}
	
	public void TryToSuperMode()
	{
		// The roll is skipped in effect while super mode is already on, so the 5-second timer is
		// not restarted.
		float superModePercent = float.Parse(mSuperPercent);
		float checkSuperPercent = UnityEngine.Random.Range(0f, 100f);
		if (checkSuperPercent <= superModePercent && mIsSuperMode == false) 
		{
			mIsSuperMode = true;
			mMainAnimator.speed = 2.0f;
			ShowParticle();
			
			if(IsInvoking("CancelSuperMode") == false)
				Invoke("CancelSuperMode", 5f);

			csPlayGameController.GetPlayGameController().ShowSuperModeChef(mCurrentChefKey);			
			csSoundDelegater.PlayEffect("Snd_Chef_SuperMode");
		}
	}
	
	/// <summary>
	/// The speed is recomputed after the flag is cleared. It stays 2x while the speed buff or fever
	/// is active and otherwise drops to 1x.
	/// </summary>
	public void CancelSuperMode()
	{
		mIsSuperMode = false;

		// return default anim speed;
		if(csGameInfoController.GetGameInfoController().IsBuffEnable(csGameInfoController.BuffType.BuffType_Speed) == true || mIsSuperMode == true || csPlayGameController.GetPlayGameController().GetIsFeverMode() == true)
		{
			mMainAnimator.speed = 2.0f;
		}
		else
		{
			mMainAnimator.speed = 1.0f;
		}
		
		//
		HideParticle();
	}
	
	public void ShowFoodInfo(string _key, string _count)
	{
		GameObject tempObj = csPoolingController.GetPoolingController().GetPoolingObject(csPoolingController.PoolingTag.PoolingTag_MakeFoodInfoBase);
		// call setting info
		tempObj.GetComponent<csPopFoodInfoBase>().SettingData(_key, _count, mCreateFoodPivot.transform, 1.0f);
	}
	
	/// <summary>
	/// Reuses the popup already held for this chef and fetches a pooled one only when none is held.
	/// The icon name comes from the material table's "icon" column.
	/// </summary>
	public void ShowNeedMatInfo(string _key)
	{
		// check ref
		if(mRefNeedMat == null)
		{
			mRefNeedMat = csPoolingController.GetPoolingController().GetPoolingObject(csPoolingController.PoolingTag.PoolingTag_WantMatInfoBase);
		}

		string resource_key = csTableManager.GetInstance().GetDataFromTable(csTableManager.TableKey.TableKey_MaterialInfo, _key, "icon");
		csPopMatInfoBase tPopInfo = mRefNeedMat.GetComponent<csPopMatInfoBase>();
		tPopInfo.SettingData(resource_key, mCreateFoodPivot.transform, mRefNeedMat, mCurrentChefKey, 2.0f);
	}
	
	/// <summary>
	/// Clearing the reference after DescItem means the next shortage fetches a fresh pooled popup.
	/// </summary>
	public void TryDisableNeedMatInfo()
	{
		if(mRefNeedMat != null)
		{
			csPopMatInfoBase tPopInfo = mRefNeedMat.GetComponent<csPopMatInfoBase>();
			tPopInfo.DescItem();
			
			// clear instance variable.
			mRefNeedMat = null;
		}
	}
	
	public void ShowParticle()
	{
		if(mSuperModeParticle != null)
			return;
		
		// The particle is parented to mParticlePivot at local zero so it follows the chef.
		mSuperModeParticle = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("SuperModeParticle", "etc");
		mSuperModeParticle.transform.parent = mParticlePivot.transform;
		mSuperModeParticle.transform.localPosition = Vector3.zero;
	}
	
	public void HideParticle()
	{
		if(mSuperModeParticle == null)
			return;
		
		Destroy(mSuperModeParticle);
		mSuperModeParticle = null;
	}

	//
	public ChefState GetCurrentChefState()
	{
		return mCurrentChefState;
	}
}

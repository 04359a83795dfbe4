/*
 * Runs a lane-dodging delivery minigame. StartMiniGame loads the starting rewards, and TimeLoop
 * plays the intro, drives the player into place, runs a 20-second countdown and starts the
 * spawning, scrolling, pole and keyboard coroutines. Hurdles and goods come from two pooled lists
 * reused round-robin, and the player component reports collisions back through AddItem, SetHPBar
 * and PlayerDie. A clear ends in StageClear, which writes the collected totals into the reward
 * dictionary; a death goes through the failed popup to NoticeGameOver. Both endings pass through
 * TimerController, which hides the scene, hands the rewards to the play game controller and
 * destroys this object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class csMinigameDelivery : MonoBehaviour
{
	/// <summary>
	/// Steps of TimerController: Start reveals the game objects; End hides them and schedules Dest
	/// 0.5 s later; Dest pays out and destroys.
	/// </summary>
	public enum EnumerState
	{
		EnumerState_Start = 0,
		EnumerState_End = 1,
		EnumerState_Dest = 2,
	}

	public UILabel mTimeLabel;

	public GameObject mPlayerObject;

	/// <summary>
	/// Seconds of the run that GameLoop measures against; spawning stops a lead time before it (see
	/// TimeLoop).
	/// </summary>
	public float mClearTime = 20f;

	/// <summary>
	/// Used as the duration of both the intro drive-in and the ending drive-off.
	/// </summary>
	public float mWaitTime = 3f;

	public UITexture mRoadTexture;

	public UITexture mBackgroundTexture;

	public GameObject mPole;

	/// <summary>
	/// Shared speed in local units per second. Hurdles read it at launch, the pole moves at twice
	/// it, and the textures scroll in proportion to it.
	/// </summary>
	public float mPlayerMoveSpeedPerSec = 100f;

	/// <summary>
	/// Distance scrolled between hurdle waves; at the defaults, 200 / 100 gives one wave every 2 s.
	/// </summary>
	public float mHurdleInterval = 200f;

	/// <summary>
	/// Pool of obstacles; it must be non-empty because GetHurdle indexes it directly.
	/// </summary>
	public List<csMinigameDeliveryHurdle> mHurdleList = new List<csMinigameDeliveryHurdle>();

	/// <summary>
	/// Pool of goods items; it must also be non-empty whenever a goods slot is rolled.
	/// </summary>
	public List<csMinigameDeliveryHurdle> mGoodsList = new List<csMinigameDeliveryHurdle>();

	/// <summary>
	/// Next pool slot to hand out; it wraps to 0 at the end of its list.
	/// </summary>
	private int mHurdleIdx = 0;
	private int mGoodsIdx = 0;
	

	public UILabel mHPLabel;
	public UISprite mHPSprite;

	public GameObject mFailedPopupObject;

	/// <summary>
	/// Holds the same dictionary object passed to StartMiniGame, so StageClear's writes are visible
	/// to the caller.
	/// </summary>
	private Dictionary<string, string> mRewardInfo = new Dictionary<string, string>();

	public Animator mMovingPopupAnimator;
	public GameObject mReadyGoPopupAnimator;

	public UILabel mRewardLabel_Gold;
	public UILabel mRewardLabel_Gem;
	public UILabel mRewardLabel_Honor;

	public UIButton mButtonDown;
	public UIButton mButtonUp;
	private Camera mCurrentCamera;

	public GameObject mInGameObjectContainer;

	/// <summary>
	/// Per-pickup increments read from the *_OFFSET keys and added to the amounts by AddItem.
	/// </summary>
	private BigInteger mRewardOffset_Gem = 0;
	private BigInteger mRewardOffset_Honor = 0;
	private BigInteger mRewardOffset_Gold = 0;

	/// <summary>
	/// Running totals that start from the base rewards and are written back by StageClear.
	/// </summary>
	private BigInteger mRewardAmount_Gem = 0;
	private BigInteger mRewardAmount_Honor = 0;
	private BigInteger mRewardAmount_Gold = 0;
	/// <summary>
	/// Stops every coroutine on this component, including pole passes started without a name, which
	/// StopCoroutine by name cannot reach.
	/// </summary>
	private void OnDisable()
	{
		StopAllCoroutines();
	}

	// Update is called once per frame
	private void Update()
	{


		
		// Touches are polled every frame, not only during the run; the buttons themselves ignore
		// presses until TimeLoop shows the time label.
		InputCheckMobile();

    }

	public void StartMiniGame(Dictionary<string,string> _info)
	{
        this.mMovingPopupAnimator.gameObject.SetActive(true);
        // Started by name so PlayerDie can stop it with StopCoroutine("TimeLoop").
        StartCoroutine("TimeLoop");

		mRewardInfo = _info;

		RefreshRewardUI();

		csSoundDelegater.PlayMiniEffect("Snd_Mini_Bike_1");
		csSoundDelegater.PlayMiniEffect("Snd_Mini_Bike_2");

		if(mCurrentCamera == null)
        {
			// Third camera in the play controller's list; InputCheckMobile raycasts through it, so
			// touch handling needs this assignment first.
			mCurrentCamera = csPlayGameController.GetPlayGameController().mCamearaContainer[2];
        }


		// Hidden now and revealed one second later by the Start step of TimerController.
		mInGameObjectContainer.SetActive(false);
		StartCoroutine(TimerController(1, EnumerState.EnumerState_Start));


	}

	#region Method State Enumer 
	/// <summary>
	/// Waits _delay seconds, then acts on _type; the End step chains into Dest and passes _info
	/// along.
	/// </summary>
	private IEnumerator TimerController(float _delay, EnumerState _type, Dictionary<string, string> _info = null)
	{
		yield return new WaitForSeconds(_delay);
		


		if (EnumerState.EnumerState_Start == _type)
		{
			mInGameObjectContainer.SetActive(true);
        }
		else if(EnumerState.EnumerState_End == _type)
		{
			mInGameObjectContainer.SetActive(false);
			StartCoroutine(TimerController(0.5f, EnumerState.EnumerState_Dest, _info));



		}
		else if(EnumerState.EnumerState_Dest == _type)
		{
			// On the game-over path _info is null here, because NoticeGameOver starts End without
			// a dictionary.
			csPlayGameController.GetPlayGameController().GetRewardFromMiniGame(_info);
			// Destroying the object also ends every coroutine still running on it.
			Destroy(this.gameObject);
        }






	}
	#endregion

	/// <summary>
	/// Resets all three labels to "0", then fills labels and amounts from whichever keys are
	/// present. Absent keys leave the previous amount and offset unchanged. Only gold goes through
	/// ConvertStringToAlphabet; the gem and honor labels show the raw string.
	/// </summary>
	public void RefreshRewardUI()
	{


		

		mRewardLabel_Gem.text = "0";
		mRewardLabel_Gold.text = "0";
		mRewardLabel_Honor.text = "0";

		// With a null dictionary, the labels read 0 but the amounts keep their earlier values.
		if (mRewardInfo == null)
			return;

		if (mRewardInfo.ContainsKey("GOLD"))
		{

			// Values are parsed as base-10 integers.
			mRewardLabel_Gold.text = csStringNumberConverter.ConvertStringToAlphabet(new BigInteger(mRewardInfo["GOLD"], 10), 1);
			mRewardAmount_Gold = new BigInteger(mRewardInfo["GOLD"], 10);
		}
		if (mRewardInfo.ContainsKey("GEM"))
		{
			mRewardLabel_Gem.text = mRewardInfo["GEM"];
			mRewardAmount_Gem = new BigInteger(mRewardInfo["GEM"], 10);
		}
		if (mRewardInfo.ContainsKey("HONOR"))
        {
			mRewardLabel_Honor.text = mRewardInfo["HONOR"];
			mRewardAmount_Honor = new BigInteger(mRewardInfo["HONOR"], 10);
        }


		if (mRewardInfo.ContainsKey("GOLD_OFFSET"))
		{

			mRewardOffset_Gold = new BigInteger(mRewardInfo["GOLD_OFFSET"], 10);
		}
		if (mRewardInfo.ContainsKey("GEM_OFFSET"))
		{
			mRewardOffset_Gem = new BigInteger(mRewardInfo["GEM_OFFSET"], 10);
		}

		if (mRewardInfo.ContainsKey("HONOR_OFFSET"))
		{
			// The honor offset is parsed with int.Parse, so it must fit in an int before it widens
			// to BigInteger.
			mRewardOffset_Honor = int.Parse(mRewardInfo["HONOR_OFFSET"]);
		}
	}

	#region Test Code Start Method

	/// <summary>
	/// Reached at the end of EndingCharacterMoveLoop: it stops the engine sounds, writes the totals
	/// back as strings, replays the moving popup and schedules End.
	/// </summary>
	public void StageClear()
	{
		csSoundDelegater.StopMiniEffect("Snd_Mini_Bike_1");
		csSoundDelegater.StopMiniEffect("Snd_Mini_Bike_2");

		if (mRewardInfo != null)
		{
			// For example, base HONOR "10" with offset 2 and three badges collected becomes "16".
			mRewardInfo["HONOR"] = this.mRewardAmount_Honor.ToString();
			mRewardInfo["GOLD"] = this.mRewardAmount_Gold.ToString();
			mRewardInfo["GEM"] = this.mRewardAmount_Gem.ToString();
		}

		// Switching the popup off and on restarts its Animator from the default state.
		this.mMovingPopupAnimator.gameObject.SetActive(false);

		this.mMovingPopupAnimator.gameObject.SetActive(true);
		
		StartCoroutine(TimerController(0.5f, EnumerState.EnumerState_End, this.mRewardInfo));
	}

	/// <summary>
	/// Stops only the coroutines started by name as "GameLoop" and "TimeLoop", so the countdown
	/// freezes and no new waves spawn; it then hides the player and shows the failed popup.
	/// </summary>
	public void PlayerDie()
	{
		StopCoroutine("GameLoop");
		StopCoroutine("TimeLoop");
		mPlayerObject.SetActive(false);

		
		mFailedPopupObject.SetActive(true);

	}

	/// <summary>
	/// Game-over teardown, like StageClear but with the die sound, the failed popup hidden and no
	/// reward dictionary passed to End.
	/// </summary>
	public void NoticeGameOver()
	{
		csSoundDelegater.StopMiniEffect("Snd_Mini_Bike_1");
		csSoundDelegater.StopMiniEffect("Snd_Mini_Bike_2");
		csSoundDelegater.PlayMiniEffect("Snd_Mini_Die");
		this.mMovingPopupAnimator.gameObject.SetActive(false);
		this.mMovingPopupAnimator.gameObject.SetActive(true);
		mFailedPopupObject.gameObject.SetActive(false);
		StartCoroutine(TimerController(0.5f, EnumerState.EnumerState_End));

	}

	#endregion

	/// <summary>
	/// Plays the pickup sound and adds the matching offset; GOLD base 1000 with offset 50 reads
	/// 1050 after one pickup. Unknown types only play the sound.
	/// </summary>
	public void AddItem(string _type)
	{
		csSoundDelegater.PlayMiniEffect("Snd_Mini_GetItem");
		switch(_type)
		{
			case "GOLD":
				mRewardAmount_Gold += mRewardOffset_Gold;
				mRewardLabel_Gold.text = csStringNumberConverter.ConvertStringToAlphabet(mRewardAmount_Gold, 1);
				break;
			case "GEM":
				mRewardAmount_Gem += mRewardOffset_Gem;
				mRewardLabel_Gem.text = mRewardAmount_Gem.ToString();
				break;
			case "HONOR":
				mRewardAmount_Honor += mRewardOffset_Honor;
				mRewardLabel_Honor.text = mRewardAmount_Honor.ToString();
				break;
		}
	}

	IEnumerator PoleControlLoop()
	{
		// A random 0–3 s start delay, then a new pole pass every 5 s.
		yield return new WaitForSeconds(UnityEngine.Random.Range(0f,3f));

		while(true)
		{
			StartCoroutine(PoleLoop());
			yield return new WaitForSeconds(5f);
		}
	}

	/// <summary>
	/// Moves the pole from x 460 toward -460 at twice the player speed; at 100 units/s that is 920
	/// / 200 = 4.6 s, so passes 5 s apart do not overlap.
	/// </summary>
	private IEnumerator PoleLoop()
	{
		Vector3 move = mPole.transform.localPosition;
		move.x = 460;


		while (true)
		{
			move.x -= Time.deltaTime * mPlayerMoveSpeedPerSec * 2;

			if (move.x <= -460)
			{
				// The loop breaks before assigning, so the pole stays at its last x above -460
				// until the next pass resets it to 460.
				break;
			}

			mPole.transform.localPosition = move;

			yield return null;
		}
	}




	private IEnumerator EndingCharacterMoveLoop()
	{
		// Runs after the countdown: waits 1.5 s, drives the player right at 600 units/s for
		// mWaitTime seconds (1800 units at 3 s), then calls StageClear.
		yield return new WaitForSeconds(1.5f);


		float time = 0;

		Vector3 move = mPlayerObject.transform.localPosition;
		while (true)
		{
			time += Time.deltaTime;

			if (time >= mWaitTime)
			{
				break;
			}

			move.x += Time.deltaTime * 600;
			mPlayerObject.transform.localPosition = move;
			yield return null;
		}

		StageClear();

	}

	/// <summary>
	/// Spawns waves by distance: moveAmount grows by speed × deltaTime, and a wave is created each
	/// time it passes the next multiple of mHurdleInterval, so the first wave comes on the first
	/// frame. Spawning stops once fewer than _endTimeGap seconds of mClearTime remain; with 20 s
	/// and a 7.2 s gap, waves spawn for 12.8 s.
	/// </summary>
	private IEnumerator GameLoop(float _endTimeGap)
	{
		float moveAmount = 0;
		int createCount = 0;
		float time = 0f;
		yield return null;

		while (true)
		{
			time += Time.deltaTime;

			if(mClearTime - time < _endTimeGap)
			{
				
				break;
			}

			moveAmount += Time.deltaTime * mPlayerMoveSpeedPerSec;

			// At most one wave is created per frame; after a long frame, the missed ones follow on
			// later frames.
			if (moveAmount > createCount * mHurdleInterval)
			{
				createCount += 1;
				CreateHurdle();
			}


			yield return null;
		}

	}



	/// <summary>
	/// Each wave blocks two of the three lanes and leaves one open; case 0 blocks lanes 0 and 1,
	/// leaving the bottom lane (y = -100) free.
	/// </summary>
	private void CreateHurdle()
	{
		int rand = UnityEngine.Random.Range(0, 3);

		switch (rand)
		{
			case 0:
				GetHurdle().ActiveHurdle(0);
				GetHurdle().ActiveHurdle(1);
				break;
			case 1:
				GetHurdle().ActiveHurdle(0);
				GetHurdle().ActiveHurdle(2);
				break;
			case 2:
				GetHurdle().ActiveHurdle(1);
				GetHurdle().ActiveHurdle(2);
				break;
		}
	}

	/// <summary>
	/// Returns the next pooled object in round-robin order, with about one slot in five being a
	/// goods item rather than an obstacle. The object gets a random sprite, and for goods that name
	/// also decides the reward in csMinigameDeliveryPlayer.GetGoods, so the three goods names must
	/// match there.
	/// </summary>
	private csMinigameDeliveryHurdle GetHurdle()
	{

		if (UnityEngine.Random.Range(0f,1f) <= 0.2f)
		{
			// The index is taken before the increment, so three goods give slots 0, 1, 2, 0. An
			// object still on screen can be handed out again, and ActiveHurdle moves it back to
			// the right edge.
			int index = mGoodsIdx++;

			if (mGoodsIdx >= mGoodsList.Count)
			{
				mGoodsIdx = 0;
			}

			// Range(0,100) yields 0–99, so case 0 comes up 34 times in 100 and cases 1 and 2 33
			// times each.
			switch(UnityEngine.Random.Range(0,100) % 3)
            {
				case 0:
					mGoodsList[index].SetHurdleName("Ui_Money_Dia");
					break;
				case 1:
					mGoodsList[index].SetHurdleName("Ui_Icon_Gold");
					break;
				case 2:
					mGoodsList[index].SetHurdleName("Ui_Icon_Badge");
					break;
            }
			return mGoodsList[index];

		}
		else
		{
			int index = mHurdleIdx++;

			if (mHurdleIdx >= mHurdleList.Count)
			{
				mHurdleIdx = 0;
			}
			switch (UnityEngine.Random.Range(0, 100) % 3)
			{
				case 0:
					mHurdleList[index].SetHurdleName("Ui_Minegame_Obstacle1");
					break;
				case 1:
					mHurdleList[index].SetHurdleName("Ui_Minegame_Obstacle2");
					break;
				case 2:
					mHurdleList[index].SetHurdleName("Ui_Minegame_Obstacle3");
					break;
			}
			return mHurdleList[index];


		}



	}

	/// <summary>
	/// Main timeline, started by name: show the label, park the player at x -460, wait 2 s, fire
	/// "LoadingEnd", wait 0.5 s, hide the popup, drive in, show "ready go" for 1.35 s, then start
	/// the run coroutines and the countdown.
	/// </summary>
	private IEnumerator TimeLoop()
	{
		mTimeLabel.gameObject.SetActive(true);
		mTimeLabel.text = "20:00";
		float time = 0;

		Vector3 move = mPlayerObject.transform.localPosition;
		move.x = -460;
		mPlayerObject.transform.localPosition = move;

	



		yield return new WaitForSeconds(2f);
		mMovingPopupAnimator.SetTrigger("LoadingEnd");
		yield return new WaitForSeconds(0.5f);
		mMovingPopupAnimator.gameObject.SetActive(false);


		while (true)
		{
			time += Time.deltaTime;

			if (time >= mWaitTime)
			{
				break;
			}

			// Linear drive from -460 to -220 over mWaitTime; at 1.5 s of 3 s, x = -460 + 240 × 0.5
			// = -340.
			move.x = -460 + 240 * time / mWaitTime;
			mPlayerObject.transform.localPosition = move;
			yield return null;
		}

		// Snaps exactly to -220 because the loop exits without placing the end point.
		move.x = -220;
		mPlayerObject.transform.localPosition = move;

		mReadyGoPopupAnimator.SetActive(true);
		yield return new WaitForSeconds(1.35f);
		mReadyGoPopupAnimator.SetActive(false);


		// Lead time before mClearTime at which spawning stops: 720 / 100 = 7.2 s at the default
		// speed.
		float leadTimeMoveX = 720f / mPlayerMoveSpeedPerSec;


		// Started by name so PlayerDie and the end of the countdown can stop them by name.
		StartCoroutine("GameLoop", leadTimeMoveX);
		StartCoroutine("SpriteAnimationLoop");
		StartCoroutine("PoleControlLoop");
		StartCoroutine("keyCheckLoop");

		// The countdown starts at a fixed 20 seconds, independent of mClearTime.
		time = 20;

		// Shows whole seconds and hundredths: 12.345 displays as "12:34".
		mTimeLabel.text = string.Format("{0:D2}:{1:D2}", (int)time, (int)((time - (int)time) * 100));

		while (true)
		{
			time -= Time.deltaTime;


			if (time <= 0f)
			{
				break;
			}

			mTimeLabel.text = string.Format("{0:D2}:{1:D2}", (int)time, (int)((time - (int)time) * 100));

			yield return null;
		}

		mTimeLabel.text = "00:00";


		// Keyboard input stops with the countdown, and the drive-off then leads to StageClear.
		StopCoroutine("keyCheckLoop");
		StartCoroutine("EndingCharacterMoveLoop");
	}

	/// <summary>
	/// Offsets the road's u by speed / width per second, so a 1000-wide road at 100 units/s shifts
	/// by 0.1 each second; the background shifts at a tenth of that rate.
	/// </summary>
	private IEnumerator SpriteAnimationLoop()
	{
		yield return null;

		float time = 0;


		while (true)
		{
			time += Time.deltaTime;

			float uValue = mPlayerMoveSpeedPerSec / mRoadTexture.width * time;
			Rect rc = new Rect(uValue, 0, 1, 1);
			mRoadTexture.uvRect = rc;

			uValue = mPlayerMoveSpeedPerSec * 0.1f / mRoadTexture.width * time;
			rc = new Rect(uValue, 0, 1, 1);
			mBackgroundTexture.uvRect = rc;
			yield return null;
		}


	}

	/// <summary>
	/// Moves the player up by one 100-unit lane; starting from y 0 it allows one step each way,
	/// matching the hurdle lanes 100, 0 and -100. The click sound plays even when the move is
	/// refused.
	/// </summary>
	public void ButtonActionUp()
	{
		csSoundDelegater.PlayMiniEffect("Snd_Button_Default_New");
		// Presses made before TimeLoop shows the time label are ignored.
		if(this.mTimeLabel.gameObject.activeSelf == false)
        {
			return;
        }

		if ( mPlayerObject.transform.localPosition.y < 100)
		{
			Vector3 move = mPlayerObject.transform.localPosition;
			move.y += 100;
			mPlayerObject.transform.localPosition = move;
		}
	}

	public void ButtonActionDown()
	{

		csSoundDelegater.PlayMiniEffect("Snd_Button_Default_New");
		if (this.mTimeLabel.gameObject.activeSelf == false)
		{
			return;
		}

		if ( mPlayerObject.transform.localPosition.y > -100)
		{
			Vector3 move = mPlayerObject.transform.localPosition;
			move.y -= 100;
			mPlayerObject.transform.localPosition = move;
		}
	}

	/// <summary>
	/// The W and S keys mirror the up and down buttons; TimeLoop starts and stops this by name.
	/// </summary>
	private IEnumerator keyCheckLoop()
	{
		while (true)
		{
			if (Input.GetKeyDown(KeyCode.W))
			{
				ButtonActionUp();
			}
			if (Input.GetKeyDown(KeyCode.S))
			{
				ButtonActionDown();
			}
			yield return null;
		}
	}

	/// <summary>
	/// Fill is current over max, so 2 of 3 gives 0.667; _maxHP must be above zero.
	/// </summary>
	public void SetHPBar(int _currentHP, int _maxHP)
	{
		mHPLabel.text = string.Format("{0}/{1}",_currentHP,_maxHP);
		mHPSprite.fillAmount = (float)(_currentHP) / _maxHP;
	}

	/// <summary>
	/// Each touch that begins this frame is raycast through mCurrentCamera, and every collider hit
	/// that belongs to the up or down button triggers that move. A held finger acts only once, in
	/// its Began phase.
	/// </summary>
	public void InputCheckMobile()
	{

		// 한 프레임에 감지된 터치 숫자 만큼 반복문을 돌린다.
		for (int i = 0; i < Input.touchCount; i++)
		{
			// 터치 개체 하나를 가져온다.
			Touch touch = Input.GetTouch(i);

			// 터치한 상태가 손가락을 막 댄 상태일 때만 처리한다.
			if (touch.phase == TouchPhase.Began)
			{
				Ray ray = mCurrentCamera.ScreenPointToRay(touch.position);

				// RaycastAll needs 3D colliders on the buttons and reports every hit along the
				// ray, not just the nearest.
				RaycastHit[] rayhits = Physics.RaycastAll(ray);
				foreach (RaycastHit temp in rayhits)
				{
					if (temp.collider.gameObject == mButtonDown.gameObject)
					{
						ButtonActionDown();
					}
					else if (temp.collider.gameObject == mButtonUp.gameObject)
					{
						ButtonActionUp();
					}
				}
			}
		}
	}
}

/*
 * Animates a helper face with Invoke timers. From Start it blinks every two seconds, and
 * ShowtHappyTalk runs a mouth cycle that steps through mIndexContainer every 0.1 s and then stops
 * itself.
 */
using UnityEngine;

public class csMainCharactorAnimator : MonoBehaviour
{
	public UISprite mEyeSprite;
	public UISprite mMouthSprite;
	public int mMouthIndex;
	public int mEyeIndex;

	/// <summary>
	/// 16 entries at 0.1 s each make one talk about 1.6 s long; each value picks a GameHelper_Mouth
	/// sprite number.
	/// </summary>
	public int [] mIndexContainer = new int[] {1 , 2, 3, 4, 2, 3, 4, 2, 3, 4, 2, 3, 4, 2,3,4};

	// Use this for initialization
	void Start ()
	{
		if(!IsInvoking("DefaultEyeStateSplash"))
		{
			InvokeRepeating("DefaultEyeStateSplash", 0f, 2f);
		}

		
	}

	// Update is called once per frame
	void Update ()
	{

	}

	public void RepeatAnimatorMouth()
	{

		// Once past the last entry, the repeat is cancelled, the mouth returns to frame 1 and the
		// index resets for the next talk.
		if(mMouthIndex >= mIndexContainer.Length)
		{
			CancelInvoke("RepeatAnimatorMouth");
			mMouthSprite.spriteName = "GameHelper_Mouth1";
			mMouthIndex = 0; 
			return;
		}

		int _currentMouthIdx = mIndexContainer[mMouthIndex];



		mMouthSprite.spriteName = "GameHelper_Mouth" + _currentMouthIdx.ToString();

		mMouthIndex += 1;
		


	}

	public void ShowtHappyTalk()
	{
		if (!IsInvoking("RepeatAnimatorMouth"))
		{
			// The IsInvoking guard keeps a call during a talk from starting a parallel cycle; it
			// neither restarts nor extends the current one.
			InvokeRepeating("RepeatAnimatorMouth", 0f, 0.1f);
		}
	}
	/// <summary>
	/// Eye Animator
	/// </summary>
	public void DefaultEyeState()
	{
		mEyeSprite.spriteName = "GameHelper_Eye1";
	}
	public void DefaultEyeStateSplash()
	{
		mEyeSprite.spriteName = "GameHelper_Eye2";

		// Eye2 shows for 0.2 s before DefaultEyeState restores Eye1.
		Invoke("DefaultEyeState", 0.2f);
	}
}

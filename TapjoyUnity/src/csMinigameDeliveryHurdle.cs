/*
 * A pooled obstacle or goods item that csMinigameDelivery launches at the right edge in one of
 * three lanes. It slides left at the controller's speed until it passes x -460, then deactivates
 * itself. Its sprite name also serves as the goods type the player reads on pickup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class csMinigameDeliveryHurdle : MonoBehaviour
{
	public csMinigameDelivery mMiniGameControllre;
	public Transform mTransform;
	public UISprite mMainSprite;

	public string mHurdleName = string.Empty;
	/// <summary>
	/// Lane 0 is y = 100, lane 1 is 0 and lane 2 is -100; any other index keeps y at 0. The object
	/// is activated before StartCoroutine, which needs it active.
	/// </summary>
	public void ActiveHurdle(int _idx)
	{
		Vector3 move = Vector3.zero;
		move.x = 420;

		switch (_idx)
		{
			case 0:
				move.y = 100;
				break;
			case 1:
				move.y = 0;
				break;
			case 2:
				move.y = -100;
				break;
		}

		mTransform.localPosition = move;
		gameObject.SetActive(true);
		StartCoroutine(MoveLoop());


    }

	public void SetHurdleName(string _name)
	{
		mHurdleName = _name;
		mMainSprite.spriteName = _name;
	}

	/// <summary>
	/// Deactivation, whether from leaving the screen or from being collected, stops MoveLoop so a
	/// reused item starts clean.
	/// </summary>
	private void OnDisable()
	{
		StopAllCoroutines();
	}

	private IEnumerator MoveLoop()
	{
		// Speed is read once at launch, so later speed changes do not affect items already moving.
		float speed = mMiniGameControllre.mPlayerMoveSpeedPerSec;

		yield return null;

		Vector3 movePosition = mTransform.localPosition;


		while (true)
		{

			movePosition.x -= speed * Time.deltaTime;
			mTransform.localPosition = movePosition;

			// From x 420 to -460 is 880 units, which takes 8.8 s at 100 units/s.
			if (mTransform.localPosition.x <= -460)
			{
				break;
			}
			yield return null;
		}

		gameObject.SetActive(false);

	}
}

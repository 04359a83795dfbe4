/*
 * Holds the settings for one tutorial step: its type, a mask rectangle, the message text and its
 * position, and the button flag and count, all set in one call through CreateFlowData.
 */
using UnityEngine;

public class TutorialFlowData
{
	public csSolrofenTutorialController.TutorialType mCurrentTutoType;

	/// <summary>
	/// Packs the rectangle as x and y in the first two components and width and height in the last
	/// two.
	/// </summary>
	public Vector4 mMaskInfo = Vector4.zero;

	public string mMessageString = string.Empty;
	public Vector2 mMessagePos = Vector2.zero;

	public bool mIsEnableBtn = true;
	public int mButtonCount = 1;

	public static TutorialFlowData CreateFlowData( csSolrofenTutorialController.TutorialType _tutoType, float _x, float _y, float _sizeX, float _sizeY, string _message, Vector2 _messagePos, bool _isEnableBtn, int _buttonCount = 1 )
	{
		return new TutorialFlowData()
		{
			mCurrentTutoType = _tutoType,
			mMaskInfo = new Vector4( _x, _y, _sizeX, _sizeY ),
			mMessageString = _message,
			mMessagePos = _messagePos,
			mIsEnableBtn = _isEnableBtn,
			mButtonCount = _buttonCount
		};
	}
}

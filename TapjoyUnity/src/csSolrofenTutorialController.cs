/*
 * Runs the tutorial as a list of steps indexed by mCurrentStep. Start fills the list only in
 * tutorial mode and shows step 0. ShowStep lays out the label, mask and next button for a step,
 * and for the guest, lucky box and fever steps it also starts that event. Steps advance through
 * three paths: ButtonActionNext, NextStep during the chef step, and Update polling the lucky box
 * container. Moving past the last step calls FinishTutorial, which parks mCurrentStep at the
 * list's count so that every path stops.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The first run's tutorial: the helper talks a message a step; the next button, chef_01's batch, the
/// tutorial guest and the tutorial lucky box advance the steps. The last step saves the tutorial as
/// done and starts normal play.
/// </summary>
public class csSolrofenTutorialController : MonoBehaviour
{
    public enum TutorialType
    {
        TutorialType_Message ,
        TutorialType_ChefWork ,
        TutorialType_Guest ,
        TutorialType_LuckyBox ,
        TutorialType_Fever ,
    }

    public UILabel mMessageLabel;
    public GameObject mNextButton;
    public UISprite mMaskSprite;
    public csMainCharactorAnimator mCharactorAnimator;

    public List<TutorialFlowData> mFlowContainer = new List<TutorialFlowData> ();
    /// <summary>
    /// It is -1 before Start, and GetCurrentType and ButtonActionNext treat any index outside the
    /// list as having no active step.
    /// </summary>
    public int mCurrentStep = -1;

    void Start ( )
    {
        // Outside tutorial mode the object deactivates before the list is filled, so no step is
        // ever shown.
        if ( csPlayGameController.GetPlayGameController().mIsTutorialMode == false )
        {
            this.gameObject.SetActive( false );
            return;
        }

        this.mFlowContainer.Add( TutorialFlowData.CreateFlowData( TutorialType.TutorialType_Message , 0f , 0f , 0f , 0f , "LO_TUTORIAL_1" , new Vector2( 0f , -200f ) , true ) );
        this.mFlowContainer.Add( TutorialFlowData.CreateFlowData( TutorialType.TutorialType_ChefWork , -300f , 150f , 200f , 200f , "LO_TUTORIAL_2" , new Vector2( 0f , -200f ) , true ) );
        this.mFlowContainer.Add( TutorialFlowData.CreateFlowData( TutorialType.TutorialType_Guest , 0f , 0f , 150f , 200f , "LO_TUTORIAL_3" , new Vector2( 0f , -200f ) , false ) );
        this.mFlowContainer.Add( TutorialFlowData.CreateFlowData( TutorialType.TutorialType_LuckyBox , 200f , 30f , 150f , 150f , "LO_TUTORIAL_4" , new Vector2( 0f , -200f ) , false ) );
        this.mFlowContainer.Add( TutorialFlowData.CreateFlowData( TutorialType.TutorialType_Fever , 0f , 0f , 0f , 0f , "LO_TUTORIAL_5" , new Vector2( 0f , -200f ) , true ) );
        this.mFlowContainer.Add( TutorialFlowData.CreateFlowData( TutorialType.TutorialType_Message , 0f , 0f , 0f , 0f , "LO_TUTORIAL_6" , new Vector2( 0f , -200f ) , true ) );
        this.ShowStep( 0 );
    }

    /// <summary>
    /// The lucky box step ends once its box is opened.
    /// </summary>
    void Update ( )
    {
        // Checked every frame; an empty lucky box container during that step counts as the box
        // being opened.
        if ( this.GetCurrentType() == TutorialType.TutorialType_LuckyBox && csUpdateController.GetUpdateController().mLuckyBoxContainer.Count == 0 )
            this.ShowStep( this.mCurrentStep + 1 );
    }

    private TutorialType GetCurrentType ( )
    {
        // An out-of-range index reads as a message step, so no type-specific branch fires before
        // Start or after the finish.
        if ( this.mCurrentStep < 0 || this.mCurrentStep >= this.mFlowContainer.Count )
            return TutorialType.TutorialType_Message;
        return this.mFlowContainer[this.mCurrentStep].mCurrentTutoType;
    }

    private void ShowStep ( int _step )
    {
        if ( _step >= this.mFlowContainer.Count )
        {
            this.FinishTutorial();
            return;
        }

        this.mCurrentStep = _step;
        TutorialFlowData _data = this.mFlowContainer[_step];
        this.mMessageLabel.text = LO.String( _data.mMessageString );
        this.mMessageLabel.transform.localPosition = _data.mMessagePos;
        this.mMaskSprite.transform.localPosition = new Vector3( _data.mMaskInfo.x , _data.mMaskInfo.y , 0f );
        // The mask's z and w are cast down to int for its width and height, so 200f gives 200.
        this.mMaskSprite.width = (int)_data.mMaskInfo.z;
        this.mMaskSprite.height = (int)_data.mMaskInfo.w;
        this.mNextButton.SetActive( _data.mIsEnableBtn );
        this.mCharactorAnimator.ShowtHappyTalk();

        // Only these three step types start game events; message and chef steps only change the
        // display.
        if ( _data.mCurrentTutoType == TutorialType.TutorialType_Guest )
            csPlayGameController.GetPlayGameController().mGuestController.CreateTutorialGuest();
        else if ( _data.mCurrentTutoType == TutorialType.TutorialType_LuckyBox )
            csUpdateController.GetUpdateController().CreateLuckyBoxTutorial();
        else if ( _data.mCurrentTutoType == TutorialType.TutorialType_Fever )
            csChefController.GetChefController().FeverModeCompulsion();
    }

    /// <summary>
    /// chef_01's batch ends the chef step.
    /// </summary>
    public void NextStep ( )
    {
        // Outside the chef step the call is ignored, so a late batch cannot skip a later step.
        if ( this.GetCurrentType() == TutorialType.TutorialType_ChefWork )
            this.ShowStep( this.mCurrentStep + 1 );
    }

    /// <summary>
    /// The next button, and the tutorial guest once it has eaten. In the chef step it finishes
    /// chef_01's batch at once; the lucky box step waits for its box.
    /// </summary>
    public void ButtonActionNext ( )
    {
        if ( this.mCurrentStep < 0 || this.mCurrentStep >= this.mFlowContainer.Count )
            return;

        TutorialType _type = this.GetCurrentType();
        if ( _type == TutorialType.TutorialType_LuckyBox )
            return;

        // Remembers the step. In the chef step, CheckTutoWorkingDone may already have advanced it
        // through NextStep, and the check below then stops it from advancing twice.
        int _step = this.mCurrentStep;
        if ( _type == TutorialType.TutorialType_ChefWork )
            csChefController.GetChefController().GetChefFromName( "chef_01" ).CheckTutoWorkingDone();

        if ( this.mCurrentStep == _step )
            this.ShowStep( _step + 1 );
    }

    private void FinishTutorial ( )
    {
        this.mCurrentStep = this.mFlowContainer.Count;
        csPlayerSecure.GetInstance().SetString( "Tutorial_Mode_Done" , "Y" );
        csPlayGameController.GetPlayGameController().mIsTutorialMode = false;
        csPlayGameController.GetPlayGameController().mGuestController.InitGuestController();
        this.gameObject.SetActive( false );
    }
}

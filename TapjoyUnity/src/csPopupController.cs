/*
 * Tracks open popups as a stack whose top is mirrored in mCurrentShowedObject;
 * csPlayGameController checks that field to block touches in the hall. ShowPopup records an
 * optional listener and tag for each popup. ButtonActionConfirm closes the top popup and then
 * sends that tag to its listener. The Show methods fill or refresh their popup. The employee and
 * material lists are rebuilt as label rows, and their buy actions check the price, change the
 * saved counts and then rebuild the list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens and closes the popups; the last one opened is mCurrentShowedObject. The employee popup and
/// the material market are plain lists of rows, one row (a label named by its key) a staff member or
/// a material, with their buy actions here.
/// </summary>
public class csPopupController : MonoBehaviour
{
    /// <summary>
    /// Null when no popup is open; otherwise it is the last entry of mShowedContainer.
    /// </summary>
    public GameObject mCurrentShowedObject;
    /// <summary>
    /// Open popups in the order they were shown, with the top one last.
    /// </summary>
    private List<GameObject> mShowedContainer = new List<GameObject> ();
    /// <summary>
    /// For each popup, the listener and tag that ButtonActionConfirm uses; each ShowPopup
    /// overwrites the popup's entry.
    /// </summary>
    private Dictionary<GameObject , KeyValuePair<csEventListener , string>> mListenerContainer = new Dictionary<GameObject , KeyValuePair<csEventListener , string>> ();

    public csPopupChefScout mPopupChefScout;
    public csPopupChefInfo mPopupChefInfo;
    public csPopupStaffInfo mPopupStaffInfo;
    public csPopupDeleveryController mPopupDelevery;

    public GameObject mPopupEmpoloyee;
    public UIGrid mEmpoloyeeGrid;
    public GameObject mPopupMaterialMarket;
    public UIGrid mMaterialGrid;
    public UILabel mListRowPrefab;
    /// <summary>
    /// The chef whose recipe the market lists; ShowPopupMaterialMarket sets it and
    /// RefreshMaterialList reads it.
    /// </summary>
    public string mMarketChefKey = string.Empty;

    public GameObject mPopupMessage;
    public UILabel mMessageLabel;
    public GameObject mPopupStoryMessage;
    public UILabel mStoryLabel;
    public csChefCharacterUIBase mStoryCharUI;
    public GameObject mPopupManagerMessage;
    public UILabel mManagerLabel;
    public GameObject mToast;
    public UILabel mToastLabel;

    private void ShowPopup ( GameObject _popup , csEventListener _listener = null , string _tag = "" )
    {
        // Showing a popup again without a listener replaces its old listener with null.
        this.mListenerContainer[_popup] = new KeyValuePair<csEventListener , string> ( _listener , _tag );
        // Removing first moves a popup that is already open to the top, so it is not listed twice.
        this.mShowedContainer.Remove( _popup );
        this.mShowedContainer.Add( _popup );
        this.mCurrentShowedObject = _popup;
        _popup.SetActive( true );
    }

    public void ClosePopup ( GameObject _popup )
    {
        _popup.SetActive( false );
        this.mShowedContainer.Remove( _popup );
        // The popup below becomes current: with chef info open over scout, closing chef info makes
        // scout current, and closing the last popup leaves null.
        this.mCurrentShowedObject = ( this.mShowedContainer.Count > 0 ) ? this.mShowedContainer[this.mShowedContainer.Count - 1] : null;
    }

    /// <summary>
    /// Closes the popup on top and calls its listener with its tag.
    /// </summary>
    public void ButtonActionConfirm ( )
    {
        csSoundDelegater.PlayEffect( "Snd_Button_Default_New" );
        if ( this.mCurrentShowedObject == null )
            return;

        GameObject _popup = this.mCurrentShowedObject;
        KeyValuePair<csEventListener , string> _listener = this.mListenerContainer[_popup];
        // Closing first updates mCurrentShowedObject before the listener runs, so a popup that the
        // listener opens stays current.
        this.ClosePopup( _popup );
        if ( _listener.Key != null )
            _listener.Key.Listener( _listener.Value );
    }

    public void ShowPopupChefInfo ( string _chefKey )
    {
        this.ShowPopup( this.mPopupChefInfo.gameObject );
        this.mPopupChefInfo.SettingChef( _chefKey );
    }

    public void ShowPopupChefScout ( )
    {
        this.ShowPopup( this.mPopupChefScout.gameObject );
        this.mPopupChefScout.RefreshChefList();
    }

    public void ShowPopupStaffInfo ( string _staffKey )
    {
        this.ShowPopup( this.mPopupStaffInfo.gameObject );
        this.mPopupStaffInfo.SettingStaff( _staffKey );
    }

    public void ShowPopupDelevery ( )
    {
        this.ShowPopup( this.mPopupDelevery.gameObject );
        this.mPopupDelevery.RefreshDeleveryList();
    }

    /// <summary>
    /// ButtonActionConfirm passes _tag to _listener when this message is confirmed.
    /// </summary>
    public void ShowPopupMessage ( string _message , csEventListener _listener , string _tag )
    {
        this.mMessageLabel.text = _message;
        this.ShowPopup( this.mPopupMessage , _listener , _tag );
    }

    /// <summary>
    /// The chef's portrait with its story, the chef's desc text.
    /// </summary>
    public void ShowPopupStoryMessage ( string _chefKey , csEventListener _listener , string _tag )
    {
        // The desc cell holds a localization key, which LO.String turns into text.
        this.mStoryLabel.text = LO.String( csTableManager.GetInstance().GetDataFromTable( csTableManager.TableKey.TableKey_ChefInfo , _chefKey , "desc" ) );
        this.mStoryCharUI.RefreshImages( _chefKey );
        this.ShowPopup( this.mPopupStoryMessage , _listener , _tag );
    }

    public void ShowPopupManagerMessage ( string _message , csEventListener _listener , string _tag )
    {
        this.mManagerLabel.text = _message;
        this.ShowPopup( this.mPopupManagerMessage , _listener , _tag );
    }

    public void ShowToastMessage ( string _message , float _sec )
    {
        this.mToastLabel.text = _message;
        this.mToast.SetActive( true );
        // Cancelling the pending hide restarts the timer, so a second toast stays for its full
        // _sec and does not vanish on the first toast's timer.
        CancelInvoke( "HideToastMessage" );
        Invoke( "HideToastMessage" , _sec );
    }

    public void HideToastMessage ( )
    {
        this.mToast.SetActive( false );
    }

    //  직원 고용 
    public void ShowPopupEmpoloyee ( )
    {
        this.RefreshEmpoloyeeList();
        this.ShowPopup( this.mPopupEmpoloyee );
    }

    /// <summary>
    /// A row for each locked staff member: its name and gem price.
    /// </summary>
    public void RefreshEmpoloyeeList ( )
    {
        csUTILLHelper.DestroyChildren( this.mEmpoloyeeGrid.transform );
        // Adds one row for each entry in the update controller's locked staff list; each row is
        // named by the staff key.
        foreach ( Dictionary<string , string> _info in csUpdateController.GetUpdateController().mDisableStaffList )
            this.AddRow( this.mEmpoloyeeGrid , _info["key"] , LO.String( _info["name"] ) + " " + _info["purchase_price"] );
        this.mEmpoloyeeGrid.Reposition();
    }

    /// <summary>
    /// Hires a locked staff member for its gems; too few gems hire nothing.
    /// </summary>
    public void ButtonActionHireStaff ( string _staffKey )
    {
        csSoundDelegater.PlayEffect( "Snd_Button_Default_New" );
        BigInteger _price = new BigInteger( csTableManager.GetInstance().GetDataFromTable( csTableManager.TableKey.TableKey_EmpoloyeeInfo , _staffKey , "purchase_price" ) , 10 );
        // A staff member who is already hired, or a gem total below the price, changes nothing.
        // For example, 40 gems against a price of 50 returns here.
        if ( csGameInfoController.GetGameInfoController().GetCharLevel( _staffKey ) != 0 ||
             csCashItemInfoManager.GetInstance().GetItemCountCash( csCashItemInfoManager.CashStateType.CashStateType_GEM ) < _price )
            return;

        // Level 1 marks the staff member as hired.
        csGameInfoController.GetGameInfoController().AddCharLevel( _staffKey , 1 );
        // The locked list is refreshed after the level changes and before RefreshEmpoloyeeList
        // rebuilds the rows from it.
        csUpdateController.GetUpdateController().RefreshdisableStaffList();
        // Passing true for _refresh makes the top bar show the new gem total.
        csCashItemInfoManager.GetInstance().SubItemCountCash( csCashItemInfoManager.CashStateType.CashStateType_GEM , _price , true );
        csPlayGameController.GetPlayGameController().mStaffController.RefreshStaffState();
        this.RefreshEmpoloyeeList();
    }

    //  재료 상점 
    public void ShowPopupMaterialMarket ( string _chefKey )
    {
        // Set before RefreshMaterialList runs, because it reads the chef key from this field here
        // and after each purchase.
        this.mMarketChefKey = _chefKey;
        this.RefreshMaterialList();
        this.ShowPopup( this.mPopupMaterialMarket );
    }

    /// <summary>
    /// A row for each material of the chef's recipe: its count on hand, and how many a gold price buys.
    /// </summary>
    public void RefreshMaterialList ( )
    {
        csUTILLHelper.DestroyChildren( this.mMaterialGrid.transform );
        Dictionary<string , string> _recipe = csGameInfoController.GetGameInfoController().GetChefMakeFoodMaterial( this.mMarketChefKey );
        // A recipe has up to four material slots, and a slot whose key is "NONE" is skipped.
        for ( int i = 1 ; i <= 4 ; i ++ )
        {
            string _matKey = _recipe["mat" + i.ToString()];
            if ( _matKey == "NONE" )
                continue;

            Dictionary<string , string> _info = csTableManager.GetInstance().GetTableDictionary( csTableManager.TableKey.TableKey_MaterialInfo , _matKey );
            // A material with 12 on hand, whose row has count 5 and price 100, reads as its name
            // followed by "12 +5 100".
            this.AddRow( this.mMaterialGrid , _matKey , LO.String( _info["name"] ) + " " + csCashItemInfoManager.GetInstance().GetItemCount( _matKey ).ToString() + " +" + _info["count"] + " " + _info["price"] );
        }
        this.mMaterialGrid.Reposition();
    }

    /// <summary>
    /// Buys a material's count for its gold price; too little gold buys nothing.
    /// </summary>
    public void ButtonActionBuyMaterial ( string _matKey )
    {
        csSoundDelegater.PlayEffect( "Snd_Button_Default_New" );
        Dictionary<string , string> _info = csTableManager.GetInstance().GetTableDictionary( csTableManager.TableKey.TableKey_MaterialInfo , _matKey );
        BigInteger _price = new BigInteger( _info["price"] , 10 );
        // Gold below the price returns before anything changes; exactly the price goes through and
        // leaves 0.
        if ( csCashItemInfoManager.GetInstance().GetItemCountCash( csCashItemInfoManager.CashStateType.CashStateType_GOLD ) < _price )
            return;

        csCashItemInfoManager.GetInstance().SubItemCountCash( csCashItemInfoManager.CashStateType.CashStateType_GOLD , _price , true );
        // One purchase adds the row's whole count, not a single unit.
        csCashItemInfoManager.GetInstance().AddItemCount( _matKey , new BigInteger( _info["count"] , 10 ) );
        this.RefreshMaterialList();
    }

    private void AddRow ( UIGrid _grid , string _key , string _text )
    {
        UILabel _row = GameObject.Instantiate( this.mListRowPrefab );
        _row.transform.parent = _grid.transform;
        // The row's GameObject name is the staff or material key.
        _row.name = _key;
        _row.text = _text;
    }
}

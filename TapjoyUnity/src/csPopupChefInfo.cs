/*
 * Fills the chef info popup for one chef: its localized name, its portrait, a costume cell for
 * each list entry, and a stat text. SettingChef stores the chef key, and RefreshInfo and
 * ShowEffectPurchaseCostume read that key later. SettingChef must therefore run first. Each cell
 * gets the chef key, its list position and a reference back to this popup before it redraws.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The chef info popup: the chef's portrait, its stats and its costume cells.
/// </summary>
public class csPopupChefInfo : MonoBehaviour
{
    public csChefCharacterUIBase mCharUIBase;
    public csChefCharacterUIBase mPurchaseCostumeUI;
    public List<csChefCostumeCell> mCostumeCellContainer = new List<csChefCostumeCell> ();
    public UILabel mNameLabel;
    public UILabel mInfoLabel;
    public UILabel mEffectLabel;

    /// <summary>
    /// Empty until SettingChef runs; RefreshInfo looks the chef up by this key.
    /// </summary>
    public string mChefKey = string.Empty;

    public void SettingChef ( string _chefKey )
    {
        this.mChefKey = _chefKey;
        this.mNameLabel.text = LO.String( csTableManager.GetInstance().GetDataFromTable( csTableManager.TableKey.TableKey_ChefInfo , _chefKey , "name" ) );
        this.mCharUIBase.RefreshImages( _chefKey );
        for ( int i = 0 ; i < this.mCostumeCellContainer.Count ; i ++ )
        {
            csChefCostumeCell _cell = this.mCostumeCellContainer[i];
            _cell.mCharKey = _chefKey;
            // A cell's index is its place in the list, so the first cell is 0.
            _cell.mIndex = i;
            _cell.mPopupChefInfo = this;
            _cell.RefresUI();
        }
        // Hides the effect text from an earlier purchase when the popup is set up again.
        this.mEffectLabel.gameObject.SetActive( false );
        this.RefreshInfo();
    }

    /// <summary>
    /// The chef's stats as its kitchen slot has them.
    /// </summary>
    public void RefreshInfo ( )
    {
        csChefBase _chef = csChefController.GetChefController().GetChefFromName( this.mChefKey );
        _chef.RefreshChefInfo();
        // Builds four lines: making speed, making count, critical percent and super percent. Each
        // value follows its localized caption, and the two percents get a % sign.
        this.mInfoLabel.text = LO.String( "LO_4" ) + _chef.mMakingSpeed + "\n" + LO.String( "LO_20" ) + _chef.mMakingCount + "\n" +
                               LO.String( "LO_21" ) + _chef.mCriPercent + "%\n" + LO.String( "LO_22" ) + _chef.mSuperPercent + "%";
    }

    /// <summary>
    /// Shows which piece was bought, with the stats it changed.
    /// </summary>
    public void ShowEffectPurchaseCostume ( string _type )
    {
        // The label shows the type string as given, without passing it through LO.String.
        this.mEffectLabel.text = _type;
        this.mEffectLabel.gameObject.SetActive( true );
        // Rebuilds the stat text so the change from the new piece shows right away.
        this.RefreshInfo();
    }

    public void ButtonActionClose ( )
    {
        csPlayGameController.GetPlayGameController().mPopupController.ClosePopup( this.gameObject );
    }
}

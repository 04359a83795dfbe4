/*
 * Fills the staff info popup for one staff key: the localized name from the employee table, the
 * portrait's images, and each costume cell. Each cell gets the key, its list index and a back
 * reference before it redraws.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The staff info popup: the staff member's portrait and its costume cells.
/// </summary>
public class csPopupStaffInfo : MonoBehaviour
{
    public csStaffCharacterUIBase mCostumeController;
    public csStaffCharacterUIBase mCharPurchaseCos;
    public List<csStaffCostumeCell> mCostumeCellContainer = new List<csStaffCostumeCell> ();
    public UILabel mNameLabel;
    public GameObject mCostumeEffect;

    public void SettingStaff ( string _staffKey )
    {
        this.mNameLabel.text = LO.String( csTableManager.GetInstance().GetDataFromTable( csTableManager.TableKey.TableKey_EmpoloyeeInfo , _staffKey , "name" ) );
        this.mCostumeController.RefreshImages( _staffKey );
        for ( int i = 0 ; i < this.mCostumeCellContainer.Count ; i ++ )
        {
            csStaffCostumeCell _cell = this.mCostumeCellContainer[i];
            _cell.mCharKey = _staffKey;
            _cell.mIndex = i;
            _cell.mPopupStaffInfo = this;
            _cell.RefresUI();
        }
        // Each staff member opens with the costume effect hidden; only ShowCostumeEffect turns it
        // back on.
        this.mCostumeEffect.SetActive( false );
    }

    public void ShowCostumeEffect ( )
    {
        this.mCostumeEffect.SetActive( true );
    }

    public void ButtonActionClose ( )
    {
        csPlayGameController.GetPlayGameController().mPopupController.ClosePopup( this.gameObject );
    }
}

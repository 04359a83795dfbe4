/*
 * Rebuilds the delivery popup's grid from the delivery controller's data on each refresh, with one
 * prefab row per entry, and closes the popup through the play controller's popup controller.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The delivery popup: a csDeleveryListItem row for each waiting order, named DeleveryItem0, 1, ...
/// </summary>
public class csPopupDeleveryController : MonoBehaviour
{
    public UIGrid mGridContainer;
    public csDeleveryListItem mListItemPrefab;

    public void RefreshDeleveryList ( )
    {
        // Old rows are removed first, so a second refresh does not stack new rows on top of the
        // old ones.
        csUTILLHelper.DestroyChildren( this.mGridContainer.transform );

        List<Dictionary<string , string>> _data = csDeleveryController.GetDeleveryController().GetDeleveryData();
        for ( int i = 0 ; i < _data.Count ; i ++ )
        {
            csDeleveryListItem _item = GameObject.Instantiate( this.mListItemPrefab );
            _item.transform.parent = this.mGridContainer.transform;
            _item.name = "DeleveryItem" + i.ToString();
            _item.mPopupDelevery = this;
            _item.SettingData( _data[i] , i );
        }
        // Runs once, after every row is parented, so the grid lays all the rows out together.
        this.mGridContainer.Reposition();
    }

    public void ButtonActionClose ( )
    {
        csPlayGameController.GetPlayGameController().mPopupController.ClosePopup( this.gameObject );
    }
}

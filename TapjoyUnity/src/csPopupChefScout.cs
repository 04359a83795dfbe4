/*
 * Rebuilds the scout list from scratch on each call. It destroys the old items, then goes through
 * chef_01 up to the player's maximum chef count. It makes an item for each chef whose saved level
 * is 0, named and keyed by the chef key, and lays out the grid once at the end.
 */
using UnityEngine;

/// <summary>
/// The scout popup: a csChefScoutItem for each chef not hired yet.
/// </summary>
public class csPopupChefScout : MonoBehaviour
{
    public UIGrid mGridContainer;
    public csChefScoutItem mItemPrefab;

    public void RefreshChefList ( )
    {
        csUTILLHelper.DestroyChildren( this.mGridContainer.transform );

        for ( int i = 1 ; i <= csStringUtill.CURRENT_PLAYER_CHEF_MAX_COUNT ; i ++ )
        {
            string _chefKey = "chef_" + i.ToString().PadLeft( 2 , '0' );
            // A level other than 0 means the chef is hired, so it gets no item.
            if ( csGameInfoController.GetGameInfoController().GetCharLevel( _chefKey ) != 0 )
                continue;

            csChefScoutItem _item = GameObject.Instantiate( this.mItemPrefab );
            _item.transform.parent = this.mGridContainer.transform;
            _item.name = _chefKey;
            _item.mItemKey = _chefKey;
            _item.mPopupChefScout = this;
        }
        this.mGridContainer.Reposition();
    }

    public void ButtonActionClose ( )
    {
        csPlayGameController.GetPlayGameController().mPopupController.ClosePopup( this.gameObject );
    }
}

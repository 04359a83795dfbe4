using UnityEngine;

/// <summary>
/// An object that csPoolingController lends out; RestItem hands it back.
/// </summary>
public class csPoolingObjectBase : csEventListener
{
    public void RestItem ( )
    {
        csPoolingController.GetPoolingController().ObjectRestState( this.gameObject );
    }
}

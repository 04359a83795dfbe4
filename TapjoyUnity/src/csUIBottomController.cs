using UnityEngine;

/// <summary>
/// The bottom bar: its badge shows that a locked staff member can be hired.
/// </summary>
public class csUIBottomController : MonoBehaviour
{
    public GameObject mBadgeNewStaff;
}

/*
 * Keeps one csEmpBase for each hired staff key, spawned from the StaffBase prefab under this
 * object. Start makes sure emp_01 has level 1 before the first refresh. RefreshStaffState then
 * adds every key from emp_01 to emp_09 that has a level above zero and no staff yet, and redraws
 * every costume. Fever mode is passed to all staff, and to each newly spawned one while it is on.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The staff in the hall: a staff member (named by its key) for each hired emp key. A new game owns
/// emp_01.
/// </summary>
public class csStaffController : MonoBehaviour
{
    public List<csEmpBase> mStaffContainer = new List<csEmpBase> ();

    public static csStaffController GetStaffController ( )
    {
        return csPlayGameController.GetPlayGameController().mStaffController;
    }

    void Start ( )
    {
        if ( csGameInfoController.GetGameInfoController().GetCharLevel( "emp_01" ) == 0 )
            csGameInfoController.GetGameInfoController().AddCharLevel( "emp_01" , 1 );

        this.RefreshStaffState();
    }

    /// <summary>
    /// Spawns newly hired staff and redraws every costume.
    /// </summary>
    public void RefreshStaffState ( )
    {
        for ( int i = 1 ; i <= 9 ; i ++ )
        {
            // PadLeft turns 1 into "01", so the keys run from emp_01 to emp_09.
            string _staffKey = "emp_" + i.ToString().PadLeft( 2 , '0' );
            // Keys at level 0 and keys already in the container are skipped, so calling this again
            // adds only new hires.
            if ( csGameInfoController.GetGameInfoController().GetCharLevel( _staffKey ) == 0 || this.mStaffContainer.Exists( _s => _s.mStaffKey == _staffKey ) )
                continue;

            GameObject _staff = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString( "StaffBase" , "chef" );
            _staff.transform.parent = this.transform;
            _staff.name = _staffKey;
            float _y = Random.Range( -30f , 10f );
            // The same random y is used for z: a y of -30 puts the staff at z -30, and a y of 10
            // at z 10.
            _staff.transform.localPosition = new Vector3( this.GetStaffRandPositionX( _staffKey ) , _y , _y );
            _staff.transform.localScale = new Vector3( 80f , 80f , 1f );

            csEmpBase _emp = _staff.GetComponent<csEmpBase>();
            _emp.mStaffController = this;
            _emp.InitData( _staffKey );
            if ( csPlayGameController.GetPlayGameController().GetIsFeverMode() )
                _emp.SettingFeverMode( true );
            this.mStaffContainer.Add( _emp );
        }

        // This also runs for staff spawned earlier, so costume changes show for all staff after a
        // refresh.
        foreach ( csEmpBase _emp in this.mStaffContainer )
            _emp.InitCostume();
    }

    public int GetCurrentEnableStaffCount ( )
    {
        return this.mStaffContainer.Count;
    }

    /// <summary>
    /// Anywhere across the hall.
    /// </summary>
    public float GetStaffRandPositionX ( string _staffKey )
    {
        return Random.Range( -358f , 358f );
    }

    public void SettingFeverMode ( bool _isFever )
    {
        foreach ( csEmpBase _emp in this.mStaffContainer )
            _emp.SettingFeverMode( _isFever );
    }
}

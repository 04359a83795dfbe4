using UnityEngine;

/// <summary>
/// Makes copies of prefabs kept under Resources/Prefabs/(folder)/(name), and finds children by name.
/// </summary>
public class csGameObjectManager
{
    private static csGameObjectManager _instance = null;

    public static csGameObjectManager GetInstance ( )
    {
        if ( _instance == null )
            _instance = new csGameObjectManager();
        return _instance;
    }

    public GameObject GetGameObjectFromPrefabString ( string _name , string _folder )
    {
        GameObject _prefab = Resources.Load( "Prefabs/" + _folder + "/" + _name ) as GameObject;
        return GameObject.Instantiate( _prefab );
    }

    /// <summary>
    /// The first descendant of that name, depth first, or null.
    /// </summary>
    public GameObject GetChildObjectFromObjectString ( GameObject _object , string _name )
    {
        for ( int i = 0 ; i < _object.transform.childCount ; i ++ )
        {
            GameObject _child = _object.transform.GetChild(i).gameObject;
            if ( _child.name == _name )
                return _child;

            GameObject _found = this.GetChildObjectFromObjectString( _child , _name );
            if ( _found != null )
                return _found;
        }
        return null;
    }
}

/*
 * Gives lazy access to one shared component on a new GameObject; Update does nothing.
 */
using UnityEngine;

public class csSolrofenFacebookManager : MonoBehaviour
{
    public static csSolrofenFacebookManager _instance = null;

    public static csSolrofenFacebookManager GetInstance()
    {
        // No Awake sets _instance, so a scene-placed copy is ignored and another is created.
        if(_instance==null)
        {
            _instance = new GameObject("csSolrofenFacebookManager").AddComponent<csSolrofenFacebookManager>();
        }
        return _instance;
    }

    // Update is called once per frame
    void Update () {
	}
}

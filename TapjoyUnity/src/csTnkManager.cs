using UnityEngine;

/// <summary>
/// Empty component; Start and Update hold no code yet.
/// </summary>
public class csTnkManager : MonoBehaviour {
    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}

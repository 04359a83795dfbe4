using UnityEngine;

public class csSolrofenTimeManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// First run is immediate, then every 3600 seconds; the string must match the method name.
		InvokeRepeating( "CheckServer", 0, 3600f );
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void CheckServer()
	{
	
	}
}

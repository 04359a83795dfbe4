using UnityEngine;

/// <summary>
/// Behaviour with no state or logic of its own.
/// </summary>
public class csChefSkillItem : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

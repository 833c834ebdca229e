using UnityEngine;

/// <summary>
/// Holds no logic; newplayer uses it only to reach the name and mode panels' transforms.
/// </summary>
public class EmptyClass : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

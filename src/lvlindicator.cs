/*
 * Only exposes a public tk2dSprite field; Start and Update are empty.
 */
using UnityEngine;

public class lvlindicator : MonoBehaviour {
	public tk2dSprite theSprite;
	
	void Start () {

	}
	

	void Update () {
		
	}
}

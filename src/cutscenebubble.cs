/*
 * A clickable cutscene speech bubble that moves the map script's cutscene counter on by one per
 * click and then stops taking clicks.
 */
using UnityEngine;

public class cutscenebubble : MonoBehaviour {

	private static cutscenebubble instance;
	
	private bool isShow = false;
	public bool getIsShow(){return isShow;}
	public void setIsShow(bool val){isShow = val;}
	public static cutscenebubble Instance{
		
		get{
			if(instance == null)Debug.LogError("cutscenebubble instance does not exist");
			
			return instance;
		}
		
	}
	void Awake(){
		instance = this;
		
	}
	
	void OnMouseDown(){
		MapGameScript mgs = MapGameScript.Instance;
		mgs.setCutSceneCnt(mgs.getCutSceneCnt()+1);
		
		// The bubble is then ignored by mouse raycasts, so each bubble counts at most once until
		// something puts it back on another layer.
		this.gameObject.layer = 2;
	}
}

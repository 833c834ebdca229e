/*
 * Lets the player fire the amulet by clicking it once its charge reaches the full threshold, and
 * shows the charge while hovering. A click is ignored after a win or loss, when not playing, when
 * paused, or while a power-up is active. A click moves the object to layer 2, the built-in Ignore
 * Raycast layer, so it takes no further mouse events.
 */
using UnityEngine;
using System.Collections;

public class amulet : MonoBehaviour {
	public tk2dSpriteAnimator thesprite;
	public tk2dTextMesh txtinfo;
	
	void OnMouseDown(){
		MainGameScript mgs = MainGameScript.Instance;
		
		if(mgs.getIsWin() || mgs.getIsLose()) return;
		if(!mgs.getisplaying() || mgs.getIsPaused()) return;
		
		if(mgs.getPuType()!=powerups.puType.none)return;
		
		float THRESHOLD = mgs.getAmuletFull();
		float cnt = mgs.getAmuletCnt();
		
		if(cnt<THRESHOLD)return;
		if(mgs.tut.getSeq()==7){ 	//peke amulet
			mgs.tut.tutClose ();
		}
		
		try{
			soundmanager.Instance.amulet_click.Play();
		}catch (System.Exception e) {
			Debug.Log (e.Message);
		}
		mgs.amulet_fxFull.Stop();
		
		 
		this.gameObject.layer = 2;

		StartCoroutine (mgs.startAmulet());

		StartCoroutine(resettxt());
		
		
	}
	void OnMouseEnter() {
		MainGameScript mgs = MainGameScript.Instance;
		
		if(mgs.getIsWin() || mgs.getIsLose()) return;
		if(!mgs.getisplaying() || mgs.getIsPaused()) return;
		
		float THRESHOLD = mgs.getAmuletFull();
		float cnt = mgs.getAmuletCnt();
	
		// Clamping keeps the label at 100% or less; for example, a count of 150 against a
		// threshold of 100 shows "100% charged".
		if(cnt>THRESHOLD)cnt = THRESHOLD;
		
		string persen = (Mathf.FloorToInt((cnt/THRESHOLD)*100)).ToString();
		txtinfo.text = persen + "% charged";
	}
	void OnMouseExit(){
		txtinfo.text = string.Empty;
	}
	
	/// <summary>
	/// Counts the label down from 100 to 1, one step per frame, then clears it after 100 frames.
	/// </summary>
	private IEnumerator resettxt(){
		int hitung=100;
		while(hitung>0){
			txtinfo.text = hitung + "% charged";
			yield return null;
			hitung--;
		}
		
		txtinfo.text = string.Empty;
	}
}

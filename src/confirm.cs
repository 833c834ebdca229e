/*
 * A single yes/no dialog that asks before leaving a level, quitting the application or deleting a
 * player profile. Callers start show with a type, which sets the text and brings the panel on
 * screen. The yes and no buttons call YesClick or NoClick, and those act on the stored type. The
 * static Instance is set in Awake, and other scripts poll getIsShow to block their own buttons
 * while the dialog is open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;


public class confirm : MonoBehaviour {
	public buttons btnYes;
	public buttons btnNo;
	public enum confirmType{
		quitlvl,
		quit,
		deleteplayer,
		changeMode
	};
	public tk2dTextMesh title;
	public tk2dTextMesh descr;
	
	private confirmType theType;
	private bool isShow = false;
	private static confirm instance;
	
	public bool getIsShow(){
		return isShow;	
	}
	public static confirm Instance{
		get{
			if(instance == null)Debug.LogError("confirm instance does not exist");
			
			return instance;
		}
	}
	
	
	void Awake(){
		instance = this;	
	}
	
	public IEnumerator show(confirmType t){
		
		theType = t;
		
		// The buttons may still be on layer 2 from an earlier click, so they are set back to layer
		// 0 to take clicks again.
		btnNo.gameObject.layer = 0;
		btnYes.gameObject.layer = 0;
		
		isShow = true;
		
		
		// changeMode has no case, so it keeps whatever text the dialog last showed.
		switch(theType){
			case(confirmType.quitlvl):
				title.text = "Game has been saved";
				descr.text = "Exit to main menu?";
				break;
			case(confirmType.quit):
				title.text = "Game has been saved";
				descr.text = "Exit to Windows?";
				break;
			case(confirmType.deleteplayer):
				title.text = "Delete Player";
				descr.text = "Delete player profile?";
				break;
		}
		
		
		
		// Only the quit dialog grows in with a tween; the other types appear at full size at once.
		if(theType==confirmType.quit){
		
			this.transform.localScale = new Vector3(0.1f, 0.1f, 1);
			this.transform.position = new Vector3(0, 15, -8);
			
			TweenParms parms = new TweenParms ();
			parms.Prop ("localScale", new Vector3(1f, 1f, 1));
			parms.Ease (EaseType.EaseOutBack);
			
			HOTween.To (this.transform, 0.8f, parms);
			yield return new WaitForSeconds(1f);
		}else{
			this.transform.localScale = new Vector3(1, 1, 1);
			this.transform.position = new Vector3(0, 15, -8);
		}
			
			
	}
	public IEnumerator YesClick(){
		isShow = false;
		
		// The options panel pauses with timeScale 0, and timeScale carries across scene loads.
		// Setting it back to 1 here keeps the title scene from starting paused.
		Time.timeScale =1;
		yield return null;
		
		switch(theType){
			case(confirmType.quitlvl):
				Application.LoadLevel("title");
				break;
			case(confirmType.quit):
				Application.Quit ();
				break;
			case(confirmType.deleteplayer):
				TitleGameScript.Instance.deletePlayer();
				// After a deletion the dialog closes through the same path as No.
				StartCoroutine(NoClick());
				break;
		}
		
	}
	public IEnumerator NoClick(){
		
		isShow = false;
		
		// The dialog leaves by moving to y 55, off the y 15 spot where show puts it: tweened for
		// quit and deleteplayer, an instant jump for the other types.
		if(theType == confirmType.quit || theType == confirmType.deleteplayer){
			TweenParms parms = new TweenParms ();
			parms.Prop ("position", new Vector3(0, 55, -8));
			parms.Ease (EaseType.EaseInQuad);		
			
			HOTween.To (this.transform, 0.8f, parms);
			yield return new WaitForSeconds(0.5f);
		}else{
			this.transform.position = new Vector3(0, 55, -8);
		}
		
		
	}
}

/*
 * Slides the credits panel onto the title screen and back off again. While it is shown, the title
 * buttons sit on layer 2, so clicks go only to the panel, and any click on it starts the hide.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class credit : MonoBehaviour {

	public IEnumerator showCredit(){
		TweenParms parms = new TweenParms ();
		parms.Prop ("position", new Vector3(0, 0, -9f));
		parms.Ease (EaseType.EaseOutBack);		
		
		HOTween.To (this.transform, 1.5f, parms);
		// The wait is slightly longer than the 1.5 s tween, so the layers change only after the
		// panel has stopped moving.
		yield return new WaitForSeconds(1.6f);
		
		
		this.gameObject.layer = 0;
		TitleGameScript tgs = TitleGameScript.Instance;
		tgs.btnExit.gameObject.layer = 2;
		tgs.btnOptions.gameObject.layer =2;
		tgs.btnPlay.gameObject.layer = 2;
		tgs.changeprofile.gameObject.layer = 2;
		
	}
	void OnMouseDown(){
		// Layer 2 stops a second click from starting another hide while the first one runs.
		this.gameObject.layer = 2;
		StartCoroutine(hideCredit());	
	}
	
	public IEnumerator hideCredit(){
		TweenParms parms = new TweenParms ();
		parms.Prop ("position", new Vector3(0, 70, -9f));
		parms.Ease (EaseType.EaseInBack);		
		
		HOTween.To (this.transform, 1.5f, parms);
		yield return new WaitForSeconds(1.6f);
		
		TitleGameScript tgs = TitleGameScript.Instance;
		tgs.btnExit.gameObject.layer = 0;
		tgs.btnOptions.gameObject.layer = 0;
		tgs.btnPlay.gameObject.layer = 0;
		tgs.changeprofile.gameObject.layer = 0;
	}
}

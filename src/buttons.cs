/*
 * Drives menu and dialog buttons across the title, map and level screens. On hover, press and
 * release it swaps a sprite or plays an animation clip built from the sprite's own name plus a
 * suffix. On a click it starts the matching coroutine on a scene singleton, chosen by theType.
 * Many cases first refuse to act while a profile, options or confirm panel is showing. They then
 * move the button to layer 2, the Ignore Raycast layer, so that it can't be clicked twice while
 * its coroutine runs. The panel that the coroutine opens or closes later sets the layer back.
 */
using UnityEngine;
using System.Collections;

public class buttons : MonoBehaviour {

	public enum buttonType{
		play, 
		option, 
		optionmap, 
		optionlvl, 
		credit, 
		quit2, 
		mansion, 
		shop, 
		high, 
		playmap, 
		start, 
		result, 
		ok, 
		optionexit, 
		newplayer, 
		relaxed,
		normal,
		profile,
		yes,
		no,
		recipes,
		upgrades,
		preload,
		changeplayer,
		skip,
		tutorial,
		mansionexit,
		highexit,
		mansionok,
		mansionno,
		ending
	};
	public tk2dSprite theSprite;
	public tk2dSpriteAnimator theanimation;
	public buttonType theType;
	public bool isAnimation;
	
	/// <summary>
	/// Base sprite name, with suffixes "_click" and "_over" added for the other states; animori
	/// holds the same name for animation clips.
	/// </summary>
	private string spriteoriginal;
	private string animori;
	public string getAnimori(){return animori;}

	public void setSpriteoriginal(string param) {
		spriteoriginal = param;
	}
	
	void OnMouseDown(){
		// The sound and the pressed look come before the switch, so a click that a guard below
		// rejects still gives feedback.
		soundmanager.Instance.button_click.Play();
		
		string spriteclick = spriteoriginal + "_click";
		if(!isAnimation) {
			// The changeplayer button keeps its sprite when pressed, although it still gets the
			// sound.
			if(theType!=buttonType.changeplayer)
				theSprite.SetSprite(spriteclick);
		}else{
			theanimation.Play(animori + "_click");	
		}
		
		// Types with no case here, and high, get only the sound and the sprite feedback.
		switch(theType){
			case buttonType.play:
				// These three checks stop the title's main buttons from acting while any of the
				// title's dialogs covers them.
				if(profile.Instance.getIsShow())return;
				if(options.Instance.getIsShow())return;
				if(confirm.Instance.getIsShow())return;
				this.gameObject.layer = 2;
				StartCoroutine (TitleGameScript.Instance.playGame());
				break;
			case buttonType.option:
				if(profile.Instance.getIsShow())return;
				if(options.Instance.getIsShow())return;
				if(confirm.Instance.getIsShow())return;
				this.gameObject.layer = 2;
				StartCoroutine (TitleGameScript.Instance.showOption());
				break;
			case buttonType.optionmap:
				if(confirm.Instance.getIsShow())return;
				this.gameObject.layer = 2;
				StartCoroutine (MapGameScript.Instance.showOption());
				break;
			case buttonType.optionlvl:
				if(confirm.Instance.getIsShow())return;
				StartCoroutine (MainGameScript.Instance.showOption());
				break;
			case buttonType.credit:
				this.gameObject.layer = 2;
				StartCoroutine (options.Instance.okClick());
				StartCoroutine(TitleGameScript.Instance.theCredit.showCredit());
				break;
			case buttonType.quit2:
				if(confirm.Instance.getIsShow())return;
				StartCoroutine(confirm.Instance.show(confirm.confirmType.quit));
				break;
			case buttonType.high:
				break;
			case buttonType.playmap:
				if(confirm.Instance.getIsShow())return;
				this.gameObject.layer = 2;
				 
				StartCoroutine(MapGameScript.Instance.LoadLevel());
				break;
			case buttonType.result:
				this.gameObject.layer = 2;
				StartCoroutine(MainGameScript.Instance.taskwindow.ResultClickOut());
				break;
			case buttonType.ok:
				this.gameObject.layer = 2;
				StartCoroutine (options.Instance.okClick());
				break;
			case buttonType.optionexit:
				if(confirm.Instance.getIsShow())return;
				StartCoroutine (confirm.Instance.show(confirm.confirmType.quitlvl));
				break;
			case buttonType.relaxed:
				this.gameObject.layer = 2;
				StartCoroutine (TitleGameScript.Instance.setZenMode(1));
				break;
			case buttonType.normal:
				this.gameObject.layer = 2;
				StartCoroutine (TitleGameScript.Instance.setZenMode(0));
				break;
			case buttonType.newplayer:
				StartCoroutine (TitleGameScript.Instance.theNewplayer.okClick());
				break;
			case buttonType.profile:
				this.gameObject.layer = 2;
				StartCoroutine (profile.Instance.hide());
				break;
			case buttonType.yes:
				this.gameObject.layer = 2;
				// Passing null restores the default system cursor before the confirmed action
				// runs.
				Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
				StartCoroutine (confirm.Instance.YesClick());
				break;
			case buttonType.no:
				StartCoroutine (confirm.Instance.NoClick());
				break;
			case buttonType.changeplayer:
				if(profile.Instance.getIsShow())return;
				if(options.Instance.getIsShow())return;
				if(confirm.Instance.getIsShow())return;
				StartCoroutine(TitleGameScript.Instance.theProfile.show(true));
				break;
			case buttonType.skip:
				this.gameObject.layer = 2;
				StartCoroutine(introScript.Instance.LoadMap());
				break;
			case buttonType.tutorial:
				tutorials.Instance.tutClose();
				break;
			case buttonType.ending:
				this.gameObject.layer = 2;
				StartCoroutine(endScript.Instance.LoadMap());
				break;
			
		}
	}
	
	
	
	/// <summary>
	/// Waits one frame before reading the current sprite name, so spriteoriginal is empty until
	/// then. Animation clips are named after the sprite, as the tiles' and jewels' are.
	/// </summary>
	private IEnumerator Start () {
		yield return null;
		spriteoriginal = theSprite.CurrentSprite.name;
		animori = spriteoriginal;
	}
	void OnMouseOver () {
	}
	void OnMouseEnter () {
		soundmanager.Instance.button_over.Play();
		if(!isAnimation) {
			string spriteover = spriteoriginal + "_over";
			theSprite.SetSprite(spriteover);
		}else{
			theanimation.Play(animori + "_over");	
		}
	}
	void OnMouseExit () {
		if(!isAnimation) {
			theSprite.SetSprite(spriteoriginal);
		}else{
			// Animated buttons play an "_up" clip on exit rather than going back to a still
			// sprite.
			theanimation.Play(animori + "_up");	
		}
	}
	/// <summary>
	/// Unity can run this mouse handler as a coroutine. It restores the plain sprite half a second
	/// after release. Animated buttons stay on their click clip until the pointer leaves.
	/// </summary>
	private IEnumerator OnMouseUp(){
		yield return new WaitForSeconds(0.5f);
		if(!isAnimation)
			theSprite.SetSprite(spriteoriginal);
	}
}

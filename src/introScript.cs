/*
 * Plays the intro as one timed coroutine. Four illustrations are panned or zoomed with HOTween
 * while the subtitles change on fixed waits; then the music stops and the title scene loads.
 * LoadMap is the skip path and does the same cleanup right away. The fs field is filled in Start
 * and read again for the music volume at the end.
 */
using UnityEngine;
using System.Collections;

public class introScript : MonoBehaviour
{
	public tk2dSprite intro;
	public tk2dSprite intro2;
	public tk2dSprite textarea;
	public tk2dTextMesh thetext;
	public EMTransition transstart;
	public Texture2D transimgstart;
	public Texture2D transimgend;
	public Texture2D transgradstart;
	public Texture2D transgradend;
	public buttons skip;
	public tk2dTextMesh subs;
	private static introScript instance;
	private fs fs;

	
	public static introScript Instance{
		get {
			if(instance == null){
				Debug.LogError("introScript instance does not exist");
			}
			return instance;
		}
	}
	
	void Awake(){
		instance = this;
	}
	
	IEnumerator Start(){	
		fs = new fs();
		fs.getOptions();		
		float vol = fs.getSoundVol();
		PlayerPrefs.SetString("prevscreen","intro");
		
		// The transition material gets its gradient and image textures before Play starts it.
		transstart.renderer.material.SetTexture("_MainTex", transgradstart);
		transstart.renderer.material.SetTexture("_ImgTex", transimgstart);		
		transstart.Play();		
		Holoville.HOTween.HOTween.Init();
		
		intro.SetSprite("intro1");
		intro.transform.position = new Vector3(6,0,2);
		intro.transform.localScale = new Vector3(1,1,1);
		
		// The skip button ignores mouse picks on layer 2 for the first 1.5 seconds.
		skip.gameObject.layer = 2;
		yield return new WaitForSeconds(1.5f);
		skip.gameObject.layer = 0;
		
		// Pan and zoom both run for 13.5 seconds from t=1.5. The subtitles take 1 + 5.5 + 7
		// seconds, so the text clears at t=15, just as the tweens end.
		Holoville.HOTween.TweenParms parms = new Holoville.HOTween.TweenParms();
		parms.Prop("position", new Vector3(-2.7f, 2, 2));
		parms.Ease(Holoville.HOTween.EaseType.EaseInOutSine);
		Holoville.HOTween.HOTween.To(intro.transform, 13.5f, parms);	
		
		parms = new Holoville.HOTween.TweenParms();
		parms.Prop("localScale", new Vector3(0.9f, 0.9f, 1f));
		parms.Ease(Holoville.HOTween.EaseType.EaseOutQuad);
		Holoville.HOTween.HOTween.To(intro.transform, 13.5f, parms);	
		
		yield return new WaitForSeconds(1);
		string subtitle = "Somewhere in the forest there is a place called Faevill.";		
		subs.text = subtitle;
		yield return new WaitForSeconds(5.5f);
		subtitle = "This lovely village is home to Ruby the Fairy and her animal friends.";		
		subs.text = subtitle;
		yield return new WaitForSeconds(7.0f);
		subs.text = string.Empty;
		yield return new WaitForSeconds(1);
		// Each slide resets position and scale before its tween, because the previous tween left
		// the transform at its end values.
		intro.SetSprite("intro2");
		intro.transform.position = new Vector3(8, 6.5f, 2);
		intro.transform.localScale = new Vector3(1,1,1);
		
		yield return new WaitForSeconds(0.3f);
		// Slide two's 12-second tween starts at t=16.3; its subtitles run 8 + 6 seconds, ending at
		// t=30.3.
		parms = new Holoville.HOTween.TweenParms();
		parms.Prop("position", new Vector3(0, 0, 2));
		parms.Ease(Holoville.HOTween.EaseType.EaseOutQuad);
		Holoville.HOTween.HOTween.To(intro.transform, 12, parms);	
		
		parms = new Holoville.HOTween.TweenParms();
		parms.Prop("localScale", new Vector3(0.86f, 0.86f, 1f));
		parms.Ease(Holoville.HOTween.EaseType.EaseOutQuad);
		Holoville.HOTween.HOTween.To(intro.transform, 12, parms);	
		
		subtitle = "But one day, Goldy the greedy leprechaun suddenly claims that he owns the village.";			
		subs.text = subtitle;
		yield return new WaitForSeconds(8.0f);
		subtitle = "Everyone must pay him or else leave the village.";			
		subs.text = subtitle;
		yield return new WaitForSeconds(6.0f);
		subs.text = string.Empty;
		intro.SetSprite("intro3");
		intro.transform.position = new Vector3(0, 0, 2);
		intro.transform.localScale = new Vector3(0.86f, 0.86f, 1);
		
		yield return new WaitForSeconds(1);
		parms = new Holoville.HOTween.TweenParms();
		parms.Prop("localScale", new Vector3(1f, 1f, 1f));
		parms.Ease(Holoville.HOTween.EaseType.EaseOutQuad);
		Holoville.HOTween.HOTween.To(intro.transform, 14, parms);	
		subtitle = "Ruby and her friends try to reason with Goldy, but he refused any conversation.";			
		subs.text = subtitle;
		yield return new WaitForSeconds(7.5f);
		subtitle = "Instead Goldy threatened that something horrible will happen if they don't submit.";			
		subs.text = subtitle;
		yield return new WaitForSeconds(8.0f);
		subs.text = string.Empty;
		// The fourth slide comes from the interlevel collection, loaded by name; the earlier
		// sprites come from the sprite's current collection.
		tk2dSpriteCollectionData colldata = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("interlevel");
		intro.SetSprite(colldata, "intro4");
		intro.transform.position = new Vector3(0, 0, 2);
		yield return new WaitForSeconds(1);
		parms = new Holoville.HOTween.TweenParms();
		parms.Prop("localScale", new Vector3(0.86f, 0.86f, 1f));
		parms.Ease(Holoville.HOTween.EaseType.EaseOutQuad);
		Holoville.HOTween.HOTween.To(intro.transform, 17.5f, parms);	
		subtitle = "The next day, Goldy comes with his goblin thugs and without hasitate they wreck the village. ";			
		subs.text = subtitle;
		yield return new WaitForSeconds(6.0f);
		subtitle = "Goldy said that He will come back again until everyone agree to pay him.";			
		subs.text = subtitle;
		// The intro lasts about 66.3 seconds in all before the title scene loads.
		yield return new WaitForSeconds(12.0f);
		// Reapplies the stored music volume before stopping all sound, as the skip path also does.
		soundmanager.Instance.setMusicVolume(fs.getMusicVol());
		soundmanager.Instance.stopAll();
		// Moves the skip button to layer 2, so it no longer receives mouse picks during the final
		// half-second wait.
		skip.gameObject.layer = 2;
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("title");
	}
	
	
	/// <summary>
	/// This is the skip path: the same music cleanup, then the title scene after half a second. The
	/// Start coroutine keeps running until the scene change destroys this object.
	/// </summary>
	public IEnumerator LoadMap(){
		soundmanager.Instance.setMusicVolume(fs.getMusicVol());
		soundmanager.Instance.stopAll();
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("title");
	}
}

/*
 * Drives the world-map screen shown between levels. On start it reads saved progress from the fs
 * object, then picks a background and an area name by bands of ten levels. It then either plays a
 * dialogue cutscene (at level 0, 1 or 70) or enables the play and options buttons. Other objects
 * advance dialogue through setCutSceneCnt, which reruns showCutScene for the new page, and call
 * LoadLevel to leave the map. LoadLevel stops at each area boundary until all six buildings of
 * that area are repaired. Clickability is toggled throughout by moving objects onto layer 2,
 * Unity's built-in Ignore Raycast layer, and back.
 */
using UnityEngine;
using System.Collections;

using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Core.Easing;

public class MapGameScript : MonoBehaviour
{
	public tk2dSprite bg;
	/// <summary>
	/// Save-data accessor read for level, score, coins, building states and volumes; Start
	/// dereferences it at once, so it must be assigned in the scene.
	/// </summary>
	public fs fs;
	
	public tk2dTextMesh txtLevel;
	public tk2dTextMesh txtScore;	
	public tk2dTextMesh txtCoin;
	
	public tk2dSprite textbox;
	public EffectManager thetext;
	public EffectManager clickcontinue;
	
	public buildings buildings;
	
	public tk2dSprite thechars;
	public tk2dTextMesh charname;
	public cutscenebubble cutscene;
	
	public tk2dSprite lvlname;
	public tk2dTextMesh txtlvlname;
	public EffectManager txtlvlnamecomplete;	
	
	public UnityEngine.ParticleSystem buildfx;
	
	private bool isbuttonOut = false;
	
	public tk2dSprite info;
	public tk2dTextMesh info_txt;
	
	public tk2dSpriteAnimator thesign;
	
	public buttons btnPlay;
	public buttons btnOptions;
	
	public options theOptions;
	
	public EMTransition transstart;
	public Texture2D transimgstart, transimgend;
	public Texture2D transgradstart, transgradend;
	
	////////////////////////
	
	private static MapGameScript instance;
	
	/// <summary>
	/// Set in Awake; when no map screen has woken it logs an error but still returns null, so
	/// callers must only use it while this scene is loaded.
	/// </summary>
	public static MapGameScript Instance 
	{
		get 
		{
			if (instance == null) 
			{
				Debug.LogError("MapGameScript instance does not exist");
			}
			return instance;
		}
	}
	
	void Awake()
	{
		instance = this;
	}
	
	/// <summary>
	/// Saved level minus one. It selects the background, area name, cutscene script and repair
	/// check, and at 80 LoadLevel loads the ending instead of lvl01.
	/// </summary>
	int currLevel;
	int scoreTotal;
	
	int buildcnt;
	/// <summary>
	/// Page index within the current cutscene; each value picks one switch case in showCutScene. In
	/// this class it is only written through setCutSceneCnt, so the first page shown is the default
	/// 0.
	/// </summary>
	int cutscenecnt;
	bool delaymapfx = true;
	
	/// <summary>
	/// One name per band of ten levels. Start and showComplete both use the thresholds &lt;=10,
	/// &lt;=20 and so on, so level 10 still belongs to the first area and level 11 starts the
	/// second.
	/// </summary>
	string lvl10name = "Mr. Rabbit's House";
	string lvl20name = "Ruby's House";
	string lvl30name = "The Lake";
	string lvl40name = "The Ent";
	string lvl50name = "The Bridge";
	string lvl60name = "Ancient Throne";
	string lvl70name = "Magic Well";
	string lvl80name = "Mr. Goldy's House";
	
	public int getCutSceneCnt()
	{
		return cutscenecnt;
	}
	
	/// <summary>
	/// Each call starts a fresh showCutScene for the given page rather than stepping inside a
	/// running one, so the caller decides the next page. An earlier run still in its 1.5 second
	/// wait will also set the bubble back to layer 0 when it finishes.
	/// </summary>
	public void setCutSceneCnt(int param)
	{
		cutscenecnt = param;
		StartCoroutine(showCutScene());
	}

	/// <summary>
	/// Runs as a coroutine so the cutscene branch can wait one second; the level-name text and
	/// slide-in below only run after that wait.
	/// </summary>
	IEnumerator Start ()
	{		
		PlayerPrefs.SetString("prevscreen","map");
		// The overwrite manager lets a new tween on a property replace one still running, so
		// LoadLevel's slide-out of lvlname can cut off the slide-in started here.
		HOTween.Init(false, false, true);
		HOTween.EnableOverwriteManager(true);
		
		fs.setPlayer(fs.getPlayer());
		
		fs.getBuild();
		fs.getOptions();
		
		// These volumes come from the options that getOptions above has just loaded, so that call
		// must come first.
		soundmanager.Instance.setMusicVolume(fs.getMusicVol());
		soundmanager.Instance.setSfxVolume(fs.getSoundVol());
		
		// The title music restarts only when it is not already playing, so arriving from a screen
		// that kept it on does not restart the track.
		if(!soundmanager.Instance.titlebgm.isPlaying){
			soundmanager.Instance.stopAll();
			soundmanager.Instance.titlebgm.Play();	
		}
		
		// Example: a saved level of 11 gives currLevel 10, shown as "10 of 80", with the lvl01
		// background and the name Mr. Rabbit's House.
		currLevel = fs.getLevel() - 1;
		scoreTotal = fs.getScoreTotal();
		txtLevel.text = currLevel.ToString() + " of 80";
		txtCoin.text = fs.getCoin().ToString();
		
		// Layer 2 is Ignore Raycast, so raycast-based clicks pass through the text box to objects
		// behind it.
		textbox.gameObject.layer = 2;
		
		tk2dSpriteCollectionData colldata;
		
		// Levels 0 to 40 take their background from the "levels" collection and 41 to 80 from
		// "interlevel2"; a value above 80 matches no branch and leaves bg as placed in the scene.
		if(currLevel <= 10)
		{
			colldata = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("levels");
			bg.SetSprite(colldata, "lvl01");
		}else if(currLevel <= 20)
		{
			colldata = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("levels");
			bg.SetSprite(colldata, "lvl02");
		}else if(currLevel <= 30)
		{
			colldata = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("levels");
			bg.SetSprite(colldata, "lvl03");
		}else if(currLevel <= 40)
		{
			colldata = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("levels");
			bg.SetSprite(colldata, "lvl04");
		}else if(currLevel <= 50)
		{
			colldata = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("interlevel2");
			bg.SetSprite(colldata, "lvl05");
		}else if(currLevel <= 60)
		{
			colldata = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("interlevel2");
			bg.SetSprite(colldata, "lvl06");
		}else if(currLevel <= 70)
		{
			colldata = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("interlevel2");
			bg.SetSprite(colldata, "lvl07");
		}else if(currLevel <= 80)
		{
			colldata = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("interlevel2");
			bg.SetSprite(colldata, "lvl08");
		}
				
		// Levels 0, 1 and 70 show the cutscene bubble and, after one second, the page at
		// cutscenecnt; any other level goes to MainLoop after a single frame.
		if(currLevel == 0)
		{
			cutscene.setIsShow(true);
			yield return new WaitForSeconds(1f);
			cutscene.transform.position = new Vector3(0,0,0);
			StartCoroutine(showCutScene());
		}else if(currLevel == 1)
		{
			cutscene.setIsShow(true);
			yield return new WaitForSeconds(1f);
			cutscene.transform.position = new Vector3(0,0,0);
			StartCoroutine(showCutScene());
		}else if(currLevel == 70)
		{
			cutscene.setIsShow(true);
			yield return new WaitForSeconds(1f);
			cutscene.transform.position = new Vector3(0,0,0);
			StartCoroutine(showCutScene());
		}else{
			yield return null;
			StartCoroutine(MainLoop());
		}
		
		// level name
		if(currLevel <= 10)
		{
			txtlvlname.text = lvl10name;
		}else if(currLevel <= 20)
		{
			txtlvlname.text = lvl20name;
		}else if(currLevel <= 30)
		{
			txtlvlname.text = lvl30name;
		}else if(currLevel <= 40)
		{
			txtlvlname.text = lvl40name;
		}else if(currLevel <= 50){
			txtlvlname.text = lvl50name;
		}else if(currLevel <= 60){
			txtlvlname.text = lvl60name;
		}else if(currLevel <= 70){
			txtlvlname.text = lvl70name;
		}else if(currLevel <= 80){
			txtlvlname.text = lvl80name;
		}
		
		// show lvl name anim
		if(currLevel > 1)
		{		
			TweenParms parms = new TweenParms();
			parms.Prop("position", new Vector3(0,-35,-1));
			parms.Ease(EaseType.EaseOutQuad);
			HOTween.To(lvlname.transform, 1.5f, parms);
		}
		
		// end of level name
		
	}
	
	/// <summary>
	/// Keeps both buttons on Ignore Raycast for one frame and then returns them to layer 0, so they
	/// become clickable only from the frame after the map opens.
	/// </summary>
	IEnumerator MainLoop()
	{
		btnPlay.gameObject.layer = 2;
		btnOptions.gameObject.layer = 2;
		
		yield return null;
			
		btnPlay.gameObject.layer = 0;
		btnOptions.gameObject.layer = 0;
	}
	
	/// <summary>
	/// Disables both buttons so a second LoadLevel or the options panel cannot start while the
	/// scene is being left.
	/// </summary>
	private void buttonOut()
	{
		isbuttonOut = true;
		btnPlay.gameObject.layer = 2;
		btnOptions.gameObject.layer = 2;
	}
	
	/// <summary>
	/// Called to leave the map. At boundary 10k (k from 1 to 8) it checks buildings 6(k-1) to 6k-1,
	/// for example 12 to 17 at level 30. If any is still stored as "0", it shows the repair notice
	/// and ends without loading. Otherwise it disables the buttons, slides the name bar out and
	/// loads the next scene.
	/// </summary>
	public IEnumerator LoadLevel()
	{
		// all buildings of the area must be repaired
		
		if(currLevel == 10)
		{
			if( (fs.getbuilding(0) == "0") || 
				(fs.getbuilding(1) == "0") 
				|| (fs.getbuilding(2) == "0") 
				|| (fs.getbuilding(3) == "0")
				|| (fs.getbuilding(4) == "0") 
				|| (fs.getbuilding(5) == "0"))
			{
				yield return StartCoroutine(showRepair());
				yield break;
			}
		}else if(currLevel == 20)
		{
			if( (fs.getbuilding(6) == "0") || 
				(fs.getbuilding(7) == "0") 
				|| (fs.getbuilding(8) == "0") 
				|| (fs.getbuilding(9) == "0")
				|| (fs.getbuilding(10) == "0") 
				|| (fs.getbuilding(11) == "0"))
			{
				yield return StartCoroutine(showRepair());
				yield break;
			}
		}else if(currLevel == 30)
		{
			if( (fs.getbuilding(12) == "0") || 
				(fs.getbuilding(13) == "0") 
				|| (fs.getbuilding(14) == "0") 
				|| (fs.getbuilding(15) == "0")
				|| (fs.getbuilding(16) == "0") 
				|| (fs.getbuilding(17) == "0"))
			{
				yield return StartCoroutine(showRepair());
				yield break;
			}
		}else if(currLevel == 40)
		{
			if( (fs.getbuilding(18) == "0") || 
				(fs.getbuilding(19) == "0") 
				|| (fs.getbuilding(20) == "0") 
				|| (fs.getbuilding(21) == "0")
				|| (fs.getbuilding(22) == "0") 
				|| (fs.getbuilding(23) == "0"))
			{
				yield return StartCoroutine(showRepair());
				yield break;
			}
		}else if(currLevel == 50)
		{
			if( (fs.getbuilding(24) == "0") || 
				(fs.getbuilding(25) == "0") 
				|| (fs.getbuilding(26) == "0") 
				|| (fs.getbuilding(27) == "0")
				|| (fs.getbuilding(28) == "0") 
				|| (fs.getbuilding(29) == "0"))
			{
				yield return StartCoroutine(showRepair());
				yield break;
			}
		}else if(currLevel == 60)
		{
			if( (fs.getbuilding(30) == "0") || 
				(fs.getbuilding(31) == "0") 
				|| (fs.getbuilding(32) == "0") 
				|| (fs.getbuilding(33) == "0")
				|| (fs.getbuilding(34) == "0") 
				|| (fs.getbuilding(35) == "0"))
			{
				yield return StartCoroutine(showRepair());
				yield break;
			}
		}else if(currLevel == 70)
		{
			if( (fs.getbuilding(36) == "0") || 
				(fs.getbuilding(37) == "0") 
				|| (fs.getbuilding(38) == "0") 
				|| (fs.getbuilding(39) == "0")
				|| (fs.getbuilding(40) == "0") 
				|| (fs.getbuilding(41) == "0"))
			{
				yield return StartCoroutine(showRepair());
				yield break;
			}
		}else if(currLevel == 80)
		{
			if( (fs.getbuilding(42) == "0") || 
				(fs.getbuilding(43) == "0") 
				|| (fs.getbuilding(44) == "0") 
				|| (fs.getbuilding(45) == "0")
				|| (fs.getbuilding(46) == "0") 
				|| (fs.getbuilding(47) == "0"))
			{
				yield return StartCoroutine(showRepair());
				yield break;
			}
		}

		buttonOut();
		// When coming from the level 0 cutscene, currLevel is 0, so there is no building check and
		// no slide-out: buttons off, a 0.1 second wait, then lvl01 loads.
		if(currLevel >= 1)
		{		
			TweenParms parms = new TweenParms();
			parms.Prop("position", new Vector3(0,-44,-1));
			parms.Ease(EaseType.EaseOutQuad);
			HOTween.To(lvlname.transform, 1f, parms);
			
			yield return new WaitForSeconds(1f);
		}

		yield return new WaitForSeconds(0.1f);
		// The same scene "lvl01" is loaded for every level below 80; currLevel 80 goes to the
		// ending.
		if(currLevel<80){
			Application.LoadLevel("lvl01");
		}else{
			Application.LoadLevel("ending");
		}
	}
	
	/// <summary>
	/// Reuses the cutscene bubble with no portrait or speaker name to show the repair notice for
	/// three seconds. It then re-enables only Play and parks the bubble at y -77, the same position
	/// the cutscenes use when they close.
	/// </summary>
	IEnumerator showRepair()
	{
		cutscene.transform.position = new Vector3(-16,-19,-2);
		cutscene.gameObject.layer = 2;
		thechars.renderer.enabled = false;
		charname.text = string.Empty;
		
		thetext.Text = "Please repair all area to continue.";
		thetext.PlayAnimation(0);
		
		yield return new WaitForSeconds(3f);
		
		btnPlay.gameObject.layer = 0;
		
		cutscene.transform.position = new Vector3(-16,-77,-2);
		
	}
	
	/// <summary>
	/// Lifts the completion text to z -4 and plays its animation with the current band's area name
	/// plus " Completed!"; as in Start, level 10 still counts as the first area.
	/// </summary>
	public void showComplete()
	{		
		txtlvlnamecomplete.transform.position = new Vector3(0,0,-4);
		if(currLevel <= 10){
			txtlvlnamecomplete.Text = lvl10name + " Completed!";
			txtlvlnamecomplete.PlayAnimation(0);
		}else if(currLevel <= 20){
			txtlvlnamecomplete.Text = lvl20name + " Completed!";
			txtlvlnamecomplete.PlayAnimation(0);
		}else if(currLevel <= 30){
			txtlvlnamecomplete.Text = lvl30name + " Completed!";
			txtlvlnamecomplete.PlayAnimation(0);
		}else if(currLevel <= 40){
			txtlvlnamecomplete.Text = lvl40name + " Completed!";
			txtlvlnamecomplete.PlayAnimation(0);
		}else if(currLevel <= 50){
			txtlvlnamecomplete.Text = lvl50name + " Completed!";
			txtlvlnamecomplete.PlayAnimation(0);
		}else if(currLevel <= 60){
			txtlvlnamecomplete.Text = lvl60name + " Completed!";
			txtlvlnamecomplete.PlayAnimation(0);
		}else if(currLevel <= 70){
			txtlvlnamecomplete.Text = lvl70name + " Completed!";
			txtlvlnamecomplete.PlayAnimation(0);
		}else if(currLevel <= 80){
			txtlvlnamecomplete.Text = lvl80name + " Completed!";
			txtlvlnamecomplete.PlayAnimation(0);
		}
		
	}
	
	/// <summary>
	/// Waits for the options panel's own coroutine, so Play and Options stay unclickable until that
	/// coroutine returns.
	/// </summary>
	public IEnumerator showOption()
	{
		btnPlay.gameObject.layer = 2;
		btnOptions.gameObject.layer = 2;
		yield return StartCoroutine(theOptions.showOption());
		btnPlay.gameObject.layer = 1;
		btnOptions.gameObject.layer = 1;
	}
	
	
	/// <summary>
	/// Shows one page per call. It moves the bubble into view and puts it on Ignore Raycast so it
	/// cannot take a click yet, then sets speaker sprite, name and line for cutscenecnt within
	/// currLevel's script. After 1.5 seconds it puts the bubble back on layer 0 so the next click
	/// can advance. Level 0 has pages 0 to 4 and starts LoadLevel at page 5; level 1 ends at page 3
	/// and level 70 at page 7 by closing the bubble and enabling the buttons.
	/// </summary>
	IEnumerator showCutScene()
	{
		cutscene.transform.position = new Vector3(-16,-19,-2);
		cutscene.gameObject.layer = 2;
		if(currLevel == 0){
			btnPlay.gameObject.layer = 2;
			btnOptions.gameObject.layer = 2;
		
			switch(cutscenecnt){
				case 0:						
					thechars.SetSprite("hero");
					charname.text = "Ruby";
					thetext.Text = "Oh no, look at all this mess!  I can't believe that this is happening. What should we do now?";
					clickcontinue.Text = "Click here to continue";
					thetext.PlayAnimation(0);
					clickcontinue.PlayAnimation(0);
					break;
					
				 case 1:
					thechars.SetSprite("rabbit");
					charname.text = "Mr. Rabbit";
					thetext.Text = "Don't worry my dear Ruby, I think we can repair everything.";
					clickcontinue.Text = "Click here to continue";
					thetext.PlayAnimation(0);
					clickcontinue.PlayAnimation(0);
					break;
					
				 case 2:
					thechars.SetSprite("hero");
					charname.text = "Ruby";
					thetext.Text = "Really? That's wonderful! But how are we going to do that Rabbit?";
					clickcontinue.Text = "Click here to continue";
					thetext.PlayAnimation(0);
					clickcontinue.PlayAnimation(0);
					break;
					
				 case 3:
					thechars.SetSprite("rabbit");
					charname.text = "Mr. Rabbit";
					thetext.Text = "You know that there are stars scattered around the forest. We can use its powers to cast some spell and restore our homes.";
					clickcontinue.Text = "Click here to continue";
					thetext.PlayAnimation(0);
					clickcontinue.PlayAnimation(0);
					break;
				 case 4:
					thechars.SetSprite("hero");
					charname.text = "Ruby";
					thetext.Text = "All right then, let us find some stars now!";
					clickcontinue.Text = "Click here to continue";
					thetext.PlayAnimation(0);
					clickcontinue.PlayAnimation(0);
					break;
				 case 5:
					StartCoroutine(LoadLevel());
					cutscene.setIsShow(false);
					break;
				
			}
		}else if(currLevel == 1){
			btnPlay.gameObject.layer = 2;
			btnOptions.gameObject.layer = 2;
		
			switch(cutscenecnt){
				case 0:
					thechars.SetSprite("rabbit");
					charname.text = "Mr. Rabbit";
					thetext.Text = "Excellent! We found our first star. Come on lets open the magic book! ";
					clickcontinue.Text = "Click here to continue";
					thetext.PlayAnimation(0);
					clickcontinue.PlayAnimation(0);
					break;
					
				 case 1:
					thechars.SetSprite("hero");
					charname.text = "Ruby";
					thetext.Text = "Here you go Rabbit!  ";
					clickcontinue.Text = "Click here to continue";
					thetext.PlayAnimation(0);
					clickcontinue.PlayAnimation(0);
					break;
					
				 case 2:
					// The instruction page hides the portrait; no code in this class turns that
					// renderer back on.
					thechars.renderer.enabled = false;
					charname.text = string.Empty;
					thetext.Text = "Click on the damaged area to repair it.";
					clickcontinue.Text = "Click here to continue";
					thetext.PlayAnimation(0);
					clickcontinue.PlayAnimation(0);

					break;
					
				 case 3:
					cutscene.setIsShow(false);
					btnPlay.gameObject.layer = 0;
					btnOptions.gameObject.layer = 0;
					cutscene.transform.position = new Vector3(-16,-77,-2);
					break;
				
			}
		}else if(currLevel == 70){
			btnPlay.gameObject.layer = 2;
			btnOptions.gameObject.layer = 2;
			
			switch(cutscenecnt){
				case 0:
					thechars.SetSprite("goldy");
					charname.text = "Mr. Goldy";
					thetext.Text = "Hello Ruby...";
					clickcontinue.Text = "Click here to continue";
					thetext.PlayAnimation(0);
					clickcontinue.PlayAnimation(0);
					break;
					
				 case 1:
					thechars.SetSprite("hero");
					charname.text = "Ruby";
					thetext.Text = "Mr. Goldy!? Are you here to ruin the forest again?";
					clickcontinue.Text = "Click here to continue";
					thetext.PlayAnimation(0);
					clickcontinue.PlayAnimation(0);
					break;
					
				 case 2:
					thechars.SetSprite("goldy");
					charname.text = "Mr. Goldy";
					thetext.Text = "No no, I'm here because the goblins have wrecked my house. They demand payment for their last work, but I don't have the money.";
					clickcontinue.Text = "Click here to continue";
					thetext.PlayAnimation(0);
					clickcontinue.PlayAnimation(0);
					break;
					
				 case 3:
					thechars.SetSprite("rabbit");
					charname.text = "Mr. Rabbit";
					thetext.Text = "Now why should we help you Goldy? You threatened and caused so much trouble to the village! ";
					clickcontinue.Text = "Click here to continue";
					thetext.PlayAnimation(0);
					clickcontinue.PlayAnimation(0);
					break;
					
				 case 4:
					thechars.SetSprite("goldy");
					charname.text = "Mr. Goldy";
					thetext.Text = "I'm really sorry for all my mistake. Please accept my apology. I promise it will never happen again.";
					clickcontinue.Text = "Click here to continue";
					thetext.PlayAnimation(0);
					clickcontinue.PlayAnimation(0);
					break;
					
				 case 5:
					thechars.SetSprite("hero");
					charname.text = "Ruby";
					thetext.Text = "As much as I hate you for what you have done, you are still our friend and so we will help you.";
					clickcontinue.Text = "Click here to continue";
					thetext.PlayAnimation(0);
					clickcontinue.PlayAnimation(0);
					break;
				 case 6:
					thechars.SetSprite("goldy");
					charname.text = "Mr. Goldy";
					thetext.Text = "Thank you so much Ruby. You will always have my gratitude.";
					clickcontinue.Text = "Click here to continue";
					thetext.PlayAnimation(0);
					clickcontinue.PlayAnimation(0);
					
					break;
				 case 7:
		
					cutscene.setIsShow(false);
					btnPlay.gameObject.layer = 0;
					btnOptions.gameObject.layer = 0;
					cutscene.transform.position = new Vector3(-16,-77,-2);
					
					break;
				
			}
		}
		
		yield return new WaitForSeconds(1.5f);
		cutscene.gameObject.layer = 0;
	}
	
	// Fx
	public void showBuildfx(Vector3 loc)
	{
		StartCoroutine(showBuildfx2(loc));
	}
	
	private IEnumerator showBuildfx2(Vector3 loc)
	{
		// The coin label is read from fs only here and in Start, so it is refreshed each time a
		// build effect plays.
		txtCoin.text = fs.getCoin().ToString();
		
		// If playing the build sound throws, the message is printed and the particle effect still
		// runs.
		try{
			soundmanager.Instance.buildsound.Play();
		} catch (System.Exception e){
			print (e.Message);
		}
		// The -90 degree X rotation turns the system's local Z axis, along which the default cone
		// shape emits, to point upward.
		UnityEngine.ParticleSystem fx = (UnityEngine.ParticleSystem)Instantiate(buildfx,loc, Quaternion.Euler(new Vector3(-90,0,0)));
		fx.Play();
		yield return new WaitForSeconds(2f);
		fx.Stop();
		// Emission stops after two seconds, and the object is destroyed two seconds later so
		// particles already emitted can finish.
		Destroy(fx.gameObject,2f);

	}
}

using UnityEngine;
using System.Collections;
using Holoville.HOTween;

/// <summary>
/// The options panel. showOption loads saved settings into the controls, slides the panel in, and
/// then pauses the game. It waits until okClick sets optionOut, then unpauses and slides the panel
/// out. The OK, exit and credit buttons sit on layer 2 while the panel moves and on layer 0 while
/// it rests. btnExit and btnCredit are checked before each use because a scene may leave them
/// unset. The settings go to fs in both directions.
/// </summary>
public class options : MonoBehaviour {
	
	public tk2dSprite btnOK;
	public tk2dSprite btnExit;
	public tk2dSprite btnCredit;
	public tk2dUIToggleControl chkFullScreen;
	public tk2dUIToggleControl chkRelaxed;
	public tk2dUIToggleControl chkHint;
	public tk2dUIScrollbar sldSound;
	public tk2dUIScrollbar sldMusic;
	public fs fs;
	
	private static options instance;
	private bool optionOut = false;
	private bool isShow = false;
	
	
	public static options Instance{
		
		get{
			if(instance == null)Debug.LogError("options instance does not exist");
			
			return instance;
		}
		
	}
	
	void Awake(){
		instance = this;	
	}
	
	
	public bool getIsShow(){
		return isShow;	
	}
	
	public IEnumerator showOption(){
		isShow = true;
		getSettings();
		
		//mute sound for preload loading
		
		if(PlayerPrefs.GetString("prevscreen",string.Empty)!="title"){
			soundmanager.Instance.setSfxVolume(0);
			soundmanager.Instance.setMusicVolume(0);
		}
		
		btnOK.gameObject.layer = 2;
		if(btnExit){
			btnExit.gameObject.layer = 2;
		}
		if(btnCredit){
			btnCredit.gameObject.layer = 2;
		}
		
		this.gameObject.layer = 2;
		
		TweenParms parms = new TweenParms ();
		parms.Prop ("position", new Vector3(0,0,-6));
		parms.Ease (EaseType.EaseOutBack);
		
		HOTween.To (this.transform, 1.5f, parms);
		
		
		// WaitForSeconds runs on scaled time, so the game is paused with timeScale 0 only after
		// this wait. If it paused sooner, the slide-in wait would never end.
		yield return new WaitForSeconds(1.6f);
		
		
		this.gameObject.layer = 0;
		
		Time.timeScale = 0;
		
		if(MainGameScript.Instance){
			
			MainGameScript.Instance.setPaused(true); 
		}
		btnOK.gameObject.layer = 0;
		if(btnExit){
			btnExit.gameObject.layer = 0;
		}
		if(btnCredit){
			btnCredit.gameObject.layer = 0;
		}
		
		
		
		// A null yield still runs at timeScale 0, so this loop keeps checking while the game is
		// paused.
		while(!optionOut){
			yield return null;
		}
		
		isShow = false;
		
		
		btnOK.gameObject.layer = 2;
		if(btnExit){
			btnExit.gameObject.layer = 2;
		}
		if(btnCredit){
			btnCredit.gameObject.layer = 2;
		}
		
		// The flag is cleared so that the next showOption waits for a new OK.
		optionOut = false;
		
		this.gameObject.layer = 2;
		if(MainGameScript.Instance){
			MainGameScript.Instance.setPaused(false);
		}
		
		parms = new TweenParms ();
		parms.Prop ("position", new Vector3(0,70,-6));
		parms.Ease (EaseType.EaseInBack);
		
		HOTween.To (this.transform, 1f, parms);
		
		yield return new WaitForSeconds(1.1f);
		
		btnOK.gameObject.layer = 0;
		if(btnExit){
			btnExit.gameObject.layer = 0;
		}
		if(btnCredit){
			btnCredit.gameObject.layer = 0;
		}
	}
	
	public IEnumerator okClick(){
		// timeScale goes back to 1 first, so the 1.1 s slide-out wait in showOption can pass.
		Time.timeScale = 1;
		
		optionOut = true;
		setSettings ();
		//update music
		soundmanager.Instance.setMusicVolume(fs.getMusicVol());
		soundmanager.Instance.setSfxVolume(fs.getSoundVol());
		
		yield return null;
	}
	
	public void getSettings(){ 
		fs.getOptions();
		
		// fs stores these switches as 1 for on; any other value turns the toggle off.
		chkFullScreen.IsOn = (fs.getFullScreen()==1?true:false);
		chkRelaxed.IsOn = (fs.getZen()==1?true:false);
		chkHint.IsOn = (fs.getHint()==1?true:false);
		sldSound.Value = fs.getSoundVol();
		sldMusic.Value = fs.getMusicVol();
	}
	
	public void setSettings(){
		// A bool's GetHashCode gives 1 for true and 0 for false, which matches the 1/0 form that
		// getSettings reads.
		fs.setFullScreen(chkFullScreen.IsOn.GetHashCode());
		fs.setZen(chkRelaxed.IsOn.GetHashCode());
		
		fs.setSoundVol(sldSound.Value);
		fs.setMusicVol(sldMusic.Value);
		fs.setHint(chkHint.IsOn.GetHashCode());
		
		
		fs.setOptions();
	}
	
	public void ToggleFullScreen(){
		if(chkFullScreen.IsOn){
			if(!Screen.fullScreen){
				Screen.SetResolution((Screen.currentResolution).width,(Screen.currentResolution).height,true);
			}
		}else{
			if(Screen.fullScreen){
				// Going windowed always uses 800 by 600; going full screen uses the monitor's
				// current resolution.
				Screen.SetResolution(800,600,false);
			}
		}
		
		setSettings();
	}
}

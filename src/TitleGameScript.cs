/*
 * Runs the title screen. Start applies the stored volumes and the title music, then MainLoop
 * greets a known player. Button handlers either open the new-player, options or profile panels, or
 * load the map scene after a delay. Buttons are blocked by moving them to layer 2, Unity's Ignore
 * Raycast layer, so mouse picks skip them.
 */
using UnityEngine;
using System.Collections;

public class TitleGameScript : MonoBehaviour
{
	public buttons btnPlay;
	public buttons btnOptions; 
	public buttons btnExit;
    public fs fs;
	public options theOptions;
	public newplayer theNewplayer;
	public profile theProfile;
	public buttons changeprofile;
	public tk2dTextMesh playername;
	public highscore high;
	public EMTransition transstart;
	public Texture2D transimgstart;
	public Texture2D transimgend;
	public Texture2D transgradstart;
	public Texture2D transgradend;
	public credit theCredit;
	
	/// <summary>
	/// Set in Awake; Instance logs an error but still returns null when it is unset.
	/// </summary>
	private static TitleGameScript instance;
	/// <summary>
	/// Holds the profile index set by setDelete_no and used by deletePlayer, so the setter must run
	/// first.
	/// </summary>
	private int delete_no;
	
	public static TitleGameScript Instance{
		get {
			if(instance == null){
				Debug.LogError("TitleGameScript instance does not exist");
			}
			return instance;
		}
	}
	
	public void setDelete_no(int param){
		delete_no = param;
	}

	public int getDelete_No(){
		return delete_no;
	}

	void Awake(){
		instance = this;
	}
	
	IEnumerator Start(){
		PlayerPrefs.SetString("prevscreen","title");
		Holoville.HOTween.HOTween.Init();		
		// The seed is the current millisecond, so it only ranges from 0 to 999.
		Random.seed = System.DateTime.Now.Millisecond;		
		fs.getOptions();
		soundmanager.Instance.setMusicVolume(fs.getMusicVol());
		soundmanager.Instance.setSfxVolume(fs.getSoundVol());
		if(!soundmanager.Instance.titlebgm.isPlaying){
			soundmanager.Instance.stopAll();
			soundmanager.Instance.titlebgm.Play();
			
		}
		yield return new WaitForSeconds(1.0f);
		StartCoroutine(MainLoop());
		
	}
	
	IEnumerator MainLoop(){
		btnPlay.gameObject.layer = 2;
        btnOptions.gameObject.layer = 2;
        btnExit.gameObject.layer = 2;
		changeprofile.gameObject.layer = 2;
        // With a saved player name, shows the greeting and slides the change-profile button to
        // (0,-37,-2) over one second, after a one-second delay.
        if (fs.getPlayer() != string.Empty)
        {
			playername.text = "Hallo " + fs.getPlayer();		        
			Holoville.HOTween.TweenParms parms = new Holoville.HOTween.TweenParms();
	     	parms.Prop("position", new Vector3(0, -37, -2));
			parms.Ease(Holoville.HOTween.EaseType.EaseOutQuad);
			parms.Delay(1.0f);
	     	Holoville.HOTween.HOTween.To(changeprofile.transform, 1, parms);
        }
		// The buttons stay unclickable for exactly one frame before returning to layer 0.
		yield return null;
		btnPlay.gameObject.layer = 0;
        btnOptions.gameObject.layer = 0;
        btnExit.gameObject.layer = 0;
		changeprofile.gameObject.layer = 0;
		
		
	}
	
	public void buttonOut(){
		btnPlay.gameObject.layer = 2;
        btnOptions.gameObject.layer = 2;
        btnExit.gameObject.layer = 2;
		changeprofile.gameObject.layer = 2;	
		
	}
	
	public IEnumerator playGame()
    {
        btnPlay.gameObject.layer = 2;
        btnOptions.gameObject.layer = 2;
        btnExit.gameObject.layer = 2;
        yield return null;
        // With no player yet, the new-player panel opens; otherwise all buttons are blocked and
        // the map loads 1.2 + 0.1 seconds later.
        if (fs.getPlayer() == string.Empty)
        {
            StartCoroutine(theNewplayer.show());
        }
        else
        {
			buttonOut();
			yield return new WaitForSeconds(1.2f);
            StartCoroutine(LoadMap());
        }
		
    }
	
	public IEnumerator LoadMap(){
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("map");		
	}
	
	public IEnumerator LoadIntro(){
		yield return null;
		Application.LoadLevel("intro");		
	}
	
	public IEnumerator setZenMode(int param)
    {
        // Reads the options before setting zen and saving, so the save starts from the stored
        // values.
        fs.getOptions();
        fs.setZen(param);
        fs.setOptions();		
		yield return StartCoroutine(theNewplayer.hide());
		buttonOut();
		yield return new WaitForSeconds(1.2f);
		StartCoroutine(LoadMap());
		
    }
	
	public IEnumerator showOption(){
		btnPlay.gameObject.layer = 2;
        btnOptions.gameObject.layer = 2;
        btnExit.gameObject.layer = 2;
		changeprofile.gameObject.layer = 2;
		// Waits for the options panel to finish, then moves the buttons to layer 1, off Ignore
		// Raycast.
		yield return StartCoroutine(theOptions.showOption());
		btnPlay.gameObject.layer = 1;
        btnOptions.gameObject.layer = 1;
        btnExit.gameObject.layer = 1;
		changeprofile.gameObject.layer = 1;
	}
	
	public void deletePlayer(){
		fs.deletePlayer(delete_no);
		// Refreshes the name label after the deletion, then restarts the profile panel's show
		// coroutine with false.
		playername.text = fs.getPlayer();
        StartCoroutine(theProfile.show(false));
	}
}

using UnityEngine;

/// <summary>
/// Holds the music and sound sources. The first one to wake lives through scene loads; a later one
/// destroys itself, so each scene can carry one.
/// </summary>
public class soundmanager : MonoBehaviour {
	public AudioSource titlebgm;
	public AudioSource introbgm;
	public AudioSource bgm1;
	public AudioSource bgm2;
	public AudioSource bgm3;
	
	public AudioSource button_click;
	public AudioSource button_over;
	public AudioSource jewel_click;
	public AudioSource match1;
	public AudioSource match2;
	public AudioSource match3;
	public AudioSource match4;
	public AudioSource match5;
	public AudioSource match6;
	public AudioSource match7;
	public AudioSource cascade;
	public AudioSource timer;
	public AudioSource amulet_ready;
	public AudioSource amulet_click;
	public AudioSource amulet_hit;
	public AudioSource pu1;
	public AudioSource pu2;
	public AudioSource pu3;
	public AudioSource pu4;
	public AudioSource buildsound;
	public AudioSource firework;
	
	private static soundmanager instance;
	
	public static soundmanager Instance {
		get {
			if(instance == null)
			{
				Debug.LogError("soundmanager instance does not exist");
			}
			return instance;
		}
	}
	
	void Awake(){
		// A destroyed instance compares equal to null, so a new one takes over after it.
		if(instance != null && instance != this){
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	private AudioSource[] getMusic(){
		return new AudioSource[]{titlebgm, introbgm, bgm1, bgm2, bgm3};
	}
	
	private AudioSource[] getSfx(){
		return new AudioSource[]{button_click, button_over, jewel_click, match1, match2, match3, match4, match5, match6, match7,
			cascade, timer, amulet_ready, amulet_click, amulet_hit, pu1, pu2, pu3, pu4, buildsound, firework};
	}
	
	public void setMusicVolume(float v){
		foreach(AudioSource a in getMusic()) a.volume = v;
	}
	
	public void setSfxVolume(float v){
		foreach(AudioSource a in getSfx()) a.volume = v;
	}
	
	public void stopAll(){
		foreach(AudioSource a in getMusic()) a.Stop();
		foreach(AudioSource a in getSfx()) a.Stop();
	}
}

/*
 * Runs the splash screen. Awake applies saved volumes and the window mode before anything is
 * drawn, and Start loads the splash image from disk and reveals the logos. SplashLoop then plays a
 * timed sequence: background fade, intro music, skybox pan, two logo animations, a screen
 * transition and a frame fade-in. Finally showPreload loads the intro scene about 8.4 seconds
 * after SplashLoop begins.
 */
using UnityEngine;
using System.Collections;

using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Core.Easing;
using Holoville.HOTween.Plugins;

public class SplashGameScript : MonoBehaviour
{
	public Texture2D cursor;
	
	public tk2dSprite bingkai;
	public tk2dSprite bingkai2;
	
	public EffectManager txtlogo;
	public EffectManager txtlogo2;
	public tk2dSprite kutalogo;
	
	public soundmanager soundmgr;
	public GUITexture bg;
	
	public Camera skyboxcam;
	
	public EMTransition transstart;
	public Texture2D transimgend;
	public Texture2D transgradend;
	
	////////////////////////
	
	private static SplashGameScript instance;
	
	public static SplashGameScript Instance 
	{
		get 
		{
			if (instance == null) 
			{
				Debug.LogError("SplashGameScript instance does not exist");
			}
			return instance;
		}
	}
	void Awake()
	{
		fs fs = new fs();
		fs.createLoc();
		fs.getOptions();
		
		soundmanager.Instance.setMusicVolume(fs.getMusicVol());
		soundmanager.Instance.setSfxVolume(fs.getSoundVol());
			
		if(fs.getFullScreen() != 1){
			// Windowed mode is 1024x768, and the 1280-wide background is offset by -128, so (1280
			// - 1024) / 2 pixels are cropped from each side.
			bg.pixelInset = new Rect(-128, 0, 1280, 768);
			Screen.SetResolution (1024, 768, false);
		}else{
			// Fullscreen stretches the background to, and switches to, the current desktop
			// resolution.
			bg.pixelInset = new Rect(0, 0, Screen.currentResolution.width, Screen.currentResolution.height);
			Screen.SetResolution (Screen.currentResolution.width, Screen.currentResolution.height, true);
		}
		
		instance = this;
		
		bingkai.renderer.enabled = false;
		bingkai2.renderer.enabled = false;
		txtlogo.renderer.enabled = false;
		txtlogo2.renderer.enabled = false;
		kutalogo.renderer.enabled = false;
	}

	IEnumerator Start () 
	{
		string splashfile = "file://" + Application.dataPath + "/splash1.jpg";
		WWW www = new WWW (splashfile);
		
		yield return www;
		
		Texture2D texTmp = new Texture2D (1280, 768, TextureFormat.DXT1, false);
		
		www.LoadImageIntoTexture (texTmp);
		
     	bg.texture = texTmp;
		
		bingkai.renderer.enabled = false;
	    txtlogo.renderer.enabled = true;
		txtlogo2.renderer.enabled = true;
		kutalogo.renderer.enabled = true;
		
		HOTween.Init();
		
		// Seeds Unity's random generator with the current millisecond, a value from 0 to 999.
		UnityEngine.Random.seed = System.DateTime.Now.Millisecond;
		yield return 0;
		
		StartCoroutine(SplashLoop());
    }
	
	void animateSky() {
		TweenParms parms = new TweenParms();
		// Turns the skybox camera linearly to Y 50 over 100 seconds; SplashLoop first resets it to
		// -52, so the pan spans 102 degrees.
		parms.Prop("rotation", new PlugQuaternion(new Vector3(0,50,0), EaseType.Linear).Beyond360(false));
		HOTween.To(skyboxcam.transform, 100f, parms);
	}
	
    IEnumerator SplashLoop ()
    {					
		yield return new WaitForSeconds(2);
		
		skyboxcam.transform.rotation = Quaternion.Euler(new Vector3(0,-52,0)); // sky reset
		
		TweenParms parms = new TweenParms();
		parms.Prop("color", new Color(0.5f,0.5f,0.5f,0f));
		parms.Ease(EaseType.EaseInExpo);
		HOTween.To(bg, 1.5f, parms);
		
		soundmanager.Instance.introbgm.Play();
		
		yield return new WaitForSeconds(1.6f);		
		animateSky();
		
		txtlogo.PlayAnimation(0);
		
		yield return new WaitForSeconds(0.5f);
		txtlogo2.PlayAnimation(0);
		
		yield return new WaitForSeconds(2.5f);
		// The transition's gradient and image textures are set before Play so it uses the
		// end-of-splash pair.
		transstart.renderer.material.SetTexture("_MainTex", transgradend);
		transstart.renderer.material.SetTexture("_ImgTex", transimgend);
		transstart.duration = 1.5f;
		transstart.Play();
		
		bingkai.renderer.enabled = true;
		bingkai.color = new Color(1,1,1,0);
		
		parms = new TweenParms();
		parms.Prop("color", new Color(1,1,1,1));
		parms.Ease(EaseType.Linear);
		HOTween.To(bingkai, 1.3f, parms);
		
		bingkai2.renderer.enabled = true;
		bingkai2.color = new Color(1,1,1,0);
		
		parms = new TweenParms();
		parms.Prop("color", new Color(1,1,1,1));
		parms.Ease(EaseType.Linear);
		HOTween.To(bingkai2, 1.3f, parms);
		
		yield return new WaitForSeconds(0.8f);

		StartCoroutine(showPreload());
    }
	
	/// <summary>
	/// Waits one second after the frames begin fading in, then loads the intro scene.
	/// </summary>
	IEnumerator showPreload ()
	{
		yield return new WaitForSeconds(1f);
		
		Application.LoadLevel("intro");				
		
	}
}

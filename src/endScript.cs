/*
 * Plays the ending scene. It applies the stored volumes, keeps or starts the title music, and
 * shows two congratulation messages for five seconds each. It then slides in two text meshes.
 * LoadMap returns to the title scene.
 */
using UnityEngine;
using System.Collections;

public class endScript : MonoBehaviour
{
	
	public tk2dTextMesh thetext1;
	public tk2dTextMesh thetext2;
	public EffectManager txtcongrats;
	public buttons skip;
	public tk2dTextMesh subs;
	private static endScript instance;

	
	public static endScript Instance{
		get {
			if(instance == null){
				Debug.LogError("endScript instance does not exist");
			}
			return instance;
		}
	}
	
	void Awake(){
		instance = this;
	}
	
	IEnumerator Start(){
		// A fresh fs instance is created here to read the stored volumes.
		fs fs = new fs();
		fs.getOptions();
		soundmanager.Instance.setMusicVolume(fs.getMusicVol());
		soundmanager.Instance.setSfxVolume(fs.getSoundVol());
		if(!soundmanager.Instance.titlebgm.isPlaying){
			soundmanager.Instance.stopAll();
			soundmanager.Instance.titlebgm.Play();
			
		}
		Holoville.HOTween.HOTween.Init();		
		txtcongrats.Text = "Congratulations!"; 
		txtcongrats.PlayAnimation(0f);
		yield return new WaitForSeconds(5);
		txtcongrats.Text = "You Restored The Forest!"; 
		txtcongrats.PlayAnimation(0f);
		yield return new WaitForSeconds(5);		
		// After the 10 seconds of messages, thetext1 eases to y 29 over 2 seconds. Then thetext2
		// follows 1.5 seconds later to y 20, overlapping the first tween.
		Holoville.HOTween.TweenParms parms = new Holoville.HOTween.TweenParms();
		parms.Prop("position", new Vector3(0, 29, -1));
		parms.Ease(Holoville.HOTween.EaseType.EaseOutBack);
		Holoville.HOTween.HOTween.To(thetext1.transform, 2,parms);
		
		yield return new WaitForSeconds(1.5f);
		parms = new Holoville.HOTween.TweenParms();
		parms.Prop("position", new Vector3(0, 20, -1));
		parms.Ease(Holoville.HOTween.EaseType.EaseOutBack);
		Holoville.HOTween.HOTween.To(thetext2.transform, 2,parms);
	}
		
	public IEnumerator LoadMap(){
		yield return new WaitForSeconds(1.5f);
		Application.LoadLevel("title");
		
	}
}

/*
 * Runs the new-player panel on the title screen. show pops the panel in with the name entry
 * visible. okClick checks the typed name, creates the player through fs, clears the four cutscene
 * flags and swaps to the mode choice. hide slides the panel off screen.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class newplayer : MonoBehaviour {

	public EmptyClass nama;
	public EmptyClass mode;
	public buttons btnOk; //dinonaktifkan pada saat loading
	
	public tk2dUITextInput txtName;
	
	//mode
	public buttons btnRelaxed;
	public buttons btnTimed;
	
	public fs fs;
	public tk2dTextMesh playererror;
	public tk2dTextMesh hellotxt;

	public IEnumerator show(){
		
		// Scale 0 hides the mode panel, so only the name entry shows until a name is accepted.
		this.mode.transform.localScale = new Vector3(0, 0, 1);
		this.nama.transform.localScale = new Vector3(1, 1, 1);
		
		
		this.transform.localScale = new Vector3(0.1f, 0.1f, 1);
		this.transform.position = new Vector3(0, 15, -2);
		
		TweenParms parms = new TweenParms ();
		parms.Prop ("localScale", new Vector3(1f, 1f, 1));
		parms.Ease (EaseType.EaseOutBack);
		
		HOTween.To (this.transform, 0.5f, parms);
		yield return new WaitForSeconds(0.7f);
		
		// Focus waits until the 0.5 s pop-in is done.
		txtName.SetFocus(true);
		
	}

	public IEnumerator okClick(){
		
		playererror.text = string.Empty;
		char[] charsToTrim = {'=','+','-','*','^','#','%','|','\'','\\','/','&','`','~', '(', ')', '!','<','>','\"',' ', '}', '{', '[', ']', '@', '$', ':', ';', ',', '?', ' ', '_'};
		
		string playername = txtName.Text; 
		
        
		// Trim only strips the listed characters from the ends, so IndexOfAny then rejects any
		// left inside. For example, "  Ana_" becomes "Ana" and passes, while "An a" is rejected.
		playername  = playername.Trim(charsToTrim) ;
		if(playername==string.Empty || (playername.IndexOfAny(charsToTrim) > -1)){
			playererror.text = "Please enter alphanumeric character.";
			yield break;
		}
		if(fs.getPlayerExist(playername)){
			playererror.text = "Player already exist.";
			yield break;
		}
		// The OK button is taken off raycasts only after the checks pass, so the player can
		// correct an error and try again.
		btnOk.gameObject.layer = 2;
		
		fs.setPlayer(playername);
		fs.createPlayer();
		//set cutscene
		PlayerPrefs.SetString("cutscene1", "0");
		PlayerPrefs.SetString("cutscene2", "0");
		PlayerPrefs.SetString("cutscene3", "0");
		PlayerPrefs.SetString("cutscene4", "0");
		
		TitleGameScript.Instance.playername.text = playername;
		
		
		this.mode.transform.localScale = new Vector3(1, 1, 1);
		this.nama.transform.localScale = new Vector3(0, 0, 1);
		
		hellotxt.text = "Hello " + playername;
		
		yield return null;
	}
	
	public IEnumerator hide(){
		TweenParms parms = new TweenParms ();
		parms.Prop ("position", new Vector3(0, 55, -2));
		parms.Ease (EaseType.EaseInQuad);		
		
		HOTween.To (this.transform, 0.8f, parms);
		yield return new WaitForSeconds(0.5f);
	}
}

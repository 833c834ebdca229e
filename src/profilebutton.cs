/*
 * A button in the profile list. With urutan 0 it opens the shown player, or, when isNew is set,
 * starts the new-player panel. Any other urutan opens the confirm dialog to delete a profile.
 */
using UnityEngine;
using System.Collections;

public class profilebutton : MonoBehaviour {
	public tk2dSprite theSprite;
	public profilebutton btnDel;
	public tk2dTextMesh desc;
	
	
	public int urutan;
	
	public bool isNew = true;
	
	void OnMouseEnter(){
		if(urutan==0){
			theSprite.SetSprite("change_over");
		}
	}
	
	void OnMouseExit(){
		if(urutan==0){
			theSprite.SetSprite("change");
		}
	}
	
	/// <summary>
	/// For an existing player, the profile panel closes and the title buttons leave. The map loads
	/// 0.8 s later, after both have finished.
	/// </summary>
	private IEnumerator OnMouseDown(){
		TitleGameScript tgs = TitleGameScript.Instance;
		if(urutan==0){ 
			if(!isNew){
				profile.Instance.fs.setPlayer(desc.text);
				profile.Instance.fs.changePlayer();
				yield return StartCoroutine(profile.Instance.hide());
				
				tgs.playername.text = desc.text;
				
				tgs.buttonOut();
				
				yield return new WaitForSeconds(0.8f);
				
				StartCoroutine(tgs.LoadMap());
			}else{
				yield return StartCoroutine(profile.Instance.hide());
				tgs.btnPlay.gameObject.layer = 2;
				tgs.btnOptions.gameObject.layer = 2;
				tgs.btnExit.gameObject.layer = 2;
				StartCoroutine(tgs.theNewplayer.show());
			}
		}else{
			// setDelete_no gets an index one lower than urutan. For example, urutan 3 passes 2,
			// and urutan is then set back so the button keeps its value.
			urutan--;
			TitleGameScript.Instance.setDelete_no(urutan);
			
			StartCoroutine(confirm.Instance.show(confirm.confirmType.deleteplayer));
			urutan++;
		}
	}
}

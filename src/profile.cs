/*
 * Runs a five-slot player profile panel on the title screen. show fills each slot from the fs
 * player list, marks empty slots as new and hides their delete buttons, then can slide the panel
 * into view. hide slides it away and gives input back to the title buttons. While the panel is
 * open, those buttons sit on layer 2 (Unity's Ignore Raycast), and isShow records the open state.
 */
using Holoville.HOTween;
using UnityEngine;
using System.Collections;

public class profile : MonoBehaviour {
	public profilebutton player1;
	public profilebutton player2;
	public profilebutton player3;
	public profilebutton player4;
	public profilebutton player5;
	public tk2dSprite btnok;
	private static profile instance;
	public fs fs;
	private string[] players;
	private bool isShow = false;
	/// <summary>
	/// If no Awake has run yet, this logs an error and still returns null.
	/// </summary>
	public  static profile Instance {
		get {
			if(instance == null)
			{
				Debug.LogError("profile instance does not exist");
			}
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
	}

	public bool getIsShow() {
		return this.isShow;
	}

	public IEnumerator show(bool animate) {
		this.isShow = true;
		TitleGameScript tgs = TitleGameScript.Instance;
		tgs.btnPlay.gameObject.layer = 2;
		tgs.btnOptions.gameObject.layer = 2;
		tgs.btnExit.gameObject.layer = 2;
		tgs.changeprofile.gameObject.layer = 2;
		// The list needs at least five entries, and an empty string marks an unused slot.
		players = this.fs.getPlayerList();

		player1.desc.text = players[0] == string.Empty ? "New Player" : players[0];
		player2.desc.text = players[1] == string.Empty ? "New Player": players[1];
		player3.desc.text = players[2] == string.Empty ? "New Player": players[2];
		player4.desc.text = players[3] == string.Empty ? "New Player": players[3];
		player5.desc.text = players[4] == string.Empty ? "New Player": players[4];

		player1.isNew = players[0] == string.Empty? true:false;
		player2.isNew = players[1] == string.Empty? true:false;
		player3.isNew = players[2] == string.Empty? true:false;
		player4.isNew = players[3] == string.Empty? true:false;
		player5.isNew = players[4] == string.Empty? true:false;
		
		// Every delete button is first made clickable again, and then the empty slots go back to
		// layer 2 with their sprite hidden.
		player1.btnDel.gameObject.layer = 0;
		player2.btnDel.gameObject.layer = 0;
		player3.btnDel.gameObject.layer = 0;
		player4.btnDel.gameObject.layer = 0;
		player5.btnDel.gameObject.layer = 0;
		if(players[0] == string.Empty) {
			player1.btnDel.theSprite.renderer.enabled = false;
			player1.btnDel.gameObject.layer = 2;
		}
		if(players[1] == string.Empty) {
			player2.btnDel.theSprite.renderer.enabled = false;
			player2.btnDel.gameObject.layer = 2;
		}
		if(players[2] == string.Empty) {
			player3.btnDel.theSprite.renderer.enabled = false;
			player3.btnDel.gameObject.layer = 2;
		}
		if(players[3] == string.Empty) {
			player4.btnDel.theSprite.renderer.enabled = false;
			player4.btnDel.gameObject.layer = 2;
		}
		if(players[4] == string.Empty) {
			player5.btnDel.theSprite.renderer.enabled = false;
			player5.btnDel.gameObject.layer = 2;
		}
		// When animate is false, the panel keeps its current position and the coroutine ends after
		// one frame.
		if(animate) {
            TweenParms parms = new TweenParms();
			parms.Prop("position", new Vector3(0, 0, -4));
			parms.Ease(EaseType.EaseOutQuad);
			HOTween.To(transform, 1.0f, parms);
			yield return new WaitForSeconds(1.0f);
		}
		yield return null;
	}
	
	public IEnumerator hide () {
        TweenParms parms = new TweenParms();
		parms.Prop("position", new Vector3(0, 70, -2));
		parms.Ease(EaseType.EaseOutQuad);
		HOTween.To(transform, 1.0f, parms);
		// The panel leaves raycasts at once so no click lands during the one-second slide, and
		// isShow stays true until that wait ends.
		gameObject.layer = 2;
		yield return new WaitForSeconds(1.0f);
		this.isShow = false;
		btnok.gameObject.layer = 0;
		
		TitleGameScript tgs = TitleGameScript.Instance;
		tgs.btnPlay.gameObject.layer = 0;
		tgs.btnOptions.gameObject.layer = 0;
		tgs.btnExit.gameObject.layer = 0;
		tgs.changeprofile.gameObject.layer = 0;
	}
}

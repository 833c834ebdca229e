/*
 * Manages one building on the map that the player can buy. Hovering shows a popup with its cost
 * and power-up reward, pressing buys it if enough coins are saved, and leaving shrinks the popup.
 * Cost and reward come from levelsetting by nomor. Coins, power-ups and bought flags go through
 * the fs held by the parent buildings object.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class building : MonoBehaviour {

	public int level;
	public int nomor;
	public buildings theParent;
	public tk2dSprite theSprite;
	
	private bool isLevel;
	private int coin;
	private int need;
	private int reward;
	private tk2dSprite popup;
	private levelsetting lvlsetting;
	
	IEnumerator Start() {
		yield return null;
		
		isLevel=theParent.isLevel;
	}
	
	/// <summary>
	/// Buys this building if the saved coin count covers the cost. need and reward are read again
	/// here, so a press that comes without a hover first still pays the cost.
	/// </summary>
	void OnMouseDown(){
		// Presses are ignored inside a level, while the options panel is open, or during a
		// cutscene bubble.
		if (theParent.isLevel){
			return;
		}
		
		if (options.Instance.getIsShow()){
			return;
		}
		
		if (cutscenebubble.Instance.getIsShow()){
			return;
		}
		
		fs fsnow = theParent.fs;
		coin=fsnow.getCoin();
		lvlsetting = new levelsetting();
		need = lvlsetting.getNeedBuild(nomor);
		reward = lvlsetting.getRewardBuild(nomor);
		
		// Equal counts are enough, so 30 coins buy a building costing 30. The hover check that
		// shows the no-coin text uses the same boundary.
		if (coin>=need){
			// getLevel returns the stored level plus one, so subtracting one writes the level back
			// unchanged. The negated cost is a change that saveLevel adds to the stored coins: 50
			// coins and a cost of 30 store 20.
			fsnow.saveLevel(fsnow.getLevel()-1,need*-1,fsnow.getScoreTotal());
			// Rewards 1 to 4 each add one to the matching power-up counter; any other value grants
			// nothing.
			if (reward==1){
				fsnow.setPu1(fsnow.getPu1()+1);
			}
			else if (reward==2){
				fsnow.setPu2(fsnow.getPu2()+1);
			}
			else if (reward==3){
				fsnow.setPu3(fsnow.getPu3()+1);
			}
			else if (reward==4){
				fsnow.setPu4(fsnow.getPu4()+1);
			}
			
			// nomor counts from one and save slots count from zero, so building 7 marks slot 6.
			fsnow.setBuilding(nomor-1,"1");
			fsnow.saveBuild();
		
			gameObject.SetActive(false);
			
			popup = theParent.buildpopup;
			// Stops any open tween still running on the popup before collapsing it to zero height,
			// so the hover animation does not grow it again after the building is hidden.
			HOTween.Kill(popup.transform);
			popup.transform.localScale=new Vector3(1,0,1);
			MapGameScript.Instance.showBuildfx(transform.position+new Vector3(0,0,-1));
		}
		else{
			return;
		}
		
		// Completion is checked only when the stored level is exactly 10, 20 and so on up to 80.
		// It uses the six slots that buildings shows at that level, so a stored level of 20 checks
		// slots 6 to 11.
		if (fsnow.getLevel()-1==10){
			if (fsnow.getbuilding(0)=="1" && fsnow.getbuilding(1)=="1" && fsnow.getbuilding(2)=="1"  
				 && fsnow.getbuilding(3)=="1" && fsnow.getbuilding(4)=="1" && fsnow.getbuilding(5)=="1"){
				MapGameScript.Instance.showComplete();
			}
		}
		else if (fsnow.getLevel()-1==20){
			if (fsnow.getbuilding(6)=="1" && fsnow.getbuilding(7)=="1" && fsnow.getbuilding(8)=="1"  
				 && fsnow.getbuilding(9)=="1" && fsnow.getbuilding(10)=="1" && fsnow.getbuilding(11)=="1"){
				MapGameScript.Instance.showComplete();
			}
		}
		else if (fsnow.getLevel()-1==30){
			if (fsnow.getbuilding(12)=="1" && fsnow.getbuilding(13)=="1" && fsnow.getbuilding(14)=="1"  
				 && fsnow.getbuilding(15)=="1" && fsnow.getbuilding(16)=="1" && fsnow.getbuilding(17)=="1"){
				MapGameScript.Instance.showComplete();
			}
		}
		else if (fsnow.getLevel()-1==40){
			if (fsnow.getbuilding(18)=="1" && fsnow.getbuilding(19)=="1" && fsnow.getbuilding(20)=="1"  
				 && fsnow.getbuilding(21)=="1" && fsnow.getbuilding(22)=="1" && fsnow.getbuilding(23)=="1"){
				MapGameScript.Instance.showComplete();
			}
		}
		else if (fsnow.getLevel()-1==50){
			if (fsnow.getbuilding(24)=="1" && fsnow.getbuilding(25)=="1" && fsnow.getbuilding(26)=="1"  
				 && fsnow.getbuilding(27)=="1" && fsnow.getbuilding(28)=="1" && fsnow.getbuilding(29)=="1"){
				MapGameScript.Instance.showComplete();
			}
		}
		else if (fsnow.getLevel()-1==60){
			if (fsnow.getbuilding(30)=="1" && fsnow.getbuilding(31)=="1" && fsnow.getbuilding(32)=="1"  
				 && fsnow.getbuilding(33)=="1" && fsnow.getbuilding(34)=="1" && fsnow.getbuilding(35)=="1"){
				MapGameScript.Instance.showComplete();
			}
		}
		else if (fsnow.getLevel()-1==70){
			if (fsnow.getbuilding(36)=="1" && fsnow.getbuilding(37)=="1" && fsnow.getbuilding(38)=="1"  
				 && fsnow.getbuilding(39)=="1" && fsnow.getbuilding(40)=="1" && fsnow.getbuilding(41)=="1"){
				MapGameScript.Instance.showComplete();
			}
		}
		else if (fsnow.getLevel()-1==80){
			if (fsnow.getbuilding(42)=="1" && fsnow.getbuilding(43)=="1" && fsnow.getbuilding(44)=="1"  
				 && fsnow.getbuilding(45)=="1" && fsnow.getbuilding(46)=="1" && fsnow.getbuilding(47)=="1"){
				MapGameScript.Instance.showComplete();
			}
		}
	}
	
	void OnMouseEnter(){
		if (theParent.isLevel){
			return;
		}
		
		if (options.Instance.getIsShow()){
			return;
		}
		
		if (cutscenebubble.Instance.getIsShow()){
			return;
		}
		
		popup = theParent.buildpopup;
		coin=theParent.fs.getCoin();
		lvlsetting = new levelsetting();
		
		need = lvlsetting.getNeedBuild(nomor);
		reward = lvlsetting.getRewardBuild(nomor);
		// The sprite name is built from the reward number, so reward 3 selects "pu3".
		theParent.txtneed.text=":"+need.ToString();
		theParent.powerup.SetSprite("pu"+reward.ToString());
		
		if (need>coin){
			theParent.txtnocoin.renderer.enabled=true;
		}
		else{
			theParent.txtnocoin.renderer.enabled=false;
		}
		
		theParent.powerup.SetSprite("pu"+reward.ToString());
		// The popup sits two units above the building and five lower on z. The clamps below cap y
		// at 30 and x at plus or minus 40, and set z to -1 when they apply. A building at (38, 29,
		// 0) gives (38, 31, -5), which becomes (38, 30, -1).
		popup.transform.position = transform.position+new Vector3(0,2,-5);

		//klw mnjji max y.
		if (popup.transform.position.y>=30){
			popup.transform.position = new Vector3(popup.transform.position.x,30,-1);
		}
		
		//klw mnjjid -x
		if (popup.transform.position.x<=-40){
			popup.transform.position = new Vector3(-40,popup.transform.position.y,-1);
		}
		
		//klw mnjjid +x
		if (popup.transform.position.x>=40){
			popup.transform.position = new Vector3(40,popup.transform.position.y,-1);
		}	
		
		popup.transform.localScale=new Vector3(1,0,1);
		popup.renderer.enabled=true;
		TweenParms parms = new TweenParms();
		parms.Prop("localScale", new Vector3(1,1,1));
		parms.Ease(EaseType.EaseOutBack);
	 	
		HOTween.To(popup.transform, 0.4f, parms);		
	}
	
	/// <summary>
	/// Unlike enter and press, this does not check the options panel or the cutscene bubble.
	/// </summary>
	void OnMouseExit(){
		if (theParent.isLevel){
			return;
		}
		
		popup = theParent.buildpopup;
		TweenParms parms = new TweenParms();
		parms.Prop("localScale", new Vector3(1,0,1));
		parms.Ease(EaseType.EaseInBack);
	 	
		HOTween.To(popup.transform, 0.4f, parms);
	}
}

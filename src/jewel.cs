using UnityEngine;
using System.Collections;
using Holoville.HOTween;

/// <summary>
/// A piece on the board: its type, variant and tile, the player's clicks and swaps, its falls and
/// its clear animation.
/// </summary>
public class jewel : MonoBehaviour {
	
	public tk2dSprite thesprite;
	public tk2dSprite theFrozenSprite;
	public tk2dSpriteAnimator theAnimation;
	public enum jewelVariant{
		normal, item, frozen, stone
	}
	
	private jewelVariant variant;
	private int jewelType;
	private string spritename;
	private tile thetile;
	private bool isChoosed;
	private bool bounce;
	private bool match4;
	private int matchDelay;
	private int matchDir;
	private bool aboveMatch;
	private ParticleSystem fx;
	
	void Awake(){
		// The frozen cover only shows after setFreeze.
		theFrozenSprite.renderer.enabled = false;
	}
	
	public int getJewelType(){
		return jewelType;
	}
	
	public void setJewelType(int t){
		jewelType = t;
		spritename = "jewel"+MainGameScript.Instance.getSpriteno(t);
		thesprite.SetSprite(spritename);
	}
	
	public jewelVariant getVariant(){
		return variant;
	}
	
	public void setVariant(jewelVariant v, int t){
		variant = v;
		// An item shows the sprite the HUD's item counter uses.
		if(v == jewelVariant.item){
			thesprite.SetSprite("jewel_item"+t);
		}
	}
	
	public void setStone(){
		// Type 0 is no colour, so a stone never matches.
		variant = jewelVariant.stone;
		jewelType = 0;
		thesprite.SetSprite("jewel_stone");
	}
	
	public void setFreeze(){
		variant = jewelVariant.frozen;
		theFrozenSprite.renderer.enabled = true;
	}
	
	public tile getTile(){
		return thetile;
	}
	
	public void setTile(tile t){
		thetile = t;
	}
	
	public bool getIsChoosed(){
		return isChoosed;
	}
	
	public void setIsChoosed(bool p){
		isChoosed = p;
	}
	
	public void setBounce(){
		bounce = true;
	}
	
	public bool getBounce(){
		return bounce;
	}
	
	public void setFx(ParticleSystem p){
		fx = p;
	}
	
	public ParticleSystem getFX(){
		return fx;
	}
	
	public void setMatch4(){
		match4 = true;
	}
	
	public void setMatchDelay(int d){
		matchDelay = d;
	}
	
	public void setMatchDir(int d){
		matchDir = d;
	}
	
	public void setAboveMatch(bool p){
		aboveMatch = p;
	}
	
	public void shine(){
		// A clip already playing is not restarted.
		if(!theAnimation.IsPlaying(spritename+"_kilau"))
			theAnimation.Play(spritename+"_kilau");
	}
	
	void OnMouseDown(){
		MainGameScript mgs = MainGameScript.Instance;
		if(!mgs.getisplaying() || mgs.getIsPaused() || mgs.getIsWin() || mgs.getIsLose() || mgs.getLockJewel()){
			return;
		}
		// The chosen jewel waits on a preswap tile; any other must rest on an idle one.
		if(thetile.getStatus() != tile.tileStatus.idle && !(isChoosed && thetile.getStatus() == tile.tileStatus.preswap)){
			return;
		}
		
		// An armed power-up fires on this jewel, then the cursor goes back to normal.
		powerups.puType pu = mgs.getPuType();
		if(pu != powerups.puType.none){
			if(pu == powerups.puType.pu1){
				powerups.Instance.doPU1(this);
			}else if(pu == powerups.puType.pu2){
				powerups.Instance.doPU2(this);
			}else if(pu == powerups.puType.pu3){
				powerups.Instance.doPU3(this);
			}else{
				powerups.Instance.doPU4(this);
			}
			mgs.setPuType(powerups.puType.none);
			mgs.resetCursor();
			return;
		}
		
		// Frozen jewels and stones do not move.
		if(variant == jewelVariant.frozen || variant == jewelVariant.stone){
			return;
		}
		
		// A second click on the chosen jewel unselects it, a click on its neighbour swaps the two,
		// and any other click moves the choice here.
		jewel first = mgs.getFirstJewel();
		if(mgs.getIsFirstChoosed() && first != null){
			unselect(first);
			if(first == this){
				return;
			}
			int dx = Mathf.Abs(first.getTile().getPosX() - thetile.getPosX());
			int dy = Mathf.Abs(first.getTile().getPosY() - thetile.getPosY());
			if(dx + dy == 1){
				StartCoroutine(swap(first));
				return;
			}
		}
		setIsChoosed(true);
		mgs.setFirstJewel(this);
		mgs.setIsFirstChoosed(true);
		thetile.setStatus(tile.tileStatus.preswap);
		soundmanager.Instance.jewel_click.Play();
	}
	
	private void unselect(jewel j){
		MainGameScript mgs = MainGameScript.Instance;
		j.setIsChoosed(false);
		mgs.setFirstJewel(null);
		mgs.setIsFirstChoosed(false);
		j.getTile().setStatus(tile.tileStatus.idle);
	}
	
	/// <summary>
	/// Both tiles stay swapping until the jewels rest, then turn idle so playing() clears the line
	/// on its next pass. Without a line the two swap back.
	/// </summary>
	IEnumerator swap(jewel other){
		tile t1 = thetile;
		tile t2 = other.getTile();
		t1.setStatus(tile.tileStatus.swapping);
		t2.setStatus(tile.tileStatus.swapping);
		slide(t2, 0.3f, 0f, EaseType.EaseOutQuad);
		other.slide(t1, 0.3f, 0f, EaseType.EaseOutQuad);
		yield return new WaitForSeconds(0.3f);
		
		if(inLine() || other.inLine()){
			MainGameScript.Instance.resetCascade();
		}else if(held() && other.held()){
			slide(t1, 0.3f, 0f, EaseType.EaseOutQuad);
			other.slide(t2, 0.3f, 0f, EaseType.EaseOutQuad);
			yield return new WaitForSeconds(0.3f);
		}
		rest();
		other.rest();
	}
	
	/// <summary>
	/// True while this jewel still stands on its tile; a power-up may clear it on the way.
	/// </summary>
	private bool held(){
		return thetile.getJewel() == this && thetile.getStatus() != tile.tileStatus.empty;
	}
	
	/// <summary>
	/// Come to rest: the tile turns idle, and an item or stone on row 0 leaves the board.
	/// </summary>
	private void rest(){
		if(held()){
			thetile.setStatus(tile.tileStatus.idle);
			land();
		}
	}
	
	/// <summary>
	/// True when this jewel stands in a row or column of three or more of its type.
	/// </summary>
	private bool inLine(){
		int x = thetile.getPosX();
		int y = thetile.getPosY();
		if(!same(x, y)){
			return false;
		}
		int h = 1;
		int v = 1;
		for(int i = x-1; same(i, y); i--) h++;
		for(int i = x+1; same(i, y); i++) h++;
		for(int i = y-1; same(x, i); i--) v++;
		for(int i = y+1; same(x, i); i++) v++;
		return h >= 3 || v >= 3;
	}
	
	/// <summary>
	/// A resting (or swapping) normal or frozen jewel of this type at x, y.
	/// </summary>
	private bool same(int x, int y){
		MainGameScript mgs = MainGameScript.Instance;
		if(x < 0 || y < 0 || x >= mgs.getTileX() || y >= mgs.getTileY()){
			return false;
		}
		tile t = mgs.getBoard()[x, y];
		jewel j = t.getJewel();
		if(j == null || j.getJewelType() != jewelType){
			return false;
		}
		if(t.getStatus() != tile.tileStatus.idle && t.getStatus() != tile.tileStatus.swapping){
			return false;
		}
		return j.getVariant() == jewelVariant.normal || j.getVariant() == jewelVariant.frozen;
	}
	
	/// <summary>
	/// Takes the target tile at once and tweens onto it, one unit nearer the camera.
	/// </summary>
	private void slide(tile target, float time, float delay, EaseType ease){
		setTile(target);
		target.setJewel(this);
		TweenParms parms = new TweenParms().Prop("position", target.transform.position+new Vector3(0,0,-1)).Ease(ease).Delay(delay);
		HOTween.To(transform, time, parms);
	}
	
	public IEnumerator moveTo(tile target, float time, float delay){
		// A bounced fall lands with an overshoot.
		slide(target, time, delay, bounce ? EaseType.EaseOutBack : EaseType.EaseOutQuad);
		yield return new WaitForSeconds(delay+time);
		bounce = false;
		rest();
	}
	
	/// <summary>
	/// An item resting on row 0 is collected, and a stone there is cleared. Only falls bring a
	/// stone down, since it can't be swapped.
	/// </summary>
	private void land(){
		MainGameScript mgs = MainGameScript.Instance;
		if(thetile.getPosY() != 0){
			return;
		}
		if(variant == jewelVariant.item){
			gameObject.layer = 2;
			thetile.setStatus(tile.tileStatus.empty);
			mgs.reduceItemWin(this);
		}else if(variant == jewelVariant.stone){
			gameObject.layer = 2;
			thetile.setStatus(tile.tileStatus.empty);
			mgs.StartCoroutine(mgs.destroyStone(this));
		}
	}
	
	public IEnumerator moveComplete(float delay){
		yield return new WaitForSeconds(delay);
		if(held()){
			thetile.setStatus(tile.tileStatus.idle);
		}
	}
	
	public void matchAnim(){
		StartCoroutine(matchAnim_());
	}
	
	/// <summary>
	/// A jewel of a 4-or-more match flies to the amulet and charges it by one; any other fades out
	/// while moving aside by matchDir. Then the jewel is destroyed.
	/// </summary>
	IEnumerator matchAnim_(){
		MainGameScript mgs = MainGameScript.Instance;
		yield return new WaitForSeconds(matchDelay*0.1f);
		if(variant == jewelVariant.frozen){
			Destroy(theFrozenSprite.gameObject);
		}
		TweenParms parms;
		if(match4){
			parms = new TweenParms().Prop("position", mgs.theAmulet.transform.position+new Vector3(0,0,-3)).Ease(EaseType.EaseInQuad);
			HOTween.To(transform, 0.7f, parms);
			yield return new WaitForSeconds(0.7f);
			mgs.addAmuletCnt();
		}else{
			parms = new TweenParms().Prop("position", transform.position+new Vector3(matchDir*3f,0,0)).Ease(EaseType.EaseOutQuad);
			HOTween.To(transform, 0.5f, parms);
			parms = new TweenParms().Prop("color", new Color(1,1,1,0)).Ease(EaseType.EaseOutQuad);
			HOTween.To(thesprite, 0.5f, parms);
			yield return new WaitForSeconds(0.5f);
		}
		Destroy(gameObject);
	}
}

/*
 * Holds one board cell's state: its status, colour type, grid position and the jewel on it. The
 * type picks a sprite name, and shine plays that name's _kilau animation. OnMouseEnter cancels
 * MainGameScript's first-jewel selection when the pointer enters a non-idle tile.
 */
using UnityEngine;

public class tile : MonoBehaviour {
	
	public tk2dSprite thesprite;
	public tk2dSpriteAnimator theAnimation;
	public enum tileStatus{
		idle,empty,waiting,waiting1,swapping,preswap, clearing , hidden
	}
	
	public enum tileType{
		white, blue, red, hidden
	}
	
	private tileStatus status;
	private tileType thetype;
	private jewel thejewel;
	private int jewelType;
	private string spritename;
	private int posx, posy;
	
	public tileStatus getStatus(){
		return status;
	}
	
	public void setStatus(tileStatus s){
		status = s;
	}
	
	public tileType getTileType(){
		return thetype;
	}
	
	public void setTileType(tileType param){
		thetype = param; 
		if(param == tileType.hidden){
			status = tileStatus.hidden;
			thesprite.renderer.enabled = false;
			
		}else if(param == tileType.blue){
			spritename = "tileblue";			
		}else if(param == tileType.red){
			spritename = "tilered";
		}else{
			spritename = "tile";
		}		
		
		thesprite.SetSprite(spritename);
	}
	
	
	/// <summary>
	/// Blue plays tileblue_kilau, stops it and parks it on frame 21; other types leave tile_kilau
	/// playing.
	/// </summary>
	public void setTileType1(tileType param){
		thetype = param; 		
		if(param == tileType.blue){
			theAnimation.Play("tileblue_kilau");
			theAnimation.Stop();
			theAnimation.SetFrame(21);
			spritename = "tileblue";
		}else{	
			theAnimation.Play("tile_kilau");
			spritename = "tile";
		}	
		
		thesprite.SetSprite(spritename);
	}
	
	
	public void emptyJewel(){
		thejewel = null;
	}
	
	public jewel getJewel(){
		return thejewel;
	}
	
	public void setJewel(jewel j){
		thejewel = j;
		// The jewel type is cached, so getJewelType still returns the last jewel's type after
		// emptyJewel. A null jewel throws here.
		jewelType = j.getJewelType();		
	}
	
	
	public void setPos(int x, int y){
		posx =x; posy = y;
		
	}
	
	public int getPosX(){
		return posx;
	}
	
	public int getPosY(){
		return posy;
	}
	
	public int getJewelType(){
		return jewelType;
	}
	
	public void shine(){
		// Starts the shine only when it is not already playing, so repeated calls don't restart
		// it.
		if(!theAnimation.IsPlaying(spritename+"_kilau"))
			theAnimation.Play(spritename+"_kilau");
	}
	
	void OnMouseEnter(){
		MainGameScript thescript = MainGameScript.Instance;			
		// Entering any non-idle tile while a first jewel is chosen clears the choice and resets
		// that jewel's tile to idle.
		if(status != tileStatus.idle){
			if(thescript.getIsFirstChoosed()){
				thescript.setIsFirstChoosed(false);
				jewel j = thescript.getFirstJewel();
				j.setIsChoosed(false);
				thescript.setFirstJewel(null);
				j.getTile().setStatus(tileStatus.idle);		
			}
		}
	}
}

/*
 * Handles clicks on a power-up button and runs the four power-up effects on the board held by
 * MainGameScript. OnMouseDown refuses unless play is running, unpaused, neither won nor lost, and
 * unlocked. It then arms this button's type, starts the cursor coroutine and uses one charge.
 * doPU1 to doPU4 take the chosen jewel and start a coroutine that plays effects and marks jewels
 * through createMatch1. Each coroutine holds the power-up lock until its final delay ends, so
 * OnMouseDown keeps refusing meanwhile.
 */
using UnityEngine;
using System.Collections;

public class powerups : MonoBehaviour {

	public tk2dSprite theSprite;
	public enum puType {none, pu1, pu2, pu3, pu4};
	/// <summary>
	/// The switch in OnMouseDown has no none case, so a button of type none does nothing once its
	/// checks pass.
	/// </summary>
	public powerups.puType theType;
	public tk2dClippedSprite puclip;
	
	
	private static powerups instance;
	
	/// <summary>
	/// Logs an error when no powerups has run Awake, but still returns null.
	/// </summary>
	public static powerups Instance {
		get
		{
			if (instance == null)
			{
				Debug.LogError("powerups instance does not exist");
			}
			return instance;
			
		}
	}
	private void Awake()
	{
		// Each Awake overwrites the static, so with several powerups objects the last one to wake
		// is used.
		instance = this;
		
	}



	public void setClip(float param){
	}

	public void OnMouseDown()
	{

		



		MainGameScript mgs = MainGameScript.Instance;




		// Each gate returns silently; an already armed power-up (type not none) blocks arming
		// another.
		if(!mgs.getisplaying() || mgs.getIsPaused() || mgs.getIsWin() || mgs.getIsLose()){
			return;
		}
		
		if(mgs.getLockJewel()){
			return;
		}    

		if(mgs.getPuLock()){
			return;
		}

		if(mgs.getPuType() != powerups.puType.none){
			return ;
		}


		switch(theType) {
			
		case powerups.puType.pu1:
			
			// The tutorial closes at these steps even when the count check below then refuses.
			if(mgs.tut.getSeq() == 6){
				mgs.tut.tutClose();
			}
				
			if(mgs.tut.getSeq() == 4){
				mgs.tut.tutClose();
			}
				
			// Like pu2 to pu4, pu1 refuses when its count is 0.
			if(mgs.getPu1() == 0) return;
			mgs.setPuType(theType);

			
			soundmanager.Instance.jewel_click.Play();

			// Started on this component, so the coroutine stops if this object is deactivated or
			// destroyed.
			StartCoroutine(mgs.setCursor(1));
			mgs.usePu1();
			break;
			
		case powerups.puType.pu2:
			
			if(mgs.tut.getSeq() == 8){
				mgs.tut.tutClose();
			}
			
			if(mgs.tut.getSeq() == 11){
				mgs.tut.tutClose();
			}
		
			if(mgs.getPu2() == 0){

				return;
			}
				
			soundmanager.Instance.jewel_click.Play();
			mgs.setPuType(theType);

			

			StartCoroutine(mgs.setCursor(2));
			
			mgs.usePu2();

			break;
			
		case powerups.puType.pu3:
			
			if(mgs.tut.getSeq() == 9){
				mgs.tut.tutClose();
			}
			
			if(mgs.tut.getSeq() == 12){
				mgs.tut.tutClose();
			}
				
			if(mgs.getPu3() == 0){

				return;
			}
			
			soundmanager.Instance.jewel_click.Play();
			mgs.setPuType(theType);

			StartCoroutine(mgs.setCursor(3));
			
			mgs.usePu3();
			break;
			
		case powerups.puType.pu4:
			
			if(mgs.tut.getSeq() == 10){
				mgs.tut.tutClose();
			}
			
			if(mgs.tut.getSeq() == 13){
				mgs.tut.tutClose();
			}
				
			if(mgs.getPu4() == 0){

				return;
			}
				
			soundmanager.Instance.jewel_click.Play();
			mgs.setPuType(theType);

			StartCoroutine(mgs.setCursor(4));
			mgs.usePu4();
			break;
		}


		
	}



	
	/// <summary>
	/// Each doPU method only starts its coroutine and returns at once; the effect finishes over
	/// later frames.
	/// </summary>
	public void doPU1(jewel thejewel1){
		
		StartCoroutine(doPU1_(thejewel1));
		
		
	}
	
	
	public void doPU2(jewel thejewel1){
		StartCoroutine(doPU2_(thejewel1));
		
		
	}
	
	public void doPU3(jewel thejewel1){
		StartCoroutine(doPU3_(thejewel1));
		
		
		
	}
	
	public void doPU4(jewel thejewel1){
		StartCoroutine(doPU4_(thejewel1));
		
		
		
	}
	
	
	/// <summary>
	/// Clears a 3×3 block centred on the chosen tile, skipping off-board, empty, non-idle and item
	/// cells. A jewel at (0, 0) touches only the four cells with x and y in 0..1. The lock is
	/// released 1.5 s after it is set.
	/// </summary>
	IEnumerator doPU1_(jewel thejewel1){

		MainGameScript mgs = MainGameScript.Instance;
		int posx = thejewel1.getTile().getPosX();
		int posy = thejewel1.getTile().getPosY();
		tile[,] board = mgs.getBoard();
		mgs.setPuLock(true);





		mgs.createPuFx(thejewel1, 1);
		
				soundmanager.Instance.pu1.Play();
		
		for(int i = 0; i < mgs.getTileX();i++){
			for(int j = 0; j < mgs.getTileY();j++){
				if(board[i, j].getTileType() == tile.tileType.hidden){
					continue;
				}
				
				if(board[i, j].getStatus() == tile.tileStatus.idle){
				}
			}			
		}			



		yield return new WaitForSeconds(0.5f);





		for(int x = posx - 1; x <= posx + 1; x++){
			for(int y = posy - 1; y <= posy + 1; y++){
				if(x >= 0 && x < mgs.getTileX()){
					if(y >= 0 && y < mgs.getTileY()){
						// Each cell has its own try, so an exception is printed and the scan moves
						// to the next cell.
						try{
							if(board[x, y].getJewel() == null){
								continue;
							}
							if(board[x, y].getStatus() == tile.tileStatus.idle){
								if(board[x, y].getJewel().getVariant() == jewel.jewelVariant.item){									
								}
								else{	
									mgs.createMatch1(board[x, y].getJewel());
								}
							}
						}
						catch(System.Exception  e){
							print (e.Message);
						}                        
					}
				}
			}
		}

		yield return new WaitForSeconds(1f);
		mgs.setPuLock(false);
		
	}
	
	
	/// <summary>
	/// Clears row posy in two passes. The first shows the effect on every non-hidden cell holding a
	/// jewel, whatever its status or variant. After 0.5 s the second calls createMatch1 only for
	/// idle, non-item jewels. Both passes space their cells 0.03 s apart.
	/// </summary>
	IEnumerator doPU2_(jewel thejewel1){

		MainGameScript mgs = MainGameScript.Instance;
		int posx = thejewel1.getTile().getPosX();
		int posy = thejewel1.getTile().getPosY();
		tile[,] board = mgs.getBoard();
		mgs.setPuLock(true);
		
		int i = 0;




		soundmanager.Instance.pu2.Play();




		for(i = 0; i < mgs.getTileX(); i++){
			if(board[i, posy].getStatus() == tile.tileStatus.hidden){
				continue;
			}
			try{
				jewel thejewel = board[i, posy].getJewel();
				
				if(thejewel == null){
					continue;
				}		
				
				mgs.createPuFx(thejewel, 2);

			}
			catch(System.Exception  e){
				print (e.Message);
			}

			// This wait sits outside the try because C# forbids yield return in a try block that
			// has a catch clause. The finally-only try below allows it.
			yield return new WaitForSeconds(0.03f);
		}

		yield return new WaitForSeconds(0.5f);
		try{


			for(i = 0; i < mgs.getTileX(); i++){

				if(board[i, posy].getStatus() == tile.tileStatus.hidden){
					continue;
				}

				// Cells are read fresh at each step, so the scan sees changes made during the
				// waits.
				jewel thejewel = board[i, posy].getJewel();
				
				if(thejewel == null){
					continue;
				}		
				
				if(board[i, posy].getStatus() == tile.tileStatus.idle){
					if(board[i, posy].getJewel().getVariant() == jewel.jewelVariant.item){											
					}
					else{
						mgs.createMatch1(thejewel);
						yield return new WaitForSeconds(0.03f);
					}
				}
				
			}
		}
		finally{
		}

		yield return new WaitForSeconds(1f);
		mgs.setPuLock(false);
	}
	
	
	/// <summary>
	/// pu4 clears every normal, non-item gem of the chosen gem's colour, the chosen gem among
	/// them. Matches are gathered during the scan and applied only afterwards, so the scan
	/// isn't disturbed by the board changing.
	/// </summary>
	IEnumerator doPU4_(jewel thejewel1){
		
		System.Collections.Generic.List<jewel> matchjewels = new System.Collections.Generic.List<jewel>();
	

		MainGameScript mgs = MainGameScript.Instance;
		int posx = thejewel1.getTile().getPosX();
		int posy = thejewel1.getTile().getPosY();
		tile[,] board = mgs.getBoard();
		mgs.setPuLock(true);



		mgs.createPuFx(thejewel1, 3);
		
		soundmanager.Instance.pu4.Play();
		
		for(int x = 0; x < mgs.getTileX(); x++){
			for(int y = 0; y < mgs.getTileY(); y++){
				if(board[x, y].getStatus() == tile.tileStatus.hidden){
					continue;
				}
				try{
					if(board[x, y].getJewel() == null){
						continue;
					}
					if(board[x, y].getStatus() == tile.tileStatus.idle){
						if(board[x, y].getJewel().getVariant() != jewel.jewelVariant.item){											
							
							if(board[x, y].getJewelType() == thejewel1.getJewelType()){

								jewel thejewel = board[x, y].getJewel();
								mgs.createPuFx(thejewel, 3);
								matchjewels.Add(thejewel);
								// Each match adds 0.03 s, so 10 matches spend 0.3 s scanning
								// before any is cleared, and the unlock comes 2 s after clearing.
								yield return new WaitForSeconds(0.03f);
							}	
						}
					}
				}
				finally{
				}
			}            
		}
		
		
		
		try{
			foreach(jewel j in matchjewels){
				mgs.createMatch1(j);
			}
		}
		catch(System.Exception  e){
			print (e.Message);
		}
		yield return new WaitForSeconds(2f);
		mgs.setPuLock(false);
	}
	
	
	/// <summary>
	/// Clears the row and column through the chosen jewel. Step i reads row cell (i, posy) and
	/// column cell (posx, i), with i running up to getTileX for both. The centre cell is reached
	/// when i equals posx and again when i equals posy, so it can enter matchjewels twice.
	/// </summary>
	IEnumerator doPU3_(jewel thejewel1){
		
		MainGameScript mgs = MainGameScript.Instance;
		


		System.Collections.Generic.List<jewel> matchjewels = new System.Collections.Generic.List<jewel>();
		int posx = thejewel1.getTile().getPosX();
		int posy = thejewel1.getTile().getPosY();
		tile[,] board = mgs.getBoard();
		mgs.setPuLock(true);





		soundmanager.Instance.pu3.Play();
		
		try{
			jewel thejewel;
			

			for(int i = 0; i < mgs.getTileX();i++){




				if(board[i, posy].getStatus() != tile.tileStatus.hidden){

					thejewel = board[i, posy].getJewel();
					
					if(thejewel == null){
					}
					else if(board[i, posy].getStatus() == tile.tileStatus.idle){
						if (thejewel.getVariant() == jewel.jewelVariant.item){							
						}
						else{
							mgs.createPuFx(thejewel, 4);
							matchjewels.Add(thejewel);
						}
					}
				}



				if(board[posx, i].getStatus()  != tile.tileStatus.hidden){
					thejewel = board[posx, i].getJewel();
					
					if(thejewel == null){
						// This continue also skips the 0.06 s wait for this step.
						continue;
					}		
					
					if(board[posx, i].getStatus() == tile.tileStatus.idle){
						if (thejewel.getVariant() == jewel.jewelVariant.item){							
						}
						else{	
							mgs.createPuFx(thejewel, 4);
							matchjewels.Add(thejewel);
						}
					}	
				}

				yield return new WaitForSeconds(0.06f);
				                                     
			}	 
			
			foreach(jewel j in matchjewels){
				mgs.createMatch1(j);
				
			}   
			
		}
		finally{
		}
		yield return new WaitForSeconds(2f);
		mgs.setPuLock(false);
		
	}
	
	

	
}

/*
 * Holds the settings for a single level and derives them from its number. Call setLevel first. It
 * stores the level and resets the counters, flags, timer, itemWin and itemWinType. It then picks a
 * stone value and a time tier from the level's range, derives pu1Jewel from the level modulo 5,
 * and takes the win-item count and itemX values from a per-level switch. Last, it turns the time
 * tier into seconds. The get methods only read what setLevel left, so before any call they return
 * the field defaults. getNeedBuild and getRewardBuild are fixed tables keyed by a build id and
 * ignore the level.
 */
using UnityEngine;

public class levelsetting : MonoBehaviour {

	/// <summary>
	/// Level last passed to setLevel; 0 until the first call.
	/// </summary>
	int currLevel;
	/// <summary>
	/// setLevel resets freeze and gold to 0 and never assigns them anything else, so getFreeze and
	/// getGold return 0 after any call.
	/// </summary>
	int freeze;
	/// <summary>
	/// 0 for levels up to 9; otherwise a value that falls from 230 to 190 as the level range rises.
	/// </summary>
	int stone;
	int gold;
	/// <summary>
	/// setLevel sets this to a tier, adds 0.5 and multiplies by 60 at its end. Tier 8 for levels 41
	/// to 50 becomes (8 + 0.5) × 60 = 510.
	/// </summary>
	float time;
	bool isFreeze;
	/// <summary>
	/// After setLevel this is true only for levels above 9, while isFreeze and isGold are always
	/// false.
	/// </summary>
	bool isStone;
	bool isGold;
	/// <summary>
	/// How many itemX fields, counting up from itemX1, the current level fills in.
	/// </summary>
	int itemWin;
	int itemWinType;
	/// <summary>
	/// itemX2 to itemX8 start at 0 and setLevel doesn't reset them. A level whose case sets fewer
	/// of them leaves the rest at whatever an earlier call stored. No case assigns itemX7 or
	/// itemX8.
	/// </summary>
	int itemX2;
	int itemX3;
	int itemX4;
	int itemX5;
	int itemX6;
	int itemX7;
	int itemX8;
	/// <summary>
	/// Fixed at 18; nothing in this class changes it.
	/// </summary>
	int pu1 = 18;
	/// <summary>
	/// Starts at 5 and isn't reset by setLevel. Levels 1, 2 and any level above 80 keep whatever
	/// value it already had.
	/// </summary>
	int itemX1 = 5;
	/// <summary>
	/// 1 until setLevel derives it from the level.
	/// </summary>
	int pu1Jewel = 1;




	public int getFreeze(){
		return freeze;
	}
	
	public int getStone(){
		return stone;
	}
	
	public int getGold(){
		return gold;
	}
	/// <summary>
	/// After setLevel, time holds whole seconds, so a level up to 5 returns 360.
	/// </summary>
	public int getTime(){
		// The cast drops any fractional part of the float.
		return (int)time;
	}
	
	public bool getisFreeze(){
		return isFreeze;
	}
	
	public bool getisStone(){
		return isStone;
	}
	public bool getisGold(){
		return isGold;
	}

	public int getCurrLevel(){

		return currLevel;
	}
	



	
	
	/// <summary>
	/// Rebuilds all level settings from lvl with no bounds check: 0 or a negative level takes the
	/// first branch of each ladder and matches no switch case. The stone and time ladders use the
	/// same ranges, except that time also splits levels up to 9 at 5.
	/// </summary>
	public void setLevel(int lvl){
		currLevel = lvl;

		freeze = 0;
		stone = 0;
		gold = 0;
		time = 4f;
		
		isFreeze = false;
		// Starts true and is cleared only in the first stone branch below, so every level above 9
		// has stones.
		isStone = true;
		isGold = false;

		// Reset here because levels with no switch case (1, 2, above 80) keep this 1. So do 3 and
		// 4, whose cases set only itemX1.
		itemWin = 1;
		itemWinType = 1;
		
		
		// Level 35 fails the first three tests and takes the <= 40 branch, so stone is 210; any
		// level above 60 gets 190.
		if(currLevel <= 9){
			
			isStone = false;
		}
		else if(currLevel <= 20){
			stone = 230;	
		}
		else if(currLevel <= 30){
			stone = 220;	
		}
		else if(currLevel <= 40){
			stone = 210;	
		}
		else if(currLevel <= 50){
			stone = 200;	
		}
		else if(currLevel <= 60){
			stone = 195;	
		}
		else{
			
			stone = 190;	
		}
		
		
		
		// Levels 51 to 60 and those above 60 both get 9, so both end at (9 + 0.5) × 60 = 570.
		if(currLevel <= 5){
			time = 5.5f;
		}
		else if(currLevel <= 9){
			time = 5f;
		}
		else if(currLevel <= 20){
			time = 5.7f;
		}
		else if(currLevel <= 30){
			time = 6.5f;
		}
		else if(currLevel <= 40){
			time = 7f;
		}
		else if(currLevel <= 50){
			time = 8f;
		}
		else if(currLevel <= 60){
			time = 9f;
		}
		else {
			time = 9f;
		}
		


		// Level 12 gives 12 % 5 = 2, and multiples of 5 give 0, which becomes 5 below. A negative
		// level keeps a non-positive remainder, because C# % takes the dividend's sign.
		pu1Jewel = currLevel%5;

		if(pu1Jewel == 0){
			pu1Jewel = 5;
		}

		// Remainder 4 (levels 4, 9, 14, ...) is replaced by a random value. The int overload of
		// Random.Range excludes its upper bound, so the result is 1, 2 or 3, and pu1Jewel is never
		// 4 after setLevel.
		if(pu1Jewel == 4){
			pu1Jewel = Random.Range(1,4);
		}





		// Each case sets itemWin to the number of itemX fields it assigns, and lists their values
		// in ascending order within 0 to 10. Level 20, for example, sets itemWin to 4 with 0, 4, 6
		// and 10.
		switch(currLevel){
		case 3:
			itemX1 = 1;
			break;  
		case 4:
			itemX1 = 4;
			break;   



		case 5:
			itemWin = 1;
			itemX1 = 1; 
			break;   
		case 6:
			itemWin = 1;
			itemX1 = 9; 
			break;   
		case 7:
			itemWin = 2;
			itemX1 = 1;
			itemX2 = 9; 
			break;   
		case 8:
			itemWin = 2;
			itemX1 = 2;
			itemX2 = 8; 
			break; 
		case 9:
			itemWin = 2;
			itemX1 = 1;
			itemX2 = 9; 
			break;   
		case 10:
			itemWin = 3;
			itemX1 = 1;
			itemX2 = 5;
			itemX3= 9; 
			break; 
		case 11:
			itemWin = 3;
			itemX1 = 2;
			itemX2 = 5;
			itemX3= 8;  
			break; 
		case 12:
			itemWin = 3;
			itemX1 = 0;
			itemX2 = 5;
			itemX3= 10;  
			break; 
			
		case 13:
			itemWin = 3;
			itemX1 = 2;
			itemX2 = 5;
			itemX3= 8;  
			break; 
		case 14:
			itemWin = 3;
			itemX1 = 1;
			itemX2 = 5;
			itemX3= 9;  
			break; 
		case 15:
			itemWin = 3;
			itemX1 = 0;
			itemX2 = 4;
			itemX3= 10;  
			break; 
		case 16:
			itemWin = 3;
			itemX1 = 1;
			itemX2 = 5;
			itemX3= 9;  
			break; 
		case 17:
			itemWin = 3;
			itemX1 = 1;
			itemX2 = 6;
			itemX3= 9; 
			break; 
		case 18:
			itemWin = 3;
			itemX1 = 3;
			itemX2 = 5;
			itemX3= 7; 
			break; 
		case 19:
			itemWin = 3;
			itemX1 = 1;
			itemX2 = 5;
			itemX3= 9; 
			break; 
		case 20:
			itemWin = 4;
			itemX1 = 0;
			itemX2 = 4;
			itemX3= 6;
			itemX4= 10; 
			break; 
			
			
		case 21:
			itemWin = 3;
			itemX1 = 2;
			itemX2 = 5;
			itemX3= 8; 
			break; 
		case 22:
			itemWin = 3;
			itemX1 = 2;
			itemX2 = 5;
			itemX3= 8;  
			break; 
		case 23:
			itemWin = 3;
			itemX1 = 2;
			itemX2 = 5;
			itemX3= 8;  
			break; 
		case 24:
			itemWin = 4;
			itemX1 = 0;
			itemX2 = 1;
			itemX3= 9;
			itemX4= 10;  
			break; 
		case 25:
			itemWin = 3;
			itemX1 = 3;
			itemX2 = 5;
			itemX3= 7; 
			break; 
		case 26:
			itemWin = 3;
			itemX1 = 2;
			itemX2 = 5;
			itemX3= 8;  
			break; 
		case 27:
			itemWin = 3;
			itemX1 = 0;
			itemX2 = 1;
			itemX3= 2;   
			break; 
		case 28:
			itemWin = 3;
			itemX1 = 2;
			itemX2 = 5;
			itemX3= 8; 
			break; 
		case 29:
			itemWin = 3;
			itemX1 = 3;
			itemX2 = 5;
			itemX3= 7;  
			break; 
		case 30:
			itemWin = 5;
			itemX1 = 2;
			itemX2 = 4;
			itemX3= 5;
			itemX4 = 6;
			itemX5= 8;   
			break; 
			
		case 31:
			itemWin = 4;
			itemX1 = 0;
			itemX2 = 3;
			itemX3= 7;
			itemX4 = 10;
			break; 
		case 32:
			itemWin = 4;
			itemX1 = 2;
			itemX2 = 3;
			itemX3= 7;
			itemX4 = 8;
			break; 
		case 33:
			itemWin = 4;
			itemX1 = 3;
			itemX2 = 4;
			itemX3= 6;
			itemX4 = 7;
			break; 
		case 34:
			itemWin = 4;
			itemX1 = 1;
			itemX2 = 2;
			itemX3= 8;
			itemX4 = 9;
			break; 
		case 35:
			itemWin = 4;
			itemX1 = 3;
			itemX2 = 4;
			itemX3= 6;
			itemX4 = 7;
			break; 
		case 36:
			itemWin = 4;
			itemX1 = 1;
			itemX2 = 2;
			itemX3= 8;
			itemX4 = 9;
			break; 
		case 37:
			itemWin = 4;
			itemX1 = 2;
			itemX2 = 4;
			itemX3= 6;
			itemX4 = 8;
			break; 
		case 38:
			itemWin = 4;
			itemX1 = 1;
			itemX2 = 2;
			itemX3= 8;
			itemX4 = 9;
			break; 
		case 39:
			itemWin = 4;
			itemX1 = 2;
			itemX2 = 3;
			itemX3= 7;
			itemX4 = 8;
			break; 
		case 40:
			itemWin = 4;
			itemX1 = 1;
			itemX2 = 2;
			itemX3= 8;
			itemX4 = 9;
			break; 
			
		case 41:
			itemWin = 4;
			itemX1 = 1;
			itemX2 = 2;
			itemX3= 3;
			itemX4 = 8;
			break; 
		case 42:
			itemWin = 4;
			itemX1 = 1;
			itemX2 = 3;
			itemX3= 7;
			itemX4 = 9;
			break; 
		case 43:
			itemWin = 4;
			itemX1 = 0;
			itemX2 = 4;
			itemX3= 5;
			itemX4 = 6;
			break; 
		case 44:
			itemWin = 4;
			itemX1 = 2;
			itemX2 = 3;
			itemX3= 4;
			itemX4 = 5;
			break; 
		case 45:
			itemWin = 4;
			itemX1 = 3;
			itemX2 = 4;
			itemX3= 6;
			itemX4 = 7;
			break; 
		case 46:
			itemWin = 4;
			itemX1 = 2;
			itemX2 = 4;
			itemX3= 6;
			itemX4 = 8;
			break; 
		case 47:
			itemWin = 5;
			itemX1 = 1;
			itemX2 = 2;
			itemX3= 5;
			itemX4 = 8;
			itemX5= 9;
			break; 
		case 48:
			itemWin = 5;
			itemX1 = 4;
			itemX2 = 5;
			itemX3= 6;
			itemX4 = 7;
			itemX5= 8;
			break; 
		case 49:
			itemWin = 4;
			itemX1 = 2;
			itemX2 = 3;
			itemX3= 7;
			itemX4 = 8;
			break; 
		case 50:
			itemWin = 5;
			itemX1 = 1;
			itemX2 = 2;
			itemX3= 5;
			itemX4 = 8;
			itemX5= 9;
			break; 
			
			
			
			
		case 51:
			itemWin = 4;
			itemX1 = 2;
			itemX2 = 3;
			itemX3= 7;
			itemX4 = 8;
			break; 
			

		case 52:
			itemWin = 5;
			itemX1 = 1;
			itemX2 = 2;
			itemX3= 5;
			itemX4 = 8;
			itemX5= 9;
			break; 
			
			
		case 53:
			itemWin = 5;
			itemX1 = 3;
			itemX2 = 4;
			itemX3= 5;
			itemX4 = 6;
			itemX5= 7;
			break; 
			
			
		case 54:
			itemWin = 5;
			itemX1 = 3;
			itemX2 = 4;
			itemX3= 5;
			itemX4 = 6;
			itemX5= 7;
			break; 
			
			
		case 55:
			itemWin = 4;
			itemX1 = 3;
			itemX2 = 4;
			itemX3= 6;
			itemX4 = 7;
			break; 
			
			
		case 56:
			itemWin = 5;
			itemX1 = 3;
			itemX2 = 4;
			itemX3= 5;
			itemX4 = 6;
			itemX5= 7;
			break; 
			
			
		case 57:
			itemWin = 6;
			itemX1 = 2;
			itemX2 = 3;
			itemX3= 4;
			itemX4 = 6;
			itemX5= 7;
			itemX6= 8;
			break; 
			
			
		case 58:
			itemWin = 6;
			itemX1 = 1;
			itemX2 = 2;
			itemX3= 3;
			itemX4 = 7;
			itemX5= 8;
			itemX6= 9;
			break; 
			
			
		case 59:
			itemWin = 5;
			itemX1 = 3;
			itemX2 = 4;
			itemX3= 5;
			itemX4 = 6;
			itemX5= 7;
			break; 
			
			
			
		case 60:
			itemWin = 6;
			itemX1 = 0;
			itemX2 = 1;
			itemX3= 2;
			itemX4 = 8;
			itemX5= 9;
			itemX6= 10;
			break; 
			
			
			
		case 61:
			itemWin = 2;
			itemX1 = 2;
			itemX2 = 8;
			break; 
			
			
			
		case 62:
			itemWin = 2;
			itemX1 = 0;
			itemX2 = 10;
			break; 
			
			
			
		case 63:
			itemWin = 2;
			itemX1 = 3;
			itemX2 = 7;			
			break; 
			
			
			
		case 64:
			itemWin = 2;
			itemX1 = 3;
			itemX2 = 4;			
			break; 
			
			
			
		case 65:
			itemWin = 2;
			itemX1 = 8;
			itemX2 = 9;			
			break; 
			
			
			
		case 66:
			itemWin = 2;
			itemX1 = 3;
			itemX2 = 7;			
			break; 
			
			
			
		case 67:
			itemWin = 2;
			itemX1 = 2;
			itemX2 = 8;			
			break; 
			
			
			
		case 68:
			itemWin = 2;
			itemX1 = 3;
			itemX2 = 7;			
			break; 
			
			
			
		case 69:
			itemWin = 2;
			itemX1 = 1;
			itemX2 = 2;			
			break; 
			
			
			
		case 70:
			itemWin = 3;
			itemX1 = 3;
			itemX2 = 7;			
			itemX3 = 8;			
			break; 
			
			
		case 71:
			itemWin = 2;
			itemX1 = 1;
			itemX2 = 2;			
			break; 
			
			
			
		case 72:
			itemWin = 2;
			itemX1 = 3;
			itemX2 = 8;			
			break; 
			
		case 73:
			itemWin = 2;
			itemX1 = 3;
			itemX2 = 7;			
			break; 
			
		case 74:
			itemWin = 2;
			itemX1 = 0;
			itemX2 = 4;			
			break; 
			
		case 75:
			itemWin = 2;
			itemX1 = 3;
			itemX2 = 4;			
			break; 
			
			
			
		case 76:
			itemWin = 3;
			itemX1 = 3;
			itemX2 = 4;			
			itemX3 = 6;			
			break; 
			
		case 77:
			itemWin = 3;
			itemX1 = 4;
			itemX2 = 6;			
			itemX3 = 8;			
			break; 
			
		case 78:
			itemWin = 3;
			itemX1 = 1;
			itemX2 = 5;			
			itemX3 = 9;			
			break; 
			
		case 79:
			itemWin = 3;
			itemX1 = 4;
			itemX2 = 5;			
			itemX3 = 6;			
			break; 
			
			
		case 80:
			itemWin = 4;
			itemX1 = 2;
			itemX2 = 3;			
			itemX3 = 7;			
			itemX4 = 8;			
			break; 
								
		}		
		
		
		// Runs once per call after the switch. time was just reassigned from a tier, so repeated
		// setLevel calls don't compound: level 7 gives (5 + 0.5) × 60 = 330.
		time+= 0.5f;
		time *= 60;



	}
	
	public int getItemWin(){
		return itemWin;
	}
	
	/// <summary>
	/// Returns the constant 1. setLevel only ever stores 1 in itemWinType, so this matches the
	/// field.
	/// </summary>
	public int getItemWinType(){
		return 1;
	}
	public int getPu1(){

		return pu1;
	}
	public int getItemX1(){
		return itemX1;
	}
	public int getItemX2(){
		return itemX2;
	}
	public int getItemX3(){
		return itemX3;
	}
	public int getItemX4(){
		return itemX4;
	}
	public int getItemX5(){
		return itemX5;
	}
	public int getItemX6(){
		return itemX6;
	}
	public int getItemX7(){
		return itemX7;
	}
	public int getItemX8(){
		return itemX8;
	}
	
	public int getPu1Jewel(){
		return pu1Jewel;
	}

	/// <summary>
	/// Fixed lookup from build id to a value from 1 to 10; id 36, for example, gives 10. Ids
	/// outside 1 to 48, including 0 and negatives, fall through to 1.
	/// </summary>
	public int getNeedBuild(int buildid){
		switch(buildid){
		case 1:
		   return 1;
		case 2:
		   return 2;
		case 3:
		   return 2;
		case 4:
		   return 3;
		case 5:
		   return 3;
		case 6:
		   return 4;
		case 7:
		   return 3;
		case 8:
		   return 5;
		case 9:
		   return 5;
		case 10:
		   return 6;
		case 11:
		   return 6;
		case 12:
		   return 6;
		case 13:
		   return 3;
		case 14:
		   return 5;
		case 15:
		   return 5;
		case 16:
		   return 6;
		case 17:
		   return 7;
		case 18:
		   return 7;
		case 19:
		   return 4;
		case 20:
		   return 6;
		case 21:
		   return 6;
		case 22:
		   return 7;
		case 23:
		   return 8;
		case 24:
		   return 9;
		case 25:
		   return 5;
		case 26:
		   return 7;
		case 27:
		   return 7;
		case 28:
		   return 7;
		case 29:
		   return 8;
		case 30:
		   return 9;
		case 31:
		   return 6;
		case 32:
		   return 8;
		case 33:
		   return 8;
		case 34:
		   return 9;
		case 35:
		   return 9;
		case 36:
		   return 10;
		case 37:
		   return 3;
		case 38:
		   return 3;
		case 39:
		   return 3;

		    
		case 40:
		   return 4;
		case 41:
		   return 4;
		case 42:
		   return 4;
		case 43:
		   return 4;
		case 44:
		   return 4;
		case 45:
		   return 4;
		case 46:
		   return 5;
		case 47:
		   return 5;
		case 48:
		   return 4;
		

			
		}		
		return 1;
	}
	
	/// <summary>
	/// Fixed lookup from build id to a value from 1 to 4. Within each block of six ids (1 to 6, 7
	/// to 12, up to 43 to 48) the value never decreases. Unknown ids return 4, not the 1 that
	/// getNeedBuild falls back to.
	/// </summary>
	public int getRewardBuild(int buildid){
		switch(buildid){
		case 1:
		   return 1;
		case 2:
		   return 1;
		case 3:
		   return 1;
		case 4:
		   return 2;
		case 5:
		   return 2;
		case 6:
		   return 2;
		case 7:
		   return 1;
		case 8:
		   return 1;
		case 9:
		   return 2;
		case 10:
		   return 2;
		case 11:
		   return 3;
		case 12:
		   return 3;
		case 13:
		   return 1;
		case 14:
		   return 2;
		case 15:
		   return 2;
		case 16:
		   return 3;
		case 17:
		   return 3;
		case 18:
		   return 4;
		case 19:
		   return 1;
		case 20:
		   return 2;
		case 21:
		   return 3;
		case 22:
		   return 3;
		case 23:
		   return 4;
		case 24:
		   return 4;
		case 25:
		   return 1;
		case 26:
		   return 2;
		case 27:
		   return 3;
		case 28:
		   return 3;
		case 29:
		   return 4;
		case 30:
		   return 4;
		case 31:
		   return 2;
		case 32:
		   return 2;
		case 33:
		   return 3;
		case 34:
		   return 3;
		case 35:
		   return 4;
		case 36:
		   return 4;
		case 37:
		   return 1;
		case 38:
		   return 1;
		case 39:
		   return 2;
		case 40:
		   return 2;
		case 41:
		   return 3;
		case 42:
		   return 4;
		case 43:
		   return 1;
		case 44:
		   return 1;
		case 45:
		   return 1;
		case 46:
		   return 2;
		case 47:
		   return 3;
		case 48:
		   return 4;
		

		}		
		return 4;
	}
}

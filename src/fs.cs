/*
 * Keeps save data in text files of one value per line under Application.persistentDataPath. Each
 * player has three files named from the player name: level, coins and score; fifteen tutorial
 * flags; and power-up counts with 48 building flags. Shared files hold the current player, the
 * player list and the preferences. setPlayer must run before any per-player call because it sets
 * the three paths. Building flags, power-ups, preferences and tutorial flags live in fields until
 * their save method runs, while level, coins and score are read from disk on each call.
 */
using UnityEngine;
using System;
using System.IO;

public class fs : MonoBehaviour {
	private string playername;
	private string playerFile;
	private string buildFile;
	private string hintFile;
	private float musicvol=0.7f;
	private float soundvol=0.6f;
	private int fullscreen=1;
	private int zen=0;
	private int hint=1;
	
	private int tutseq1=0;
	private int tutseq2=0;
	private int tutseq3=0;
	private int tutseq4=0;
	private int tutseq5=0;
	private int tutseq6=0;
	private int tutseq7=0;
	private int tutseq8=0;
	private int tutseq9=0;
	private int tutseq10=0;
	private int tutseq11=0;
	private int tutseq12=0;
	private int tutseq13=0;
	private int tutseq14=0;
	private int tutseq15=0;
	
	/// <summary>
	/// One flag per building slot from 0 to 47: "1" once bought, "0" otherwise.
	/// </summary>
	string[] build = new string[48];
	private int pu1=0;
	private int pu2=0;
	private int pu3=0;
	private int pu4=0;
	private int pubesar=0;
	
	public void createLoc(){
		// Makes the save folder on a first run; nothing happens when it exists.
		Directory.CreateDirectory(Application.persistentDataPath);
	}
	
	/// <summary>
	/// With p = "p1" the files are p1.dat, hintp1.dat and buildp1.dat in the data folder; the name
	/// is used verbatim.
	/// </summary>
	public void setPlayer(string p){
		playername = p;
		playerFile = Application.persistentDataPath+"/"+p+".dat";
		hintFile = Application.persistentDataPath+"/hint"+p+".dat";
		buildFile = Application.persistentDataPath+"/build"+p+".dat";
	}
	
	/// <summary>
	/// Every flag is cleared to "0" first, so a missing file means nothing is bought; the power-up
	/// counts then keep their current values. An existing file needs at least 53 lines: five
	/// counters, then the 48 flags in slot order.
	/// </summary>
	public void getBuild(){
		for (int i=0;i<48;i++){
			build[i]="0";
		}
		
		if (File.Exists(buildFile)){
			string[] lines = File.ReadAllLines(buildFile);
			pu1 = int.Parse(lines[0]);
			pu2 = int.Parse(lines[1]);
			pu3 = int.Parse(lines[2]);
			pu4 = int.Parse(lines[3]);
			pubesar = int.Parse(lines[4]);

			for (int i=0;i<48;i++){
				build[i]=lines[5+i];
			}	
		}

	}
	
	public int getPu1(){
		return pu1;
	}
	
	public int getPu2(){
		return pu2;
	}
	
	public int getPu3(){
		return pu3;
	}
	
	public int getPu4(){
		return pu4;
	}
	
	public int getPuBesar(){
		return pubesar;
	}
	
	/// <summary>
	/// buildid must be 0 to 47; other values throw IndexOutOfRangeException.
	/// </summary>
	public string getbuilding(int buildid){
		return build[buildid];
	}
	
	public void setPu1(int param){
		pu1 = param;
	}
	
	public void setPu2(int param){
		pu2 = param;
	}
	
	public void setPu3(int param){
		pu3 = param;
	}
	
	public void setPu4(int param){
		pu4 = param;
	}
	
	public void setPuBesar(int param){
		pubesar = param;
	}
	
	public void setBuilding(int buildid, string param){
		build[buildid] = param;
		saveBuild();
	}
	
	/// <summary>
	/// WriteAllText truncates the file, and the appends follow the order getBuild reads: pu1, pu2,
	/// pu3, pu4, pubesar, then the 48 flags.
	/// </summary>
	public void saveBuild(){
			File.WriteAllText(buildFile, pu1+"\n");
			File.AppendAllText(buildFile, pu2+"\n");
			File.AppendAllText(buildFile, pu3+"\n");
			File.AppendAllText(buildFile, pu4+"\n");
			File.AppendAllText(buildFile, pubesar+"\n");
			for (int i=0;i<48;i++){
				File.AppendAllText(buildFile, build[i]+"\n");
			}	
	}
	
	/// <summary>
	/// The argument is ignored, so every call returns the stored total score.
	/// </summary>
	public int getScore(int i){
		return getScoreTotal();
	}
	
	/// <summary>
	/// coins is a change, not a total, and is added to the stored amount. Nothing is written when
	/// the player file is missing.
	/// </summary>
	public void saveLevel(int lvl, int coins, int score){
		// The stored coins must be read here, before WriteAllText below truncates the file.
		coins+=getCoin();
		if (File.Exists(playerFile)){
			File.WriteAllText(playerFile, lvl+"\n");
			File.AppendAllText(playerFile, coins+"\n");
			File.AppendAllText(playerFile, score+"\n");
		}
	}
	
	/// <summary>
	/// Returns the whole text of currplay.dat, or an empty string when the file does not exist.
	/// </summary>
	public string getPlayer(){
		string foldpath = Application.persistentDataPath+"/";
		string playername="";
		if (File.Exists(foldpath+"currplay.dat")){
			playername = File.ReadAllText(foldpath+"currplay.dat");
		}
		return playername;
	}
	
	/// <summary>
	/// True only when some line of playlist.dat equals the name exactly.
	/// </summary>
	public bool getPlayerExist(string player){
		string foldpath = Application.persistentDataPath+"/";
		bool exist=false;
		if (File.Exists(foldpath+"playlist.dat")){
			string[] lines = File.ReadAllLines(foldpath+"playlist.dat");
			foreach (string l in lines){
				if (player == l){
					exist = true;
				}
			}
		}
		return exist;
	}
	
	public void changePlayer(){
		string foldpath = Application.persistentDataPath+"/";
		File.WriteAllText(foldpath+"currplay.dat", playername);

	}
	
	/// <summary>
	/// Returns five entries: names fill the first slots in list order, and unused slots stay empty
	/// strings.
	/// </summary>
	public string[] getPlayerList(){
		string foldpath = Application.persistentDataPath+"/";
		string[] lines = new string[5];
		for (int i=0;i<5;i++){
			lines[i]=string.Empty;
		}
		
		int ctr=0;
		if (File.Exists(foldpath+"playlist.dat")){
			string[] filelines = File.ReadAllLines(foldpath+"playlist.dat");
			foreach (string l in filelines){
				lines[ctr]=l;
				ctr++;
			}
		}
		return lines;
	}
	
	/// <summary>
	/// setPlayer must be called first. The player file starts at stored level 0, which getLevel
	/// reports as 1. The hint file gets only seven zero lines, so readTutSeq reads flags 8 to 15 as
	/// 0 until saveTutSeq writes all fifteen.
	/// </summary>
	public void createPlayer(){

		
		File.WriteAllText(playerFile, "0"+"\n");//current level
		File.AppendAllText(playerFile,"0"+"\n");//coin
		File.AppendAllText(playerFile,"0"+"\n");
		File.WriteAllText(hintFile,"0"+"\n");
		File.AppendAllText(hintFile,"0"+"\n");
		File.AppendAllText(hintFile,"0"+"\n");
		File.AppendAllText(hintFile,"0"+"\n");
		File.AppendAllText(hintFile,"0"+"\n");
		File.AppendAllText(hintFile,"0"+"\n");
		File.AppendAllText(hintFile,"0"+"\n");
		changePlayer();
		
		string foldpath = Application.persistentDataPath+"/";
		File.AppendAllText(foldpath+"playlist.dat", playername+"\n");
	}
	
	/// <summary>
	/// urutan is a zero-based index into playlist.dat. The first remaining name becomes the current
	/// player, and setPlayer also repoints this object's paths to it. The list is then rewritten
	/// without the removed name or any empty line. If no name remains, neither currplay.dat nor
	/// playlist.dat exists afterwards.
	/// </summary>
	public void deletePlayer(int urutan){
		string foldpath = Application.persistentDataPath+"/";
		if (File.Exists(foldpath+"playlist.dat")){
			string[] lines = File.ReadAllLines(foldpath+"playlist.dat");
			File.Delete(foldpath+lines[urutan]+".dat");
			File.Delete(foldpath+"hint"+lines[urutan]+".dat");
			File.Delete(foldpath+"build"+lines[urutan]+".dat");
			File.Delete(foldpath+"currplay.dat");
			lines[urutan]=string.Empty;

			foreach (string l in lines){
				if (l != string.Empty){
					setPlayer(l);
					changePlayer();
					break;
				}
			}	

			File.Delete(foldpath+"playlist.dat");
			foreach (string newl in lines){
				if (newl != string.Empty){
					File.AppendAllText(foldpath+"playlist.dat", newl+"\n");
				}
				
			}

			
		}
	}
	
	/// <summary>
	/// Reads the five values in the order setOptions writes them. Without prefs.dat the current
	/// field values stay.
	/// </summary>
	public void getOptions(){
		string foldpath = Application.persistentDataPath+"/";
		if (File.Exists(foldpath+"prefs.dat")){
			string[] lines = File.ReadAllLines(foldpath+"prefs.dat");
			musicvol = float.Parse(lines[0]);
			soundvol = float.Parse(lines[1]);
			fullscreen = int.Parse(lines[2]);
			zen = int.Parse(lines[3]);
			hint = int.Parse(lines[4]);
		}
	}

	public float getMusicVol(){
		return musicvol;
	}
	
	public float getSoundVol(){
		return soundvol;
	}
	
	public int getFullScreen(){
		return fullscreen;
	}
	
	public int getZen(){
		return zen;
	}
	
	public int getHint(){
		return hint;
	}

	public void setMusicVol(float param){
		musicvol=param;
	}
	
	public void setSoundVol(float param){
		soundvol=param;
	}
	
	public void setFullScreen(int param){
		fullscreen=param;
	}
	
	public void setZen(int param){
		zen=param;
	}
	
	public void setHint(int param){
		hint=param;
	}
	
	public void setOptions(){
		string prefsfile = Application.persistentDataPath+"/prefs.dat";
		File.WriteAllText(prefsfile, musicvol+"\n");
		File.AppendAllText(prefsfile, soundvol+"\n");
		File.AppendAllText(prefsfile, fullscreen+"\n");
		File.AppendAllText(prefsfile, zen+"\n");
		File.AppendAllText(prefsfile, hint+"\n");
	}

	/// <summary>
	/// Returns the stored level plus one, so a stored 9 gives 10 and a missing file gives 1.
	/// Callers subtract one to get the stored value.
	/// </summary>
	public int getLevel(){
		int level=0;
		if (File.Exists(playerFile)){
			string[] lines = File.ReadAllLines(playerFile);
			level = int.Parse(lines[0]);
		}
		return level+1;
	}
	
	public int getScoreTotal(){
		int score=0;
		if (File.Exists(playerFile)){
			string[] lines = File.ReadAllLines(playerFile);
			score = int.Parse(lines[2]);
		}
		return score;
	}
	
	/// <summary>
	/// Read from disk on every call; 0 when the player file is missing.
	/// </summary>
	public int getCoin(){
		int coin=0;
		if (File.Exists(playerFile)){
			string[] lines = File.ReadAllLines(playerFile);
			coin = int.Parse(lines[1]);
		}
		return coin;
	}
	
	public void readTutSeq(){
		if (File.Exists(hintFile)){
			string[] lines = File.ReadAllLines(hintFile);
			tutseq1 = int.Parse(lines[0]);
			tutseq2 = int.Parse(lines[1]);
			tutseq3 = int.Parse(lines[2]);
			tutseq4 = int.Parse(lines[3]);
			tutseq5 = int.Parse(lines[4]);
			tutseq6 = int.Parse(lines[5]);
			tutseq7 = int.Parse(lines[6]);
			try{
				tutseq8 = int.Parse(lines[7]);
			}
			catch (Exception e){
				tutseq8 =0;
			}
			
			try{
				tutseq9 = int.Parse(lines[8]);
			}
			catch (Exception e){
				tutseq9 =0;
			}
			
			try{
				tutseq10 = int.Parse(lines[9]);
			}
			catch (Exception e){
				tutseq10 =0;
			}
			
			try{
				tutseq11 = int.Parse(lines[10]);
			}
			catch (Exception e){
				tutseq11 =0;
			}
			
			try{
				tutseq12 = int.Parse(lines[11]);
			}
			catch (Exception e){
				tutseq12 =0;
			}
			
			try{
				tutseq13 = int.Parse(lines[12]);
			}
			catch (Exception e){
				tutseq13 =0;
			}
			
			try{
				tutseq14 = int.Parse(lines[13]);
			}
			catch (Exception e){
				tutseq14 =0;
			}
			
			try{
				tutseq15 = int.Parse(lines[14]);
			}
			catch (Exception e){
				tutseq15 =0;
			}
			
		}
	}
	
	/// <summary>
	/// Flags are numbered 1 to 15; any other number returns 0.
	/// </summary>
	public int getTutSeq(int no){
		switch(no){
			case 1 :
				return tutseq1;
			case 2 :
				return tutseq2;
			case 3 :
				return tutseq3;
			case 4 :
				return tutseq4;
			case 5 :
				return tutseq5;
			case 6 :
				return tutseq6;
			case 7 :
				return tutseq7;
			case 8 :
				return tutseq8;
			case 9 :
				return tutseq9;
			case 10 :
				return tutseq10;
			case 11 :
				return tutseq11;
			case 12 :
				return tutseq12;
			case 13 :
				return tutseq13;
			case 14 :
				return tutseq14;
			case 15 :
				return tutseq15;		
			default : 
				return 0;
		}
	}
	
	/// <summary>
	/// Any other number is ignored. The change stays in memory until saveTutSeq runs.
	/// </summary>
	public void setTutSeq(int no, int val){
		switch(no){
			case 1 :
				tutseq1 = val;break;
			case 2 :
				tutseq2 = val;break;
			case 3 :
				tutseq3 = val;break;
			case 4 :
				tutseq4 = val;break;
			case 5 :
				tutseq5 = val;break;
			case 6 :
				tutseq6 = val;break;
			case 7 :
				tutseq7 = val;break;
			case 8 :
				tutseq8 = val;break;
			case 9 :
				tutseq9 = val;break;
			case 10 :
				tutseq10 = val;break;
			case 11 :
				tutseq11 = val;break;
			case 12 :
				tutseq12 = val;break;
			case 13 :
				tutseq13 = val;break;
			case 14 :
				tutseq14 = val;break;
			case 15 :
				tutseq15 = val;break;		
		}
	}
	
	public void saveTutSeq(){
		File.WriteAllText(hintFile,tutseq1+"\n");
		File.AppendAllText(hintFile,tutseq2+"\n");
		File.AppendAllText(hintFile,tutseq3+"\n");
		File.AppendAllText(hintFile,tutseq4+"\n");
		File.AppendAllText(hintFile,tutseq5+"\n");
		File.AppendAllText(hintFile,tutseq6+"\n");
		File.AppendAllText(hintFile,tutseq7+"\n");
		
		File.AppendAllText(hintFile,tutseq8+"\n");
		File.AppendAllText(hintFile,tutseq9+"\n");
		File.AppendAllText(hintFile,tutseq10+"\n");
		File.AppendAllText(hintFile,tutseq11+"\n");
		File.AppendAllText(hintFile,tutseq12+"\n");
		File.AppendAllText(hintFile,tutseq13+"\n");
		File.AppendAllText(hintFile,tutseq14+"\n");
		File.AppendAllText(hintFile,tutseq15+"\n");
	}
}

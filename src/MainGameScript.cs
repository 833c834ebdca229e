/*
 * Runs one level of a match-three board in Unity, from loading progress to saving the result.
 * Start reads saved progress and level settings, hands out power-up charges, and picks music and
 * background. MainGameLoop then builds the board from level text files, plays the intro, runs play
 * and shows the result. During play several coroutines share the board array and the flags below:
 * playing finds and clears runs, dropJewel and dropNewJewel refill gaps, doClock counts time,
 * cekWin watches the goals, and cekHint shows hints or reshuffles. Each tile's status (idle,
 * empty, waiting, waiting1) carries it through clearing, falling and landing, and every scan reads
 * it. Other scripts reach this one through the static Instance and its getters and setters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class MainGameScript : MonoBehaviour
{
	
	/// <summary>
	/// Prefabs cloned at run time: jewels for every jewel spawned, tiles once per board cell.
	/// </summary>
	public jewel jewels;
	public tile tiles;
	/// <summary>
	/// Its position anchors the grid, since cell (0,0) lands on it; its own renderer is hidden in
	/// Start.
	/// </summary>
	public tk2dSprite bltile;
	public levelsetting lvlSetting;
	public taskwindow taskwindow;
	public tk2dTextMesh baseText;
	
	/// <summary>
	/// doClock narrows the clip rect of this bar to the fraction of the level time that is left.
	/// </summary>
	public tk2dClippedSprite timebar;
	public tk2dTextMesh txtItemCnt;
	public tk2dTextMesh txtLevel;
	public tk2dTextMesh txtScore;
	public tk2dSpriteAnimator hint;
	/// <summary>
	/// An arrow animator that cekHint and showJewelHint move next to a jewel or a power-up button
	/// and later park off screen.
	/// </summary>
	public tk2dSpriteAnimator hintJewel;
	public fs fs;
	public options theOptions;
	public buttons btnOptions;
	public tk2dSprite match4Pos;
	/// <summary>
	/// Collected item jewels fly to this point in reduceItemWin; its own renderer is hidden in
	/// Start.
	/// </summary>
	public tk2dSprite itempos;
	
	public tk2dTextMesh txtnomore;
	
	public EffectManager txtEffectStart;
	public EffectManager txtEffectEnd;
	public EffectManager txtEffectTimeup;
	
	/// <summary>
	/// Cursor sprites; setCursor makes the one for the active power-up follow the mouse.
	/// </summary>
	public tk2dSprite curPu1;
	public tk2dSprite curPu2;
	public tk2dSprite curPu3;
	public tk2dSprite curPu4;
	public tk2dTextMesh txtpu1;
	public tk2dTextMesh txtpu2;
	public tk2dTextMesh txtpu3;
	public tk2dTextMesh txtpu4;
	public Texture2D gameCursor;

	/// <summary>
	/// Particle prefabs that are cloned when needed; the clones are stopped and destroyed by the
	/// code that spawns them, while amulet_fxFull is played in place.
	/// </summary>
	public ParticleSystem pu1_fxBase;
	public ParticleSystem pu2_fxBase;
	public ParticleSystem pu3_fxBase;
	public ParticleSystem pu4_fxBase;
	public ParticleSystem cascade_fxbase;
	public ParticleSystem amulet_fxbase;
	public ParticleSystem amulethit_fxbase;
	public ParticleSystem jewelstart_fxbase;
	public ParticleSystem item_fxbase;
	public ParticleSystem amulet_fxFull;
	public ParticleSystem pufull_fx;	
	public ParticleSystem amulethit2_fxbase;
	public ParticleSystem pumissile_fxbase;
	public ParticleSystem matchblue_fxbase;
	public ParticleSystem matchred_fxbase;
	public ParticleSystem matchstone_fxbase;
	public ParticleSystem matchfrozen_fxbase;
	
	public tk2dTextMesh fntFontastique;
	
	public tk2dSprite goSprite;
	
	/// <summary>
	/// Its sprite frame shows amulet progress as amuletfull minus amuletcnt, so frame 0 means full.
	/// </summary>
	public amulet theAmulet;
	
	public powerups thePu1;
	public powerups thePu2;
	public powerups thePu3;
	public powerups thePu4;
	public tutorials tut;
	
	public tk2dSprite bg;
	/// <summary>
	/// A side panel that slides from x -64 in to -38 when the level starts and back out in
	/// showResult.
	/// </summary>
	public tk2dSprite kiri;
	
	/// <summary>
	/// Goal indicators. They start at scale 0 until initJewels shows them, and each check sprite
	/// turns on when its counter reaches zero.
	/// </summary>
	public tk2dSprite targetblue;
	public tk2dTextMesh txtbluecnt;
	public tk2dSprite targetred;
	public tk2dTextMesh txtredcnt;
	public tk2dSprite itemsprite;
	
	public tk2dSprite bluechk;
	public tk2dSprite redchk;
	public tk2dSprite itemchk;
	
	public tk2dTextMesh txtrelaxed;
	public buildings buildings;
	
	/// <summary>
	/// Set in Awake; the most recently awakened instance is the one returned.
	/// </summary>
	private static MainGameScript instance;
	
	public static MainGameScript Instance
	{
		get
		{
			return instance;
		}
	}
	
	/// <summary>
	/// Stored for other scripts through setPuType and getPuType.
	/// </summary>
	private powerups.puType puType;

	/// <summary>
	/// Selection state for the first jewel of a swap, together with firstJewel; unselectJewel
	/// clears both when a selected jewel is matched or moved.
	/// </summary>
	private bool isFirstChoosed=false;
	
	/// <summary>
	/// An 11 by 11 board; tilewidth is the world distance between cell centres, and every scan
	/// loops over these bounds.
	/// </summary>
	private int tilex=11;
	private int tiley=11;
	private float tilewidth=6f;
	
	/// <summary>
	/// While isPaused is true, playing and dropNewJewel idle. showOption sets it and setPaused
	/// clears it.
	/// </summary>
	private bool isPaused=false;
	/// <summary>
	/// puLock is held for the whole amulet run in startAmulet; other scripts read it through
	/// getPuLock.
	/// </summary>
	private bool puLock=false;
	/// <summary>
	/// While amuletlock is set, addAmuletCnt still counts but leaves the amulet frame alone, so the
	/// amulet animation started by startAmulet is not overwritten.
	/// </summary>
	private bool amuletlock=false;
	/// <summary>
	/// Neither flag is ever reset to false here; most loops stop as soon as either one becomes
	/// true.
	/// </summary>
	private bool isLose = false;
	private bool isWin = false;
	
	private ParticleSystem pu_fx;
	/// <summary>
	/// freezeCnt stays -1 until initJewels finds a frozen cell and then becomes 1, which queues the
	/// frozen tutorial. stoneCnt counts new jewels down to the next stone.
	/// </summary>
	private int freezeCnt=-1;
	private int stoneCnt=-1;
	private int goldCnt=-1;
	
	/// <summary>
	/// lockJewel is read by other scripts through getLockJewel, and it pauses the hint countdown.
	/// It is set at startup and during a reshuffle.
	/// </summary>
	private bool lockJewel=false;

	/// <summary>
	/// Stays true until playing sees a win or loss on a settled board; dropNewJewel, doShine and
	/// cekHint loop on it.
	/// </summary>
	private bool isplaying = true;
	/// <summary>
	/// Time values in seconds. timeLeft and timeLevel come from the level settings, and timeplay
	/// keeps rising even in zen mode.
	/// </summary>
	private float timeLeft;
	private float timeplay = 0f;
	private int timeLevel;
	private int currScore=0;
	
	/// <summary>
	/// True while doNomoreMove rebuilds the board; playing and doShine skip their work during that
	/// time.
	/// </summary>
	private bool isNomoremove=false;
	/// <summary>
	/// Seconds without a match before a hint appears; every createMatch call puts it back to 15.
	/// </summary>
	private int hintctr=15;
	
	/// <summary>
	/// The number of addAmuletCnt calls that fills the amulet.
	/// </summary>
	private int amuletfull = 48;
	
	private int scoretotal;
	private int currLevel = 0;
	
	/// <summary>
	/// itemWin counts the items still to collect, and the level is won only when it reaches 0 after
	/// every coloured tile has been cleared. itemWinType picks the item sprite and variant.
	/// </summary>
	private int itemWin;
	private int itemWinType;
	private int amuletcnt=0;
	
	private int pu1=0;
	private int pu2=0;
	private int pu3=0;
	private int pu4=0;
	private int pu1base=0;
	private int pu1Jewelno=1;
	
	private bool isTaskOut = false;
	
	/// <summary>
	/// In zen mode timeLeft never drops. isCursor keeps the follow loop in setCursor running.
	/// </summary>
	private bool itemshow;
	private bool isZen;
	private bool isCursor;
	/// <summary>
	/// Coloured tiles still to clear. A red tile counts in both bluecnt and redcnt, because
	/// clearing it once turns it blue and clearing it again turns it white.
	/// </summary>
	private int bluecnt;
	private int redcnt;
	private bool ischeat;
	
	/// <summary>
	/// Jewels found by the current scan in playing. createMatch3, createMatch4 and createMatch5 add
	/// to it without duplicates, and playing scores it and clears it in the same frame.
	/// </summary>
	private List<jewel> matchjewels = new List<jewel>(); 
	/// <summary>
	/// Chain counter. playing raises it once for each jewel type that scores; it sets the score
	/// multiplier and the cascade effect, and only resetCascade returns it to 0.
	/// </summary>
	private int cascadeCount = 0;
	public void resetCascade()
	{
		cascadeCount = 0;
	}
	public void addCascade()
	{
		cascadeCount++;	
	}
	public int getCascade()
	{
		return cascadeCount;
	}
	
	public int getTileY()
	{
		return tiley;	
	}
	public int getTileX()
	{
		return tilex;	
	}
	
	public void setPuType(powerups.puType param)
	{
		puType = param;	
	}
	
	public powerups.puType getPuType()
	{
		return puType;
	}
	
	public void doLockJewel()
	{
		lockJewel = true;	
	}
	
	public void releaseLockJewel()
	{
		// The unlock is delayed by 0.2 s through a coroutine rather than done at once.
		StartCoroutine(releaseLockJewel2());	
	}
	
	IEnumerator releaseLockJewel2()
	{
		yield return new WaitForSeconds(0.2f);	
		lockJewel = false;
	}
	
	public bool getLockJewel()
	{
		return lockJewel;	
	}
	
	public void setIsTaskOut()
	{
		isTaskOut = true;	
	}
		
	public bool getIsPaused()
	{
		return isPaused;
	}
	
	public void setCurrLevel(int l)
	{
		currLevel = l;
	}
	public int getCurrLevel()
	{
		return currLevel;	
	}
	
	public void setScoreTotal(int l)
	{
		scoretotal = l;
	}
	public int getScoreTotal()
	{
		return scoretotal;	
	}
	
	public bool getisplaying()
	{
		return isplaying;	
	}

	private tile[,] board;
	
	public tile[,] getBoard()
	{
		return board;	
	}
	
	public bool getIsWin()
	{
		return isWin;	
	}
	
	/// <summary>
	/// Has an effect only when ischeat is set.
	/// </summary>
	public void setIsWin()
	{
		if(ischeat)
		{
			isWin = true;
		}
	}
	
	public bool getIsLose()
	{
		return isLose;	
	}
	
	public int getAmuletCnt()
	{
		return amuletcnt;	
	}
	
	public int getAmuletFull()
	{
		return amuletfull;	
	}
	
	public void resetAmulet()
	{
		amuletcnt = 0;	
	}
	
	/// <summary>
	/// Counts one step toward a full amulet and stops at amuletfull. For example, with amuletcnt at
	/// 47, one call makes it 48, shows frame 0, and plays the full effect, the sound and tutorial
	/// 7; later calls change nothing. After a win or loss the count still rises, but the
	/// full-amulet feedback is skipped.
	/// </summary>
	public void addAmuletCnt()
	{	
		if(amuletcnt<amuletfull)
		{
			amuletcnt++;
			if(!amuletlock)
			{
				theAmulet.thesprite.SetFrame(amuletfull-amuletcnt);
			}
			if(isWin||isLose)
			{
				return;
			}
			if(amuletcnt == amuletfull)
			{
				StartCoroutine(tut.showTutEnum(7));
				amulet_fxFull.Play();
				soundmanager.Instance.amulet_ready.Play();
			}
		}
	}
	
	public int getPu1()
	{
		return pu1;		
	}
	public int getPu2()
	{
		return pu2;		
	}
	public int getPu3()
	{
		return pu3;		
	}
	public int getPu4()
	{
		return pu4;		
	}
	
	/// <summary>
	/// Spends one charge, stores the new count through fs and updates the label; at zero the button
	/// and its number are hidden. The count is decremented without a check, so callers look at
	/// getPu1 first.
	/// </summary>
	public void usePu1()
	{
		pu1--;
		fs.setPu1(pu1);
		txtpu1.text = pu1.ToString();
		if(pu1==0)
		{
			thePu1.renderer.enabled = false;
			txtpu1.renderer.enabled = false;
		}
	}
	/// <summary>
	/// Same steps as usePu1, for the second power-up.
	/// </summary>
	public void usePu2()
	{
		pu2--;
		fs.setPu2(pu2);
		txtpu2.text = pu2.ToString();
		if(pu2==0)
		{
			thePu2.renderer.enabled = false;
			txtpu2.renderer.enabled = false;
		}
	}
	/// <summary>
	/// Same steps as usePu1, for the third power-up.
	/// </summary>
	public void usePu3()
	{
		pu3--;
		fs.setPu3(pu3);
		txtpu3.text = pu3.ToString();
		if(pu3==0)
		{
			thePu3.renderer.enabled = false;
			txtpu3.renderer.enabled = false;
		}
	}
	/// <summary>
	/// Same steps as usePu1, for the fourth power-up.
	/// </summary>
	public void usePu4()
	{
		pu4--;
		fs.setPu4(pu4);
		txtpu4.text = pu4.ToString();
		if(pu4==0)
		{
			thePu4.renderer.enabled = false;
			txtpu4.renderer.enabled = false;
		}
	}
	
	public float getTimeLeft()
	{
		return timeLeft;
	}
	
	public float getTimePlay()
	{
		return timeplay;	
	}

	/// <summary>
	/// Adds s to the total and shows a "+s" label at txtPos that rises 4 units and fades out over
	/// 1.5 s. The label is destroyed at 1.55 s, just after both tweens end, and the HUD total is
	/// refreshed at once.
	/// </summary>
	public void setScore(int s,Vector3 txtPos)
	{
		scoretotal+=s;
        tk2dTextMesh effect = Instantiate(baseText, txtPos, this.transform.rotation) as tk2dTextMesh;
        effect.text = "+" + s.ToString();
		
		TweenParms parms = new TweenParms().Prop("position", txtPos+new Vector3(0, 4, 0)).Ease(EaseType.EaseOutQuad);
		HOTween.To(effect.transform, 1.5f, parms);
		parms.Prop("color", new Color(1, 1, 1, 0)).Ease(EaseType.EaseOutQuad);
		HOTween.To(effect, 1.5f, parms);
		
		Destroy(effect.gameObject, 1.55f);
		txtScore.text = scoretotal.ToString();
	}

	void Awake()
	{
		// The singleton is set in Awake so that other scripts can use Instance from their own
		// Start.
		instance = this;
		// If bgm1 is already playing, the sounds are left running; otherwise every sound is
		// stopped before Start picks this level's track.
		if(!soundmanager.Instance.bgm1.isPlaying)
		{
			soundmanager.Instance.stopAll();
		}
	}
	
	/// <summary>
	/// Runs as a coroutine. It loads options, progress and level settings, prepares the HUD, waits
	/// for the panel slide, and then starts MainGameLoop.
	/// </summary>
	IEnumerator Start()
	{
		// The goal sprites start at scale 0 and the panel starts off screen; initJewels and the
		// slide at the end of Start bring them in.
		targetblue.transform.localScale = new Vector3(0.0f, 0f, 1);
		targetred.transform.localScale = new Vector3(0.0f, 0f, 1);
		itemsprite.transform.localScale = new Vector3(0f, 0f, 1);
		kiri.transform.position = new Vector3(-64f, 0f, 1);
	
		PlayerPrefs.SetString("prevscreen","main");
		// HOTween is set up here, before any tween in the scene is created.
		HOTween.Init(false,false,true);
		HOTween.EnableOverwriteManager(true);
		
		// Unity's random generator is seeded with the current millisecond, a number from 0 to 999.
		UnityEngine.Random.seed = System.DateTime.Now.Millisecond;
		bltile.renderer.enabled=false;
		match4Pos.renderer.enabled=false;
		itempos.renderer.enabled=false;
		bluechk.renderer.enabled=false;
		redchk.renderer.enabled=false;
		itemchk.renderer.enabled=false;
		
		fs.setPlayer(fs.getPlayer());
		fs.getOptions();
		fs.readTutSeq();
		
		fs.getOptions();
		soundmanager.Instance.setMusicVolume(fs.getMusicVol());
		soundmanager.Instance.setSfxVolume(fs.getSoundVol());
		isZen = fs.getZen()==1?true:false;
		if(!isZen)
		{
			txtrelaxed.renderer.enabled = false;
		}
		
       
        // lvlSetting.setLevel must run before its getters, because every value read below depends
        // on the level chosen.
        currLevel =fs.getLevel();
        scoretotal = fs.getScoreTotal();
		lvlSetting.setLevel(currLevel);
		stoneCnt = lvlSetting.getStone();
		goldCnt = lvlSetting.getGold();
		timeLeft = lvlSetting.getTime();
		timeLevel = lvlSetting.getTime();
		itemWin = lvlSetting.getItemWin();
		itemWinType = lvlSetting.getItemWinType();
		pu1base = lvlSetting.getPu1();
		pu1Jewelno = lvlSetting.getPu1Jewel();
			
		fs.getBuild();
		pu1 = fs.getPu1();
		pu2 = fs.getPu2();
		pu3 = fs.getPu3();
		pu4 = fs.getPu4();
		
		// Amulet progress is carried over from earlier levels.
		amuletcnt = fs.getPuBesar();
		
		// Bonus charges depend on the level and add up over the checks. Level 25 passes the >2,
		// >10 and >20 checks, giving pu1 +3, pu2 +2 and pu3 +1. Level 85 passes all nine checks,
		// giving pu1 +9, pu2 +4, pu3 +3 and pu4 +2.
		if(currLevel>2)
		{
			pu1++;
			StartCoroutine(tut.showTutEnum(4));
		}
		if(currLevel>10)
		{
			pu1++;
			pu2++;
			StartCoroutine(tut.showTutEnum(11));
		}
		if(currLevel>20)
		{
			pu1++;
			pu2++;
			pu3++;
			StartCoroutine(tut.showTutEnum(12));
		}
		if(currLevel>30)
		{
			pu1++;
			pu2++;
			pu3++;
			pu4++;
			StartCoroutine(tut.showTutEnum(13));
		}		
		if(currLevel>40)
		{
			pu1++;
			pu2++;
			pu3++;
			pu4++;
		}		
		if(currLevel>50)
		{
			pu1+=1;
		}
		if(currLevel>60)
		{
			pu1+=1;
		}
		if(currLevel>70)
		{
			pu1+=1;
		}
		if(currLevel>80)
		{
			pu1+=1;
		}
		
		// A power-up with no charges is hidden and moved to layer 2, Unity's Ignore Raycast layer,
		// so raycast picking passes over it. Otherwise its count is shown and its tutorial is
		// queued.
		if(pu1==0)
		{
			thePu1.renderer.enabled = false;	
			thePu1.gameObject.layer = 2;
			txtpu1.renderer.enabled = false;
		}	
		else
		{
			txtpu1.text = pu1.ToString();
			StartCoroutine(tut.showTutEnum(6));
		}
		if(pu2==0)
		{
			thePu2.renderer.enabled = false;	
			thePu2.gameObject.layer = 2;
			txtpu2.renderer.enabled = false;
		}	
		else
		{
			txtpu2.text = pu2.ToString();
			StartCoroutine(tut.showTutEnum(8));
		}
		if(pu3==0)
		{
			thePu3.renderer.enabled = false;	
			thePu3.gameObject.layer = 2;
			txtpu3.renderer.enabled = false;
		}	
		else
		{
			txtpu3.text = pu3.ToString();
			StartCoroutine(tut.showTutEnum(9));
		}
		if(pu4==0)
		{
			thePu4.renderer.enabled = false;	
			thePu4.gameObject.layer = 2;
			txtpu4.renderer.enabled = false;
		}	
		else
		{
			txtpu4.text = pu4.ToString();
			StartCoroutine(tut.showTutEnum(10));
		}
		
		// The item sprite name is built from itemWinType.
		itemsprite.SetSprite("jewel_item"+itemWinType.ToString());
		txtScore.text =scoretotal.ToString();
        txtLevel.text ="Level "+ currLevel.ToString();
        txtItemCnt.text = itemWin.ToString();
		// The frame counts down as progress rises, so a saved full amulet starts on frame 0 with
		// its effect playing.
		if(amuletcnt>=amuletfull)
		{
			amulet_fxFull.Play();
			theAmulet.thesprite.SetFrame(0);
		}
		else
		{
			theAmulet.thesprite.SetFrame(amuletfull-amuletcnt);
		}
		// Jewels stay locked until MainGameLoop releases them after the start banner.
		doLockJewel();
		tk2dSpriteCollectionData colldata;
		// Music and background change every ten levels. Levels up to 40 load the "levels"
		// collection and levels 41 to 80 load "interlevel2"; above 80, neither track nor
		// background is set here.
		if(currLevel<=10)
		{
			soundmanager.Instance.bgm1.Play();
			colldata = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("levels");
			bg.SetSprite(colldata,"lvl01");
		}
		else if(currLevel<=20)
		{
			soundmanager.Instance.bgm2.Play();
			colldata = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("levels");
			bg.SetSprite(colldata,"lvl02");
		}
		else if(currLevel<=30)
		{
			soundmanager.Instance.bgm3.Play();
			colldata = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("levels");
			bg.SetSprite(colldata,"lvl03");
		}
		else if(currLevel<=40)
		{
			soundmanager.Instance.bgm1.Play();
			colldata = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("levels");
			bg.SetSprite(colldata,"lvl04");
		}
		else if(currLevel<=50)
		{
			soundmanager.Instance.bgm2.Play();
			colldata = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("interlevel2");
			bg.SetSprite(colldata,"lvl05");
		}
		else if(currLevel<=60)
		{
			soundmanager.Instance.bgm3.Play();
			colldata = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("interlevel2");
			bg.SetSprite(colldata,"lvl06");
		}
		else if(currLevel<=70)
		{
			soundmanager.Instance.bgm1.Play();
			colldata = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("interlevel2");
			bg.SetSprite(colldata,"lvl07");
		}
		else if(currLevel<=80)
		{
			soundmanager.Instance.bgm2.Play();
			colldata = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("interlevel2");
			bg.SetSprite(colldata,"lvl08");
		}
		// The wait matches the 1.1 s slide, so the main loop starts only once the panel has
		// arrived.
		TweenParms parms = new TweenParms().Prop("position", new Vector3(-38, 0, 1)).Ease(EaseType.EaseOutQuad);
		HOTween.To(kiri.transform, 1.1f, parms);
		yield return new WaitForSeconds(1.1f);
		
		StartCoroutine(MainGameLoop());
	}
	
	IEnumerator MainGameLoop()
	{
		// The options button sits on layer 2 while the board is built and while the result plays,
		// and on layer 0 during play.
		btnOptions.gameObject.layer = 2;
		yield return StartCoroutine(initJewels());
		
		yield return StartCoroutine(showStart());
		releaseLockJewel();
		btnOptions.gameObject.layer = 0;
		// playing returns only once isplaying is false, which happens after a win or loss on a
		// settled board.
		yield return StartCoroutine(playing());
		
		resetCursor();
		btnOptions.gameObject.layer = 2;
		StartCoroutine(showResult());
	}
	
	private jewel firstJewel;
	
	public void setFirstJewel(jewel j)
	{
		firstJewel = j;
	}
	
	public jewel getFirstJewel()
	{
		return firstJewel;
	}
	
	public bool getIsFirstChoosed()
	{
		return isFirstChoosed;	
	}
	
	public void setIsFirstChoosed(bool p)
	{
		isFirstChoosed = p;	
	}
	
	public bool getPuLock()
	{
		return puLock;	
	}
	
	public void setPuLock(bool param)
	{
		puLock = param;	
	}
	
	/// <summary>
	/// Shows the level banner. After 1 s the go sprite pops from 0.3 to full scale with an
	/// overshoot, and after another 0.6 s it slides left and fades over 0.8 s. The coroutine
	/// returns without waiting for that last tween, so play starts while the sprite is still
	/// leaving.
	/// </summary>
	IEnumerator showStart()
	{
		EffectManager txtStart = Instantiate(txtEffectStart, new Vector3(0, 10, -5), this.transform.rotation) as EffectManager;
        txtStart.Text = "Level  " + currLevel.ToString();
        txtStart.PlayAnimation(0);
        
        yield return new WaitForSeconds(1f);
		goSprite.transform.localScale = new Vector3(0.3f,0.3f,3f);
		goSprite.color = new Color(1,1,1,1);
		TweenParms parms = new TweenParms().Prop("localScale", new Vector3(1,1,1)).Ease(EaseType.EaseOutBack, 3f);
		HOTween.To(goSprite.transform, 1f, parms);
        yield return new WaitForSeconds(0.6f);
		parms = new TweenParms().Prop("position", new Vector3(-40,0,-5)).Ease(EaseType.EaseInCubic);
		HOTween.To(goSprite.transform, 0.8f, parms);
		parms = new TweenParms().Prop("color", new Color(1,1,1,0)).Ease(EaseType.EaseInQuad);
		HOTween.To(goSprite, 0.8f, parms);
	}	
	
	/// <summary>
	/// Builds the tiles, reads the layout file, reveals the tiles, reads the extra file for stones
	/// and frozen jewels, drops in the jewels, and finally marks the item jewels. Both files must
	/// have at least tiley lines of at least tilex characters each, and their first line describes
	/// the top row.
	/// </summary>
	IEnumerator initJewels()
	{
		// startpos is one tilewidth below bltile, and each row adds one tilewidth before its tile
		// is placed. So cell (i,j) lands at bltile plus (i*6, j*6); for example, (2,0) is 12 units
		// to the right of bltile.
		Vector3 startpos = bltile.transform.position-(new Vector3(0,tilewidth,0));
		Vector3 currpos = startpos;
		
        board = new tile[tilex, tiley];
		
		string lvldatafile = Application.streamingAssetsPath+"/lvldata/"+currLevel.ToString()+".txt";
		
		int jewelType = 1;
		
		for(int i=0;i<tilex;i++)
		{
			currpos += new Vector3(i*tilewidth,0,0);
			for(int j=0;j<tiley;j++)
			{
				currpos += new Vector3(0,tilewidth,0);
				board[i,j] = Instantiate(tiles, currpos, this.transform.rotation) as tile;
				board[i,j].setPos(i,j);
				// Every cell starts in the waiting state, white and fully transparent; the reveal
				// below fades it in and the layout file sets its real type.
				board[i,j].setStatus(tile.tileStatus.waiting);
				board[i,j].setTileType(tile.tileType.white);
				board[i,j].thesprite.color = new Color(1,1,1,0);
			}
			currpos = startpos;
		}
		
		// A fixed layout used only on level 0. Each character is a jewel type, and the array is
		// indexed by row j directly, not flipped like the level files.
		string[] lvl0jewels = new string[tiley];
		
		lvl0jewels[10] = "12343566144";
		lvl0jewels[9] = "25225245541";
		lvl0jewels[8] = "21442463361";
		lvl0jewels[7] = "65525665265";
		lvl0jewels[6] = "35432514526";
		
		lvl0jewels[5] = "26614145336";
		lvl0jewels[4] = "33563643535";
		lvl0jewels[3] = "65313436422";
		lvl0jewels[2] = "35432514526";
		lvl0jewels[1] = "64525665265";
		
		lvl0jewels[0] = "33563643535";
		
		string[] lines;
		// When streamingAssetsPath is a URL, as it is on some platforms, the file is fetched
		// through WWW; otherwise it is read from disk.
		if(!lvldatafile.Contains("://"))
		{
		    lines = System.IO.File.ReadAllLines(lvldatafile);
		}
		else
		{
		    WWW www = new WWW(lvldatafile);
		    yield return www;
		    lines = www.text.Split('\n');
		}
		for(int i=0;i<tilex;i++)
		{
			for(int j=0;j<tiley;j++)
			{
				if(lines[tiley - j - 1].Substring(i, 1) == "0")
				{
					board[i,j].setTileType(tile.tileType.hidden);
				}
				else if(lines[tiley - j - 1].Substring(i, 1) == "1")
				{
					board[i,j].setTileType(tile.tileType.white);
				}
				else if(lines[tiley - j - 1].Substring(i, 1) == "2")
				{
					bluecnt++;
					board[i,j].setTileType(tile.tileType.blue);
				}
				else if(lines[tiley - j - 1].Substring(i, 1) == "3")
				{
					bluecnt++;
					redcnt++;
					board[i,j].setTileType(tile.tileType.red);
				}
			}
		}
		
		// With no red tiles, the red target is hidden and the blue target and the item sprite move
		// to fixed positions.
		targetred.transform.localScale = new Vector3(0.8f, 0.8f, 1);
		targetblue.transform.localScale = new Vector3(0.8f, 0.8f, 1);
		itemsprite.transform.localScale = new Vector3(0.7f, 0.7f, 1);
		if(redcnt>0)
		{
			targetred.transform.localScale = new Vector3(0.8f, 0.8f, 1);
		}
		else
		{
			targetred.transform.localScale = new Vector3(0f, 0f, 1);	
			targetblue.transform.position = new Vector3(-43,-2, -1);
			itemsprite.transform.position = new Vector3(-43,-7, -1);
		}
		txtbluecnt.text = bluecnt.ToString();
		txtredcnt.text = redcnt.ToString();
		txtItemCnt.text = itemWin.ToString();
		
		// The columns are revealed from alternating ends toward the middle. With 11 columns the
		// order is 0, 10, 1, 9, 2, 8, 3, 7, 4, 6, 5, each column from top to bottom, 0.01 s per
		// cell, skipping hidden cells.
		int leftcol=0;
		int rightcol=tilex-1;
		for(int i=0;i<tilex;i++)
		{
			if(i%2==0)
			{
				for(int j=tiley-1;j>=0;j--)
				{
					if(board[leftcol, j].getTileType() == tile.tileType.hidden)
					{
						continue;
					}
					board[leftcol, j].thesprite.transform.rotation = Quaternion.Euler(new Vector3(-45,-180,-45));
					TweenParms parms = new TweenParms();
					parms.Prop("rotation", new PlugQuaternion(new Vector3(0,0,0), EaseType.EaseOutQuad).Beyond360(false));
					HOTween.To(board[leftcol, j].thesprite.transform, 0.7f, parms);
					parms = new TweenParms().Prop("color", new Color( 1, 1, 1, 1 )).Ease(EaseType.EaseOutCubic);
					HOTween.To(board[leftcol, j].thesprite, 0.6f, parms );
					yield return new WaitForSeconds(0.01f);
				}
				leftcol++;
			}
			else
			{
				for(int j=tiley-1;j>=0;j--)
				{
					if(board[rightcol, j].getTileType() == tile.tileType.hidden)
					{
						continue;
					}
					board[rightcol, j].thesprite.transform.rotation = Quaternion.Euler(new Vector3(-45,180,45));
					TweenParms parms = new TweenParms();
					parms.Prop("rotation", new PlugQuaternion(new Vector3(0,0,0), EaseType.EaseOutQuad).Beyond360(false));
					HOTween.To(board[rightcol, j].thesprite.transform, 0.7f, parms);
					parms = new TweenParms().Prop("color", new Color( 1, 1, 1, 1 )).Ease(EaseType.EaseOutCubic);
					HOTween.To(board[rightcol, j].thesprite, 0.6f, parms );
					yield return new WaitForSeconds(0.01f);
				}
				rightcol--;
			}
		}
		
		// A second file with the same layout, where '5' marks a stone and '4' a frozen jewel.
		string tangledatafile = Application.streamingAssetsPath+"/lvldata/ext/"+currLevel.ToString()+".txt";
		string[] tangled;
		
		if(!tangledatafile.Contains("://"))
		{
		    tangled = System.IO.File.ReadAllLines(tangledatafile);
		}
		else
		{
		    WWW www = new WWW(tangledatafile);
		    yield return www;
		    tangled = www.text.Split('\n');
		}
		
		// Cells are filled column by column from the bottom row up, so the left and lower
		// neighbours already hold jewels when a cell is filled.
		for(int i=0;i<tilex;i++)
		{
			for(int j=0;j<tiley;j++)
			{
				if(board[i, j].getTileType() == tile.tileType.hidden)
				{
					continue;
				}
				currpos = board[i,j].transform.position+(new Vector3(0,0,-1));
				// This spawn point is replaced below by a random start point before the jewel
				// flies to its tile.
				currpos.y = 44;
				jewel newjewel = Instantiate(jewels, currpos, this.transform.rotation) as jewel;
										
				newjewel.gameObject.layer=0;
				if(tangled[tiley - j - 1].Substring(i, 1) == "5")
				{
					newjewel.setStone();
				}
				else
				{
					if(currLevel>0)
					{
						// Re-rolls a type from 1 to 5 (Range excludes its upper bound) until it
						// would not line up with two equal jewels next to it on any side in its
						// row or column. For example, if (i-1,j) and (i-2,j) are both type 3, a
						// roll of 3 is rejected.
						bool typeOK = false;
						while(!typeOK)
						{
							typeOK = true;
							jewelType = UnityEngine.Random.Range(1,6);
							if(i>1 && board[i-1, j].getJewelType() == jewelType && board[i-2, j].getJewelType() == jewelType)
							{
								typeOK=false;
							}
							else if(i<tilex-2 && board[i+1, j].getJewelType() == jewelType && board[i+2, j].getJewelType() == jewelType)
							{
								typeOK=false;
							}
							else if(j>1 && board[i, j-1].getJewelType() == jewelType && board[i, j-2].getJewelType() == jewelType)
							{
								typeOK=false;
							}
							else if(j<tiley-2 && board[i, j+1].getJewelType() == jewelType && board[i, j+2].getJewelType() == jewelType)
							{
								typeOK=false;
							}
						}
					}
					else
					{
						// On level 0 the type comes from the fixed digit table, so the level 0
						// board is always the same.
						jewelType = Convert.ToInt16(lvl0jewels[j].Substring(i,1));	
					}
									
					newjewel.setJewelType(jewelType);
				}
				board[i,j].setJewel(newjewel);
				newjewel.setTile(board[i,j]);
				
				// Frozen cells still get a jewel type; setFreeze is applied after the jewel is
				// linked to its tile.
				if(tangled[tiley - j - 1].Substring(i, 1) == "4")
				{
					freezeCnt = 1;
					newjewel.setFreeze();
				}
									
				// Each jewel starts at a random point in a fixed rectangle and flies to its tile
				// over 1.2 s, shrinking from 1.25 to 1 and fading in. About half of them get a
				// trailing spark that is stopped after 1.1 s.
				newjewel.transform.position = new Vector3(UnityEngine.Random.Range(-14f,44f),UnityEngine.Random.Range(-28.5f,28.5f),bltile.transform.position.z-1);
				newjewel.transform.localScale = new Vector3(1.25f,1.25f,1);
				newjewel.thesprite.color= new Color( 1, 1, 1, 0 );
				
				TweenParms parms = new TweenParms().Prop("localScale",new Vector3(1,1,1)).Ease(EaseType.EaseOutQuad);
				HOTween.To(newjewel.transform, 1.2f, parms );
				
				parms = new TweenParms().Prop("position", newjewel.getTile().transform.position+(new Vector3(0,0,-1))).Ease(EaseType.EaseOutBack, 1f);
				HOTween.To(newjewel.transform, 1.2f, parms);

				parms = new TweenParms().Prop("color", new Color( 1, 1, 1, 1 )).Ease(EaseType.EaseOutQuad);
				HOTween.To(newjewel.thesprite, 1f, parms );
				
				int rnd = UnityEngine.Random.Range(0,2);
				if(rnd==1)
				{
					ParticleSystem hit2 = Instantiate(jewelstart_fxbase, newjewel.transform.position+new Vector3(0,0,1), new Quaternion(-90,0,0,0)) as ParticleSystem;
					parms = new TweenParms().Prop("position", newjewel.getTile().transform.position+(new Vector3(0,0,-1))).Ease(EaseType.EaseOutQuad);
					HOTween.To(hit2.transform, 1.1f, parms);
					StartCoroutine(stopParticle(hit2, 1.1f));
				}
				StartCoroutine(newjewel.moveComplete(0.8f));
				yield return new WaitForSeconds(0.01f);
			}
		}
		
		if(freezeCnt>0)
		{
			StartCoroutine(tut.showTutEnum(14));
		}
		if(stoneCnt>0)
		{
			StartCoroutine(tut.showTutEnum(15));
		}
		// Items go on the top row, at the columns given by the level settings, one getter per item
		// for up to eight items. Each item jewel gets the item variant and an effect parented to
		// it, so the effect follows the jewel.
		int x=0;
		int y=tiley-1;
		for(int i=0;i<itemWin;i++)
		{
			if(i==0)
			{
				x = lvlSetting.getItemX1();
			}
			else if(i==1)
			{
				x = lvlSetting.getItemX2();
			}
			else if(i==2)
			{
				x = lvlSetting.getItemX3();
			}
			else if(i==3)
			{
				x = lvlSetting.getItemX4();
			}
			else if(i==4)
			{
				x = lvlSetting.getItemX5();
			}
			else if(i==5)
			{
				x = lvlSetting.getItemX6();
			}
			else if(i==6)
			{
				x = lvlSetting.getItemX7();
			}
			else if(i==7)
			{
				x = lvlSetting.getItemX8();
			}
			
			jewel theJewel = board[x,y].getJewel();
			theJewel.setVariant(jewel.jewelVariant.item, itemWinType);
			ParticleSystem fx = Instantiate(item_fxbase, theJewel.transform.position+new Vector3(0,0,-1), new Quaternion(-90,0,0,0)) as ParticleSystem;
			fx.transform.parent = theJewel.transform;
			theJewel.setFx(fx);
		}
	}
	
	/// <summary>
	/// Lets jewels fall into cleared cells. Each column is scanned bottom up. An empty cell becomes
	/// waiting, its jewel's bounce flag is kept, and its jewel link is cleared; this needs an empty
	/// cell to still hold its jewel. An idle cell above a waiting one sends its jewel down to the
	/// lowest waiting cell, marks that cell waiting1 (landing) and marks itself waiting. Cells
	/// above then see it as a gap in the same pass, so one call compacts a whole column.
	/// </summary>
	private void dropJewel()
	{
		bool hasBounce;
		float myspeed;
		for(int column=0;column<tilex;column++)
		{
			hasBounce = false;
			for(int row=0;row<tiley;row++)
			{
				if(board[column,row].getStatus()==tile.tileStatus.empty)
				{
					board[column,row].setStatus(tile.tileStatus.waiting);
					hasBounce = board[column,row].getJewel().getBounce();
					board[column,row].emptyJewel();
				}
				else if(board[column,row].getStatus()==tile.tileStatus.idle)
				{
					for(int i=0;i<row;i++)
					{
						if(board[column,i].getStatus()==tile.tileStatus.waiting)
						{
							jewel aj = board[column,row].getJewel();
							if(aj)
							{
								if(aj.getIsChoosed())
								{
									// A selected jewel that is about to fall is deselected first,
									// so the swap selection never points at a moving jewel.
									unselectJewel(aj);
								}
								
								tile atile = board[column,i];
								
								// A bouncing fall takes longer the farther it goes: a drop from
								// row 7 to row 3 takes (7-3)*0.07+0.2 = 0.48 s, while a plain fall
								// always takes 0.3 s.
								if(hasBounce)
								{	
									aj.setBounce();
									myspeed = (row-i)*0.07f;
									StartCoroutine(aj.moveTo(atile, myspeed+0.2f, 0.1f));
								}
								else
								{
									StartCoroutine(aj.moveTo(atile, 0.3f, 0.1f));
								}
								
								board[column,i].setStatus(tile.tileStatus.waiting1);
								
								board[column,row].setStatus(tile.tileStatus.waiting);
								board[column,row].emptyJewel();
								
								break;
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Refills columns from above. A column is skipped while any of its visible cells is waiting1,
	/// so new jewels wait for falling ones to land. Otherwise every waiting cell from the top down
	/// gets a new jewel spawned at y 44 and is marked waiting1, until the first cell that is not
	/// waiting.
	/// </summary>
	IEnumerator  dropNewJewel()
	{
		while(isplaying)
		{
			if(isPaused)
			{
				yield return null;
			}
			else
			{
				bool isDroping;
				for(int column=0;column<tilex;column++)
				{
					isDroping = false;

					for(int j=0;j<tiley;j++)
					{
						if(board[column,j].getTileType() == tile.tileType.hidden)
						{
							continue;
						}	
						if(board[column,j].getStatus()==tile.tileStatus.waiting1)
						{
							isDroping = true;
							break;
						}
						if(isDroping)
						{
							break;
						}
					}
					if(isDroping)
					{
						continue;
					}
					
					List<jewel> newjewels = new List<jewel>();
					for(int row=tiley-1;row>=0;row--)
					{
						if(board[column,row].getTileType() == tile.tileType.hidden)
						{
							continue;
						}	
						if(board[column,row].getStatus()!=tile.tileStatus.waiting)
						{
							break;
						}
						
						Vector3 currpos = board[column,row].transform.position+(new Vector3(0,0,-1));
						currpos.y = 44;
						
						jewel newjewel = Instantiate(jewels, currpos
						, this.transform.rotation) as jewel;
						
						// In stone levels, every getStone()-th new jewel is a stone. For example,
						// with a setting of 5 the counter goes 4, 3, 2, 1, 0, and the fifth spawn
						// becomes a stone and resets the counter.
						if(lvlSetting.getisStone())
						{
							stoneCnt--;
							if(stoneCnt==0)
							{
								stoneCnt = lvlSetting.getStone();
								newjewel.setStone();
							}
							else
							{
								newjewel.setJewelType(UnityEngine.Random.Range(1,6));
							}
						}
						else
						{
							newjewel.setJewelType(UnityEngine.Random.Range(1,6));
						}
						
						newjewel.gameObject.layer=0;
						
						newjewel.setBounce();
						
						newjewel.setTile(board[column,row]);
							
						board[column,row].setStatus(tile.tileStatus.waiting1);
						newjewels.Add(newjewel);
					}
					// After the reverse the lowest new jewel moves first. The moves start 0.07 s
					// apart, and the fall time is (tiley - row + 1)*0.06 s, so row 0 takes 0.72 s
					// and row 10 takes 0.12 s.
					newjewels.Reverse();
					foreach(jewel theJewel in newjewels)
					{
						yield return new WaitForSeconds(0.07f);
						float speed = (tiley - theJewel.getTile().getPosY() + 1) * 0.06f;
						StartCoroutine(theJewel.moveTo(theJewel.getTile(), speed, 0.0f));
					}
					newjewels.Clear();
				}
				yield return null;
			}
		}
	}
	
	/// <summary>
	/// The play loop. It starts the clock, the win check, the refill, the shine, the hint and a
	/// tutorial once. Then, every frame when not paused or reshuffling, it collects runs, scores
	/// and clears them, lets jewels fall, and ends play once the game is won or lost and the board
	/// has settled.
	/// </summary>
	IEnumerator  playing()
	{
        bool adaMatch=false;
		bool endGame = false;
		
		StartCoroutine(doClock());
		StartCoroutine(cekWin());
		
		StartCoroutine(dropNewJewel());
		StartCoroutine(doShine());
		StartCoroutine(cekHint());
		StartCoroutine(tut.showTutEnum(1));
		while(isplaying)
		{
			if(isPaused)
			{
				yield return null;
				continue;
			}
			if(isNomoremove)
			{
				yield return null;
				continue;
			}
			
			adaMatch = false;
			for(int i=0;i<tilex;i++)
			{
				for(int j=0;j<tiley;j++)
				{
					// Only idle tiles take part, so jewels still falling or already cleared are
					// never matched again.
					if(board[i, j].getStatus() == tile.tileStatus.idle)
					{
						// j < tiley-4 keeps j+4 on the board: with 11 rows, j runs to 6 and j+4
						// reaches row 10. Vertical runs pass bounce = true.
						if(j<tiley-4)
						{
							if(board[i, j+1].getStatus() == tile.tileStatus.idle &&
								board[i, j+2].getStatus() == tile.tileStatus.idle &&
								board[i, j+3].getStatus() == tile.tileStatus.idle &&
								board[i, j+4].getStatus() == tile.tileStatus.idle)
							{
								if(board[i, j].getJewelType() == board[i, j+1].getJewelType() &&
								   board[i, j].getJewelType() == board[i, j+2].getJewelType() &&
								   board[i, j].getJewelType() == board[i, j+3].getJewelType() &&
								   board[i, j].getJewelType() == board[i, j+4].getJewelType())
								{
									// Only plain jewels and frozen ones can form a
									// line. Items, stones and other variants block a match.
									if(board[i, j].getJewel().getVariant() == jewel.jewelVariant.normal
										|| board[i, j].getJewel().getVariant() == jewel.jewelVariant.frozen)
									{
										if(board[i, j+1].getJewel().getVariant() == jewel.jewelVariant.normal
											|| board[i, j+1].getJewel().getVariant() == jewel.jewelVariant.frozen)
										{
											if(board[i, j+2].getJewel().getVariant() == jewel.jewelVariant.normal
												|| board[i, j+2].getJewel().getVariant() == jewel.jewelVariant.frozen)
											{
												if(board[i, j+3].getJewel().getVariant() == jewel.jewelVariant.normal
													|| board[i, j+3].getJewel().getVariant() == jewel.jewelVariant.frozen)
												{
													if(board[i, j+4].getJewel().getVariant() == jewel.jewelVariant.normal
														|| board[i, j+4].getJewel().getVariant() == jewel.jewelVariant.frozen)
													{
														createMatch5(board[i, j].getJewel(), 
														board[i, j+1].getJewel(), 
														board[i, j+2].getJewel(), 
														board[i, j+3].getJewel(), 
														board[i, j+4].getJewel(), true);
														// Skips past the run just found. The 4-run and 3-run
														// scans below still see these idle cells, so
														// matchjewels.Contains keeps each jewel only once.
														j = j+4;
														if(!adaMatch)
														{
															adaMatch = true;
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				// Vertical runs of four, with the same rules as above; j runs to 7 so that j+3
				// reaches the top row.
				for(int j=0;j<tiley;j++)
				{
					if(board[i, j].getStatus() == tile.tileStatus.idle)
					{
						if(j<tiley-3)
						{
							if(board[i, j+1].getStatus() == tile.tileStatus.idle &&
								board[i, j+2].getStatus() == tile.tileStatus.idle &&
								board[i, j+3].getStatus() == tile.tileStatus.idle)
							{
								if(board[i, j].getJewelType() == board[i, j+1].getJewelType() &&
								   board[i, j].getJewelType() == board[i, j+2].getJewelType() &&
								   board[i, j].getJewelType() == board[i, j+3].getJewelType())
								{
									if(board[i, j].getJewel().getVariant() == jewel.jewelVariant.normal
										|| board[i, j].getJewel().getVariant() == jewel.jewelVariant.frozen)
									{
										if(board[i, j+1].getJewel().getVariant() == jewel.jewelVariant.normal
											|| board[i, j+1].getJewel().getVariant() == jewel.jewelVariant.frozen)
										{
											if(board[i, j+2].getJewel().getVariant() == jewel.jewelVariant.normal
												|| board[i, j+2].getJewel().getVariant() == jewel.jewelVariant.frozen)
											{
												if(board[i, j+3].getJewel().getVariant() == jewel.jewelVariant.normal
													|| board[i, j+3].getJewel().getVariant() == jewel.jewelVariant.frozen)
												{
													createMatch4(board[i, j].getJewel(), 
														board[i, j+1].getJewel(), 
														board[i, j+2].getJewel(), 
														board[i, j+3].getJewel(), true);
													j= j+3;
													if(!adaMatch)
													{
														adaMatch = true;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				// Vertical runs of three.
				for(int j=0;j<tiley;j++)
				{
					if(board[i, j].getStatus() == tile.tileStatus.idle)
					{
						if(j<tiley-2)
						{
							if(board[i, j+1].getStatus() == tile.tileStatus.idle &&
								board[i, j+2].getStatus() == tile.tileStatus.idle)
							{
								if(board[i, j].getJewelType() == board[i, j+1].getJewelType() &&
								   board[i, j].getJewelType() == board[i, j+2].getJewelType())
								{
									if(board[i, j].getJewel().getVariant() == jewel.jewelVariant.normal 
										|| board[i, j].getJewel().getVariant() == jewel.jewelVariant.frozen)
									{
										if(board[i, j+1].getJewel().getVariant() == jewel.jewelVariant.normal
											|| board[i, j+1].getJewel().getVariant() == jewel.jewelVariant.frozen)
										{
											if(board[i, j+2].getJewel().getVariant() == jewel.jewelVariant.normal
												|| board[i, j+2].getJewel().getVariant() == jewel.jewelVariant.frozen)
											{
												createMatch3(board[i, j].getJewel(), 
												board[i, j+1].getJewel(), 
												board[i, j+2].getJewel(), true);
												j = j+2;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			
			// Horizontal runs, scanned row by row with the same five, four and three order; these
			// pass bounce = false.
			for(int i=0;i<tiley;i++)
			{
				for(int j=0;j<tilex;j++)
				{
					if(board[j, i].getStatus() == tile.tileStatus.idle)
					{
						if(j<tilex-4)
						{
							if(board[j+1, i].getStatus() == tile.tileStatus.idle
								&& board[j+2, i].getStatus() == tile.tileStatus.idle
								&& board[j+3, i].getStatus() == tile.tileStatus.idle
								&& board[j+4, i].getStatus() == tile.tileStatus.idle)
							{
								if(board[j, i].getJewelType() == board[j+1, i].getJewelType() 
									&& board[j, i].getJewelType() == board[j+2, i].getJewelType() 
									&& board[j, i].getJewelType() == board[j+3, i].getJewelType()
									&& board[j, i].getJewelType() == board[j+4, i].getJewelType())
								{
									if(board[j, i].getJewel().getVariant() == jewel.jewelVariant.normal 
										|| board[j, i].getJewel().getVariant() == jewel.jewelVariant.frozen)
									{
										if(board[j+1, i].getJewel().getVariant() == jewel.jewelVariant.normal
											|| board[j+1, i].getJewel().getVariant() == jewel.jewelVariant.frozen)
										{
											if(board[j+2, i].getJewel().getVariant() == jewel.jewelVariant.normal
												|| board[j+2, i].getJewel().getVariant() == jewel.jewelVariant.frozen)
											{
												if(board[j+3, i].getJewel().getVariant() == jewel.jewelVariant.normal
													|| board[j+3, i].getJewel().getVariant() == jewel.jewelVariant.frozen)
												{
													if(board[j+4, i].getJewel().getVariant() == jewel.jewelVariant.normal
														|| board[j+4, i].getJewel().getVariant() == jewel.jewelVariant.frozen)
													{
														createMatch5(board[j, i].getJewel(), 
														board[j+1, i].getJewel(), 
														board[j+2, i].getJewel(), 
														board[j+3, i].getJewel(), 
														board[j+4, i].getJewel(), false);
														j=j+4;
														if(!adaMatch)
														{
															adaMatch = true;
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				for(int j=0;j<tilex;j++)
				{
					if(board[j, i].getStatus() == tile.tileStatus.idle)
					{
						if(j<tilex-3)
						{
							if(board[j+1, i].getStatus() == tile.tileStatus.idle
								&& board[j+2, i].getStatus() == tile.tileStatus.idle
								&& board[j+3, i].getStatus() == tile.tileStatus.idle)
							{
								if(board[j, i].getJewelType() == board[j+1, i].getJewelType() 
									&& board[j, i].getJewelType() == board[j+2, i].getJewelType() 
									&& board[j, i].getJewelType() == board[j+3, i].getJewelType())
								{
									if(board[j, i].getJewel().getVariant() == jewel.jewelVariant.normal 
										|| board[j, i].getJewel().getVariant() == jewel.jewelVariant.frozen)
									{
										if(board[j+1, i].getJewel().getVariant() == jewel.jewelVariant.normal
											|| board[j+1, i].getJewel().getVariant() == jewel.jewelVariant.frozen)
										{
											if(board[j+2, i].getJewel().getVariant() == jewel.jewelVariant.normal
												|| board[j+2, i].getJewel().getVariant() == jewel.jewelVariant.frozen)
											{
												if(board[j+3, i].getJewel().getVariant() == jewel.jewelVariant.normal
													|| board[j+3, i].getJewel().getVariant() == jewel.jewelVariant.frozen)
												{
													createMatch4(board[j, i].getJewel(), 
													board[j+1, i].getJewel(), 
													board[j+2, i].getJewel(), 
													board[j+3, i].getJewel(), false);
													j=j+3;
													if(!adaMatch)
													{
														adaMatch = true;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				for(int j=0;j<tilex;j++)
				{
					if(board[j, i].getStatus() == tile.tileStatus.idle)
					{
						if(j<tilex-2)
						{
							if(board[j+1, i].getStatus() == tile.tileStatus.idle
								&& board[j+2, i].getStatus() == tile.tileStatus.idle)
							{
								if(board[j, i].getJewelType() == board[j+1, i].getJewelType() 
									&& board[j, i].getJewelType() == board[j+2, i].getJewelType())
								{
									if(board[j, i].getJewel().getVariant() == jewel.jewelVariant.normal 
										|| board[j, i].getJewel().getVariant() == jewel.jewelVariant.frozen)
									{
										if(board[j+1, i].getJewel().getVariant() == jewel.jewelVariant.normal
											|| board[j+1, i].getJewel().getVariant() == jewel.jewelVariant.frozen)
										{
											if(board[j+2, i].getJewel().getVariant() == jewel.jewelVariant.normal
												|| board[j+2, i].getJewel().getVariant() == jewel.jewelVariant.frozen)
											{
												createMatch3(board[j, i].getJewel(), 
												board[j+1, i].getJewel(), 
												board[j+2, i].getJewel(), false);
												j=j+2;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			
			// Jewels are counted per type. Every createMatch call adds at least three jewels of
			// one type, so any type that matched has three or more, and the two branches below
			// handle every jewel in the list.
			int baseScore = 5;
			for(int jeweltype=1;jeweltype<=6;jeweltype++)
			{
				int ctr = 0;
				
				foreach(jewel thejewel in matchjewels)
				{
					if(thejewel.getJewelType()==jeweltype)	
					{
						ctr++;
					}
				}
				// Four or more of one type score double, cascadeCount*5*2 per jewel: four jewels
				// at cascade 1 give 4*10 = 40. Each jewel gets setMatch4 and a growing match
				// delay.
				if(ctr>3)
				{
					StartCoroutine(tut.showTutEnum(3));
					int matchno=0;
					cascadeCount++;
					if(cascadeCount>1)
					{
						// From the second chain step on, a cascade effect plays at the jewel with
						// index 2 in the whole match list; the first step only plays the plain
						// match sound.
						StartCoroutine(showCascadefx(matchjewels[2]));	
					}
					else
					{
						soundmanager.Instance.match1.Play();
					}
					
					foreach(jewel thejewel in matchjewels)
					{
						if(thejewel.getJewelType()==jeweltype)	
						{
							thejewel.setMatch4();
							thejewel.setMatchDelay(matchno);
							clearTile(thejewel.getTile());
							// Marking the tile empty lets dropJewel, called later in this same
							// frame, start the refill.
							thejewel.getTile().setStatus(tile.tileStatus.empty);
							setScore(cascadeCount*baseScore*2,thejewel.transform.position+new Vector3(0,0,-1));
							thejewel.matchAnim();
							matchno++;
						}
					}
				}
				else if(ctr==3)
				{
					// Exactly three of one type score cascadeCount*5 per jewel: 15 in total at
					// cascade 1, 30 at cascade 2.
					int matchno=0;
					cascadeCount++;
					if(cascadeCount>1)
					{
						StartCoroutine(showCascadefx(matchjewels[1]));	
					}
					else
					{
						soundmanager.Instance.match1.Play();
					}
					foreach(jewel thejewel in matchjewels)
					{
						if(thejewel.getJewelType()==jeweltype)	
						{
							// The three jewels get directions -1, 0 and 1 in list order for their
							// match animation.
							if(matchno==0)
							{
								thejewel.setMatchDir(-1);
							}
							else if(matchno==1)
							{
								thejewel.setMatchDir(0);
							}
							else
							{
								thejewel.setMatchDir(1);
							}
							clearTile(thejewel.getTile());
							thejewel.getTile().setStatus(tile.tileStatus.empty);
							setScore(cascadeCount*baseScore,thejewel.transform.position+new Vector3(0,0,-1));
							thejewel.matchAnim();
							matchno++;
						}
					}
				}
			}
			// The list is emptied every frame so the next scan starts fresh; dropJewel then
			// handles the cells emptied above.
			matchjewels.Clear();
			dropJewel();
			// After a win or loss, play ends only when no visible cell is waiting, waiting1 or
			// empty, so falling jewels land before the result is shown.
			if(isLose || isWin)
			{
				endGame = true;
				for(int i=0;i<tilex;i++)
				{
					for(int j=0;j<tiley;j++)
					{
						if(board[i,j].getTileType() == tile.tileType.hidden)
						{
							continue;
						}	
						if(board[i,j].getStatus()==tile.tileStatus.waiting || board[i,j].getStatus()==tile.tileStatus.waiting1 || board[i,j].getStatus()==tile.tileStatus.empty)
						{
							endGame = false;
							break;
						}
					}
					if(!endGame)
					{
						break;
					}
				}
				
				if(endGame)
				{
					isplaying = false;	
				}
			}
            yield return null;
		}
	}
	
	/// <summary>
	/// Dims the music to 40%, shows "Time Up!" or "Level Completed!", hides the goals and slides
	/// the panel out. It then spins and fades every tile and jewel in the same column order as the
	/// reveal, and opens the task window.
	/// </summary>
	IEnumerator showResult()
	{
		soundmanager.Instance.setMusicVolume(fs.getMusicVol()*0.4f);
		EffectManager txt;
		if(isLose)
		{
			txt = Instantiate(txtEffectTimeup, new Vector3(0, 10, -5), this.transform.rotation) as EffectManager;
			txt.Text = "Time Up!";
		}
		else
		{
			txt = Instantiate(txtEffectEnd, new Vector3(0, 0, -5), this.transform.rotation) as EffectManager;
			txt.Text = "Level Completed!";
			
		}
		txt.PlayAnimation(0);
		amulet_fxFull.Stop();
		yield return new WaitForSeconds(1.1f);
		targetblue.transform.localScale = new Vector3(0.0f, 0f, 1);
		targetred.transform.localScale = new Vector3(0.0f, 0f, 1);
		itemsprite.transform.localScale = new Vector3(0f, 0f, 1);
		
		TweenParms parms = new TweenParms().Prop("position", new Vector3(-64, 0, 1)).Ease(EaseType.EaseInQuad);
		HOTween.To(kiri.transform, 1.1f, parms);
		int leftcol=0;
		int rightcol=tilex-1;
		for(int i=0;i<tilex;i++)
		{
			jewel thejewel;
			if(i%2==0)
			{
				for(int j=tiley-1;j>=0;j--)
				{
					if(board[leftcol, j].getTileType() == tile.tileType.hidden)
					{
						continue;
					}
					thejewel = board[leftcol, j].getJewel();
					parms = new TweenParms();
				
					parms.Prop("rotation", new PlugQuaternion(new Vector3(-45,-90,-45), EaseType.EaseOutQuad).Beyond360(true));
					HOTween.To(board[leftcol, j].thesprite.transform, 0.8f, parms);
					
					parms = new TweenParms().Prop("color", new Color( 1, 1, 1, 0 )).Ease(EaseType.Linear);
					HOTween.To(board[leftcol, j].thesprite, 0.7f, parms );
				
					parms = new TweenParms().Prop("color", new Color( 1, 1, 1, 0 )).Ease(EaseType.EaseOutQuad);
					HOTween.To(thejewel.thesprite, 1f, parms );

					// Item effects are stopped and frozen overlays are destroyed so that nothing
					// stays visible after the jewel fades.
					if(thejewel.getFX())
					{
						thejewel.getFX().Stop();
					}
					if(thejewel.getVariant()==jewel.jewelVariant.frozen)
					{
						Destroy(thejewel.theFrozenSprite.gameObject);
					}
					yield return new WaitForSeconds(0.01f);
				}
				leftcol++;
			}
			else
			{
				for(int j=tiley-1;j>=0;j--)
				{
					if(board[rightcol, j].getTileType() == tile.tileType.hidden)
					{
						continue;
					}
					thejewel = board[rightcol, j].getJewel();
					parms = new TweenParms();
					
					parms.Prop("rotation", new PlugQuaternion(new Vector3(-45,90,45), EaseType.EaseOutQuad).Beyond360(true));
					HOTween.To(board[rightcol, j].thesprite.transform, 0.8f, parms);
					
					parms = new TweenParms().Prop("color", new Color( 1, 1, 1, 0 )).Ease(EaseType.Linear);
					HOTween.To(board[rightcol, j].thesprite, 0.7f, parms );
					
					parms = new TweenParms().Prop("color", new Color( 1, 1, 1, 0 )).Ease(EaseType.EaseOutQuad);
					HOTween.To(thejewel.thesprite, 1f, parms );
					
					if(thejewel.getFX())
					{
						thejewel.getFX().Stop();
					}
					if(thejewel.getVariant()==jewel.jewelVariant.frozen)
					{
						Destroy(thejewel.theFrozenSprite.gameObject);
					}
					yield return new WaitForSeconds(0.01f);
				}
				rightcol--;
			}
			yield return new WaitForSeconds(0.01f);
		}
		yield return new WaitForSeconds(0.5f);
		// The task window calls setIsTaskOut when it closes; until then this loop waits frame by
		// frame.
		StartCoroutine(taskwindow.showResult());
		
		while(!isTaskOut)
		{
			yield return null;
		}
		
		soundmanager.Instance.setMusicVolume(fs.getMusicVol());
		
		if(isLose)
		{
			Application.LoadLevel("map");
			
		}
		else
		{
			// On a win, progress is saved through fs: the level with its item count and the score,
			// then the amulet count and the build data. On a loss nothing is saved before
			// returning to the map.
			if(isWin)
			{
				fs.saveLevel(currLevel,lvlSetting.getItemWin(),scoretotal);
				fs.setPuBesar(amuletcnt);
				fs.saveBuild();
				Application.LoadLevel("map");
			}
		}
	}
	
	/// <summary>
	/// Plays a chain sound for steps 2 to 6, or the last one for step 7 and up, and shows an "xN"
	/// label above the jewel with a particle burst. The label drifts for 2 s, starts fading after
	/// 0.5 s, and both objects are destroyed 1 s after the effect stops.
	/// </summary>
	IEnumerator showCascadefx(jewel theJewel)
	{
		if(cascadeCount==2)
		{
			soundmanager.Instance.match2.Play();
		}
		else if(cascadeCount==3)
		{
			soundmanager.Instance.match3.Play();
		}
		else if(cascadeCount==4)
		{
			soundmanager.Instance.match4.Play();
		}
		else if(cascadeCount==5)
		{
			soundmanager.Instance.match5.Play();
		}
		else if(cascadeCount==6)
		{
			soundmanager.Instance.match6.Play();
		}
		else
		{
			soundmanager.Instance.match7.Play();
		}
		Vector3 pos = theJewel.transform.position+new Vector3(UnityEngine.Random.Range(-5f, 5f),5f,-1);
		ParticleSystem fx = Instantiate(cascade_fxbase, pos, new Quaternion(270,0,0,0)) as ParticleSystem;
		tk2dTextMesh txt = Instantiate(fntFontastique, fx.transform.position+new Vector3(0,0,-2), this.transform.rotation) as tk2dTextMesh;
		if(cascadeCount>3 && !soundmanager.Instance.cascade.isPlaying)
		{
			soundmanager.Instance.cascade.Play();	
		}
		// The label grows with the chain: step 3 gives (0.65, 0.55) and step 5 gives (0.75, 0.65);
		// from step 6 it stays at (0.8, 0.7).
		if(cascadeCount<=5)
		{
			txt.transform.localScale = new Vector3(0.5f+(cascadeCount*0.05f), 0.4f+(cascadeCount*0.05f), 1f);
		}
		else
		{
			txt.transform.localScale = new Vector3(0.8f, 0.7f, 1f);
		}
		txt.text = "x"+cascadeCount.ToString();
		
		TweenParms parms = new TweenParms().Prop("position", txt.transform.position+new Vector3(0.3f,0.3f,-1)).Ease(EaseType.Linear);
		HOTween.To(txt.transform, 2f, parms);
		fx.Play();
		
		yield return new WaitForSeconds(0.5f);
		
		parms = new TweenParms().Prop("color",new Color(1,1,1,0)).Ease(EaseType.EaseInQuad);
		HOTween.To(txt, 1.5f, parms);
		parms = new TweenParms().Prop("color2",new Color(1,1,1,0)).Ease(EaseType.EaseInQuad);
		HOTween.To(txt, 1.5f, parms);

		yield return new WaitForSeconds(0.5f);
		fx.Stop();
		Destroy(fx.gameObject,1f);
		Destroy(txt.gameObject, 1f);
	}
	
	/// <summary>
	/// Flags every jewel above j in its column up to the top row; every tile above must hold a
	/// jewel.
	/// </summary>
	private void setAboveMatch(jewel j)
	{
		int rowabove = j.getTile().getPosY()+1;
		int col = j.getTile().getPosX();
		for(int k=rowabove;k<tiley;k++)
		{
			board[col, k].getJewel().setAboveMatch(true);
		}
	}
		
	/// <summary>
	/// Handles the tile-colour goal when a jewel on it is cleared. A blue tile turns white and
	/// lowers bluecnt; a red tile turns blue and lowers only redcnt, because the red tile was
	/// already counted in bluecnt. For example, 2 blue and 1 red tile start at bluecnt 3 and redcnt
	/// 1.
	/// </summary>
	private void clearTile(tile param)
	{
		if(param.getTileType()==tile.tileType.blue)
		{
			bluecnt--;
			txtbluecnt.text = bluecnt.ToString();
			if(bluecnt==0)
			{
				txtbluecnt.text = string.Empty;	
				bluechk.renderer.enabled = true;
			}
			param.setTileType1(tile.tileType.white);
			ParticleSystem fx = Instantiate(matchblue_fxbase, param.transform.position, new Quaternion(270,0,0,0)) as ParticleSystem;
			fx.Play();
			Destroy(fx.gameObject,2f);
		}
		else if(param.getTileType()==tile.tileType.red)
		{
			redcnt--;
			txtredcnt.text = redcnt.ToString();
			if(redcnt==0)
			{
				txtredcnt.text = string.Empty;
				redchk.renderer.enabled = true;
			}
			param.setTileType1(tile.tileType.blue);	
			ParticleSystem fx = Instantiate(matchred_fxbase, param.transform.position, new Quaternion(270,0,0,0)) as ParticleSystem;
			fx.Play();
			Destroy(fx.gameObject,2f);
		}
	}
	
	/// <summary>
	/// Records a run of five for this frame's scoring and deselects any selected member. Layer 2
	/// takes the jewels out of raycast picking while they clear, and bounce marks vertical runs.
	/// Resetting hintctr delays the next hint.
	/// </summary>
	private void createMatch5(jewel j1, jewel j2, jewel j3, jewel j4, jewel j5,bool bounce)
	{
		hintctr = 15;
		if(!matchjewels.Contains(j1))
		{
			matchjewels.Add(j1);
		}
		if(!matchjewels.Contains(j2))
		{
			matchjewels.Add(j2);
		}
		if(!matchjewels.Contains(j3))
		{
			matchjewels.Add(j3);
		}
		if(!matchjewels.Contains(j4))
		{
			matchjewels.Add(j4);
		}
		if(!matchjewels.Contains(j5))
		{
			matchjewels.Add(j5);
		}
		if(j1.getIsChoosed())
		{
			unselectJewel(j1);			
        }
		if(j2.getIsChoosed())
		{
			unselectJewel(j2);			
        }
		if(j3.getIsChoosed())
		{
			unselectJewel(j3);			
        }
        if(j4.getIsChoosed())
		{
			unselectJewel(j4);			
        }
        if(j5.getIsChoosed())
		{
			unselectJewel(j5);			
        }
		
		j1.gameObject.layer=2;
		j2.gameObject.layer=2;
		j3.gameObject.layer=2;
		j4.gameObject.layer=2;
		j5.gameObject.layer=2;
		if(bounce)
		{
			j1.setBounce();
			j2.setBounce();
			j3.setBounce();
			j4.setBounce();
			j5.setBounce();
		}
	}
	
	/// <summary>
	/// Same as createMatch5, for a run of four.
	/// </summary>
	private void createMatch4(jewel j1, jewel j2, jewel j3, jewel j4, bool bounce)
	{
		hintctr = 15;
		if(!matchjewels.Contains(j1))
		{
			matchjewels.Add(j1);
		}
		if(!matchjewels.Contains(j2))
		{
			matchjewels.Add(j2);
		}
		if(!matchjewels.Contains(j3))
		{
			matchjewels.Add(j3);
		}
		if(!matchjewels.Contains(j4))
		{
			matchjewels.Add(j4);
		}
		if(j1.getIsChoosed())
		{
			unselectJewel(j1);			
        }
		if(j2.getIsChoosed())
		{
			unselectJewel(j2);			
        }
		if(j3.getIsChoosed())
		{
			unselectJewel(j3);			
        }
        if(j4.getIsChoosed())
		{
			unselectJewel(j4);			
        }
		
		j1.gameObject.layer=2;
		j2.gameObject.layer=2;
		j3.gameObject.layer=2;
		j4.gameObject.layer=2;
		if(bounce)
		{
			j1.setBounce();
			j2.setBounce();
			j3.setBounce();
			j4.setBounce();
		}
	}
	
	/// <summary>
	/// Same as createMatch5, for a run of three.
	/// </summary>
	private void createMatch3(jewel j1, jewel j2, jewel j3, bool bounce)
	{
		hintctr = 15;
		if(!matchjewels.Contains(j1))
		{
			matchjewels.Add(j1);
		}
		if(!matchjewels.Contains(j2))
		{
			matchjewels.Add(j2);
		}
		if(!matchjewels.Contains(j3))
		{
			matchjewels.Add(j3);
		}
		if(j1.getIsChoosed())
		{
			unselectJewel(j1);			
        }
		if(j2.getIsChoosed())
		{
			unselectJewel(j2);			
        }
		if(j3.getIsChoosed())
		{
			unselectJewel(j3);			
        }
		
		j1.gameObject.layer=2;
		j2.gameObject.layer=2;
		j3.gameObject.layer=2;
		if(bounce)
		{
			j1.setBounce();
			j2.setBounce();
			j3.setBounce();
		}
	}
	
	/// <summary>
	/// Clears a single jewel, used for amulet hits and by other scripts. Unlike the run methods it
	/// clears the tile at once, sets a random direction from -1 to 1 and starts the animation; the
	/// refill follows on the next dropJewel. A null jewel only resets the hint countdown.
	/// </summary>
	public void createMatch1(jewel j1)
	{
		hintctr = 15;
		if(j1 == null)
		{
			return;	
		}
		j1.gameObject.layer=2;
		if(j1.getIsChoosed())
		{
			unselectJewel(j1);			
        }
		
		clearTile(j1.getTile());
		j1.getTile().setStatus(tile.tileStatus.empty);
		j1.setMatchDir(UnityEngine.Random.Range(-1,1+1));
		j1.matchAnim();
	}
	
	/// <summary>
	/// Ticks every 0.5 s and adds to timeplay. Outside zen mode it also lowers timeLeft and clips
	/// the bar: a 120 s level with 30 s left shows a quarter. Time starts as a whole number and
	/// drops in 0.5 steps, so the exact checks at 45, 30, 10, 3, 2 and 1 are hit. The loop ends at
	/// zero or on a win, and running out of time without a win sets isLose.
	/// </summary>
	IEnumerator doClock()
	{
		while(timeLeft>0 && !isWin)
		{
			timeplay+=0.5f;
			if(isZen)
			{
				yield return new WaitForSeconds(0.5f);
			}
			else
			{
				timeLeft-=0.5f;
				float pct = timeLeft/timeLevel;
				timebar.ClipRect = new Rect(0, 0, pct, 1);
				yield return new WaitForSeconds(0.5f);
				if(timeLeft==45)
				{
					soundmanager.Instance.timer.Play();
				}
				if(timeLeft==30)
				{
					soundmanager.Instance.timer.Play();
				}
				if(timeLeft==10)
				{
					soundmanager.Instance.timer.Play();
				}
				if(timeLeft==3)
				{
					soundmanager.Instance.timer.Play();
				}
				if(timeLeft==2)
				{
					soundmanager.Instance.timer.Play();
				}
				if(timeLeft==1)
				{
					soundmanager.Instance.timer.Play();
				}
			}
		}
		if(!isWin)
		{
			isLose=true;
		}
		yield return null;
	}
	
	/// <summary>
	/// Pauses play and waits for the options screen; the button comes back after it closes, and
	/// unpausing is left to setPaused.
	/// </summary>
	public IEnumerator showOption()
	{
		isPaused = true;
		btnOptions.gameObject.layer = 2;
		yield return StartCoroutine(theOptions.showOption());
		btnOptions.gameObject.layer = 0;
	}
	
	public void setPaused(bool param)
	{
		isPaused = param;	
	}
	
	public bool getPaused()
	{
		return isPaused;	
	}
	
	/// <summary>
	/// Fires the amulet. It waits for every visible tile to be idle, giving up if the game ends,
	/// then plays the amulet and empties its count. It then picks up to 24 target tiles and
	/// launches one missile at each target that is still idle, 0.2 s apart. puLock is released 2 s
	/// after the last launch, and the amulet returns to layer 0 after another 2 s.
	/// </summary>
	public IEnumerator startAmulet()
	{
		int hits = 24;
		puLock = true;
		amuletlock = true;
		
		List<string> listxy = new List<string>();
		List<tile> hittile = new List<tile>();
		bool isidle = false;
		while(!isidle && !isLose && !isWin)
		{
			isidle = true;
			for(int i=0;i<tilex;i++)
			{
				for(int j=0;j<tiley;j++)
				{
					if(board[i,j].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[i,j].getStatus() != tile.tileStatus.idle)
					{
						isidle = false;
						break;
					}
				}
				if(!isidle)
				{
					break;
				}
			}
			if(!isidle)
			{
				yield return null;
			}
		}
		if(isLose || isWin)
		{
			yield break;
		}
		theAmulet.thesprite.Play();
		resetAmulet();
		// Picks 0 and 8 to 23 are random. Picks 1 to 5 take the first coloured idle tile reading
		// from the top row down and left to right. Picks 6 and 7 take the tile just below an item
		// jewel. A tile already picked is skipped through its coordinate key, so a repeated random
		// pick adds nothing and fewer than 24 missiles can fire.
		for(int i=0;i<hits;i++)
		{
			bool targetidle = false;
			tile target = null;
			bool sudahada = true;
			int x=0;
			int y=0;
			string xy;
			if(i==1 || i==2 || i==3 || i==4 || i==5)
			{
				for(int y_=tiley-1;y_>=0;y_--)
				{
					for(int x_=0;x_<tilex;x_++)
					{
						target = board[x_, y_];
						if(target.getTileType() == tile.tileType.hidden)
						{
							continue;
						}	 	
						// Only still-coloured tiles are picked for this group.
						if(target.getTileType()==tile.tileType.white || target.getStatus() != tile.tileStatus.idle)
						{
							continue;
						}
						xy = x_.ToString() + y_.ToString();
						if(!listxy.Contains(xy))
						{
							listxy.Add(xy);
							sudahada=false;
							hittile.Add(target);
							break;
						}
					}
					if(!sudahada)
					{
						break;
					}
				}
			}
			else if(i==6 || i== 7)
			{
				for(int y_=0;y_<tiley-1;y_++)
				{
					for(int x_=0;x_<tilex;x_++)
					{
						jewel thejewel_ = board[x_, y_+1].getJewel();
						if(thejewel_ && thejewel_.getVariant()==jewel.jewelVariant.item)
						{
							target = board[x_, y_];
							if(target.getTileType() == tile.tileType.hidden)
							{
								continue;
							}	
							if(target.getStatus() != tile.tileStatus.idle)
							{
								continue;
							}
							xy = x_.ToString() + y_.ToString();
							if(!listxy.Contains(xy))
							{
								listxy.Add(xy);
								sudahada=false;
								hittile.Add(target);
								break;
							}
						}
					}
					if(!sudahada)
					{
						break;
					}
				}
			}
			else
			{
				// This loop does not yield, so it relies on the board having been found idle just
				// above to find an idle tile that is not an item.
				while(!targetidle)
				{
					x = UnityEngine.Random.Range(0,tilex);
					y = UnityEngine.Random.Range(0,tiley);
					target = board[x,y];
					if(target.getStatus() == tile.tileStatus.idle && target.getJewel().getVariant()!=jewel.jewelVariant.item)
					{
						targetidle = true;	
					}
				}
				xy = x.ToString() + y.ToString();
				if(!listxy.Contains(xy))
				{
					listxy.Add(xy);
					sudahada=false;
					hittile.Add(target);
				}
			}
		}
		// Tiles that changed status since they were picked get no missile.
		foreach(tile thetile in hittile)
		{
			if(thetile.getStatus()==tile.tileStatus.idle)
			{
				ParticleSystem missiles = Instantiate(amulet_fxbase, theAmulet.transform.position+new Vector3(0,0,-5), new Quaternion(0,0,0,0)) as ParticleSystem;
				TweenParms parms = new TweenParms();
				
				parms.Prop("position", thetile.transform.position+(new Vector3(0,0,-4))).Ease(EaseType.EaseInQuad);
				HOTween.To(missiles.transform, 1f, parms);
				StartCoroutine(missileComplete(missiles, thetile));
				yield return new WaitForSeconds(0.2f);
			}
		}
		listxy.Clear();
		hittile.Clear();

		yield return new WaitForSeconds(2f);
		puLock = false;
		amuletlock = false;
		yield return new WaitForSeconds(2f);
		theAmulet.gameObject.layer = 0;
	}
	
	/// <summary>
	/// After the 1 s flight it plays the hit effects. After another 0.3 s it clears the target
	/// through createMatch1 if the tile is still idle and not an item, and it stops the hit effects
	/// 0.7 s later.
	/// </summary>
	IEnumerator missileComplete(ParticleSystem missile, tile target)
	{
		yield return new WaitForSeconds(1f);
		missile.Stop();
		soundmanager.Instance.amulet_hit.Play();
		ParticleSystem hit = Instantiate(amulethit_fxbase, target.transform.position+new Vector3(0,0,-1), new Quaternion(0,0,0,0)) as ParticleSystem;
		ParticleSystem hit2 = Instantiate(jewelstart_fxbase, target.transform.position+new Vector3(0,0,-1), new Quaternion(-90,0,0,0)) as ParticleSystem;
		Destroy(missile.gameObject,2f);
		Destroy(hit.gameObject,2f);
		Destroy(hit2.gameObject,2f);
		yield return new WaitForSeconds(0.3f);
		
		if(target.getJewel() && target.getStatus() == tile.tileStatus.idle && target.getJewel().getVariant()!=jewel.jewelVariant.item)
		{
			createMatch1(target.getJewel());
		}
		yield return new WaitForSeconds(0.7f);
		hit.Stop();
		hit2.Stop();
	}
		
	/// <summary>
	/// Stops the system after waittime, then destroys it waittime + 0.2 s later; with 1.1 s it is
	/// gone 2.4 s after the call.
	/// </summary>
	public IEnumerator stopParticle(ParticleSystem param, float waittime = 1f)
	{
		yield return new WaitForSeconds(waittime);
		param.Stop();
		Destroy(param.gameObject,waittime+0.2f);
	}
	
	/// <summary>
	/// Clears the global swap selection whenever a first jewel is chosen, and sets this jewel's
	/// chosen flag to false.
	/// </summary>
	private void unselectJewel(jewel theJewel)
	{
		if(getIsFirstChoosed())
		{
			setIsFirstChoosed(false);
			theJewel.setIsChoosed(false);
			setFirstJewel(null);
		}
	}
	
	/// <summary>
	/// Decides the win in three stages. It waits until every visible tile is white, then until the
	/// whole board is idle, then until itemWin reaches 0, and only then sets isWin. Every stage
	/// stops early on a loss, and collecting all items does not win while coloured tiles remain.
	/// </summary>
	IEnumerator cekWin()
    {
		bool allWhite = true;
		while(!isLose && !isWin)
		{
			allWhite = true;
			for(int i=0;i<tilex;i++)
			{
				for(int j=0;j<tiley;j++)
				{
					if(board[i,j].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[i,j].getTileType()!=tile.tileType.white)
					{
						allWhite = false;
						break;
					}
				}
				if(!allWhite)
				{
					break;
				}
			}
			if(allWhite)
			{
				break;
			}
			yield return null;	
		}
		
		bool isidle = false;
		while(!isidle && !isLose && !isWin)
		{
			isidle = true;
			for(int i=0;i<tilex;i++)
			{
				for(int j=0;j<tiley;j++)
				{
					if(board[i,j].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	 
					if(board[i,j].getStatus() != tile.tileStatus.idle)
					{
						isidle = false;
						break;
					}
				}
				if(!isidle)
				{
					break;
				}
			}
			yield return null;
		}
		
		while(!isLose && !isWin)
		{
			if(itemWin == 0)
			{
				isWin = true;	
			}
			yield return null;
		}
		yield return null;
	}
	
	/// <summary>
	/// Sends a collected item to itempos, spinning a full turn over 3 s. itemWin drops at once so
	/// that cekWin sees it, while the counter label updates in afterReduceItemWin when the flight
	/// ends.
	/// </summary>
	public void reduceItemWin(jewel thejewel)
	{
		if(tut.getSeq()==5)
		{
			tut.tutClose();
		}
		thejewel.transform.position += new Vector3(0,0,-1);
		
		TweenParms parms = new TweenParms().Prop("position",itempos.transform.position+new Vector3(0f,0f,-2)).Ease(EaseType.EaseInOutBack);
		HOTween.To(thejewel.transform, 3f, parms );
		
		parms = new TweenParms().Prop("rotation", new PlugQuaternion(new Vector3(0,0,360), EaseType.EaseInOutCubic).Beyond360(true));
		HOTween.To(thejewel.transform, 3f, parms);
		
		itemWin--;
		StartCoroutine(afterReduceItemWin(thejewel));
	}
	
	/// <summary>
	/// Runs after the 3 s flight. It shows the new count, or the check mark when none are left,
	/// hides the jewel, and 0.6 s later destroys its effect and the jewel itself.
	/// </summary>
	IEnumerator afterReduceItemWin(jewel thejewel)
	{
		yield return new WaitForSeconds(3f);
		txtItemCnt.text = itemWin.ToString();
		if(itemWin == 0)
		{
			txtItemCnt.text = string.Empty;
			itemchk.renderer.enabled = true;
		}
		thejewel.renderer.enabled = false;
		yield return new WaitForSeconds(0.6f);
		thejewel.getFX().Stop();
		Destroy(thejewel.getFX().gameObject);
		Destroy(thejewel.gameObject);
	}
	
	/// <summary>
	/// Spawns the effect for power-up 1 to 4 at the jewel; type 1 plays for 3 s and the others for
	/// 1 s. Any other type spawns nothing, and exceptions are printed rather than thrown.
	/// </summary>
	public void createPuFx(jewel j, int tipe )
	{
		try
		{
			if(tipe == 1)
			{
				pu_fx = Instantiate(pu1_fxBase, j.transform.position+new Vector3(0,0,-1), new Quaternion(0,0,0,0)) as ParticleSystem;
				StartCoroutine(stopParticle(pu_fx, 3f));
			}
			else if(tipe == 2)
			{
				pu_fx = Instantiate(pu2_fxBase, j.transform.position+new Vector3(0,0,-1), new Quaternion(270,0,0,0)) as ParticleSystem;
				StartCoroutine(stopParticle(pu_fx, 1f));
			}
			else if(tipe == 3)
			{
				pu_fx = Instantiate(pu3_fxBase, j.transform.position+new Vector3(0,0,-1), new Quaternion(270,0,0,0)) as ParticleSystem;
				StartCoroutine(stopParticle(pu_fx, 1f));
			}
			else if(tipe == 4)
			{
				pu_fx = Instantiate(pu4_fxBase, j.transform.position+new Vector3(0,0,-1), new Quaternion(270,0,0,0)) as ParticleSystem;
				StartCoroutine(stopParticle(pu_fx, 1f));
			}
		}
		catch(System.Exception e)
		{
			print (e.Message);	
		}
	}
	
	/// <summary>
	/// A decorative loop. It sweeps a shine across idle plain and frozen jewels one diagonal every
	/// 0.15 s, then after 3 s shines the coloured idle tiles row by row from the top, then rests 26
	/// s. It stops on a win or loss and skips its work during a reshuffle.
	/// </summary>
	IEnumerator doShine()
	{
		yield return new WaitForSeconds(2f);
		while(isplaying)
		{
			if(isWin || isLose)
			{
				yield break;
			}
			if(isNomoremove)
			{
				yield return null;
				continue;
			}
			for(int i=0;i<tilex;i++)
			{
				int ctr=0;
				// The first sweep starts each diagonal on the top row at column i and steps down
				// and left: i = 2 visits (2,10), (1,9), (0,8).
				for(int j=tiley-1;j>=tiley-i-1;j--)
				{
					if(board[i-ctr,j].getStatus() == tile.tileStatus.idle)
					{
						jewel theJewel = board[i-ctr,j].getJewel();
						if(theJewel!=null)
						{
							if(theJewel.getVariant()==jewel.jewelVariant.normal || theJewel.getVariant()==jewel.jewelVariant.frozen)
							{
								theJewel.shine();
							}
						}
					}
					ctr++;
				}
				yield return new WaitForSeconds(0.15f);
			}
				
			for(int i=tilex-1;i>=1;i--)
			{
				int ctr=0;
				// The second sweep starts each diagonal in the right column at row i-1 and steps
				// down and left: i = 10 visits (10,9), (9,8) and on to (1,0).
				for(int j=i-1;j>=0;j--)
				{
					if(board[tilex-1-ctr,j].getStatus() == tile.tileStatus.idle)
					{
						jewel theJewel = board[tilex-1-ctr,j].getJewel();
						if(theJewel!=null)
						{
							if(theJewel.getVariant()==jewel.jewelVariant.normal || theJewel.getVariant()==jewel.jewelVariant.frozen)
							{
								theJewel.shine();
							}
						}
					}
					ctr++;
				}
				yield return new WaitForSeconds(0.15f);
			}
			yield return new WaitForSeconds(3f);
			for(int j=tiley-1;j>=0;j--)
			{
				for(int i=0;i<tiley;i++)
				{
					if(board[i,j].getStatus() == tile.tileStatus.idle)
					{
						if(board[i,j].getTileType()==tile.tileType.red 
							|| board[i,j].getTileType()==tile.tileType.blue)
						{
							board[i,j].shine();
						}
					}
				}
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(26f);
		}
	}
	
	/// <summary>
	/// Plays the stone effect and sound, destroys the jewel after 0.3 s and the effect after 0.6 s.
	/// </summary>
	public IEnumerator destroyStone(jewel theJewel)
	{
		ParticleSystem fx = Instantiate(matchstone_fxbase, theJewel.transform.position+new Vector3(0,0,-1), new Quaternion(270,0,0,0)) as ParticleSystem;
		soundmanager.Instance.amulet_hit.Play();
		Destroy(theJewel.gameObject, 0.3f);
		yield return new WaitForSeconds(0.6f);
		Destroy(fx.gameObject);
	}

	/// <summary>
	/// Waits 20 s, then counts hintctr down once a second while jewels are unlocked. At zero it
	/// tries the move patterns below in a fixed order and points at the first plain jewel that can
	/// move. When a hint is shown it waits 5 s and searches again, since hintctr stays 0 until a
	/// match resets it. When no move is found it points at a power-up or the amulet, or reshuffles,
	/// and then waits 20 s.
	/// </summary>
	IEnumerator cekHint()
	{
		yield return new WaitForSeconds(20f);
		bool nomore=false;
		while(isplaying)
		{
			if(isLose || isWin)
			{
				yield break;
			}
			if(lockJewel)
			{
				yield return null;
				continue;
			}
			while(hintctr>0)
			{
				if(isLose || isWin)
				{
					yield break;
				}
				if(lockJewel)
				{
					yield return null;
					continue;
				}
				yield return new WaitForSeconds(1f);
				hintctr--;
			}
			// Pattern 1 is a vertical pair with a gap: (x,y), (x,y+1) and (x,y+3) are equal, so
			// the jewel at y+3 moves down into y+2. The second loop mirrors this from the top, and
			// the jewel at y-3 moves up.
			nomore = true;
			for(int x=0;x<tilex;x++)
			{
				for(int y=0;y<tiley-3;y++)
				{
					jewel thejewel = board[x,y].getJewel();
					if(board[x,y].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getVariant()!=jewel.jewelVariant.normal)
					{
						continue;
					}
					jewel thejewel1 = board[x,y+1].getJewel();
					jewel thejewel2 = board[x,y+2].getJewel();
					jewel thejewel3 = board[x,y+3].getJewel();
					if(board[x,y+1].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x,y+2].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x,y+3].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getJewelType() == thejewel1.getJewelType() 
						&& thejewel.getJewelType() == thejewel3.getJewelType() 
						&& thejewel2.getVariant()==jewel.jewelVariant.normal
						&& thejewel3.getVariant()==jewel.jewelVariant.normal)
					{
						StartCoroutine(showJewelHint(thejewel3,"down"));
						nomore = false;
						break;
					}
				}
				if(!nomore)
				{
					break;	
				}
				
				for(int y=tiley-1;y>3;y--)
				{
					jewel thejewel = board[x,y].getJewel();
					if(board[x,y].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getVariant()!=jewel.jewelVariant.normal)
					{
						continue;
					}
					jewel thejewel1 = board[x,y-1].getJewel();
					jewel thejewel2 = board[x,y-2].getJewel();
					jewel thejewel3 = board[x,y-3].getJewel();
					if(board[x,y-1].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x,y-2].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x,y-3].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getJewelType() == thejewel1.getJewelType() 
						&& thejewel.getJewelType() == thejewel3.getJewelType() 
						&& thejewel2.getVariant()==jewel.jewelVariant.normal
						&& thejewel3.getVariant()==jewel.jewelVariant.normal)
					{
						StartCoroutine(showJewelHint(thejewel3,"up"));
						nomore = false;
						break;
					}
				}
				if(!nomore)
				{
					break;	
				}
			}
			if(!nomore)
			{
				yield return new WaitForSeconds(5f);
				continue;	
			}
			
			// Pattern 2: the jewel at (x,y) equals the two above or the two below (x+1,y), so
			// moving it right completes a vertical three in column x+1.
			for(int x=0;x<tilex-1;x++)
			{
				for(int y=0;y<tiley-2;y++)
				{
					jewel thejewel = board[x,y].getJewel();
					if(board[x,y].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getVariant()!=jewel.jewelVariant.normal)
					{
						continue;
					}
					jewel thejewel1 = board[x+1, y+1].getJewel();
					jewel thejewel2 = board[x+1, y+2].getJewel();
					jewel thejewel3 = board[x+1, y].getJewel();
					if(board[x+1,y+1].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x+1,y+2].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x+1,y].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getJewelType() == thejewel1.getJewelType() 
						&& thejewel.getJewelType() == thejewel2.getJewelType() && thejewel3.getVariant()==jewel.jewelVariant.normal)
					{
						StartCoroutine(showJewelHint(thejewel,"right"));
						nomore = false;
						break;
					}
				}
				if(!nomore)
				{
					break;	
				}
				for(int y=tiley-1;y>2;y--)
				{
					jewel thejewel = board[x,y].getJewel();
					if(board[x,y].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getVariant()!=jewel.jewelVariant.normal)
					{
						continue;
					}
					jewel thejewel1 = board[x+1,y-1].getJewel();
					jewel thejewel2 = board[x+1,y-2].getJewel();
					jewel thejewel3 = board[x+1, y].getJewel();
					if(board[x+1,y-1].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x+1,y-2].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x+1,y].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getJewelType() == thejewel1.getJewelType() 
						&& thejewel.getJewelType() == thejewel2.getJewelType() && thejewel3.getVariant()==jewel.jewelVariant.normal)
					{
						StartCoroutine(showJewelHint(thejewel,"right"));
						nomore = false;
						break;
					}
				}
				if(!nomore)
				{
					break;	
				}
			}
			if(!nomore)
			{
				yield return new WaitForSeconds(5f);
				continue;	
			}
			
			// Pattern 3 mirrors pattern 2: the jewel moves left into column x-1.
			for(int x=tilex-1;x>1;x--)
			{
				for(int y=0;y<tiley-2;y++)
				{
					jewel thejewel = board[x,y].getJewel();
					if(board[x,y].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getVariant()!=jewel.jewelVariant.normal)
					{
						continue;
					}
					jewel thejewel1 = board[x-1,y+1].getJewel();
					jewel thejewel2 = board[x-1,y+2].getJewel();
					jewel thejewel3 = board[x-1,y].getJewel();
					if(board[x-1,y+1].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x-1,y+2].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x-1,y].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getJewelType() == thejewel1.getJewelType() 
						&& thejewel.getJewelType() == thejewel2.getJewelType()
						&& thejewel3.getVariant()==jewel.jewelVariant.normal)
					{
						StartCoroutine(showJewelHint(thejewel,"left"));
						nomore = false;
						break;
					}
				}
				if(!nomore)
				{
					break;	
				}
				for(int y=tiley-1;y>2;y--)
				{
					jewel thejewel = board[x,y].getJewel();
					if(board[x,y].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getVariant()!=jewel.jewelVariant.normal)
					{
						continue;
					}
					jewel thejewel1 = board[x-1,y-1].getJewel();
					jewel thejewel2 = board[x-1,y-2].getJewel();
					jewel thejewel3 = board[x-1,y].getJewel();
					if(board[x-1,y-1].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x-1,y-2].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x-1,y].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getJewelType() == thejewel1.getJewelType() 
						&& thejewel.getJewelType() == thejewel2.getJewelType()
						&& thejewel3.getVariant()==jewel.jewelVariant.normal)
					{
						StartCoroutine(showJewelHint(thejewel,"left"));
						nomore = false;
						break;
					}
				}
				if(!nomore)
				{
					break;	
				}
			}
			if(!nomore)
			{
				yield return new WaitForSeconds(5f);
				continue;	
			}
			
			// Pattern 4: (x+1,y-1) and (x+1,y+1) equal (x,y), so moving right fills the middle of
			// that column three.
			for(int x=0;x<tilex-1;x++)
			{
				for(int y=1;y<tiley-1;y++)
				{
					jewel thejewel = board[x,y].getJewel();
					if(board[x,y].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getVariant()!=jewel.jewelVariant.normal)
					{
						continue;
					}
					jewel thejewel1 = board[x+1, y-1].getJewel();
					jewel thejewel2 = board[x+1, y+1].getJewel();
					jewel thejewel3 = board[x+1, y].getJewel();
					if(board[x+1,y-1].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x+1,y+1].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x+1,y].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getJewelType() == thejewel1.getJewelType() 
						&& thejewel.getJewelType() == thejewel2.getJewelType() && thejewel3.getVariant()==jewel.jewelVariant.normal)
					{
						StartCoroutine(showJewelHint(thejewel,"right"));
						nomore = false;
						break;
					}
				}
				if(!nomore)
				{
					break;	
				}
			}
			if(!nomore)
			{
				yield return new WaitForSeconds(5f);
				continue;	
			}
			
			// Pattern 5 mirrors pattern 4 with a move to the left.
			for(int x=tilex-1;x>1;x--)
			{
				for(int y=1;y<tiley-1;y++)
				{
					jewel thejewel = board[x,y].getJewel();
					if(board[x,y].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getVariant()!=jewel.jewelVariant.normal)
					{
						continue;
					}
					jewel thejewel1 = board[x-1, y-1].getJewel();
					jewel thejewel2 = board[x-1, y+1].getJewel();
					jewel thejewel3 = board[x-1, y].getJewel();
					if(board[x-1,y-1].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x-1,y+1].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x-1,y].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getJewelType() == thejewel1.getJewelType() 
						&& thejewel.getJewelType() == thejewel2.getJewelType() && thejewel3.getVariant()==jewel.jewelVariant.normal)
					{
						StartCoroutine(showJewelHint(thejewel,"left"));
						nomore = false;
						break;
					}
				}
				if(!nomore)
				{
					break;	
				}
			}
			if(!nomore)
			{
				yield return new WaitForSeconds(5f);
				continue;	
			}
			
			// Pattern 6 is a horizontal pair with a gap: (x,y), (x+1,y) and (x+3,y) are equal, so
			// the jewel at x+3 moves left. The second loop mirrors this, and the jewel at x-3
			// moves right.
			for(int y=0;y<tiley;y++)
			{
				for(int x=0;x<tilex-3;x++)
				{
					jewel thejewel = board[x, y].getJewel();
					if(board[x,y].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getVariant()!=jewel.jewelVariant.normal)
					{
						continue;
					}
					jewel thejewel1 = board[x+1, y].getJewel();
					jewel thejewel2 = board[x+2, y].getJewel();
					jewel thejewel3 = board[x+3, y].getJewel();
					if(board[x+1,y].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x+2,y].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x+3,y].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getJewelType() == thejewel1.getJewelType() && thejewel.getJewelType() == thejewel3.getJewelType() 
						&& thejewel2.getVariant()==jewel.jewelVariant.normal && thejewel3.getVariant()==jewel.jewelVariant.normal)
					{
						StartCoroutine(showJewelHint(thejewel3,"left"));
						nomore = false;
						break;
					}
				}
				if(!nomore)
				{
					break;	
				}
				for(int x=tilex-1;x>3;x--)
				{
					jewel thejewel = board[x,y].getJewel();
					if(board[x,y].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getVariant()!=jewel.jewelVariant.normal)
					{
						continue;
					}
					jewel thejewel1 = board[x-1,y].getJewel();
					jewel thejewel2 = board[x-2,y].getJewel();
					jewel thejewel3 = board[x-3,y].getJewel();
					if(board[x-1,y].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x-2,y].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x-3,y].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getJewelType() == thejewel1.getJewelType() && thejewel.getJewelType() == thejewel3.getJewelType() 
						&& thejewel2.getVariant()==jewel.jewelVariant.normal && thejewel3.getVariant()==jewel.jewelVariant.normal)
					{
						StartCoroutine(showJewelHint(thejewel3,"right"));
						nomore = false;
						break;
					}
				}
				if(!nomore)
				{
					break;	
				}
			}
			if(!nomore)
			{
				yield return new WaitForSeconds(5f);
				continue;
			}
			
			// Pattern 7: (x,y) equals the two cells to the right or to the left on row y+1, so
			// moving up completes that row.
			for(int y=0;y<tiley-1;y++)
			{
				for(int x=0;x<tilex-2;x++)
				{
					jewel thejewel = board[x,y].getJewel();
					if(board[x,y].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getVariant()!=jewel.jewelVariant.normal)
					{
						continue;
					}
					jewel thejewel1 = board[x+1,y+1].getJewel();
					jewel thejewel2 = board[x+2,y+1].getJewel();
					jewel thejewel3 = board[x,y+1].getJewel();
					if(board[x+1,y+1].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x+2,y+1].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x,y+1].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getJewelType() == thejewel1.getJewelType() 
						&& thejewel.getJewelType() == thejewel2.getJewelType() && thejewel3.getVariant()==jewel.jewelVariant.normal)
					{
						StartCoroutine(showJewelHint(thejewel,"up"));
						nomore = false;
						break;
					}
				}
				if(!nomore)
				{
					break;	
				}
				for(int x=tilex-1;x>2;x--)
				{
					jewel thejewel = board[x,y].getJewel();
					if(board[x,y].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getVariant()!=jewel.jewelVariant.normal)
					{
						continue;
					}
					jewel thejewel1 = board[x-1,y+1].getJewel();
					jewel thejewel2 = board[x-2,y+1].getJewel();
					jewel thejewel3 = board[x,y+1].getJewel();
					if(board[x-1,y+1].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x-2,y+1].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x,y+1].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getJewelType() == thejewel1.getJewelType() 
						&& thejewel.getJewelType() == thejewel2.getJewelType() && thejewel3.getVariant()==jewel.jewelVariant.normal)
					{
						StartCoroutine(showJewelHint(thejewel,"up"));
						nomore = false;
						break;
					}
				}
				if(!nomore)
				{
					break;	
				}
			}
			if(!nomore)
			{
				yield return new WaitForSeconds(5f);
				continue;
			}
			
			// Pattern 8 mirrors pattern 7 against row y-1, with a move down.
			for(int y=tiley-1;y>1;y--)
			{
				for(int x=0;x<tilex-2;x++)
				{
					jewel thejewel = board[x,y].getJewel();
					if(board[x,y].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getVariant()!=jewel.jewelVariant.normal)
					{
						continue;
					}
					jewel thejewel1 = board[x+1,y-1].getJewel();
					jewel thejewel2 = board[x+2,y-1].getJewel();
					jewel thejewel3 = board[x,y-1].getJewel();
					if(board[x+1,y-1].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x+2,y-1].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x, y-1].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getJewelType() == thejewel1.getJewelType() 
						&& thejewel.getJewelType() == thejewel2.getJewelType() && thejewel3.getVariant()==jewel.jewelVariant.normal)
					{
						StartCoroutine(showJewelHint(thejewel,"down"));
						nomore = false;
						break;
					}
				}
				if(!nomore)
				{
					break;	
				}
				for(int x=tilex-1;x>2;x--)
				{
					jewel thejewel = board[x,y].getJewel();
					if(board[x,y].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getVariant()!=jewel.jewelVariant.normal)
					{
						continue;
					}
					jewel thejewel1 = board[x-1,y-1].getJewel();
					jewel thejewel2 = board[x-2,y-1].getJewel();
					jewel thejewel3 = board[x,y-1].getJewel();
					if(board[x-1,y-1].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x-2,y-1].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x, y-1].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getJewelType() == thejewel1.getJewelType() 
						&& thejewel.getJewelType() == thejewel2.getJewelType() && thejewel3.getVariant()==jewel.jewelVariant.normal)
					{
						StartCoroutine(showJewelHint(thejewel,"down"));
						nomore = false;
						break;
					}
				}
				if(!nomore)
				{
					break;	
				}
			}
			if(!nomore)
			{
				yield return new WaitForSeconds(5f);
				continue;
			}
			
			// Pattern 9: (x-1,y+1) and (x+1,y+1) equal (x,y), so moving up fills the middle of
			// that row three.
			for(int y=0;y<tiley-1;y++)
			{
				for(int x=1;x<tilex-1;x++)
				{
					jewel thejewel = board[x,y].getJewel();
					if(board[x,y].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getVariant()!=jewel.jewelVariant.normal)
					{
						continue;
					}
					jewel thejewel1 = board[x-1,y+1].getJewel();
					jewel thejewel2 = board[x+1,y+1].getJewel();
					jewel thejewel3 = board[x,y+1].getJewel();
					if(board[x-1,y+1].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x+1,y+1].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x, y+1].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					
					if(thejewel.getJewelType() == thejewel1.getJewelType() 
						&& thejewel.getJewelType() == thejewel2.getJewelType() && thejewel3.getVariant()==jewel.jewelVariant.normal)
					{
						StartCoroutine(showJewelHint(thejewel,"up"));
						nomore = false;
						break;
					}
				}
				if(!nomore)
				{
					break;	
				}
			}
			if(!nomore)
			{
				yield return new WaitForSeconds(5f);
				continue;
			}
			
			// Pattern 10 mirrors pattern 9 against row y-1, with a move down.
			for(int y=tiley-1;y>1;y--)
			{
				for(int x=1;x<tilex-1;x++)
				{
					jewel thejewel = board[x,y].getJewel();
					if(board[x,y].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getVariant()!=jewel.jewelVariant.normal)
					{
						continue;
					}
					jewel thejewel1 = board[x-1,y-1].getJewel();
					jewel thejewel2 = board[x+1,y-1].getJewel();
					jewel thejewel3 = board[x,y-1].getJewel();
					if(board[x-1,y-1].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x+1,y-1].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(board[x,y-1].getTileType() == tile.tileType.hidden)
					{
						continue;
					}	
					if(thejewel.getJewelType() == thejewel1.getJewelType() 
						&& thejewel.getJewelType() == thejewel2.getJewelType() && thejewel3.getVariant()==jewel.jewelVariant.normal)
					{
						StartCoroutine(showJewelHint(thejewel,"down"));
						nomore = false;
						break;
					}
				}
				if(!nomore)
				{
					break;	
				}
			}
			// With no swap available, the arrow points at the first power-up that has charges, or
			// at the amulet when it is full and on layer 2; otherwise the board is reshuffled.
			if(nomore)
			{
				if(pu1>0)
				{
					hintJewel.transform.rotation = Quaternion.Euler(new Vector3(0,0,180));
					hintJewel.transform.position = new Vector3(-49.5f, -34, -3);	
					
					yield return new WaitForSeconds(2f);
					hintJewel.transform.position = new Vector3(0,-40,0);
					hintJewel.Stop();
				}
				else if(pu2>0)
				{
					hintJewel.transform.rotation = Quaternion.Euler(new Vector3(0,0,180));
					hintJewel.transform.position = new Vector3(-44.5f, -34, -3);	
					
					yield return new WaitForSeconds(2f);
					hintJewel.transform.position = new Vector3(0,-40,0);
					hintJewel.Stop();
				}
				else if(pu3>0)
				{
					hintJewel.transform.rotation = Quaternion.Euler(new Vector3(0,0,180));
					hintJewel.transform.position = new Vector3(-39.5f, -34, -3);	
					
					yield return new WaitForSeconds(2f);
					hintJewel.transform.position = new Vector3(0,-40,0);
					hintJewel.Stop();
				}
				else if(pu4>0)
				{
					hintJewel.transform.rotation = Quaternion.Euler(new Vector3(0,0,180));
					hintJewel.transform.position = new Vector3(-34.5f, -34, -3);	
					
					yield return new WaitForSeconds(2f);
					hintJewel.transform.position = new Vector3(0,-40,0);
					hintJewel.Stop();
				}
				else if(amuletcnt == amuletfull && theAmulet.gameObject.layer==2)
				{
					hintJewel.transform.rotation = Quaternion.Euler(new Vector3(0,0,180));
					hintJewel.transform.position = new Vector3(-45.5f, 14, -3);	
					
					yield return new WaitForSeconds(2f);
					hintJewel.transform.position = new Vector3(0,-40,0);
					hintJewel.Stop();
				}
				else
				{
					StartCoroutine(doNomoreMove());
				}
			}
			yield return new WaitForSeconds(20f);
		}
	}
	
	/// <summary>
	/// Turns the arrow toward dir, places it 1.5 units from the jewel on that side for 2 s, then
	/// parks it off screen. An unknown dir plays the arrow where it was.
	/// </summary>
	IEnumerator showJewelHint(jewel thejewel, string dir)
	{
		hintJewel.Play();
		if(dir == "up")
		{
			hintJewel.transform.rotation = Quaternion.Euler(new Vector3(0,0,270));
			hintJewel.transform.position = thejewel.transform.position+new Vector3(0, 1.5f, -1);	
		}
		else if(dir == "down")
		{
			hintJewel.transform.rotation = Quaternion.Euler(new Vector3(0,0,90));
			hintJewel.transform.position = thejewel.transform.position+new Vector3(0, -1.5f, -1);	
		}
		else if(dir == "left")
		{
			hintJewel.transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
			hintJewel.transform.position = thejewel.transform.position+new Vector3(-1.5f, 0, -1);	
		}
		else if(dir == "right")
		{
			hintJewel.transform.rotation = Quaternion.Euler(new Vector3(0,0,180));
			hintJewel.transform.position = thejewel.transform.position+new Vector3(1.5f, 0, -1);	
		}
		yield return new WaitForSeconds(2f);
		hintJewel.transform.position = new Vector3(0,-50,0);
		hintJewel.Stop();
	}
	
	/// <summary>
	/// Reshuffles when no move is left. It locks input, shows the banner, fades all non-item jewels
	/// over 0.8 s, destroys them after 1 s, and refills every visible non-item cell as initJewels
	/// does, reading the extra file again for stones and frozen cells. Items keep their tiles, and
	/// input unlocks when the refill ends.
	/// </summary>
	IEnumerator doNomoreMove()
	{
		lockJewel = true;
		int jewelType=1;
		
		isNomoremove = true;
		txtnomore.transform.position = new Vector3(0,0,-4);
		for(int i=0;i<tilex;i++)
		{
			for(int j=0;j<tiley;j++)
			{
				if(board[i,j].getTileType() == tile.tileType.hidden)
				{
					continue;
				}
				if(board[i,j].getJewel().getVariant() == jewel.jewelVariant.item)
				{
					continue;
				}
				// Frozen overlays are destroyed directly, since only the jewel sprite fades.
				if(board[i,j].getJewel().getVariant() == jewel.jewelVariant.frozen)
				{
					Destroy(board[i,j].getJewel().theFrozenSprite.gameObject);
				}
				TweenParms parms = new TweenParms().Prop("color",new Color(1,1,1,0));
				HOTween.To(board[i,j].getJewel().thesprite, 0.8f, parms );
				
				yield return new WaitForSeconds(0.01f);
			}
		}
		yield return new WaitForSeconds(1f);
		for(int i=0;i<tilex;i++)
		{
			for(int j=0;j<tiley;j++)
			{
				if(board[i,j].getTileType() == tile.tileType.hidden)
				{
					continue;
				}
				if(board[i,j].getJewel().getVariant() == jewel.jewelVariant.item)
				{
					continue;
				}
				Destroy(board[i,j].getJewel().gameObject);
			}
		}
		
		string tangledatafile = Application.streamingAssetsPath+"/lvldata/ext/"+currLevel.ToString()+".txt";
		string[] tangled;
		
		if(!tangledatafile.Contains("://"))
		{
		    tangled = System.IO.File.ReadAllLines(tangledatafile);
		}
		else
		{
		    WWW www = new WWW(tangledatafile);
		    yield return www;
		    tangled = www.text.Split('\n');
		}
		
		for(int i=0;i<tilex;i++)
		{
			for(int j=0;j<tiley;j++)
			{
				if(board[i,j].getTileType() == tile.tileType.hidden)
				{
					continue;
				}
				try
				{
					// A destroyed jewel tests false through Unity's object check, so cleared cells
					// fall through to the refill; any exception is logged and the cell is refilled
					// anyway.
					if(board[i,j].getJewel() && board[i,j].getJewel().getVariant() == jewel.jewelVariant.item)
					{
						continue;
					}
				}
				catch(Exception e)
				{
					Debug.Log(e.Message);	
				}
				Vector3 currpos = board[i,j].transform.position+(new Vector3(0,0,-1));
				currpos.y = 44;
				jewel newjewel = Instantiate(jewels, currpos
				, this.transform.rotation) as jewel;
										
				newjewel.gameObject.layer=0;
				bool typeOK = false;
				if(tangled[tiley - j - 1].Substring(i, 1) == "5")
				{
					newjewel.setStone();
				}
				else
				{
					while(!typeOK)
					{
						typeOK = true;
						jewelType = UnityEngine.Random.Range(1,6);
						if(i>1 && board[i-1, j].getJewelType() == jewelType && board[i-2, j].getJewelType() == jewelType)
						{
							typeOK=false;
						}
						else if(i<tilex-2 && board[i+1, j].getJewelType() == jewelType && board[i+2, j].getJewelType() == jewelType)
						{
							typeOK=false;
						}
						else if(j>1 && board[i, j-1].getJewelType() == jewelType && board[i, j-2].getJewelType() == jewelType)
						{
							typeOK=false;
						}
						else if(j<tiley-2 && board[i, j+1].getJewelType() == jewelType && board[i, j+2].getJewelType() == jewelType)
						{
							typeOK=false;
						}
					}
					newjewel.setJewelType(jewelType);
				}
				board[i,j].setJewel(newjewel);
				newjewel.setTile(board[i,j]);
				if(tangled[tiley - j - 1].Substring(i, 1) == "4")
				{
					newjewel.setFreeze();
				}
									
				newjewel.transform.position = new Vector3(UnityEngine.Random.Range(-14f,44f),UnityEngine.Random.Range(-28.5f,28.5f),bltile.transform.position.z-1);
				newjewel.transform.localScale = new Vector3(1.25f,1.25f,1);
				newjewel.thesprite.color= new Color( 1, 1, 1, 0 );
				
				TweenParms parms = new TweenParms().Prop("localScale",new Vector3(1,1,1)).Ease(EaseType.EaseOutQuad);
				HOTween.To(newjewel.transform, 1.2f, parms );
				
				parms = new TweenParms().Prop("position", newjewel.getTile().transform.position+(new Vector3(0,0,-1))).Ease(EaseType.EaseOutBack, 1f);
				HOTween.To(newjewel.transform, 1.2f, parms);

				parms = new TweenParms().Prop("color", new Color( 1, 1, 1, 1 )).Ease(EaseType.EaseOutQuad);
				HOTween.To(newjewel.thesprite, 1f, parms );
				
				int rnd = UnityEngine.Random.Range(0,2);
				if(rnd==1)
				{
					ParticleSystem hit2 = Instantiate(jewelstart_fxbase, newjewel.transform.position+new Vector3(0,0,1), new Quaternion(-90,0,0,0)) as ParticleSystem;
					parms = new TweenParms().Prop("position", newjewel.getTile().transform.position+(new Vector3(0,0,-1))).Ease(EaseType.EaseOutQuad);
					HOTween.To(hit2.transform, 1.1f, parms);
					StartCoroutine(stopParticle(hit2, 1.1f));
				}
				StartCoroutine(newjewel.moveComplete(0.8f));
				yield return new WaitForSeconds(0.01f);
			}
		}
		lockJewel = false;
		isNomoremove=false;
		txtnomore.transform.position = new Vector3(0,-70,-4);
	}
	
	/// <summary>
	/// Maps jewel types 1 to 5 to a sprite number for the current ten-level band. Levels 41 to 80
	/// repeat the mapping of levels 1 to 40; for example, level 25 with type 3 gives "10". Other
	/// types, and levels above 80, give "1".
	/// </summary>
	public string getSpriteno(int jewelType)
	{
		string spriteno = "1";
		if(currLevel<=10)
		{
			switch(jewelType)
			{
				case 1:
					spriteno = "1";
					break;
				case 2:
					spriteno = "2";
					break;
				case 3:
					spriteno = "5";
					break;
				case 4:
					spriteno = "6";
					break;
				case 5:
					spriteno = "11";
					break;
			}
		}
		else if(currLevel<=20)
		{
			switch(jewelType)
			{
				case 1:
					spriteno = "1";
					break;
				case 2:
					spriteno = "2";
					break;
				case 3:
					spriteno = "5";
					break;
				case 4:
					spriteno = "7";
					break;
				case 5:
					spriteno = "8";
					break;
			}
		}
		else if(currLevel<=30)
		{
			switch(jewelType)
			{
				case 1:
					spriteno = "3";
					break;
				case 2:
					spriteno = "4";
					break;
				case 3:
					spriteno = "10";
					break;
				case 4:
					spriteno = "7";
					break;
				case 5:
					spriteno = "8";
					break;
			}
		}
		else if(currLevel<=40)
		{
			switch(jewelType)
			{
				case 1:
					spriteno = "3";
					break;
				case 2:
					spriteno = "4";
					break;
				case 3:
					spriteno = "10";
					break;
				case 4:
					spriteno = "9";
					break;
				case 5:
					spriteno = "6";
					break;
			}
		}
		else if(currLevel<=50)
		{
			switch(jewelType)
			{
				case 1:
					spriteno = "1";
					break;
				case 2:
					spriteno = "2";
					break;
				case 3:
					spriteno = "5";
					break;
				case 4:
					spriteno = "6";
					break;
				case 5:
					spriteno = "11";
					break;
			}
		}
		else if(currLevel<=60)
		{
			switch(jewelType)
			{
				case 1:
					spriteno = "1";
					break;
				case 2:
					spriteno = "2";
					break;
				case 3:
					spriteno = "5";
					break;
				case 4:
					spriteno = "7";
					break;
				case 5:
					spriteno = "8";
					break;
			}
		}
		else if(currLevel<=70)
		{
			switch(jewelType)
			{
				case 1:
					spriteno = "3";
					break;
				case 2:
					spriteno = "4";
					break;
				case 3:
					spriteno = "10";
					break;
				case 4:
					spriteno = "7";
					break;
				case 5:
					spriteno = "8";
					break;
			}
		}
		else if(currLevel<=80)
		{
			switch(jewelType)
			{
				case 1:
					spriteno = "3";
					break;
				case 2:
					spriteno = "4";
					break;
				case 3:
					spriteno = "10";
					break;
				case 4:
					spriteno = "9";
					break;
				case 5:
					spriteno = "6";
					break;
			}
		}
		
		return spriteno;
	}
    
    /// <summary>
    /// Makes the cursor for power-up 1 to 3, or power-up 4 for any other value, follow the mouse
    /// every frame at z -9 until resetCursor runs, then parks all four cursors off screen.
    /// </summary>
    public IEnumerator setCursor(int cursorType)
    {
        isCursor = true;
        tk2dSprite thecursor;
        
        if(cursorType == 1)
        {
            thecursor = curPu1;
        }
        else if(cursorType == 2)
        {
            thecursor = curPu2;
        }
        else if(cursorType == 3)
        {
            thecursor = curPu3;
        }
        else
        {
            thecursor = curPu4;
        }
        
        while(isCursor)
        {
            thecursor.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            thecursor.transform.position = new Vector3(thecursor.transform.position.x,thecursor.transform.position.y,-9);
            yield return null;
        }
        curPu1.transform.position = new Vector3(0,-44,-9);
        curPu2.transform.position = new Vector3(0,-44,-9);
        curPu3.transform.position = new Vector3(0,-44,-9);
        curPu4.transform.position = new Vector3(0,-44,-9);
    }
    /// <summary>
    /// Ends the follow loop in setCursor on its next frame; MainGameLoop also calls it when play
    /// ends.
    /// </summary>
    public void resetCursor()
    {
        isCursor=false;
    }
}

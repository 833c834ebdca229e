using UnityEngine;

/// <summary>
/// The game's start: one builder per scene, standing in for the scene files. Each builder creates
/// the scene's scripts and joins what must be shared; the engine fills every other reference with
/// a blank object named after its field.
/// </summary>
public class scenes {

	public static void start(){
		Engine.addScene("preload", preload);
		Engine.addScene("splash", splash);
		Engine.addScene("intro", intro);
		Engine.addScene("title", title);
		Engine.addScene("map", map);
		Engine.addScene("lvl01", lvl01);
		Engine.addScene("ending", ending);
		Application.LoadLevel("preload");
	}
	
	// The splash picture fitted to the screen; it loads the splash scene over itself.
	static void preload(){
		sound();
		GameObject go = new GameObject("SplashScreen");
		go.AddComponent<GUITexture>().texture = new Texture2D(1024, 768);
		go.AddComponent<SplashScreen>().loadLevelName = "splash";
	}
	
	static void splash(){
		soundmanager s = sound();
		add<SplashGameScript>(null, "SplashGameScript").soundmgr = s;
	}
	
	static void intro(){
		sound();
		introScript i = add<introScript>(null, "introScript");
		i.skip = btn(i, "skip", buttons.buttonType.skip);
	}
	
	static void title(){
		sound();
		fs f = add<fs>(null, "fs");
		TitleGameScript t = add<TitleGameScript>(null, "TitleGameScript");
		t.fs = f;
		t.btnPlay = btn(t, "btnPlay", buttons.buttonType.play);
		t.btnOptions = btn(t, "btnOptions", buttons.buttonType.option);
		t.btnExit = btn(t, "btnExit", buttons.buttonType.quit2);
		t.changeprofile = btn(t, "changeprofile", buttons.buttonType.changeplayer);
		t.theOptions = opts(f, true);
		
		newplayer n = add<newplayer>(null, "theNewplayer");
		n.fs = f;
		n.transform.position = new Vector3(0, 55, -2);
		n.btnOk = btn(n, "btnOk", buttons.buttonType.newplayer);
		n.btnRelaxed = btn(n, "btnRelaxed", buttons.buttonType.relaxed);
		n.btnTimed = btn(n, "btnTimed", buttons.buttonType.normal);
		t.theNewplayer = n;
		
		// rows player1..5 pick a player (urutan 0); each row's delete button deletes entry urutan-1
		profile p = add<profile>(null, "theProfile");
		p.fs = f;
		p.transform.position = new Vector3(0, 70, -2);
		p.btnok = btn(p, "btnok", buttons.buttonType.profile).theSprite;
		for(int k = 1; k <= 5; k++){
			profilebutton r = add<profilebutton>(p, "player" + k);
			r.btnDel = add<profilebutton>(r, "btnDel");
			r.btnDel.urutan = k;
			set(p, r.name, r);
		}
		t.theProfile = p;
		
		t.theCredit = add<credit>(null, "theCredit");
		t.theCredit.transform.position = new Vector3(0, 70, -9);
		dialog();
	}
	
	static void map(){
		sound();
		fs f = add<fs>(null, "fs");
		MapGameScript m = add<MapGameScript>(null, "MapGameScript");
		m.fs = f;
		m.btnPlay = btn(m, "btnPlay", buttons.buttonType.playmap);
		m.btnOptions = btn(m, "btnOptions", buttons.buttonType.optionmap);
		m.theOptions = opts(f, false);
		m.buildings = town(f, false);
		// the dialogue box waits below the screen
		m.cutscene = add<cutscenebubble>(m, "cutscene");
		m.cutscene.transform.position = new Vector3(-16, -77, -2);
		prefab<ParticleSystem>(m, "buildfx");
		dialog();
	}
	
	static void lvl01(){
		sound();
		fs f = add<fs>(null, "fs");
		levelsetting l = add<levelsetting>(null, "lvlSetting");
		MainGameScript m = add<MainGameScript>(null, "MainGameScript");
		m.fs = f;
		m.lvlSetting = l;
		m.theOptions = opts(f, false);
		m.buildings = town(f, true);
		
		taskwindow w = add<taskwindow>(null, "taskwindow");
		w.fs = f;
		w.lvlsetting = l;
		w.transform.position = new Vector3(0, 70, -6);
		w.btnClose = btn(w, "btnClose", buttons.buttonType.result);
		prefab<ParticleEmitter>(w, "sparkles_fxBase");
		prefab<ParticleSystem>(w, "result_fxBase");
		m.taskwindow = w;
		
		tutorials t = add<tutorials>(null, "tut");
		t.fs = f;
		t.transform.position = new Vector3(-90, -14, -4);
		t.chkHint = add<tk2dUIToggleControl>(t, "chkHint");
		t.chkHint.OnToggle += t.ToggleHint;
		btn(t, "btnClose", buttons.buttonType.tutorial);
		m.tut = t;
		
		// the board's bottom-left tile: tile (i, j) lies at (6i - 15, 6j - 30), new jewels come in at y 44
		m.bltile = add<tk2dSprite>(m, "bltile");
		m.bltile.transform.position = new Vector3(-15, -30, 0);
		// the hint arrow is an animated sprite; it and the power-up cursors wait below the board
		m.hintJewel = add<tk2dSpriteAnimator>(m, "hintJewel");
		m.hintJewel.gameObject.AddComponent<tk2dSprite>();
		m.hintJewel.transform.position = new Vector3(0, -50, 0);
		// the clickable HUD sits left of the board
		m.btnOptions = btn(null, "btnOptions", buttons.buttonType.optionlvl);
		m.btnOptions.transform.position = new Vector3(-50, 40, 0);
		m.theAmulet = add<amulet>(null, "theAmulet");
		m.theAmulet.transform.position = new Vector3(-47, 14, 0);
		for(int k = 1; k <= 4; k++){
			powerups p = add<powerups>(null, "thePu" + k);
			p.theType = (powerups.puType)k;
			p.transform.position = new Vector3(5 * k - 56, -34, 0);
			set(m, p.name, p);
			tk2dSprite c = add<tk2dSprite>(m, "curPu" + k);
			c.transform.position = new Vector3(0, -44, -9);
			set(m, c.name, c);
		}
		
		prefab<jewel>(m, "jewels");
		prefab<tile>(m, "tiles");
		prefab<tk2dTextMesh>(m, "baseText", "fntFontastique");
		prefab<EffectManager>(m, "txtEffectStart", "txtEffectEnd", "txtEffectTimeup");
		prefab<ParticleSystem>(m, "pu1_fxBase", "pu2_fxBase", "pu3_fxBase", "pu4_fxBase", "cascade_fxbase", "amulet_fxbase",
			"amulethit_fxbase", "jewelstart_fxbase", "item_fxbase", "matchblue_fxbase", "matchred_fxbase", "matchstone_fxbase");
		dialog();
	}
	
	static void ending(){
		sound();
		endScript e = add<endScript>(null, "endScript");
		e.skip = btn(e, "skip", buttons.buttonType.ending);
	}
	
	// Every scene starts with one; only the first lives on.
	static soundmanager sound(){
		return add<soundmanager>(null, "soundmanager");
	}
	
	// The options panel waits above the screen: OK, and Credit on the title or Exit elsewhere.
	static options opts(fs f, bool onTitle){
		options o = add<options>(null, "theOptions");
		o.fs = f;
		o.transform.position = new Vector3(0, 70, -6);
		o.btnOK = btn(o, "btnOK", buttons.buttonType.ok).theSprite;
		if(onTitle){
			o.btnCredit = btn(o, "btnCredit", buttons.buttonType.credit).theSprite;
		}else{
			o.btnExit = btn(o, "btnExit", buttons.buttonType.optionexit).theSprite;
		}
		o.chkFullScreen = add<tk2dUIToggleControl>(o, "chkFullScreen");
		o.chkFullScreen.OnToggle += o.ToggleFullScreen;
		return o;
	}
	
	// The yes/no dialog, reached only through confirm.Instance; it waits above the screen.
	static void dialog(){
		confirm c = add<confirm>(null, "confirm");
		c.transform.position = new Vector3(0, 55, -8);
		c.btnYes = btn(c, "btnYes", buttons.buttonType.yes);
		c.btnNo = btn(c, "btnNo", buttons.buttonType.no);
	}
	
	// build01..build48 in the save's slot order, six to an area, set apart so the mouse finds each.
	static buildings town(fs f, bool isLevel){
		buildings b = add<buildings>(null, "buildings");
		b.fs = f;
		b.isLevel = isLevel;
		for(int i = 1; i <= 48; i++){
			building g = add<building>(b, "build" + i.ToString("00"));
			g.nomor = i;
			g.theParent = b;
			g.transform.localPosition = new Vector3((i - 1) % 6 * 12 - 30, 10, 0);
			set(b, g.name, g);
		}
		if(!isLevel){
			b.txtnocoin = add<tk2dTextMesh>(b, "txtnocoin");
			b.txtnocoin.text = "Not enough coins";
		}
		return b;
	}
	
	// A button with its own sprite.
	static buttons btn(Component parent, string name, buttons.buttonType type){
		buttons b = add<buttons>(parent, name);
		b.theSprite = b.gameObject.AddComponent<tk2dSprite>();
		b.theType = type;
		return b;
	}
	
	// Prefabs: inactive objects the scripts only copy; the fill gives them their children.
	static void prefab<T>(Component owner, params string[] fields) where T : Component {
		foreach(string f in fields){
			T c = add<T>(owner, f);
			c.gameObject.SetActive(false);
			set(owner, f, c);
		}
	}
	
	static T add<T>(Component parent, string name) where T : Component {
		GameObject go = new GameObject(name);
		if(parent){
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
		}
		return go.AddComponent<T>();
	}
	
	static void set(Component owner, string field, object value){
		owner.GetType().GetField(field).SetValue(owner, value);
	}
}

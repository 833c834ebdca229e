/*
 * Each test seeds the save folder, prefs.dat or the screen, then opens a scene and drives it with
 * clicks and timed waits, checking text, positions, sound and the save files. The prefs.dat lines
 * as the tests use them are music volume, sound volume, full screen, relaxed (1) or timed (0),
 * then hints. Files are written before the scene opens so the scene reads them at start. Every
 * test but the last ends with noErrors.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The menus a player meets before the map: preload, splash, intro, the title's panels, and the save files behind them.
public class menus : game {
	[Fact]
	public void firstRunFitsSplashAndMakesSaveFolder(){
		// The resolution is set before start so the splash is scaled against 1920 by 1080.
		Screen.SetResolution(1920, 1080, true);
		scenes.start();
		Engine.runSeconds(1);
		Assert.Equal(0.75f, find<SplashScreen>("SplashScreen").transform.localScale.x, 3);
		Assert.Equal("preload", Engine.getSceneName());
		Assert.True(GameObject.Find("SplashGameScript"));
		// Only this first run makes the save folder itself; the other tests make it before writing
		// into it.
		Assert.True(Directory.Exists(save));
		noErrors();
	}

	[Fact]
	public void splashAppliesOptionsFadesInAndGoesToIntro(){
		// File.WriteAllText does not create folders, so the folder must exist before prefs.dat is
		// written.
		Directory.CreateDirectory(save);
		// Music 0.4, sound 0.3 and full screen 0, which is why a windowed 1024-wide screen is
		// expected below despite the full-screen request.
		File.WriteAllText(file("prefs.dat"), "0.4\n0.3\n0\n0\n1\n");
		Screen.SetResolution(1920, 1080, true);
		open("preload", 7);
		Assert.False(Screen.fullScreen);
		Assert.Equal(1024, Screen.width);
		Assert.Equal(0.4f, soundmanager.Instance.introbgm.volume);
		Assert.Equal(0.3f, soundmanager.Instance.button_click.volume);
		Assert.True(soundmanager.Instance.introbgm.isPlaying);
		Assert.Equal(64, find<GUITexture>("SplashGameScript/bg").texture.width);
		Assert.Equal(-128, find<GUITexture>("SplashGameScript/bg").pixelInset.x);
		// The frame is fully opaque 1.5 s after the scene settles, and another 1.5 s brings the
		// intro.
		Engine.runSeconds(1.5f);
		Assert.Equal(1f, find<tk2dSprite>("SplashGameScript/bingkai").color.a);
		Engine.runSeconds(1.5f);
		Assert.Equal("intro", Engine.getSceneName());
		noErrors();
	}

	[Fact]
	public void introCaptionsThenTitleOrSkip(){
		open("intro");
		Assert.StartsWith("Somewhere in the forest", text("introScript/subs"));
		// Left alone, the intro runs out into the title; the reload then checks the skip button.
		Engine.runSeconds(65);
		Assert.Equal("title", Engine.getSceneName());
		Application.LoadLevel("intro");
		Engine.runSeconds(2);
		click("introScript/skip");
		Assert.Equal("title", Engine.getSceneName());
		noErrors();
	}

	[Fact]
	public void newPlayerIsMadeAndRelaxedOpensMap(){
		open("title");
		click("TitleGameScript/btnPlay");
		Assert.Equal(15f, GameObject.Find("theNewplayer").transform.position.y);
		// Padding and the trailing mark are dropped, while "Ru by" in the next test is refused, so
		// the stored name is Ruby.
		find<tk2dUITextInput>("theNewplayer/txtName").Text = " Ruby! ";
		click("theNewplayer/btnOk");
		Assert.Equal("Hello Ruby", text("theNewplayer/hellotxt"));
		Assert.Equal("Ruby", File.ReadAllText(file("currplay.dat")));
		Assert.Equal(new[] { "Ruby" }, lines("playlist.dat"));
		// A new player's file holds level, coins and score, all zero.
		Assert.Equal(new[] { "0", "0", "0" }, lines("Ruby.dat"));
		Assert.True(File.Exists(file("hintRuby.dat")));
		click("theNewplayer/btnRelaxed", 3);
		Assert.Equal("1", lines("prefs.dat")[3]);
		Assert.Equal("map", Engine.getSceneName());
		noErrors();
	}

	// The change-player panel's empty slot opens the new-player panel; a refused name keeps it open.
	[Fact]
	public void newPlayerNameMustBeAlphanumericAndFree(){
		player("Ruby");
		// Relaxed is on here, so choosing Timed below must write 0 to the fourth line.
		File.WriteAllText(file("prefs.dat"), "0.7\n0.6\n1\n1\n1\n");
		open("title");
		click("TitleGameScript/changeprofile", 2);
		click("theProfile/player2", 2);
		Assert.Equal(15f, GameObject.Find("theNewplayer").transform.position.y);
		// With the panel open the title's Play does nothing, so the scene stays on the title.
		click("TitleGameScript/btnPlay", 2);	// the title's Play is off under the panel
		Assert.Equal("title", Engine.getSceneName());
		// Blank, symbols only and an inner space are each refused with the same message.
		foreach(string name in new[] { "  ", "#$%", "Ru by" }){
			find<tk2dUITextInput>("theNewplayer/txtName").Text = name;
			click("theNewplayer/btnOk");
			Assert.Equal("Please enter alphanumeric character.", text("theNewplayer/playererror"));
		}
		find<tk2dUITextInput>("theNewplayer/txtName").Text = "Ruby";
		click("theNewplayer/btnOk");
		// A duplicate name is refused and the playlist is left unchanged.
		Assert.Equal("Player already exist.", text("theNewplayer/playererror"));
		Assert.Equal(new[] { "Ruby" }, lines("playlist.dat"));
		find<tk2dUITextInput>("theNewplayer/txtName").Text = "Jade";
		click("theNewplayer/btnOk");
		click("theNewplayer/btnTimed", 3);
		Assert.Equal(new[] { "Ruby", "Jade" }, lines("playlist.dat"));
		Assert.Equal("Jade", File.ReadAllText(file("currplay.dat")));
		Assert.Equal("0", lines("prefs.dat")[3]);
		Assert.Equal("map", Engine.getSceneName());
		noErrors();
	}

	[Fact]
	public void profilesListDeleteAndPick(){
		player("Ruby");
		player("Jade");
		player("Opal");
		open("title");
		soundmanager sound = soundmanager.Instance;
		click("TitleGameScript/changeprofile", 2);
		Assert.Equal("Ruby", text("theProfile/player1/desc"));
		Assert.Equal("Opal", text("theProfile/player3/desc"));
		Assert.Equal("New Player", text("theProfile/player4/desc"));
		click("theProfile/player1/btnDel");
		Assert.Equal("Delete player profile?", text("confirm/descr"));
		// After Ruby is deleted, the first remaining player becomes current and the others shift
		// up a slot, leaving slot 3 empty.
		click("confirm/btnYes", 2);
		Assert.False(File.Exists(file("Ruby.dat")) || File.Exists(file("hintRuby.dat")) || File.Exists(file("buildRuby.dat")));
		Assert.Equal("Jade", File.ReadAllText(file("currplay.dat")));
		Assert.Equal(new[] { "Jade", "Opal" }, lines("playlist.dat"));
		Assert.Equal("Jade", text("theProfile/player1/desc"));
		Assert.Equal("New Player", text("theProfile/player3/desc"));
		// Slot 2 now holds Opal, not Jade, because of the shift.
		click("theProfile/player2", 3);
		Assert.Equal("Opal", File.ReadAllText(file("currplay.dat")));
		Assert.Equal("map", Engine.getSceneName());
		// the title's soundmanager lives on into the map, its music still playing
		Assert.Same(sound, soundmanager.Instance);
		Assert.True(sound.titlebgm.isPlaying);
		noErrors();
	}

	[Fact]
	public void optionsShowSavedAndOkSavesAndApplies(){
		player("Ruby", 5);
		File.WriteAllText(file("prefs.dat"), "0.4\n0.3\n1\n1\n1\n");
		// Full screen starts on, so one click on the toggle must turn it off at once, before OK.
		Screen.SetResolution(1024, 768, true);
		open("title");
		click("TitleGameScript/btnOptions", 2);
		Assert.Equal(0.4f, find<tk2dUIScrollbar>("theOptions/sldMusic").Value);
		Assert.Equal(0.3f, find<tk2dUIScrollbar>("theOptions/sldSound").Value);
		Assert.True(find<tk2dUIToggleControl>("theOptions/chkFullScreen").IsOn);
		Assert.True(find<tk2dUIToggleControl>("theOptions/chkRelaxed").IsOn);
		click("theOptions/chkFullScreen");
		Assert.False(Screen.fullScreen);
		find<tk2dUIScrollbar>("theOptions/sldMusic").Value = 0.9f;
		click("theOptions/btnOK", 2);
		// OK writes music 0.9, the unchanged sound 0.3, full screen 0, and keeps the relaxed and
		// hint flags.
		Assert.Equal(new[] { "0.9", "0.3", "0", "1", "1" }, lines("prefs.dat"));
		Assert.Equal(0.9f, soundmanager.Instance.titlebgm.volume);
		Assert.Equal(0.9f, soundmanager.Instance.bgm2.volume);
		// a level stands still while its options are open
		Application.LoadLevel("lvl01");
		// The level's options button is polled for up to 30 s until it reaches layer 0, the layer
		// the credits test also treats as usable.
		Assert.True(until(() => GameObject.Find("btnOptions").layer == 0, 30));
		click("btnOptions", 2);
		// Time stops while the options are open and resumes at 1 after OK.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(MainGameScript.Instance.getPaused());
		click("theOptions/btnOK", 2);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(MainGameScript.Instance.getPaused());
		noErrors();
	}

	[Fact]
	public void creditsSlideInAndAClickClosesThem(){
		open("title");
		click("TitleGameScript/btnOptions", 2);
		click("theOptions/btnCredit", 2);
		// The credits sit at y 0 while shown and go back to y 70 once clicked.
		Assert.Equal(0f, GameObject.Find("theCredit").transform.position.y, 3);
		click("theCredit", 2);
		Assert.Equal(70f, GameObject.Find("theCredit").transform.position.y, 3);
		Assert.Equal(0, GameObject.Find("TitleGameScript/btnPlay").layer);
		noErrors();
	}

	[Fact]
	public void exitAsksThenQuitsOrReturnsToTitle(){
		player("Ruby", 5);
		open("map");
		click("MapGameScript/btnOptions", 2);
		click("theOptions/btnExit");
		Assert.Equal("Exit to main menu?", text("confirm/descr"));
		click("confirm/btnYes", 2);
		Assert.Equal("title", Engine.getSceneName());
		Engine.runSeconds(2);
		click("TitleGameScript/btnExit", 2);
		Assert.Equal("Exit to Windows?", text("confirm/descr"));
		// Nothing quits until Yes is confirmed.
		Assert.False(Engine.hasQuit());
		click("confirm/btnYes");
		Assert.True(Engine.hasQuit());
		noErrors();
	}

	// The build file: five power-up counts, then 48 building flags; an old seven-line hint file still loads.
	[Fact]
	public void buildAndShortHintFilesLoad(){
		Directory.CreateDirectory(save);
		fs f = new GameObject("fs").AddComponent<fs>();
		f.setPlayer("Ruby");
		f.getBuild();
		f.setPu2(3);
		f.setBuilding(47, "1");
		string[] b = lines("buildRuby.dat");
		Assert.Equal(new[] { 53, 3, 0, 1 }, new[] { b.Length, int.Parse(b[1]), int.Parse(b[51]), int.Parse(b[52]) });
		File.WriteAllText(file("hintRuby.dat"), "1\n1\n1\n1\n1\n1\n1\n");
		// A second fs reloads from disk, so pu2 and building 47 must have been saved.
		f = new GameObject("fs").AddComponent<fs>();
		f.setPlayer("Ruby");
		f.getBuild();
		f.readTutSeq();
		// From this seven-line hint file getTutSeq(7) gives 1 and getTutSeq(8) gives 0.
		Assert.Equal(new[] { 3, 1, 1, 0 }, new[] { f.getPu2(), int.Parse(f.getbuilding(47)), f.getTutSeq(7), f.getTutSeq(8) });
	}
}

using System.Linq;
using UnityEngine;
using Xunit;

// The map, its buildings, the ending, and the level rules a running level takes from levelsetting.
public class town : game {
	// 48 building flags: the first n repaired ("1"), the rest not.
	static string repaired(int n){
		return string.Join("\n", Enumerable.Range(0, 48).Select(i => i < n ? "1" : "0"));
	}

	[Fact]
	public void mapShowsProgressRunsDialogueAndPlays(){
		player("Ruby", level: 1, coins: 5);
		open("map", 2);
		Assert.Equal("1 of 80", text("MapGameScript/txtLevel"));
		Assert.Equal("5", text("MapGameScript/txtCoin"));
		Assert.Equal("lvl01", find<tk2dSprite>("MapGameScript/bg").CurrentSprite.name);
		Assert.Equal("Mr. Rabbit's House", text("MapGameScript/txtlvlname"));
		Assert.Equal("Mr. Rabbit", text("MapGameScript/charname"));
		click("MapGameScript/btnPlay");
		Assert.Equal("map", Engine.getSceneName());
		// each click on the bubble shows the next line; the third closes the box
		click("MapGameScript/cutscene", 1.6f);
		Assert.Equal("Here you go Rabbit!  ", text("MapGameScript/thetext"));
		click("MapGameScript/cutscene", 1.6f);
		click("MapGameScript/cutscene", 1.6f);
		click("MapGameScript/btnPlay", 3);
		Assert.Equal("lvl01", Engine.getSceneName());
		Assert.Equal("Level 2", text("MainGameScript/txtLevel"));
		noErrors();
	}

	// The first dialogue ends by going straight into level 1.
	[Fact]
	public void firstDialogueLeadsIntoTheFirstLevel(){
		player("Ruby");
		open("map");
		Assert.Equal("Ruby", text("MapGameScript/charname"));
		for(int k = 0; k < 5; k++){
			click("MapGameScript/cutscene", 1.6f);
		}
		Assert.Equal("lvl01", Engine.getSceneName());
		Assert.Equal("Level 1", text("MainGameScript/txtLevel"));
		noErrors();
	}

	[Fact]
	public void repairGateAtAnAreasEnd(){
		player("Ruby", level: 10, builds: repaired(5));
		open("map");
		click("MapGameScript/btnPlay", 2);
		Assert.Equal("Please repair all area to continue.", text("MapGameScript/thetext"));
		Assert.Equal("map", Engine.getSceneName());
		player("Ruby", level: 10, builds: repaired(6));
		open("map");
		click("MapGameScript/btnPlay", 2);
		Assert.Equal("lvl01", Engine.getSceneName());
		// after the last level, Play goes to the ending
		player("Ruby", level: 80, builds: repaired(48));
		open("map");
		click("MapGameScript/btnPlay", 2);
		Assert.Equal("ending", Engine.getSceneName());
		noErrors();
	}

	[Fact]
	public void buildingBoughtSavesAndCompletesArea(){
		player("Ruby", level: 10, coins: 20, pus: "0\n3\n0\n0\n0", builds: repaired(5));
		open("map");
		Engine.moveMouse(30, 10);
		Engine.runSeconds(1);
		Assert.Equal(":4", text("buildings/txtneed"));
		Assert.Equal("pu2", find<tk2dSprite>("buildings/powerup").CurrentSprite.name);
		Assert.False(GameObject.Find("buildings/txtnocoin").renderer.enabled);
		press(30, 10, 1);
		Assert.Equal(new[] { "10", "16", "0" }, lines("Ruby.dat"));
		Assert.Equal("4", lines("buildRuby.dat")[1]);
		Assert.Equal("1", lines("buildRuby.dat")[10]);
		Assert.Equal("16", text("MapGameScript/txtCoin"));
		Assert.Equal("Mr. Rabbit's House Completed!", text("MapGameScript/txtlvlnamecomplete"));
		noErrors();
	}

	[Fact]
	public void buildingRefusedForWantOfCoins(){
		player("Ruby", level: 5, coins: 3);
		open("map");
		Engine.moveMouse(30, 10);
		Engine.runSeconds(1);
		Assert.True(GameObject.Find("buildings/txtnocoin").renderer.enabled);
		Assert.Equal("Not enough coins", text("buildings/txtnocoin"));
		press(30, 10, 1);
		Assert.Equal(new[] { "5", "3", "0" }, lines("Ruby.dat"));
		Assert.Equal("0", lines("buildRuby.dat")[10]);
		Assert.True(GameObject.Find("buildings/build06").activeSelf);
		// hovered while the dialogue was up, it still asks its cost when pressed after
		player("Ruby", level: 1, coins: 3);
		Engine.moveMouse(0, -70);
		open("map");
		Engine.moveMouse(30, 10);
		for(int k = 0; k < 3; k++){
			click("MapGameScript/cutscene", 1.6f);
		}
		press(30, 10, 1);
		Assert.Equal("0", lines("buildRuby.dat")[10]);
		noErrors();
	}

	[Fact]
	public void endingCongratulatesAndSkipsToTitle(){
		player("Ruby", level: 80);
		open("ending", 1);
		Assert.Equal("Congratulations!", text("endScript/txtcongrats"));
		Engine.runSeconds(5);
		Assert.Equal("You Restored The Forest!", text("endScript/txtcongrats"));
		click("endScript/skip", 2);
		Assert.Equal("title", Engine.getSceneName());
		noErrors();
	}

	// Time, stone tier and item count of a few levels as a running level takes them (the stored
	// level is one less); the items' top-row columns for one of them, once its board is built.
	[Fact]
	public void levelRulesByLevel(){
		int[,] cases = { { 5, 360, 0, 1 }, { 9, 330, 0, 2 }, { 35, 450, 210, 4 }, { 65, 570, 190, 2 }, { 15, 372, 230, 3 } };
		for(int k = 0; k < 5; k++){
			player("Ruby", level: cases[k, 0] - 1, hint: 1);
			open("lvl01", k < 4 ? 1 : 10);
			Assert.Equal(cases[k, 1], MainGameScript.Instance.getTimeLeft());
			Assert.Equal(cases[k, 2], find<levelsetting>("lvlSetting").getStone());
			Assert.Equal(cases[k, 3].ToString(), text("MainGameScript/txtItemCnt"));
		}
		tile[,] b = MainGameScript.Instance.getBoard();
		for(int i = 0; i < 11; i++){
			Assert.Equal(i == 0 || i == 4 || i == 10, b[i, 10].getJewel().getVariant() == jewel.jewelVariant.item);
		}
		noErrors();
	}
}

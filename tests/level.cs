using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// A level on a small board: rows 0-4 whole, the item's cell on top of its column, the rest
// hidden. Where a test needs fixed colours it paints them: (i + 2j) % 5 + 1 has no line and no move.
public class level : game {
	static tile[,] board { get { return MainGameScript.Instance.getBoard(); } }

	// ext: triplets i, j, code (4 frozen, 5 stone).
	void play(string pus = "0\n0\n0\n0\n0", int hint = 1, int lvl = 1, int item = 5, params int[] ext){
		string dir = file("sa/lvldata/");
		Directory.CreateDirectory(dir + "ext");
		char[][] t = new char[11][], x = new char[11][];
		for(int n = 0; n < 11; n++){
			t[n] = new string(n < 6 ? '0' : '1', 11).ToCharArray();
			x[n] = new string('0', 11).ToCharArray();
		}
		t[0][item] = '1';
		for(int k = 0; k < ext.Length; k += 3){
			x[10 - ext[k + 1]][ext[k]] = (char)('0' + ext[k + 2]);
		}
		File.WriteAllLines(dir + lvl + ".txt", t.Select(r => new string(r)));
		File.WriteAllLines(dir + "ext/" + lvl + ".txt", x.Select(r => new string(r)));
		Application.streamingAssetsPath = file("sa");
		player("Ruby", level: lvl - 1, coins: 5, hint: hint, pus: pus);
		open("lvl01", 8);
	}

	// Paints the pattern, then the triplets i, j, colour given; stones and items keep theirs.
	static void paint(params int[] set){
		for(int k = 0; k < 55 + set.Length / 3; k++){
			int i = k < 55 ? k % 11 : set[(k - 55) * 3], j = k < 55 ? k / 11 : set[(k - 55) * 3 + 1];
			jewel g = board[i, j].getJewel();
			if(g.getVariant() == jewel.jewelVariant.normal || g.getVariant() == jewel.jewelVariant.frozen){
				g.setJewelType(k < 55 ? (i + 2 * j) % 5 + 1 : set[(k - 55) * 3 + 2]);
				board[i, j].setJewel(g);	// the tile keeps a copy of the type
			}
		}
	}

	// A press on board tile (i, j), which lies at (6i - 15, 6j - 30).
	static void pick(int i, int j, float seconds = 0.2f){
		press(6 * i - 15, 6 * j - 30, seconds);
	}

	static void swap(int i, int j, int i2, int j2){
		pick(i, j);
		pick(i2, j2, 0);
	}

	static int score(){
		return int.Parse(text("MainGameScript/txtScore"));
	}

	// The rises of the score, a frame each, over the given seconds.
	static int[] rises(float seconds){
		var l = new System.Collections.Generic.List<int>();
		for(int f = 0, s = score(); f < seconds * 30; f++, s = score()){
			Engine.runFrames(1);
			if(score() != s){
				l.Add(score() - s);
			}
		}
		return l.ToArray();
	}

	// Lets a swap's line clear, then waits for the board to rest; gives the time of the last match.
	static float settle(){
		float last = 0;
		int n = score();
		for(int f = 0; f < 300 && (f < 15 || board.Cast<tile>().Any(t => t.getStatus() != tile.tileStatus.idle && t.getStatus() != tile.tileStatus.hidden)); f++){
			Engine.runFrames(1);
			if(score() != n){
				n = score();
				last = Time.time;
			}
		}
		return last;
	}

	static jewel[,] snap(){
		var s = new jewel[11, 5];
		for(int k = 0; k < 55; k++){
			s[k % 11, k / 11] = board[k % 11, k / 11].getJewel();
		}
		return s;
	}

	static bool cleared(jewel g){
		return !g || g.gameObject.layer == 2;
	}

	static void hover(float x, float y){
		Engine.moveMouse(x, y);
		Engine.runFrames(1);
	}

	// The first place the hint arrow moves to within the given seconds.
	static Vector3 hint(float seconds){
		Transform h = GameObject.Find("MainGameScript/hintJewel").transform;
		Vector3 p = h.position;
		until(() => !h.position.Equals(p), seconds);
		return h.position;
	}

	static bool resultShown(){
		return GameObject.Find("taskwindow/btnClose").layer == 1;
	}

	[Fact]
	public void aLineBringsTheItemDownAndTheWinIsSaved(){
		play("0\n0\n0\n0\n3");
		paint(5, 0, 1, 5, 1, 1, 5, 2, 2, 5, 3, 1, 5, 4, 1, 4, 2, 1);
		swap(4, 2, 5, 2);	// five 1s in column 5, under the item
		until(resultShown, 40);
		Assert.Equal("Level 1 Complete", text("taskwindow/txtResult"));
		int score = int.Parse(text("taskwindow/txtScoreVal"));
		int total = score + 10 * (int)Mathf.Round(MainGameScript.Instance.getTimeLeft());
		Assert.True(score >= 50 && total > score + 3000);
		Assert.Equal(total.ToString(), text("taskwindow/txtTotalVal"));
		click("taskwindow/btnClose", 2);
		Assert.Equal("map", Engine.getSceneName());
		Assert.Equal(new[] { "1", "6", total.ToString() }, lines("Ruby.dat"));
		Assert.True(int.Parse(lines("buildRuby.dat")[4]) >= 8);	// 3 saved, 5 from the line
		noErrors();
	}

	[Fact]
	public void timeUpFailsTheLevelAndSavesNothing(){
		play();
		Time.timeScale = 30;	// a second a frame
		until(resultShown, 40);
		Assert.Equal("Level 1 Failed", text("taskwindow/txtResult"));
		Assert.Equal("0:0", text("taskwindow/txtTImeLeftVal"));
		Assert.Equal(text("taskwindow/txtScoreVal"), text("taskwindow/txtTotalVal"));
		click("taskwindow/btnClose", 1);
		Assert.Equal("map", Engine.getSceneName());
		Assert.Equal("0", lines("Ruby.dat")[0]);
		noErrors();
	}

	[Fact]
	public void linesScoreByLengthAndCascadesScoreMore(){
		play();
		paint(0, 0, 1, 1, 0, 1, 2, 0, 2, 3, 0, 2, 1, 1, 2, 2, 1, 1, 0, 1, 1);
		swap(2, 0, 2, 1);	// three 1s; the 2s above fall beside (3, 0): a cascade
		Assert.Equal(new[] { 15, 30 }, rises(1.5f).Take(2));
		settle();
		paint(0, 0, 1, 1, 0, 1, 2, 0, 2, 3, 0, 1, 2, 1, 1);
		swap(2, 0, 2, 1);
		Assert.Equal(40, rises(1).First());
		settle();
		paint(0, 0, 5, 1, 0, 5, 2, 0, 1, 3, 0, 5, 4, 0, 5, 2, 1, 5);
		swap(2, 0, 2, 1);
		Assert.Equal(50, rises(1).First());
		settle();
		paint(0, 2, 1, 1, 2, 1, 2, 2, 1, 3, 2, 2, 4, 2, 2, 5, 2, 2, 3, 0, 2, 3, 1, 2);	// a row line right after another, and a column
		jewel[,] s = snap();
		Engine.runFrames(1);
		Assert.Equal(8, new[] { 0, 1, 2, 3, 4, 5 }.Select(i => s[i, 2]).Concat(new[] { s[3, 0], s[3, 1] }).Count(cleared));
		noErrors();
	}

	[Fact]
	public void swapsWithoutALineGoBackAndFrozenOrStoneJewelsStay(){
		play(ext: new[] { 3, 3, 4, 8, 3, 5 });
		paint(2, 3, 1, 4, 3, 1, 5, 3, 1, 7, 3, 2, 9, 3, 2, 10, 3, 2);
		jewel[,] s = snap();
		swap(1, 1, 2, 1);
		Assert.Same(s[1, 1], board[2, 1].getJewel());
		swap(2, 3, 3, 3);	// onto the frozen jewel, then the stone: either swap would make a line
		swap(7, 3, 8, 3);
		Engine.runSeconds(1);
		for(int k = 0; k < 55; k++){
			Assert.Same(s[k % 11, k / 11], board[k % 11, k / 11].getJewel());
			Vector3 p = s[k % 11, k / 11].transform.position;
			Assert.Equal(new[] { k % 11 * 6f - 15, k / 11 * 6f - 30 }, new[] { p.x, p.y });
		}
		noErrors();
	}

	[Fact]
	public void powerUpsShowTheirStockAndArmOnlyWithStock(){
		play("0\n2\n0\n0\n0", lvl: 3, item: 1);	// level 3 adds a pu1
		Assert.Equal("1", text("MainGameScript/txtpu1"));
		Assert.Equal("2", text("MainGameScript/txtpu2"));
		Assert.False(find<powerups>("thePu3").renderer.enabled);
		jewel[,] s = snap();
		click("thePu1", 0);
		pick(3, 2, 2);
		Assert.Equal("0", text("MainGameScript/txtpu1"));
		Assert.True(cleared(s[3, 2]));
		settle();
		s = snap();
		click("thePu1", 0);	// none left: the jewel clicked is only chosen
		pick(8, 2, 1);
		Assert.Equal("0", text("MainGameScript/txtpu1"));
		Assert.True(s[8, 2].getIsChoosed() && !cleared(s[8, 2]));
		noErrors();
	}

	[Fact]
	public void powerUpsClearAnAreaARowACrossAndAColour(){
		play("1\n1\n2\n1\n0");
		Func<int, int, bool>[] shape = { (i, j) => Math.Abs(i - 2) < 2 && Math.Abs(j - 2) < 2, (i, j) => j == 2, (i, j) => i == 2 || j == 2, (i, j) => (i + 2 * j) % 5 == 1 };
		float[] wait = { 0.8f, 1.4f, 1f, 0.7f };	// past the clear, before any refill lands
		for(int n = 0; n < 4; n++){
			settle();
			paint();
			jewel[,] s = snap();
			click("thePu" + (n + 1), 0);
			pick(2, 2, wait[n]);
			for(int k = 0; k < 55; k++){
				jewel g = s[k % 11, k / 11];
				Assert.Equal(shape[n](k % 11, k / 11) && g.getVariant() != jewel.jewelVariant.item, cleared(g));
			}
			Engine.runSeconds(2.5f);
		}
		// top-row cells still empty after a line leave power-up 3 the column's cells of their index
		paint(1, 0, 1, 2, 1, 1);
		jewel[,] c = snap();
		swap(2, 0, 2, 1);
		until(() => board[0, 4].getJewel() == null, 3);
		click("thePu3", 0);
		pick(5, 4, 1);
		Assert.True(cleared(c[5, 1]) && cleared(c[5, 2]));
		noErrors();
	}

	// Power-up 4 clears its colour even right above the jewel clicked, and leaves an item of that colour.
	[Fact]
	public void powerUpFourClearsTheColourAndLeavesTheItem(){
		play("0\n0\n0\n1\n0");
		paint(2, 3, 2);	// (2, 2) is 2 in the pattern
		jewel above = board[2, 3].getJewel(), item = board[5, 10].getJewel();
		item.setJewelType(2);
		board[5, 10].setJewel(item);
		click("thePu4", 0);
		pick(2, 2, 3);
		Assert.True(cleared(above));
		Assert.False(cleared(item));
		Assert.Equal("1", text("MainGameScript/txtItemCnt"));
		noErrors();
	}

	[Fact]
	public void amuletShowsItsChargeAndFiresWhenFull(){
		play("0\n0\n0\n0\n47");
		hover(-47, 14);
		Assert.Equal("97% charged", text("theAmulet/txtinfo"));
		jewel[,] s = snap();
		click("theAmulet", 3);
		Assert.DoesNotContain(s.Cast<jewel>(), cleared);
		paint(0, 0, 1, 1, 0, 1, 2, 0, 2, 3, 0, 1, 2, 1, 1);
		swap(2, 0, 2, 1);	// four 1s fly to the amulet
		Engine.runSeconds(2);
		hover(-47, 14);
		Assert.Equal("100% charged", text("theAmulet/txtinfo"));
		settle();
		s = snap();
		click("theAmulet", 4);
		Assert.True(s.Cast<jewel>().Count(cleared) >= 3);	// missiles
		noErrors();
	}

	[Fact]
	public void amuletHoldsWhileAPowerUpIsArmed(){
		play("1\n0\n0\n0\n48");
		jewel[,] s = snap();
		click("thePu1", 0);
		click("theAmulet", 3);
		Assert.DoesNotContain(s.Cast<jewel>(), cleared);
		noErrors();
	}

	[Fact]
	public void tutorialsShowOnceCloseAndHintsTurnOff(){
		play(hint: 0);
		Transform tut = GameObject.Find("tut").transform;
		Assert.Equal("Match 3 or more items on the board.", text("tut/descr"));
		Assert.Equal(-27, tut.position.x, 1);
		click("tut/btnClose", 2);	// the next one follows
		Assert.Equal("Clear all the blue tiles by creating matches on top of the tiles.", text("tut/descr"));
		Application.LoadLevel("lvl01");
		Engine.runSeconds(10);
		tut = GameObject.Find("tut").transform;
		Assert.Equal(-90, tut.position.x, 1);	// seen: not again
		paint(0, 0, 1, 1, 0, 1, 2, 0, 2, 3, 0, 1, 2, 1, 1);
		swap(2, 0, 2, 1);
		Engine.runSeconds(2);
		Assert.Equal("Create 4 or 5 matches to charge the amulet.", text("tut/descr"));
		Assert.Equal(-27, tut.position.x, 1);
		click("tut/chkHint", 1);
		Assert.Equal(-90, tut.position.x, 1);
		Assert.Equal("0", lines("prefs.dat")[4]);
		noErrors();
	}

	[Fact]
	public void aHintComesFifteenSecondsAfterTheLastMatch(){
		play();
		Engine.runSeconds(24);	// the first 20 s give no hint
		paint(0, 0, 1, 1, 0, 1, 2, 0, 2, 3, 0, 1, 2, 1, 1);
		swap(2, 0, 2, 1);
		float t = settle();
		paint(0, 0, 1, 1, 0, 1, 2, 0, 2, 3, 0, 1, 2, 1, 1);	// 1 1 2 1 below 1: moves for the hint
		Vector3 p = hint(17);
		Assert.InRange(Time.time - t, 13.9f, 15.2f);
		Assert.InRange(p.x, -15, 9);
		Assert.InRange(p.y, -32, -22);
		Assert.True(find<tk2dSprite>("MainGameScript/hintJewel").renderer.enabled);	// the arrow is seen
		noErrors();
	}

	[Fact]
	public void withNoMoveLeftTheHintPointsAtPu1(){
		play("1\n0\n0\n0\n0");
		paint();
		Vector3 p = hint(40);
		Vector3 b = GameObject.Find("thePu1").transform.position;
		Assert.True(Math.Abs(p.x - b.x) < 3 && Math.Abs(p.y - b.y) < 3, "hint at " + p.x + ", " + p.y);
		noErrors();
	}
}

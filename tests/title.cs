/*
 * A stored player is greeted by name on the title, and Play opens the map.
 */
using UnityEngine;
using Xunit;

public class title : game {
	[Fact]
	public void greetsStoredPlayerAndPlayOpensMap(){
		player("Ruby");
		open("title");
		Assert.Equal("Hallo Ruby", text("playername"));
		click("TitleGameScript/btnPlay", 3);
		Assert.Equal("map", Engine.getSceneName());
		noErrors();
	}
}

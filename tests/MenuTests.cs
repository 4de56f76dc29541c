/*
 * Drives the main menus by taps, drags and waits: quick match, the news toggle fed by Game's local
 * news server, custom match presets kept in PlayerPrefs, the random venue preset, the match type
 * swipe of the second menu scene, and the game guide. Waits of one or two seconds let the menus
 * fade before the next input or check.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	/// <summary>The main menu's second button, after its one-second fade.</summary>
	static T OpenCustomMatchMenu<T>(string scene) where T : Component
	{
		Load(scene);
		Run("tap 160 190", "wait 2");
		return Find<T>("GUI_CustomMatchMenu");
	}

	[Fact]
	public void QuickMatchLoadsAVenueAndSpawnsTheFirstRockForTeamMinusOne()
	{
		Load("curling_mainMenu");
		Run("tap 160 250", "wait 2");
		// Quick match may pick any of the three venues.
		Assert.Contains(Engine.loadedLevel, new[] { "curling_winnipeg", "curling_bygdoy", "curling_apollo" });
		Run("tap 10 10", "wait 0.5");
		GameControlScript game = Controller;
		Assert.Equal(-1, game.rocksStats[0].team);
		Assert.Equal("ActiveRock", game.rocksStats[0].tag);
		NoErrors();
	}

	[Fact]
	public void NewsToggleShowsAndCachesTheNewsOrSaysDisabled()
	{
		Load("curling_mainMenu");
		Run("wait 1");
		// One second in, the news from Game's server is drawn, cached under News, and
		// saveStuff.txt reads on.
		Assert.True(Shows(newsText));
		Assert.Equal(newsText, PlayerPrefs.GetString("News"));
		Assert.Equal("on", File.ReadAllText("saveStuff.txt"));
		Run("tap 280 50", "wait 1");
		Assert.StartsWith("News disabled", Find<GUIMainMenu>("GUI_MainMenu").webText);
		Assert.Equal("off", File.ReadAllText("saveStuff.txt"));
		Assert.True(Shows("newsOff"));
	}

	[Fact]
	public void CustomMatchPresetIsSavedAndReadBackOnTheNextStart()
	{
		GUICustomMatchMenu menu = OpenCustomMatchMenu<GUICustomMatchMenu>("curling_mainMenu");
		Assert.Equal(12, menu.turns);
		// Together the taps and the leftward swipe pick preset 2 with 4 rounds, 16 turns and venue
		// 1.
		Run("tap 200 450", "tap 78 110", "tap 300 110", "drag 250 300 100 300", "wait 1");
		Assert.Equal(new[] { 2, 4, 16, 1 }, new[] { menu.activePreset, menu.rounds, menu.turns, menu.venue });
		Run("tap 20 455", "wait 2");
		Assert.False(menu.gameObject.active);
		Assert.True(GameObject.Find("GUI_MainMenu"));

		// After Engine.Reset the menu loads afresh, so the same values can only come from what was
		// saved.
		Engine.Reset();
		menu = OpenCustomMatchMenu<GUICustomMatchMenu>("curling_mainMenu");
		Assert.Equal(new[] { 2, 4, 16, 1 }, new[] { menu.activePreset, menu.rounds, menu.turns, menu.venue });
		Run("tap 160 30", "wait 2");
		Assert.Equal("curling_winnipeg", Engine.loadedLevel);
		Assert.Equal(new[] { 16, 4 }, new[] { Controller.turns, Controller.rounds });
	}

	[Theory]
	[InlineData("curling_mainMenu")]
	[InlineData("curling_mainMenu_b")]
	public void PlayOnTheRandomVenuePresetKeepsItRandom(string scene)
	{
		Load(scene);
		Run("tap 160 190", "wait 2", "tap 260 450", "wait 1", "tap 160 30", "wait 2");
		Assert.NotEqual(scene, Engine.loadedLevel);
		// The preset's venue stays 0, the random choice, after a venue has been played.
		Assert.Equal(0, PlayerPrefs.GetInt("venue3"));
	}

	[Fact]
	public void MatchTypeSwipeChangesTheMatchType()
	{
		GUICustomMatchMenuB menu = OpenCustomMatchMenu<GUICustomMatchMenuB>("curling_mainMenu_b");
		Assert.Equal(1, menu.matchType);
		Run("drag 100 230 250 230", "wait 1");
		Assert.Equal(0, menu.matchType);
		Assert.True(Shows("matchTypeClassic"));
	}

	[Fact]
	public void GameGuideTurnsPagesAndHandsBackToTheMenu()
	{
		Load("curling_mainMenu");
		GUIMainMenu menu = Find<GUIMainMenu>("GUI_MainMenu");
		Run("wait 1", "tap 160 130", "wait 2");
		GUI_Help guide = Find<GUI_Help>("GUI_Help(Clone)");
		// While the guide is open the main menu's buttonPressed is -1; closing the guide sets it
		// to 0.
		Assert.Equal(-1, menu.buttonPressed);
		Run("drag 250 300 100 300", "wait 1");
		Assert.Equal(1, guide.screen);
		Assert.True(Shows("helpPage2"));
		Run("tap 160 30", "wait 2");
		Assert.False(guide);
		Assert.Equal(0, menu.buttonPressed);
	}
}

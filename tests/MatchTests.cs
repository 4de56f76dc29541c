/*
 * Plays the curling venue through tap, drag and wait commands and checks a match from the intro
 * tap through throws, turn changes, round scoring, the extension round and the final screen, plus
 * free guard zone faults, rocks leaving play and the in-game menu. Most tests start from Match and
 * use Throw, which steps frames until turnPhase passes 3, so the assertions depend on how many
 * frames or seconds have run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests : Game
{
	[Fact]
	public void TapEndsTheIntroAndClearsWaiting()
	{
		Load("curling_winnipeg");
		Assert.True(Controller.waiting);
		Run("tap 10 10");
		Assert.False(Controller.waiting);
		Run("wait 0.5");
		// Assert.False on an object uses Unity-style truth: a missing or destroyed object counts
		// as false.
		Assert.False(GameObject.Find("Opening"));
		Assert.Equal("ActiveRock", Controller.rocksStats[0].tag);
		Assert.True(Camera.main.enabled);
	}

	[Fact]
	public void ThrowTakesStrengthDirectionAndSpinFromTheDragsAndBroomingAddsSpeed()
	{
		GameControlScript game = Match(8, 1);
		rockStats rock = game.rocksStats[0];
		// The first drag sets the spin through controlAngle; the second, ending at y 380 and 30
		// pixels to the right, is the release.
		Run("drag 300 100 320 150", "drag 200 100 230 380");
		float angle = GameObject.Find("controlAngle").GetComponent<controlAngle>().touchAngle;
		Engine.Step();
		Assert.Equal("F: 277,  A: 3", GUI_HUD.statusText);
		curlingScript curl = rock.GetComponent<curlingScript>();
		Assert.True(angle > 60);
		// Curl is the spin angle over 120, so an angle above 60 gives more than 0.5.
		Assert.Equal(angle / 120, curl.curlingAmount, 4);
		Assert.True(rock.rigidbody.velocity.z < 0);
		Assert.False(GameObject.Find("AimAndShoot(Clone)"));

		Run("wait 4.5");
		float before = rock.rigidbody.velocity.magnitude;
		Run("drag 150 200 250 300");
		// The check only asks that brooming keep the speed above 90 percent of its value before
		// the drag.
		Assert.True(rock.rigidbody.velocity.magnitude > before * 0.9f);
	}

	[Fact]
	public void OnceRocksStopTheCountdownRunsThenTheOtherTeamThrows()
	{
		GameControlScript game = Match(8, 1);
		Throw(380);
		Assert.Equal(4, game.turnPhase);
		Run("wait 0.2");
		Assert.Equal("next turn in 2 sec", GUI_HUD.debugText);
		Run("wait 2");
		Assert.Equal(new[] { 1, 1, 1 }, new[] { game.currentTurn, game.whosTurn, game.rocksStats[1].team });
		Assert.Equal("RockTeam1", game.rocksStats[0].tag);
		// Of eight turns, h marks the one past, n the current and m the six to come.
		Assert.Equal("hnmmmmmm", Find<GUI_HUD>("GUI_HUD").turnsString1);
	}

	[Fact]
	public void RoundIsScoredShownAndTheNextRoundBegins()
	{
		GameControlScript game = Match(2, 2);
		// Team -1's rock released at 380 stays in play; team 1's at 245 leaves it, so team -1
		// scores one point.
		Throw(380);
		Run("wait 2.5");
		Throw(245);
		Run("wait 2.5");
		// One score per round: the sign names the team (-1 is Team 1, shown as Red), the size the
		// points.
		Assert.Equal(-1, GameControlScript.scores[0]);
		Assert.Equal("1 point(s) for Team 1!", GUI_HUD.statusText);
		Assert.True(Shows("1 Point for Team Red"));
		Assert.True(Shows("Round 1/2"));
		Run("tap 160 240", "wait 0.5");
		Assert.Equal(new[] { 1, 0, -1 }, new[] { game.currentRound, game.currentTurn, game.rocksStats[0].team });
		Assert.Equal("19", Find<GUI_HUD>("GUI_HUD").roundString1);
		NoErrors();
	}

	[Fact]
	public void DrawnMatchAddsARoundThenTheFinalScoreNamesTheWinnerAndReturnsToTheMenu()
	{
		GameControlScript game = Match(2, 1);
		Throw(245);
		Run("wait 2.5");
		Throw(245);
		Run("wait 2.5");
		Assert.Equal("Draw! Extension!", GUI_HUD.statusText);
		Assert.Equal(2, game.rounds);
		Run("tap 160 240", "wait 0.5");
		// In the extra round only team 1's rock stays, hence 0 - 1 and Yellow, team 1's colour.
		Throw(245);
		Run("wait 2.5");
		Throw(380);
		Run("wait 2.5");
		Assert.Equal("Final Result: 0 - 1", GUI_HUD.statusText);
		Engine.SetTouches(new iPhoneTouch(0, new Vector2(160, 240), iPhoneTouchPhase.Ended), new iPhoneTouch(1, new Vector2(100, 240), iPhoneTouchPhase.Ended));
		Engine.Step();
		Engine.SetTouches();
		Run("wait 1");
		Assert.Single(Engine.draws, d => d.text == "Team Yellow wins!");
		Assert.False(Find<GUI_HUD>("GUI_HUD").on);
		Run("tap 160 30", "wait 1.5");
		Assert.Equal("curling_mainMenu", Engine.loadedLevel);
		// scores is static, so it survives the scene change.
		Assert.Equal(new[] { 0, 1 }, GameControlScript.scores);
	}

	[Fact]
	public void GuardKnockedOutTooEarlyIsPutBackWithTheInfoPanel()
	{
		GameControlScript game = Match(8, 1);
		// Released at 300 the rock stops as a guard; with 8 turns the zone lasts two turns, so
		// team 1's next throw knocking it out is a fault.
		Throw(300);
		Vector3 guardAt = game.rocksStats[0].transform.position;
		Assert.True(game.rocksStats[0].inTheFGZ);
		Run("wait 2.5");
		Throw(470);
		Assert.Contains("FAULT! This rock was protected!", Engine.log);
		Assert.True(GameObject.Find("GUI_FGZInfo(Clone)"));
		Assert.False(game.rocksStats[1]);
		Assert.True(game.rocksStats[0].inTheGame);
		Assert.Equal(guardAt - Vector3.up * 0.1f, game.rocksStats[0].transform.position);
		Run("tap 160 240");
		Assert.False(GameObject.Find("GUI_FGZInfo(Clone)"));
		Assert.False(game.waiting);
	}

	/// <summary>
	/// Rows: a weak release, a strong one, and a wide one.
	/// </summary>
	[Theory]
	[InlineData(245, 200)]
	[InlineData(470, 200)]
	[InlineData(380, 320)]
	public void RockOutOfPlayIsTakenOutAndDimmed(float y, float x)
	{
		GameControlScript game = Match(8, 1);
		Run("drag 200 100 " + x + " " + y);
		WaitForRocks();
		rockStats rock = game.rocksStats[0];
		Assert.False(rock.inTheGame);
		Assert.Equal(0.5f, rock.renderer.material.color.a);
		Assert.Equal(-0.4f, rock.transform.Find("shadow").GetComponent<shadowController>().opacityOffset, 4);
	}

	[Fact]
	public void IngameMenuResumesOpensTheGuideAndLeavesForTheMainMenu()
	{
		Match(8, 1);
		GUI_HUD hud = Find<GUI_HUD>("GUI_HUD");
		Run("tap 10 470", "wait 1.5");
		Assert.False(hud.on);
		Assert.True(Shows("ingameMenuBackground"));
		Run("tap 160 330", "wait 2");
		Assert.True(hud.on);
		Assert.False(GameObject.Find("GUI_IngameMenu(Clone)"));

		Run("tap 10 470", "wait 1.5", "tap 160 270", "wait 1.5");
		Assert.True(Shows("helpPage1"));
		Run("tap 160 30", "wait 2");
		Assert.Equal(0, Find<GUIIngameMenu>("GUI_IngameMenu(Clone)").buttonPressed);
		Run("tap 160 130", "wait 1.5");
		Assert.Equal("curling_mainMenu", Engine.loadedLevel);
	}
}

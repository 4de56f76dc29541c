/*
 * Sets game state directly to reach single rules: rocks placed at chosen distances to score a
 * round, the free guard zone length, release strength and direction, the curl script's steps, HUD
 * icon strings, the news save file and download failure, and the fade component. Tests that set
 * turnPhase, whosTurn or waiting by hand then step one frame so the controller acts on them.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class RuleTests : Game
{
	/// <summary>Rocks of a team at these distances from the house centre, on the team's own side in z.</summary>
	static void Place(GameControlScript game, int team, string distances)
	{
		// Each distance spawns a rock at the next turn index, team times the distance along z from
		// housePos, stopped and marked in the house; an empty string places none, and index 0
		// keeps the match's first rock.
		foreach (string d in distances.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
			game.currentTurn++;
			game.SpawnRock(team);
			rockStats rock = game.rocksStats[game.currentTurn];
			rock.transform.position = game.housePos + new Vector3(0, 0, team * float.Parse(d, CultureInfo.InvariantCulture));
			rock.rigidbody.velocity = Vector3.zero;
			rock.inTheHouse = true;
		}
	}

	/// <summary>
	/// The leader scores each rock nearer than the other team's nearest: in row 2, 0.4 and 0.8 beat
	/// 1.0 but 1.3 does not, giving +2; tied nearest rocks draw. whosTurn then names the scorer,
	/// and the two draws differ.
	/// </summary>
	[Theory]
	[InlineData("0.5 1.2", "1.0", 1, -1, -1, "1 point(s) for Team 1!")]
	[InlineData("1.0", "0.4 0.8 1.3", -1, 2, 1, "2 point(s) for Team 2!")]
	[InlineData("0.5 1.0", "", 1, -2, -1, "2 point(s) for Team 1!")]
	[InlineData("", "0.7", -1, 1, 1, "1 point(s) for Team 2!")]
	[InlineData("", "", 1, 0, -1, "Draw - No points awarded!")]
	[InlineData("0.8", "0.8", 1, 0, 1, "Draw - No points awarded!")]
	public void RoundScoresTheLeadersStonesCloserThanTheOtherTeamsBest(string minus, string plus, int turnBefore, int score, int turnAfter, string status)
	{
		GameControlScript game = Match(2, 2);
		Place(game, -1, minus);
		Place(game, 1, plus);
		game.whosTurn = turnBefore;
		game.currentTurn = game.turns - 1;
		game.turnPhase = 5;
		game.waiting = false;
		Engine.Step();
		Assert.Equal(score, GameControlScript.scores[0]);
		Assert.Equal(turnAfter, game.whosTurn);
		Assert.Equal(status, GUI_HUD.statusText);
		NoErrors();
	}

	[Fact]
	public void RoundEndRecordsEachRockInPlayOnce()
	{
		GameControlScript game = Match(2, 2);
		Place(game, 1, "0.5 1.0");
		game.rocksStats[2].DestroyRock();
		Engine.Step();
		game.PrepareForNewRound();
		// Index 0 (team -1) and index 1 remain; the rock destroyed before the step is not
		// recorded, and none is recorded twice.
		Assert.Equal(new[] { -1, 1 }, game.rockPositionsTeamBuiltin);
	}

	[Theory]
	[InlineData(6, 1)]
	[InlineData(8, 2)]
	[InlineData(12, 3)]
	[InlineData(16, 4)]
	[InlineData(2, 0)]
	public void FreeGuardZoneLastsForTurnsByMatchLength(int turns, int limit)
	{
		// Every expected limit equals turns divided by 4, rounded down: 6 gives 1, 2 gives 0.
		Assert.Equal(limit, Match(turns, 1).FGZTurnLimit);
	}

	/// <summary>
	/// Release at 300 gives force 254, at 453 gives 336; ending 50 pixels right or left gives angle
	/// 4 or -4.
	/// </summary>
	[Theory]
	[InlineData(200, 300, "F: 254,  A: 0")]
	[InlineData(250, 453, "F: 336,  A: 4")]
	[InlineData(150, 300, "F: 254,  A: -4")]
	public void ReleaseHeightSetsStrengthAndEndXTheDirection(int x, int y, string status)
	{
		Match(2, 1);
		GUI_HUD.statusText = "";
		Run("drag 200 100 " + x + " " + y);
		Engine.Step();
		Assert.Equal(status, GUI_HUD.statusText);
	}

	[Fact]
	public void ReleaseAtOrBelowTheWhiteLineDoesNotThrow()
	{
		GameControlScript game = Match(2, 1);
		// 240 is half the 480-pixel screen height; releasing there leaves phase 1, the aim object
		// and a still rock.
		Run("drag 200 100 200 240", "wait 0.5");
		Assert.Equal(1, game.turnPhase);
		Assert.NotNull(Find<addForceOnTouch>("AimAndShoot(Clone)"));
		Assert.Equal(Vector3.zero, game.rocksStats[0].rigidbody.velocity);
	}

	[Theory]
	[InlineData(1f, 15f, 0f, 0.01f)]
	[InlineData(1f, 0f, 0f, 0.01f)]
	[InlineData(1f, 2f, 1f, 0.35f)]
	[InlineData(1f, 4.9f, 0.35f, 0.129f)]
	[InlineData(0.05f, 2f, 1f, 0f)]
	public void CurlFactorFollowsTheRocksGainPerStep(float amount, float speed, float factor, float sideForce)
	{
		rockStats rock = Match(2, 1).rocksStats[0];
		rock.rigidbody.drag = 0;
		rock.rigidbody.velocity = new Vector3(speed, 0, 0);
		curlingScript curl = rock.gameObject.AddComponent<curlingScript>();
		curl.curlingAmount = amount;
		curl.mFactor = 0.5f;
		// Last position is one fixed step's travel behind, as if the rock had moved at this speed
		// for a step.
		curl.aRockLastPos = rock.transform.position - new Vector3(speed * Engine.FixedStep, 0, 0);
		Engine.Step(5);
		// From 0.5, five steps leave the factor at 0 for speeds 15 and 0, at 1 for 2 and at 0.35
		// for 4.9; curl 0.05 gets no side force.
		Assert.Equal(factor, curl.mFactor, 3);
		Assert.Equal(sideForce, curl.constantSideForce, 3);
		// Only a curl of 0.1 or more gets a starting twist.
		Assert.Equal(amount >= 0.1f, rock.rigidbody.angularVelocity != Vector3.zero);
	}

	[Fact]
	public void CurlOnARockAtRestEndsAfterThreeSeconds()
	{
		rockStats rock = Match(2, 1).rocksStats[0];
		rock.gameObject.AddComponent<curlingScript>().curlingAmount = 1;
		Run("wait 2.9");
		Assert.NotNull(rock.GetComponent<curlingScript>());
		Run("wait 0.2");
		Assert.Null(rock.GetComponent<curlingScript>());
	}

	[Fact]
	public void HudIconStringsMarkPastCurrentAndComingTurnsAndRounds()
	{
		Load("curling_winnipeg");
		GUI_HUD hud = Find<GUI_HUD>("GUI_HUD");
		hud.NewTurn(3, 5);
		hud.NewRound(3, 5, new[] { -2, 1, 0, 0, 0 });
		Assert.Equal("hhnmm", hud.turnsString1);
		Assert.Equal("2109d", hud.roundString1);
		Assert.Equal("c   ", hud.roundString2);
		Assert.Equal(" c  ", hud.roundString3);
	}

	[Fact]
	public void WithoutASaveFileTheFirstStartTurnsNewsOn()
	{
		Assert.Equal(0, FileReadWrite.ReadFileToStrings().length);
		Load("curling_mainMenu");
		Run("wait 1");
		Assert.Equal("on", File.ReadAllText("saveStuff.txt"));
		Assert.True(Shows(newsText));
	}

	[Fact]
	public void AFailedNewsDownloadShowsAndCachesNothingAndLogsTheError()
	{
		Environment.SetEnvironmentVariable("NEWS_URL", "http://127.0.0.1:9/news.txt");
		Load("curling_mainMenu");
		Run("wait 1");
		Assert.Equal("", Find<GUIMainMenu>("GUI_MainMenu").webText);
		Assert.False(PlayerPrefs.HasKey("News"));
		Assert.Contains(Engine.log, line => line.Contains("127.0.0.1:9"));
		NoErrors();
	}

	[Fact]
	public void NewsTurnedOnAfterTwentySecondsShowsTheCachedCopy()
	{
		Load("curling_mainMenu");
		Run("wait 21");
		PlayerPrefs.SetString("News", "Cached news");
		Run("tap 280 50", "wait 1", "tap 280 50", "wait 1");
		Assert.Equal("Cached news", Find<GUIMainMenu>("GUI_MainMenu").webText);
		Assert.True(Shows("Cached news"));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void FadeRemovesItselfAndItsObjectOnlyWhenAsked(bool destroy)
	{
		Load("curling_winnipeg");
		GameObject go = new GameObject("Faded");
		Find<GUI_HUD>("GUI_HUD").SpawnFade(go, destroy, 0.2f, 0.2f);
		Run("wait 0.4");
		// At 0.4 seconds the fade is still on its object; by 0.6 it is gone, taking the object
		// with it only when destroy is set.
		Assert.True(go && go.GetComponent<FadeFromBlackAndDestroyGameObject>());
		Run("wait 0.2");
		Assert.Equal(destroy, !go);
		if (!destroy) Assert.Null(go.GetComponent<FadeFromBlackAndDestroyGameObject>());
	}
}

/*
 * Checks that scene scripts run together: the camera tracking the rock, the HUD and score screen,
 * and the touch test scene's readouts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests : Game
{
	[Fact]
	public void CameraFollowsTheRockAndTheHudScriptsRun()
	{
		GameControlScript game = Match(8, 1);
		Transform cam = Camera.main.transform, rock = game.rocksStats[0].transform;
		Assert.True(cam.position.x < rock.position.x && cam.position.y > rock.position.y);
		// The camera sits 2 units from the rock, at smaller x and greater y, aimed at it within
		// 0.1 degree.
		Assert.Equal(2f, Vector3.Distance(cam.position, rock.position), 3);
		Assert.True(Vector3.Angle(cam.rotation * Vector3.forward, rock.position - cam.position) < 0.1f);

		Camera top = GameObject.Find("TopViewCamera").camera;
		Assert.False(top.GetComponent<changeCameraRect>());
		Assert.Equal(1f, top.rect.width);
		Assert.True(Shows("50.00"));
		Run("wait 1");
		Assert.Equal("1", GUI_HUD.debugText);

		GUI_Scores scores = Find<GUI_Scores>("GUI_HUD");
		scores.ShowScores();
		Engine.Step();
		Assert.True(scores.showFinalScore);
		Assert.True(Shows("Round 1: 0"));
		Assert.Contains("hi", Engine.log);
	}

	[Fact]
	public void TouchTestShowsTouchesSwipeLinesTheButtonAndTheMousePosition()
	{
		Load("touchtest");
		Run("accel 0.1 0.2 -1", "drag 40 100 300 100");
		Assert.True(GameObject.Find("SwipeLine(Clone)"));
		Run("tap 60 450");
		Assert.Contains("hi there", Engine.log);
		Assert.Equal("(0.1, 0.2, -1.0)", Find<GUI_TestControls>("GUI_TestControls").labeltext);
		// Touch y 450 reads as mouse y 30: the mouse counts y from the other edge of a 480-pixel
		// screen.
		Assert.True(Shows("(60.0, 30.0) (mouse)"));
		Assert.True(Shows("(60.0, 450.0) (touch)"));
		Run("tap 160 450");
		Assert.False(Find<GUI_TestControls>("GUI_TestControls").testtoggle);
		Engine.SetTouches(new iPhoneTouch(0, new Vector2(100, 200), iPhoneTouchPhase.Moved));
		Engine.Step();
		Assert.True(Shows("0 (Moved)  (100.0, 200.0)"));
		// By 5.5 seconds the swipe line is gone.
		Run("wait 5.5");
		Assert.False(GameObject.Find("SwipeLine(Clone)"));
	}
}

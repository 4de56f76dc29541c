/*
 * Draws the in-game overlay: round results and turn progress as glyph strings in an icon font, a
 * debug line and a menu button. NewTurn and NewRound rebuild the strings that OnGUI draws, and the
 * static SetStatusText lets other code set text without a reference. A release on the menu button
 * starts SpawnIngameMenu and locks input at -1 until SwitchOn resets it. Nothing is handled or
 * drawn while on is false.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GUI_HUD : MonoBehaviour {
	public static string statusText = string.Empty;
	public static string debugText = string.Empty;
	public bool on = true;
	public Texture2D mytexture;
	public Texture2D menuButtonHover;
	public GUIStyle style;
	public GUIStyle iconStyle;
	public int currentTurn = 1;
	public int turns = 16;
	public string turnsString1 = string.Empty;
	public string roundString1 = string.Empty;
	public string roundString2 = string.Empty;
	public string roundString3 = string.Empty;
	public int currentRound = 1;
	public int rounds = 8;
	public Texture2D rockCountTex;
	public int GUIDepth = 50;
	public GameObject ingameMenu;
	private Rect rectIngameMenuButton = new Rect(0,456,33,24);
	private int buttonPressed = 0;
	private int buttonHover = 0;
	public GameControlScript GameControlScript;
	public Color[] teamColor = new Color[3];

	/////Awake
/////====================================================
	public void Awake () {
		useGUILayout=false;
	}
	
	/////Start
/////====================================================
	public void Start () {
		GameObject gameController = GameObject.FindWithTag("GameController");
		GameControlScript = (GameControlScript)gameController.GetComponent("GameControlScript");
		teamColor=GameControlScript.teamColor;
	}
	
	/////
	public static void SetStatusText(string newtext, int field) {
		if (field==0) {
			statusText=newtext;
		}
		else if (field==9) {
			debugText = newtext;
		}
	}
	
	/////
	public void NewTurn (int currentTurnTemp, int turnsTemp) {
		currentTurn=currentTurnTemp;
		turns=turnsTemp;
		turnsString1=string.Empty;
		// One glyph per turn: h for past turns, n for the current turn and m for those left, so
		// turn 3 of 5 gives "hhnmm".
		for (int i=1; i<currentTurn; i++) {
			turnsString1+="h";
	    }
	    turnsString1+="n";
		for (int i=0; i<(turns-currentTurn); i++) {
			turnsString1+="m";
	    }
	}
	
	/////
	public void NewRound (int currentRoundTemp, int roundsTemp, UnityScript.Lang.Array scores) {
		currentRound=currentRoundTemp;
		rounds=roundsTemp;

		roundString1 = string.Empty;
		roundString2 = string.Empty;
		roundString3 = string.Empty;
		// With currentRound 2, rounds 4 and scores -1 and 2, roundString1 becomes "129d",
		// roundString2 is "c" and two spaces, and roundString3 is " c ".
		for (int i=0; i<currentRound; i++) {
			int roundScore = (int)scores[i];
			// The points, without their sign, are written into the icon string, one glyph per
			// round; the colour lines below tell the team.
			roundString1+=Mathf.Abs(roundScore);
			if (roundScore<0) {
				roundString2+="c";
				roundString3+=" ";
			}
			else if (roundScore>0) {
				roundString2+=" ";
				roundString3+="c";
			}
			else {
				roundString2+=" ";
				roundString3+=" ";
			}
	    }
	    // 9 marks the next round and d each round after it, so with one-digit scores and
	    // currentRound below rounds, roundString1 holds exactly rounds glyphs.
	    roundString1+="9";
	    roundString2+=" ";
	    roundString3+=" ";
		for (int i=0; i<(rounds-(currentRound+1)); i++) {
			roundString1+="d";
	    }
	}
	
	/////
	public void SpawnFade(GameObject target, bool destroyGameObjectOrNot, float lengthIn, float lengthOut) {
		FadeFromBlackAndDestroyGameObject scriptF = (FadeFromBlackAndDestroyGameObject)target.AddComponent("FadeFromBlackAndDestroyGameObject");
		scriptF.startOpacity=0.0f;
		scriptF.waitOpacity=1.0f;
		scriptF.endOpacity=0.0f;
		scriptF.lengthInSec=lengthIn;
		scriptF.lengthWait=0.1f;
		scriptF.lengthOutSec=lengthOut;
		scriptF.destroyGameObject=destroyGameObjectOrNot;
	}
	
	/////
	public IEnumerator SpawnIngameMenu() {
		GameObject instanceIngameMenu = (GameObject)Instantiate(ingameMenu, Vector3.zero, Quaternion.identity);
		instanceIngameMenu.active=false;
		instanceIngameMenu.transform.parent=transform;
		SpawnFade(gameObject, false, 0.95f, 0.0f);
		yield return new WaitForSeconds(1.0f);
		on=false;
		instanceIngameMenu.active=true;
	}
	
	////
	public void SwitchOn() {
		on=true;
		buttonPressed=0;
		buttonHover=0;
	}
	
/////Update
	public void Update () {
		if (on) {
			buttonHover=0;
			foreach (iPhoneTouch touch in iPhoneInput.touches) {
				// A touch counts only while no press is pending, and a release inside the area
				// arms the press.
				if (rectIngameMenuButton.Contains(touch.position) && buttonPressed==0) {
					if(touch.phase == iPhoneTouchPhase.Ended) {
						buttonPressed=1;
					}
					buttonHover=1;
				}
			}
			if (buttonPressed==1) {
				StartCoroutine(SpawnIngameMenu());
				// Keeping -1 leaves the button lit and stops the coroutine from starting again
				// until SwitchOn.
				buttonPressed=-1;
			}
			else if (buttonPressed==-1) {
				buttonHover=1;
			}
		}
	}

/////OnGUI
/////====================================================
	public void OnGUI () {
		if (on) {
			GUI.depth = GUIDepth;
			if (mytexture) {
				GUI.DrawTexture(new Rect(0,0,320,480), mytexture, ScaleMode.StretchToFill, true);
			}
			if (buttonHover==1) {
				// The touch area at y 456 to 480 from the bottom is the top strip, where the hover
				// texture is drawn at y 0.
				GUI.DrawTexture(new Rect(0,0,31,24), menuButtonHover, ScaleMode.StretchToFill, true);
			}
			if (debugText!=null) {
				style.alignment = TextAnchor.MiddleRight;
				GUI.Label(new Rect(320-200, 3, 190, 20), debugText, style);
			}
			Color color = GUI.color;
			color.a = 1.0f;
			GUI.color = color;
			GUI.Label(new Rect(3, 480-19, 200, 20), roundString1, iconStyle);
			GUI.color = teamColor[0];
			// The same rect is drawn three times: the digits in the current colour, then team 0's
			// markers and team 1's markers over them.
			GUI.Label(new Rect(3, 480-19, 200, 20), roundString2, iconStyle);
			GUI.color = teamColor[1];
			GUI.Label(new Rect(3, 480-19, 200, 20), roundString3, iconStyle);
			GUI.color = Color.white;
			// The turn strip is right-aligned at 12 pixels per glyph with a 5-pixel margin, so for
			// 16 turns it starts at x 123 and is 192 wide.
			GUI.Label(new Rect(320-turns*12-5, 480-19, turns*12, 20), turnsString1, iconStyle);
		}
	}
}

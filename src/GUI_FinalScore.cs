/*
 * Shows the end-of-game result over the match. Start takes the game controller's scores, sums them
 * per team, picks the winner and hides the HUD. Update then waits for a release on the play
 * button, which brings the HUD back and clears the controller's waiting flag.
 */
using UnityEngine;

[System.Serializable]
public class GUI_FinalScore : MonoBehaviour {
	public GameControlScript GameControlScript;
	public bool on = false;
	public bool showFinalScore = false;
	public Texture2D finalResultFrame;
	public Texture2D buttonGfx;
	public Rect rectPlayButton = new Rect(34,9,253,58);
	public int playButtonState = 0;
	public Texture2D[] teamTexDarker = new Texture2D[3];
	public Color[] teamColorDarker = new Color[3];
	public int overallWinner = 2;
	public string winnerString = "Game Over";
	public GUIStyle myStyle;
	
	/////Start
/////====================================================
	public void Start() {
		GameObject gameController = GameObject.FindWithTag("GameController");
		GameControlScript = (GameControlScript)gameController.GetComponent("GameControlScript");
		teamColorDarker=GameControlScript.teamColorDarker;
		// Each darker team colour becomes a 1x1 texture that OnGUI stretches over the whole screen
		// as a tint.
		for (int i=0; i<teamTexDarker.Length; i++) {
			teamTexDarker[i] = new Texture2D(1,1);
		    Color[] pixels = teamTexDarker[i].GetPixels();
	        for( int j=0;j<pixels.Length;j++ ) {
	            pixels[j] = teamColorDarker[i];
	        }
	        teamTexDarker[i].SetPixels( pixels );
	        teamTexDarker[i].Apply();
	    }
	    
	    bool showFinal = false;
	    if ((GameControlScript.currentRound+1)==GameControlScript.rounds) {
	    	showFinal=true;
	    }
		// The result frame is loaded only when this is the last round.
		if (showFinal) {
			finalResultFrame = (Texture2D)Resources.Load("GUI_finalResults");
		}
		buttonGfx = (Texture2D)Resources.Load("helpscreenBottomActiveResource");
	    
	    int totalLoss = 0;
	    int totalWin = 0;
		// Negative round scores count for team 0 and positive ones for team 1; with scores -2, 1
		// and 3, totalLoss is 2 and totalWin 4, so team 1 wins.
		foreach (int roundScore in GameControlScript.scores) {
			if (roundScore<0) {
				totalLoss += roundScore*-1;
			}
			else {
				totalWin += roundScore;
			}
		}
		// Equal totals leave overallWinner at its starting value of 2, which indexes the third
		// colour and team name.
		if (totalLoss>totalWin) {
			overallWinner = 0;
		}
		else if (totalWin>totalLoss) {
			overallWinner = 1;
		}
		winnerString = "Team "+GameControlScript.teamNames[overallWinner]+" wins!";
		myStyle = new GUIStyle();
		myStyle.alignment = TextAnchor.MiddleCenter;
		myStyle.font = (Font)Resources.Load("Myriad");
		myStyle.normal.textColor = new Color(0.6f, 0.6f, 0.6f);
		
	    on=true;
	    GameControlScript.GUI_HUD.on=false;
	}
	
/////Update
	public void Update () {
		// State 2 (released) is kept; otherwise the highlight is cleared each frame and set again
		// only while a touch is on the button.
		if (playButtonState!=2) {
			playButtonState=0;
		}
		foreach (iPhoneTouch touch in iPhoneInput.touches) {
			if (rectPlayButton.Contains(touch.position)) {
				playButtonState=1;
				
				//touch end
				if(touch.phase == iPhoneTouchPhase.Ended) {
					playButtonState=2;
					GameControlScript.GUI_HUD.on=true;
					GameControlScript.waiting=false;
				}
			}
		}
	}

/////OnGUI
/////====================================================
	public void OnGUI () {
		if (on) {
			GUI.DrawTexture(new Rect(0,0,320,480), teamTexDarker[overallWinner]);
			GUI.DrawTexture(new Rect(0,0,320,480), finalResultFrame);
			GUI.Label(new Rect(0, 65, 320, 30), winnerString, myStyle);
			if (playButtonState>0) {
				GUI.DrawTexture(new Rect(0,429,320,51), buttonGfx);
			}
		}
	}
}

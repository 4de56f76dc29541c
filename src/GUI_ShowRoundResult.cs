/*
 * Builds and shows a round result panel. Start reads the controller's round, scores, team names
 * and colors, turns each color into a 1x1 texture and prepares the labels. OnGUI draws the panel
 * until the first touch release, which runs ScoreShown. On the last round that adds fades and a
 * GUI_FinalScore component; otherwise it clears the controller's waiting flag. Either way, this
 * component then removes itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GUI_ShowRoundResult : MonoBehaviour 
{
		private GameControlScript GameControlScript;
		public string roundsString;
		public string string01;
		public string scoreTeam1;
		public string scoreTeam2;
		public Texture2D resultFrame;
		public Texture2D[] teamTex = new Texture2D[3];
		public Color[] teamColor = new Color[3];
		public int winner = 2;
		public Vector2 resultPos = new Vector2 (76, 29);
		public GUIStyle myStyle;
		public bool alldone = false;
		public bool finalScore = false;
		public bool roundScoreShown = false;

		// Use this for initialization
		public void Awake () {
			// Skips the layout pass, since OnGUI uses only fixed Rect calls.
			useGUILayout = false;
		}
		
		public void Start () {
			//get controlscript
			GameObject gameController = GameObject.FindWithTag("GameController");
			GameControlScript = (GameControlScript) gameController.GetComponent("GameControlScript") ;
			//set colors
			teamColor = GameControlScript.teamColor;
		
			//make textures
			for (int i = 0; i < teamTex.Length; i++)
			{
				// Each 1x1 texture filled with a team color is stretched by DrawTexture into a
				// solid bar. The controller's teamColor must hold at least as many entries as
				// teamTex, which is three by default.
				teamTex[i] = new Texture2D(1, 1);
				Color[] colorArray = teamTex[i].GetPixels();
	             	for(int p = 0; p < colorArray.Length; p++) 
					colorArray[p] = teamColor[i];
				teamTex[i].SetPixels(colorArray);
						teamTex[i].Apply();
			}
			

			//set rounds display
			roundsString = "Round "+(GameControlScript.currentRound+1)+"/"+GameControlScript.rounds+string.Empty;
			
			//get score
			int roundScore = GameControlScript.scores[GameControlScript.currentRound];
			// Negative scores go to the first team and positive scores to the second. For example,
			// -2 gives "2 Points for Team" plus the first team name and winner 0, while 0 keeps
			// winner at its default of 2.
			if (Mathf.Abs(roundScore) < 1) string01 = "No points scored"; else {
				string teamName = string.Empty;
				if (roundScore < 0) 
				{
					teamName = GameControlScript.teamNames[0];
					winner = 0;
				}
				else
				{
					teamName = GameControlScript.teamNames[1];
					winner = 1;
				}
				string pointString = "Point";
				if (Mathf.Abs(roundScore) > 1) pointString = "Points";
				
				string01 = Mathf.Abs(roundScore)+" "+pointString+" for Team "+teamName;
			}
			
			resultFrame = (Texture2D)  Resources.Load("GUI_results");
			
	
			//get scores
			int scoreT1=0;
			int scoreT2=0;
			foreach (int score in GameControlScript.scores)
			{
				// Totals each team across all rounds by sign. For example, scores -1, 3 and -2
				// give totals of 3 and 3.
				if (score < 0) scoreT1 = scoreT1 + (score*-1); else scoreT2 = scoreT2 + score;
			}
			scoreTeam1 = scoreT1+string.Empty;
			scoreTeam2 = scoreT2+string.Empty;
			
			//is this the last round?
			if (GameControlScript.currentRound+1 == GameControlScript.rounds) finalScore = true;
			

			//set style to center it
			myStyle = new GUIStyle();
			myStyle.alignment = TextAnchor.MiddleCenter;
			myStyle.font = (Font) Resources.Load("Myriad");
			myStyle.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
			
			// Gates OnGUI so nothing is drawn before the textures and strings exist.
			alldone = true;
		}
		
		public void OnDestroy () {
			// The runtime textures made in Start are destroyed here so they are not left behind.
			foreach (Texture2D tex in teamTex) Destroy(tex);
		}
		
		public void SpawnFade (GameObject target, bool destroyGameObjectOrNot, float lengthIn, float lengthOut)
	  {

		    FadeFromBlackAndDestroyGameObject spawnedFade = (FadeFromBlackAndDestroyGameObject) target.AddComponent("FadeFromBlackAndDestroyGameObject");
		    spawnedFade.startOpacity = 0.0f;
		    spawnedFade.waitOpacity = 1.0f;
		    spawnedFade.endOpacity = 0.0f;
		    spawnedFade.lengthInSec = lengthIn;
		    spawnedFade.lengthWait = 0.1f;
		    spawnedFade.lengthOutSec = lengthOut;
		    spawnedFade.destroyGameObject = destroyGameObjectOrNot;
	  }
		
		public IEnumerator ScoreShown ()
	  {
		  if (finalScore)
		  {

		    	SpawnFade(this.gameObject, false, 1.0f, 0.0f);
		    	// Waits 0.9 seconds, just under the 1-second fade-in passed above, before the
		    	// second fade and the final score component are added.
		    	yield return new WaitForSeconds(0.9f);
				
		    	SpawnFade(this.gameObject, false, 0.0f, 1.0f);
				this.gameObject.AddComponent("GUI_FinalScore");
				
				Destroy(this);
		} else {
				GameControlScript.waiting = false;
				Destroy(this);
			
		}
	  }

		
		// Update is called once per frame
		public void Update () {
			//eingabe
			foreach(iPhoneTouch t in iPhoneInput.touches)
		    {
				// The first touch that ends starts the coroutine, once; the result is then no longer
				// drawn.
				if (t.phase == iPhoneTouchPhase.Ended && !roundScoreShown) {
					roundScoreShown = true;
					StartCoroutine(ScoreShown());
				}
				
			} 
		
		}
		
		public void OnGUI () {
			if (alldone && !roundScoreShown)
			{
				// All positions are offsets from resultPos, so moving resultPos moves the whole
				// panel. The colored bars are drawn before the frame so the frame lies on top.
				Rect resultPosRect = new Rect (resultPos.x+27, resultPos.y+54, 195, 26);
				GUI.DrawTexture(resultPosRect, teamTex[winner]);
				GUI.DrawTexture(new Rect(resultPos.x+85, resultPos.y+94, 34, 26), teamTex[0]);
				GUI.DrawTexture(new Rect(resultPos.x+132, resultPos.y+94, 34, 26), teamTex[1]);
			
				GUI.DrawTexture(new Rect(resultPos.x, resultPos.y, 249, 149), resultFrame);
				
				GUI.Label(new Rect(resultPos.x+27, resultPos.y+16, 195, 26), roundsString, myStyle);
				GUI.Label(new Rect(resultPos.x+27, resultPos.y+56, 195, 26), string01, myStyle);
				
				// The team totals sit over the two small color swatches drawn above.
				GUI.Label(new Rect(resultPos.x+85, resultPos.y+96, 34, 26), scoreTeam1, myStyle);
				GUI.Label(new Rect(resultPos.x+132, resultPos.y+96, 34, 26), scoreTeam2, myStyle);
			}
		}
}

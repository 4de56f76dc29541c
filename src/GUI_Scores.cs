/*
 * Shows the current round's score as a full-screen label while on is set. ShowScores turns it on
 * and flags the final round, and HideScores turns it off.
 */
using UnityEngine;

[System.Serializable]
public class GUI_Scores : MonoBehaviour 
{
	public GameControlScript GameControlScript;
	public bool on = false;
	public bool showFinalScore = false;
		
	public void Update () {
			
	}
	
	public void ShowScores () {
		on = true;
		// True only when currentRound is the last index, rounds - 1.
		if (GameControlScript.currentRound == (GameControlScript.rounds - 1)) showFinalScore = true; else showFinalScore = false;
		print("hi");
	}
	
	public void HideScores () {
		on = false;
	}
	
	public void OnGUI () {
		if (on)
		{
			
			Rect r = new Rect (0,0, Screen.width, Screen.height);
			GUI.Label (r, "Round "+(GameControlScript.currentRound+1)+": "+GameControlScript.scores[GameControlScript.currentRound]);
		}
	}
}

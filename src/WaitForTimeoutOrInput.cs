/*
 * Holds play until waitTime seconds pass or a finger lifts, counting the seconds down on the HUD.
 * Start records the start time and launches the countdown coroutine. Update ignores input for
 * startDelay seconds and then arms the on flag. After that, a timeout or an ended touch calls
 * Progress, which advances the game phase once, clears the status text and removes this component.
 */
using UnityEngine;
using System.Collections;

/*
  Waits for 'waitTime' or Input
*/

[System.Serializable]
public class WaitForTimeoutOrInput : MonoBehaviour {

  // Number of seconds to wait
  private float startTime;
  public float waitTime = 3.0f;
  public float startDelay = 0.2f;
  
  public GameControlScript GameControlScript;
  public GUI_HUD GUI_HUD;
    
  public bool on = false;


  public void Start () {
    startTime = Time.time;
    StartCoroutine(ShowTimeout());
  }

  public IEnumerator ShowTimeout() {
    yield return new WaitForSeconds(0.1f);
    string statusText = "next turn in ";
    // The text says end of round instead when currentTurn equals turns minus one.
    if (GameControlScript.currentTurn == GameControlScript.turns-1) {
      statusText = "end of round in ";
    }
    int secondsLeft = (int)waitTime;
    GUI_HUD.SetStatusText(statusText + waitTime + " sec", 9);
    for (int second = secondsLeft - 1; second > -1; second--) {
      // With waitTime 3, the text shows 3, 2, 1 and 0, reaching 0 at about 2.95 s, just before the
      // 3 s timeout that Update checks.
      yield return new WaitForSeconds(0.95f);
      GUI_HUD.SetStatusText(statusText + second + " sec", 9);
    }
    GUI_HUD.SetStatusText("", 9);
  }

  public void Progress() {
    if (on == true) {
      on = false;
      if (GameControlScript) GameControlScript.nextPhase();
      GUI_HUD.SetStatusText("", 9);
      Destroy(this);
    }
  }
  
  public void Update () {
    if (on == true) {
      
      if (Time.time > startTime + waitTime) {
        Progress();
      } else {
        foreach (iPhoneTouch touch in iPhoneInput.touches) {
          if (touch.phase == iPhoneTouchPhase.Ended) {
            Progress();
          }
        }
      }
    } else {
      if (Time.time > startTime + startDelay) {
        on = true;
        startDelay = 10000;
      }
    }
    
  }
  
}

/*
 * Shows one info image until any touch is released, then clears the game controller's waiting flag
 * and removes its own object.
 */
using UnityEngine;

[System.Serializable]
public class GUI_HUD_FGZInfo : MonoBehaviour {
	public Texture2D tex;

	private GameControlScript GameControlScript;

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
	}
	
/////Update
	public void Update () {
		foreach (iPhoneTouch touch in iPhoneInput.touches) {
			if(touch.phase == iPhoneTouchPhase.Ended) {
				GameControlScript.waiting=false;
				// Destroy takes effect at the end of the frame, so further released touches in the
				// same frame only repeat the flag assignment.
				Destroy(gameObject);
			}
		}
	}

/////OnGUI
/////====================================================
	public void OnGUI () {
		if (tex)
			GUI.DrawTexture(new Rect(97, 45, 211, 274), tex);
	}
}

/*
 * Plays an intro: Start hides the main camera and waits 6.5 seconds, then lets the game controller
 * run, re-enables the camera, fades the HUD and shows the starter help. Any touch that ends skips
 * the wait through QuickChange, which starts play and destroys this object, which also stops the
 * pending ChangeAnimation.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class OpeningAnimationControlScript : MonoBehaviour
{
	private GameControlScript GameControlScript;
	private GUI_HUD GUI_HUD;
	private Camera mainCam;
	public GameObject starterHelp;
	public bool isActive = true;
	
	public void Start()
	{
		this.GameControlScript = GameObject.FindWithTag("GameController").GetComponent("GameControlScript") as GameControlScript;
		this.GUI_HUD = GameObject.Find("GUI_HUD").GetComponent("GUI_HUD") as GUI_HUD;
		mainCam = Camera.main;
		mainCam.enabled = false;
		StartCoroutine(ChangeAnimation());
	}
	
	public IEnumerator ChangeAnimation() {
		yield return new WaitForSeconds(6.5f);
		// Clearing waiting lets the game controller's FixedUpdate begin stepping through turn
		// phases.
		this.GameControlScript.waiting = false;
		mainCam.enabled = true;
		GUI_HUD.SpawnFade(GUI_HUD.gameObject, false, 0.15f, 0.8f);
		yield return new WaitForSeconds(0.1f);
		starterHelp.active = true;
	}
	
	public IEnumerator QuickChange() {
		this.GameControlScript.waiting = false;
		yield return new WaitForSeconds(0.1f);
		mainCam.enabled = true;
		Object.Destroy(this.gameObject);
	}
	
	public void Update() {
		foreach (iPhoneTouch touch in iPhoneInput.touches)
		{
		if (touch.phase == iPhoneTouchPhase.Ended) {
			StartCoroutine(QuickChange());
		}
		}
	}
	
	public void Main()
	{
	}
}

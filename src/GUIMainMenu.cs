/*
 * Runs the title menu. Start reads the saved news setting and fetches or reuses the news text.
 * Each frame, Update turns a released touch on one of four screen areas into a choice in
 * buttonPressed, starts the matching coroutine, and sets buttonPressed to -1. While it is -1,
 * releases are ignored until DownloadText, SpawnCustomMatchMenu or SwitchOn puts it back to 0.
 * OnGUI draws the background, the news state, the highlights from buttonOn and the news text.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GUIMainMenu : MonoBehaviour {
	public Texture2D backgroundImage;
	
	/////GUI Main Menu
	public string url = "http://games.example/curling.php";
	public string webText = "News";
	/// <summary>
	/// Touch rectangles count y from the bottom of the screen, while OnGUI draws from the top, so
	/// each highlight sits at a different y; on a 480-pixel screen rectButton1 spans 225 to 283
	/// from the bottom, about 197 to 255 from the top.
	/// </summary>
	public Rect rectButton1 = new Rect(37,225,253,58);
	public Rect rectButton2 = new Rect(37,167,253,58);
	public Rect rectButton3 = new Rect(37,109,253,58);
	public GameObject customMenu;
	public GameObject gameGuide;
	/// <summary>
	/// 0 means no choice, 1 to 4 a released button, and -1 a choice already being handled.
	/// </summary>
	public int buttonPressed = 0;
	public Texture2D buttonGfx;
	private GameObject topCam;
	private GameObject mainCam;
	private GameObject menuCam;
	public bool newsOn = false;
	public Texture2D newsOnTex;
	public Texture2D newsOffTex;
	public Texture2D newsHighlightTex;
	public Rect rectNewsButton = new Rect(252,27,69,62);
	/// <summary>
	/// Index 0 is the news button and 1 to 3 are the menu buttons; Update sets these flags and
	/// OnGUI reads them.
	/// </summary>
	public bool[] buttonOn = new bool[4];
	
	
	/////Awake
/////====================================================
	public void Awake () {
		FileReadWrite.InitFilePath();
	}
	
/////Start
/////====================================================
	public void Start () {
		// The device identifier is sent as the query string of the news request.
		url+="?"+iPhoneSettings.uniqueIdentifier;
		UnityScript.Lang.Array lines = FileReadWrite.ReadFileToStrings();
		// With no saved lines, news starts enabled and that is stored; otherwise only a first line
		// of exactly "on" enables it.
		if (lines.length==0) {
			FileReadWrite.WriteStringToFile("on");
			newsOn=true;
		}
		else {
			if ("on".Equals(lines[0])) {
				newsOn=true;
			}
			else {
				newsOn=false;
			}
		}
		
		StartCoroutine(DownloadText());
		Application.GarbageCollectUnusedAssets();
	}
	
	
/////Start as Coroutine
/////====================================================
	public IEnumerator DownloadText () {
		if (newsOn==true) {
			FileReadWrite.WriteStringToFile("on");
			// Within the first 20 seconds of the app's run the news is downloaded; after that, a
			// cached copy is reused if one exists, so returning to this menu does not fetch again.
			if (Time.realtimeSinceStartup>20 && PlayerPrefs.HasKey("News")) {
				webText=PlayerPrefs.GetString("News");
			}
			else {
				//download news
				WWW website = new WWW (url);
			    yield return website;
				if (website.error != null)  {
			        Debug.Log(website.error);
					// A failed download shows the cached copy, if any, and keeps it.
					webText=PlayerPrefs.GetString("News");
				}
				else {
					webText=website.data;
					PlayerPrefs.SetString("News", webText);
				}
		    }
		}
		else {
			// Writing "off" makes the next Start read news as disabled.
			webText="News disabled                                             go online >>\n\nIf enabled, news are downloaded once per session.\nA unique ID is used to allow for personalized messages.";
			FileReadWrite.WriteStringToFile("off");
		}
		yield return new WaitForSeconds(0.3f);
		// Reset after a short wait so a news toggle re-enables the menu buttons.
		buttonPressed=0;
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
	public IEnumerator SpawnCustomMatchMenu() {
		SpawnFade(gameObject, false, 1.0f, 0.0f);
		yield return new WaitForSeconds(1.0f);
		// Cleared before the menu is deactivated so taps work again when it is shown later.
		buttonPressed=0;
		gameObject.active = false;
		customMenu.active=true;
	}
	
	/////
	public IEnumerator SwitchToGame() {
		PlayerPrefs.SetInt("lastUsedPreset", 3);
		int venue = PlayerPrefs.GetInt("venue3");
		if (venue==0) {
			// An unset venue (0) picks one at random; Random.Range with ints excludes the top
			// value, so this gives 1, 2 or 3, and any other stored value loads no level.
			venue = Random.Range(1,4);
		}
		SpawnFade(gameObject, true, 0.95f, 0.0f);
		yield return new WaitForSeconds(1.0f);
		switch(venue) {
	    case 1:
			Application.LoadLevel("curling_winnipeg");
	        break;
	    case 2:
		    Application.LoadLevel("curling_bygdoy");
	        break;
	    case 3:
		    Application.LoadLevel("curling_apollo");
	        break;
		}
	}
	
	/////
	public IEnumerator SpawnGameGuide() {
		// The guide is created inactive under this object and shown only after the one-second
		// fade; buttonPressed stays -1 meanwhile, so the menu ignores taps until SwitchOn.
		GameObject instanceGameGuide = (GameObject)Instantiate(gameGuide, Vector3.zero, Quaternion.identity);
		instanceGameGuide.active=false;
		instanceGameGuide.transform.parent=transform;
		SpawnFade(gameObject, false, 0.95f, 0.0f);
		yield return new WaitForSeconds(1.0f);
		instanceGameGuide.active=true;
	}
	
	////
	public void SwitchOn() {
		buttonPressed=0;
	}
	
/////Update
	public void Update () {
		// Highlights are rebuilt each frame, so a button stays lit only while a touch is on it.
		buttonOn[1]=false;
		buttonOn[2]=false;
		buttonOn[3]=false;
		buttonOn[0]=false;
		foreach (iPhoneTouch touch in iPhoneInput.touches) {
			if (rectButton1.Contains(touch.position)) {
				buttonOn[1]=true;
				if(touch.phase == iPhoneTouchPhase.Ended && buttonPressed!=-1) {
					buttonPressed=1;
				}
			}
			if (rectButton2.Contains(touch.position)) {
				buttonOn[2]=true;
				if(touch.phase == iPhoneTouchPhase.Ended && buttonPressed!=-1) {
					buttonPressed=2;
				}
			}
			if (rectButton3.Contains(touch.position)) {
				buttonOn[3]=true;
				if(touch.phase == iPhoneTouchPhase.Ended && buttonPressed!=-1) {
					buttonPressed=3;
				}
			}
			if (rectNewsButton.Contains(touch.position)) {
				buttonOn[0]=true;
				if(touch.phase == iPhoneTouchPhase.Ended && buttonPressed!=-1) {
					// The setting flips here; case 4 then runs DownloadText, which saves the new
					// state and refreshes the text.
					buttonPressed=4;
					
					if (newsOn) {
						newsOn=false;
					}
					else {
						newsOn=true;
					}
				}
			}
		}
		if (buttonPressed!=0) {
			switch(buttonPressed) {
		    case 1:
				StartCoroutine(SwitchToGame());
		        break;
		    case 2:
				StartCoroutine(SpawnCustomMatchMenu());
		        break;
		    case 3:
				StartCoroutine(SpawnGameGuide());
		        break;
		    case 4:
				StartCoroutine(DownloadText());
		        break;
	        }
	        GUIFunctions.fullscreenMenu=false;
	        // Without the -1 lock, the same choice would start its coroutine again on every later
	        // frame.
	        buttonPressed=-1;
	    }
	}

/////OnGUI
/////====================================================
	public void OnGUI () {
		GUI.depth = 5;
		GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), backgroundImage, ScaleMode.StretchToFill, true);

		GUI.color = new Color(1.0f, 1.0f, 1.0f);
		if (newsOn) {
			GUI.DrawTexture(new Rect(288, 408, 27, 20), newsOnTex);
		}
		else {
			GUI.DrawTexture(new Rect(288, 408, 27, 20), newsOffTex);
		}

		foreach (iPhoneTouch touch in iPhoneInput.touches) {
			if (buttonOn[1]) {
				GUI.DrawTexture(new Rect(37,194,253,61), buttonGfx);
			}
			if (buttonOn[2]) {
				GUI.DrawTexture(new Rect(37,252,253,61), buttonGfx);
			}
			if (buttonOn[3]) {
				GUI.DrawTexture(new Rect(37,310,253,61), buttonGfx);
			}
			if (buttonOn[0]) {
				GUI.DrawTexture(new Rect(288, 408, 27, 20), newsHighlightTex);
			}
		}
		
		GUI.color = new Color(0.45f, 0.45f, 0.45f);
		GUI.Label(new Rect(6, 408, 312, 80), webText);
	}
	
	/////OnDisable
	public void OnDisable() {
		
	}
}

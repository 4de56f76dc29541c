/*
 * Runs a touch-driven match setup screen with four preset slots, each holding venue, match type,
 * turns and rounds in PlayerPrefs under keys such as "turns2". Start loads the last used slot, and
 * the values are written back whenever the slot changes or the component is disabled. Each frame,
 * Update reads touches to switch slots, set the rounds and turns sliders, swipe two image strips
 * and drive the play button, and OnGUI draws the resulting state. Play fades this object out and
 * loads a scene picked from the venue. The main-menu button fades over to mainMenu and deactivates
 * this object, which fires OnDisable's save.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GUICustomMatchMenuB : MonoBehaviour
{
	public GameObject mainMenu;
	
	public int activePreset = 0;
	public int venue = 0;
	public bool venueLocked = false;
	public bool randomVenue = false;
	public int matchType = 0;
	public bool matchTypeLocked = false;
	public bool randomMatchType = false;
	public int rounds = 2;
	public bool roundsLocked = false;
	public bool randomRounds = false;
	public int turns = 8;
	public bool turnsLocked = false;
	public bool randomTurns = false;
	public int ruleset = 1;
	public bool rulesetLocked = false;
	public bool randomRuleset = false;
	
	public Texture2D backgroundImage;
    public Texture2D[] gfxVenues;
	public Texture2D[] gfxMatchType;
    public Texture2D gfxRounds;
	public Texture2D gfxTurns;
	public Texture2D gfxSlider;
    public Texture2D[] gfxPresetMenu;
    public Texture2D buttonGfx;
	
	private Camera[] cameras;
	
	public GUIStyle style;
	
	/// <summary>
	/// Touch rectangles are measured up from the bottom edge, as touch positions are, while OnGUI
	/// draws from the top; on a 480-pixel-high screen rectMatchType's band 201–260 is the strip
	/// drawn at y 220.
	/// </summary>
	private Rect rectMainMenu = new Rect(0, 431, 40, 48);
	
	private Rect rectMenu01 = new Rect(62, 421, 73, 58);
	private Rect rectMenu02 = new Rect(135, 421, 46, 58);
	private Rect rectMenu03 = new Rect(181, 421, 48, 58);
	private Rect rectMenu04 = new Rect(229, 421, 63, 58);
	
	private Rect rectVenue = new Rect(0, 260, 320, 159);
	private Rect rectMatchType = new Rect(0, 201, 320, 59);	
	private Rect rectRounds = new Rect(31, 140, 94, 61);
	private Rect rectRoundsMin = new Rect(0, 140, 30, 61);
	private Rect rectRoundsMax = new Rect(127, 140, 20, 61);
	private Rect rectTurns = new Rect(191, 140, 98, 61);
	private Rect rectTurnsMin = new Rect(163, 140, 28, 61);
	private Rect rectTurnsMax = new Rect(290, 140, 30, 61);
	private Rect rectPlayButton = new Rect(34, 9, 253, 58);	
	
	/// <summary>
	/// 0 idle, 1 held this frame, 2 released on the button, 3 launched; at 3 no further touches are
	/// accepted.
	/// </summary>
	private int playButtonState = 0;
	/// <summary>
	/// Strip offsets: image i sits at offset + 320*i, so venue v rests at -320*v; the velocity
	/// fields carry SmoothDamp state between frames.
	/// </summary>
	private float venueImageXPos = 0;
	private float venueImageXTouchStartPos = 0;
	private float venueLastXPos = 0;
	private float xVelocity = 0;	
	private float matchTypeImageXPos = 0;
	private float matchTypeImageXTouchStartPos = 0;
	private float matchTypeLastXPos = 0;
	private float matchTypeXVelocity = 0;
	
	/// <summary>
	/// Keys are name plus slot number, so ("venue", 3) reads "venue3"; a missing key yields 0.
	/// </summary>
	public int LoadPreset(string presetKey, int presetID) {		
		return PlayerPrefs.GetInt(presetKey+presetID, 0);	
	}
	
	public void SavePreset(string presetKey, int presetID, int presetValue) {
		PlayerPrefs.SetInt(presetKey+presetID, presetValue);					
	}
	
	/// <summary>
	/// Writes defaults for slots 0–3 of venue, matchType, turns and rounds, then sets the flag that
	/// Start checks, so this runs once per device.
	/// </summary>
	public void InitializePresets() {
		SavePreset("venue", 0, 1);
		SavePreset("venue", 1, 0);
		SavePreset("venue", 2, 0);
		SavePreset("venue", 3, 0);
		
		SavePreset("matchType", 0, 1);
		SavePreset("matchType", 1, 1);
		SavePreset("matchType", 2, 1);
		SavePreset("matchType", 3, 1);
		
		SavePreset("turns", 0, 12);
		SavePreset("turns", 1, 16);
		SavePreset("turns", 2, 8);
		SavePreset("turns", 3, 8);
		
		SavePreset("rounds", 0, 2);
		SavePreset("rounds", 1, 8);
		SavePreset("rounds", 2, 4);
		SavePreset("rounds", 3, 1);

		PlayerPrefs.SetInt("notTheFirstTime", 1);		
	}
	
	public void Start() {	
		var notTheFirstTime = PlayerPrefs.GetInt("notTheFirstTime", 0);
		if(notTheFirstTime == 0) { InitializePresets();	}	
		
		activePreset = PlayerPrefs.GetInt("lastUsedPreset", 0);
		
		venue = LoadPreset("venue", activePreset);
		matchType = LoadPreset("matchType", activePreset);
		turns = LoadPreset("turns", activePreset);
		rounds = LoadPreset("rounds", activePreset);
	}
	
	/// <summary>
	/// Attaches a new fade component to target each call; callers pass (1, 0) when leaving a screen
	/// and (0, 1) when entering one.
	/// </summary>
	public void SpawnFade(GameObject target, bool destroyGameObjectOrNot, float lengthIn, float lengthOut) {		
		FadeFromBlackAndDestroyGameObject fadeScript;
		fadeScript = (FadeFromBlackAndDestroyGameObject)target.AddComponent("FadeFromBlackAndDestroyGameObject");		
		fadeScript.startOpacity = 0.0f;
		fadeScript.waitOpacity = 1.0f;
		fadeScript.endOpacity = 0.0f;
		fadeScript.lengthInSec = lengthIn;
		fadeScript.lengthWait = 0.1f;
		fadeScript.lengthOutSec = lengthOut;		
		fadeScript.destroyGameObject = destroyGameObjectOrNot;
	}
	
	/// <summary>
	/// The fade is told to destroy this object, and the one-second wait matches its lengthIn before
	/// the scene load.
	/// </summary>
	public IEnumerator SwitchToGame() {
        SpawnFade(gameObject, true, 1.0f, 0.0f);
		yield return new WaitForSeconds(1.0f);
		
		// Venue 0 is the "random" page (see Update), and it always resolves to venue 1, which is
		// not kept, so the slot that OnDisable stores stays random. Any other value outside 1 and
		// 2 loads nothing.
		int currentLevel = venue;
		if(randomVenue) { currentLevel = 1; }
			
		switch (currentLevel) {
		case 1:
        	Application.LoadLevel("curling_bygdoy");
			break;
		case 2:
        	Application.LoadLevel("curling_test02");		
			break;		
		}	
		
		yield break;		
	}
	
	public IEnumerator SwitchToMainMenu() {
        SpawnFade(gameObject, false, 1.0f, 0.0f);				 
		
		yield return new WaitForSeconds(1.0f);
				 
		// mainMenu is activated before its fade is attached, and only afterwards is this object
		// deactivated, which runs OnDisable and saves the slot.
		mainMenu.active = true;		
		SpawnFade (mainMenu, false, 0.0f, 1.0f);
        gameObject.active = false;
		
		yield break;		
	}
	
	/// <summary>
	/// Stores the current values into the old slot before switching, so edits survive; passing the
	/// current slot just saves and reloads the same values.
	/// </summary>
	public void ChangePresets(object newPresetID) {
		SavePreset("venue", activePreset, venue);
		SavePreset("matchType", activePreset, matchType);
		SavePreset("turns", activePreset, turns);
		SavePreset("rounds", activePreset, rounds);
		
		// Callers pass boxed ints, hence the conversion.
		activePreset = System.Convert.ToInt32(newPresetID);
		
		venue = LoadPreset("venue", activePreset);
		matchType = LoadPreset("matchType", activePreset);
		turns = LoadPreset("turns", activePreset);
		rounds = LoadPreset("rounds", activePreset);
	}
	
	public void Update() {		
		// Set when a finger is on a strip this frame, which stops that strip from easing back.
		var venueImageLocked = false;		
		var matchTypeImageLocked = false;
		
		// State 1 only lasts while the finger stays on the button; it is cleared each frame and
		// set again below.
		if(playButtonState == 1) { playButtonState = 0;	}
		
		foreach (iPhoneTouch touch in iPhoneInput.touches) {
			if(touch.phase == iPhoneTouchPhase.Ended) {
					// Preset tabs act on release only; tabs 1 and 2 also set the turns and rounds
					// lock flags.
					if(rectMenu01.Contains(touch.position)) { 
						ChangePresets(0); 
						turnsLocked = false; 
						roundsLocked = false; 
						matchTypeLocked = false; 
					}
					else if(rectMenu02.Contains(touch.position)) { 
						ChangePresets(1); 
						turnsLocked = true; 
						roundsLocked = true; 
						matchTypeLocked = false; 
					}
					else if(rectMenu03.Contains(touch.position)) { 
						ChangePresets(2); 
						turnsLocked = true; 
						roundsLocked = true; 
						matchTypeLocked = false; 
					}
					else if(rectMenu04.Contains(touch.position)) { 
						ChangePresets(3); 
						turnsLocked = false; 
						roundsLocked = false; 
						matchTypeLocked = false; 
					}				
					else if(rectMainMenu.Contains(touch.position)) { 
                        StartCoroutine(SwitchToMainMenu());
					}
			}
				
				// Sliders respond in every touch phase, so dragging updates the value live.
				if(rectRounds.Contains(touch.position)) { 
					// t = (x - 31) / 94; x = 91 gives t ≈ 0.638, Lerp ≈ 5.47, so 5 rounds.
					rounds = Mathf.RoundToInt(Mathf.Lerp(1, 8, (touch.position.x-rectRounds.x) * 1/rectRounds.width)); 
				}
				else if(rectRoundsMin.Contains(touch.position)) { 
					rounds = 1; 
				}
				else if(rectRoundsMax.Contains(touch.position)) { 
					rounds = 8; 
				}	
				
				if(rectTurns.Contains(touch.position)) { 
					// Same mapping doubled, so turns are always even, 2 to 16; t = 0.5 gives Lerp
					// 4.5, RoundToInt 4, so 8 turns.
					turns = Mathf.RoundToInt(Mathf.Lerp(1, 8, (touch.position.x-rectTurns.x) * 1/rectTurns.width)) * 2; 
				}
				else if(rectTurnsMin.Contains(touch.position)) { 
					turns = 2; 
				}
				else if(rectTurnsMax.Contains(touch.position)) { 
					turns = 16; 
				}									
			
			if(rectVenue.Contains(touch.position)) {
				venueImageLocked = true;
				if(touch.phase == iPhoneTouchPhase.Began) {
					// Storing the finger's x minus the current offset keeps the strip from jumping
					// to the finger on touch-down.
					venueImageXTouchStartPos = touch.position.x + (venueImageXPos*-1);
				}
					
				venueImageXPos = touch.position.x - venueImageXTouchStartPos;
					
				if(touch.phase == iPhoneTouchPhase.Ended) {	
					// Offset plus 320*venue is the drag distance from the current resting point;
					// venue 1 rests at -320, so ending at -380 gives -60 and moves to venue 2,
					// clamped to the last image.
					if(venueImageXPos + 320*venue < -50) {
						venue += 1;
						// Seeds SmoothDamp with ten times the last frame's movement so the strip
						// keeps its momentum after release.
						xVelocity = (venueImageXPos - venueLastXPos)*10;
						if(venue >= gfxVenues.Length) { venue = gfxVenues.Length - 1; }
					} else if (venueImageXPos + 320*venue > 50) {						
						venue -= 1;
						xVelocity = (venueLastXPos - venueImageXPos)*-10;
						if(venue < 0) { venue = 0; }
					}				
				}
				
				venueLastXPos = venueImageXPos;
			}
			
			if(rectMatchType.Contains(touch.position)) {
				matchTypeImageLocked = true;
				if(touch.phase == iPhoneTouchPhase.Began) {
					matchTypeImageXTouchStartPos = touch.position.x + (matchTypeImageXPos*-1);
				}
					
				matchTypeImageXPos = touch.position.x - matchTypeImageXTouchStartPos;
					
				if(touch.phase == iPhoneTouchPhase.Ended) {	
					if(matchTypeImageXPos + 320*matchType < -50) {
						matchType += 1;
						matchTypeXVelocity = (matchTypeImageXPos - matchTypeLastXPos)*10;
						if(matchType >= gfxMatchType.Length) { matchType = gfxMatchType.Length - 1; }
					} else if (matchTypeImageXPos + 320*matchType > 50) {					
						matchType -= 1;
						matchTypeXVelocity = (matchTypeLastXPos - matchTypeImageXPos)*-10;
						if(matchType < 0) { matchType = 0; }
					}
				}
				
				matchTypeLastXPos = matchTypeImageXPos;
			}									
			
			if(playButtonState < 3 && rectPlayButton.Contains(touch.position)) {
				playButtonState = 1;
				if(touch.phase == iPhoneTouchPhase.Ended) {	playButtonState = 2; }
			}				
		}			
		
		// With no finger on it, each strip eases toward its selected image over about 0.3 seconds.
		if(!venueImageLocked) { venueImageXPos = Mathf.SmoothDamp(venueImageXPos, venue*-320, ref xVelocity, 0.3f); }
		
		if(!matchTypeImageLocked) { matchTypeImageXPos = Mathf.SmoothDamp(matchTypeImageXPos, matchType*-320, ref matchTypeXVelocity, 0.3f); }
		
		if(playButtonState == 2) {
			// Venue 0 means random; see SwitchToGame.
			if(venue == 0) { randomVenue = true; } else { randomVenue = false; }						
            StartCoroutine(SwitchToGame());
			// State 3 blocks a second launch while the fade runs.
			playButtonState = 3;
		}
	}
	
	public void OnGUI() {
		GUI.depth = 5;
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backgroundImage, ScaleMode.StretchToFill, true);
		
		switch (activePreset) {
		case 0:
			GUI.DrawTexture(new Rect(62, 1, 73, 58), gfxPresetMenu[0]);
			break;
			
		case 1:
			GUI.DrawTexture(new Rect(135, 1, 46, 58), gfxPresetMenu[1]);
			break;
			
		case 2:
			GUI.DrawTexture(new Rect(181, 1, 48, 58), gfxPresetMenu[2]);
			break;
			
		case 3:
			GUI.DrawTexture(new Rect(229, 1, 63, 58), gfxPresetMenu[3]);
			break;			
		}
		
		var roundGlyphs = "";
		
		// One "a" per round, drawn in style.
		for(var p = 1; p <= rounds; p++) { roundGlyphs += "a"; }
		
		GUI.Label(new Rect(31, 312, 100, 26), roundGlyphs, style);
		GUI.Label(new Rect(75, 284, 100, 20), rounds.ToString());
		
		var turnGlyphs = "";
		
		// One "b" per two turns, so 16 turns draws 8 glyphs on each of two rows.
		for(var p2 = 1; p2 <= (turns/2); p2++) { turnGlyphs += "b"; }
		
		GUI.Label(new Rect(191, 305, 100, 16), turnGlyphs, style);
		GUI.Label(new Rect(191, 316, 100, 16), turnGlyphs, style);
		GUI.Label(new Rect(222, 284, 100, 20), turns.ToString());		
		
		var drawPosition = 0;
		
		for(var i = 0; i < gfxVenues.Length; i++) {
			
			drawPosition = (int)(venueImageXPos + 320*i);
			
			// Only images overlapping the 320-pixel-wide view are drawn: with offset -400, image 0
			// at -400 is skipped, and images 1 and 2 at -80 and 240 are drawn.
			if(drawPosition > -320 && drawPosition < 320) {
				GUI.DrawTexture(new Rect(drawPosition, 60, 320, 159), gfxVenues[i]);			
			}
		}
		
		for(var i2 = 0; i2 < gfxMatchType.Length; i2++) {
			
			drawPosition = (int)(matchTypeImageXPos + 320*i2);
			
			if(drawPosition > -320 && drawPosition < 320) {
				GUI.DrawTexture(new Rect(drawPosition, 220, 320, 59), gfxMatchType[i2]);			
			}
		}	
		
		// The pressed graphic shows from the first touch on through launch.
		if(playButtonState > 0) {
			GUI.DrawTexture(new Rect(37, 408, 253, 61), buttonGfx);					
		}		
	}

	public void OnEnable() {
		SpawnFade(gameObject, false, 0.0f, 1.0f);		
	}
	
	public void OnDisable() {
		// Saves the current values into their own slot and records the slot for the next Start.
		ChangePresets(activePreset);
		PlayerPrefs.SetInt("lastUsedPreset", activePreset);
	}
	
	public void Main () {}
}

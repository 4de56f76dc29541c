/// <summary>
/// Runs a touch-driven setup screen for a custom match. It keeps four numbered presets, each
/// holding venue, match type, turns and rounds, in PlayerPrefs. Touches can pick a preset, set
/// rounds and turns on slider strips, swipe between venue images, and release the play button to
/// load a match scene. Each frame, Update reads every touch and changes the shared fields, then
/// SmoothDamp eases the venue strip toward the chosen venue, and OnGUI draws from those same
/// fields. Start loads the active preset, and ChangePresets writes the current values back before
/// every preset switch; OnDisable also saves through it.
/// </summary>
[System.Serializable]
public class GUICustomMatchMenu : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject mainMenu;
    /// <summary>
    /// Index of the selected preset tab, 0 to 3. It is the numeric suffix of every preset key, and
    /// OnDisable stores it as "lastUsedPreset".
    /// </summary>
    public int activePreset = 0;
    /// <summary>
    /// Zero means "pick a random venue" when play is pressed. Values 1 to 3 select a scene in
    /// SwitchToGame and an image index in gfxVenues.
    /// </summary>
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
    public UnityEngine.Texture2D backgroundImage;
    public UnityEngine.Texture2D[] gfxVenues;
    public UnityEngine.Texture2D[] gfxPresetMenu;
    public UnityEngine.Texture2D buttonGfx;
    private UnityEngine.Camera[] cameras;
    public UnityEngine.GUIStyle style;
    /// <summary>
    /// These hit rectangles are tested against touch positions, whose y counts up from the bottom
    /// of the screen. rectMenu01 at y 421 with height 58 covers the same spot as the tab OnGUI
    /// draws at y 1 on a 480-pixel-high layout (480 - 421 - 58 = 1).
    /// </summary>
    private UnityEngine.Rect rectMainMenu = new UnityEngine.Rect(0, 431, 40, 48);
    private UnityEngine.Rect rectMenu01 = new UnityEngine.Rect(62, 421, 73, 58);
    private UnityEngine.Rect rectMenu02 = new UnityEngine.Rect(135, 421, 46, 58);
    private UnityEngine.Rect rectMenu03 = new UnityEngine.Rect(181, 421, 48, 58);
    private UnityEngine.Rect rectMenu04 = new UnityEngine.Rect(229, 421, 63, 58);
    private UnityEngine.Rect rectVenue = new UnityEngine.Rect(0, 140, 320, 280);
    private UnityEngine.Rect rectRounds = new UnityEngine.Rect(31, 81, 94, 61);
    private UnityEngine.Rect rectRoundsMin = new UnityEngine.Rect(0, 81, 30, 61);
    private UnityEngine.Rect rectRoundsMax = new UnityEngine.Rect(127, 81, 20, 61);
    private UnityEngine.Rect rectTurns = new UnityEngine.Rect(191, 81, 98, 61);
    private UnityEngine.Rect rectTurnsMin = new UnityEngine.Rect(163, 81, 28, 61);
    private UnityEngine.Rect rectTurnsMax = new UnityEngine.Rect(290, 81, 30, 61);
    private UnityEngine.Rect rectPlayButton = new UnityEngine.Rect(34, 9, 253, 58);
    /// <summary>
    /// 0 is idle. 1 means a finger is on the button, cleared at the start of each Update. 2 means
    /// the finger was released there. 3 means the match is launching, and the check in Update keeps
    /// it from launching twice.
    /// </summary>
    private int playButtonState = 0;
    /// <summary>
    /// Horizontal offset of the whole venue strip, with each image 320 wide. At rest it equals
    /// venue * -320, so venue 2 sits at -640.
    /// </summary>
    private float venueImageXPos = 0;
    /// <summary>
    /// Finger x minus strip offset, captured when a touch begins. Subtracting it later keeps the
    /// strip moving with the finger rather than jumping to it.
    /// </summary>
    private float venueImageXTouchStartPos = 0;
    private float venueLastXPos = 0;
    /// <summary>
    /// Passed by ref to SmoothDamp, which updates it every frame. A swipe seeds it so the strip
    /// keeps moving after release.
    /// </summary>
    private float xVelocity = 0;
    private float matchTypeImageXPos = 0;
    private float matchTypeImageXTouchStartPos = 0;
    private float matchTypeLastXPos = 0;
    private float matchTypeXVelocity = 0;
    /// <summary>
    /// The key is the name with the number appended, e.g. "turns" and 1 give "turns1". A key that
    /// was never written reads as 0.
    /// </summary>
    public int LoadPreset(string presetKey, int presetID) {
        return UnityEngine.PlayerPrefs.GetInt((presetKey + presetID), 0);
    }
    public void SavePreset(string presetKey, int presetID, int presetValue) {
        UnityEngine.PlayerPrefs.SetInt((presetKey + presetID), presetValue);
    }
    /// <summary>
    /// Writes default values for all four presets. Preset 0 gets venue 1, and presets 1 to 3 get
    /// venue 0, which means random. Every preset gets match type 1. The first-run flag is written
    /// last, so Start calls this only while the flag is absent.
    /// </summary>
    public void InitializePresets() {
        this.SavePreset("venue", 0, 1);
        this.SavePreset("venue", 1, 0);
        this.SavePreset("venue", 2, 0);
        this.SavePreset("venue", 3, 0);
        this.SavePreset("matchType", 0, 1);
        this.SavePreset("matchType", 1, 1);
        this.SavePreset("matchType", 2, 1);
        this.SavePreset("matchType", 3, 1);
        this.SavePreset("turns", 0, 12);
        this.SavePreset("turns", 1, 16);
        this.SavePreset("turns", 2, 8);
        this.SavePreset("turns", 3, 8);
        this.SavePreset("rounds", 0, 2);
        this.SavePreset("rounds", 1, 8);
        this.SavePreset("rounds", 2, 4);
        this.SavePreset("rounds", 3, 1);
        UnityEngine.PlayerPrefs.SetInt("notTheFirstTime", 1);
    }
    public void Start() {
        int notTheFirstTime = UnityEngine.PlayerPrefs.GetInt("notTheFirstTime", 0);
        if ((notTheFirstTime == 0)) {
            this.InitializePresets();
        }
        // The remembered preset is loaded only after the defaults exist, so a first run reads the
        // values just written instead of 0 for everything.
        this.activePreset = UnityEngine.PlayerPrefs.GetInt("lastUsedPreset", 0);
        this.venue = this.LoadPreset("venue", this.activePreset);
        this.matchType = this.LoadPreset("matchType", this.activePreset);
        this.turns = this.LoadPreset("turns", this.activePreset);
        this.rounds = this.LoadPreset("rounds", this.activePreset);
    }
    /// <summary>
    /// Each call adds a new fade component to the target; none is reused. The destroy flag is
    /// handed on to that component.
    /// </summary>
    public void SpawnFade(UnityEngine.GameObject target, bool destroyGameObjectOrNot, float lengthIn, float lengthOut) {
        FadeFromBlackAndDestroyGameObject myFade = ((FadeFromBlackAndDestroyGameObject)(target.AddComponent("FadeFromBlackAndDestroyGameObject")));
        myFade.startOpacity = 0f;
        myFade.waitOpacity = 1f;
        myFade.endOpacity = 0f;
        myFade.lengthInSec = lengthIn;
        myFade.lengthWait = 0.1f;
        myFade.lengthOutSec = lengthOut;
        myFade.destroyGameObject = destroyGameObjectOrNot;
    }
    public System.Collections.IEnumerator SwitchToGame() {
        // The fade is created with its destroy flag set. Waiting 1 second matches the 1-second
        // fade-in before the scene load.
        this.SpawnFade(this.gameObject, true, 1f, 0f);
        yield return new UnityEngine.WaitForSeconds(1f);
        // Range(1, 4) with int arguments excludes 4, so this picks venue 1, 2 or 3, the only
        // values mapped to scenes below. The drawn venue is not kept, so the preset that OnDisable
        // saves stays random.
        int currentLevel = this.venue;
        if (this.randomVenue) {
            currentLevel = UnityEngine.Random.Range(1, 4);
        }
        
        if ((currentLevel == 1)) {
            UnityEngine.Application.LoadLevel("curling_winnipeg");
        } else {
            if ((currentLevel == 2)) {
                UnityEngine.Application.LoadLevel("curling_bygdoy");
            } else {
                if ((currentLevel == 3)) {
                    UnityEngine.Application.LoadLevel("curling_apollo");
                }
            }
        }
    }
    /// <summary>
    /// Fades this menu out, switches the main menu object on with its own fade-in, and then
    /// deactivates this menu. The main menu must be active before its fade starts.
    /// </summary>
    public System.Collections.IEnumerator SwitchToMainMenu() {
        this.SpawnFade(this.gameObject, false, 1f, 0f);
        yield return new UnityEngine.WaitForSeconds(1f);
        this.mainMenu.active = true;
        this.SpawnFade(this.mainMenu, false, 0f, 1f);
        this.gameObject.active = false;
    }
    /// <summary>
    /// Saves the current four values under the old preset number before switching, so edits are
    /// kept. Passing the current preset number, as OnDisable does, just saves and reloads the same
    /// values. The argument goes through Convert.ToInt32, so boxed ints work.
    /// </summary>
    public void ChangePresets(object newPresetID) {
        this.SavePreset("venue", this.activePreset, this.venue);
        this.SavePreset("matchType", this.activePreset, this.matchType);
        this.SavePreset("turns", this.activePreset, this.turns);
        this.SavePreset("rounds", this.activePreset, this.rounds);
        this.activePreset = System.Convert.ToInt32(newPresetID);
        this.venue = this.LoadPreset("venue", this.activePreset);
        this.matchType = this.LoadPreset("matchType", this.activePreset);
        this.turns = this.LoadPreset("turns", this.activePreset);
        this.rounds = this.LoadPreset("rounds", this.activePreset);
    }
    public void Update() {
        bool venueTouched = false;
        bool matchTypeTouched = false;
        // Clearing state 1 here means the press highlight lasts only while a touch stays on the
        // button this frame.
        if ((this.playButtonState == 1)) {
            this.playButtonState = 0;
        }
        
        // Arithmetic inside is checked, so an integer overflow throws instead of wrapping.
        checked {
            // Every touch is checked against every area, so two fingers can adjust rounds and
            // turns in the same frame.
            foreach (UnityEngine.iPhoneTouch touch in UnityEngine.iPhoneInput.touches) {
                // Preset tabs and the main-menu button respond only when a touch ends, not while a
                // finger rests on them.
                if ((touch.phase == UnityEngine.iPhoneTouchPhase.Ended)) {
                    if (this.rectMenu01.Contains(touch.position)) {
                        this.ChangePresets(0);
                        this.turnsLocked = false;
                        this.roundsLocked = false;
                        this.matchTypeLocked = false;
                    } else {
                        if (this.rectMenu02.Contains(touch.position)) {
                            this.ChangePresets(1);
                            this.turnsLocked = true;
                            this.roundsLocked = true;
                            this.matchTypeLocked = false;
                        } else {
                            if (this.rectMenu03.Contains(touch.position)) {
                                this.ChangePresets(2);
                                this.turnsLocked = true;
                                this.roundsLocked = true;
                                this.matchTypeLocked = false;
                            } else {
                                if (this.rectMenu04.Contains(touch.position)) {
                                    this.ChangePresets(3);
                                    this.turnsLocked = false;
                                    this.roundsLocked = false;
                                    this.matchTypeLocked = false;
                                } else {
                                    if (this.rectMainMenu.Contains(touch.position)) {
                                        this.StartCoroutine(this.SwitchToMainMenu());
                                    }
                                }
                            }
                        }
                    }
                    
                }
                
                if (this.rectRounds.Contains(touch.position)) {
                    // The touch x becomes a fraction across the strip, then a value from 1 to 8.
                    // For example, x = 100 gives (100 - 31) / 94 ≈ 0.734, Lerp gives ≈ 6.14, and
                    // rounding gives 6 rounds.
                    this.rounds = UnityEngine.Mathf.RoundToInt(UnityEngine.Mathf.Lerp(1, 8, ((touch.position.x - this.rectRounds.x) * (1 / this.rectRounds.width))));
                } else {
                    if (this.rectRoundsMin.Contains(touch.position)) {
                        this.rounds = 1;
                    } else {
                        if (this.rectRoundsMax.Contains(touch.position)) {
                            this.rounds = 8;
                        }
                    }
                }
                
                if (this.rectTurns.Contains(touch.position)) {
                    // Uses the same 1-to-8 mapping, then doubles it, so turns are always even from
                    // 2 to 16. For example, x = 224 gives 33 / 98 ≈ 0.337, which maps to ≈ 3.36,
                    // rounds to 3, and becomes 6 turns.
                    this.turns = (UnityEngine.Mathf.RoundToInt(UnityEngine.Mathf.Lerp(1, 8, ((touch.position.x - this.rectTurns.x) * (1 / this.rectTurns.width)))) * 2);
                } else {
                    if (this.rectTurnsMin.Contains(touch.position)) {
                        this.turns = 2;
                    } else {
                        if (this.rectTurnsMax.Contains(touch.position)) {
                            this.turns = 16;
                        }
                    }
                }
                
                // venueTouched stops the easing below from pulling the strip back while a finger
                // drags it.
                if (this.rectVenue.Contains(touch.position)) {
                    venueTouched = true;
                    if ((touch.phase == UnityEngine.iPhoneTouchPhase.Began)) {
                        this.venueImageXTouchStartPos = (touch.position.x + (this.venueImageXPos * -1));
                    }
                    
                    this.venueImageXPos = (touch.position.x - this.venueImageXTouchStartPos);
                    if ((touch.phase == UnityEngine.iPhoneTouchPhase.Ended)) {
                        // On release, the strip's distance from its rest position decides the
                        // swipe. With venue 1 and the strip at -390, -390 + 320 = -70, which is
                        // below -50, so the venue becomes 2. Smaller drags snap back.
                        if (((this.venueImageXPos + (320 * this.venue)) < -50)) {
                            this.venue = (this.venue + 1);
                            // The last frame's movement times 10 gives SmoothDamp a starting speed
                            // in the swipe direction. The index is then clamped to the last image.
                            this.xVelocity = ((this.venueImageXPos - this.venueLastXPos) * 10);
                            if ((this.venue >= this.gfxVenues.Length)) {
                                this.venue = (this.gfxVenues.Length - 1);
                            }
                            
                        } else {
                            if (((this.venueImageXPos + (320 * this.venue)) > 50)) {
                                // A swipe to the right steps back one venue, with 0 as the lowest
                                // index.
                                this.venue = (this.venue - 1);
                                this.xVelocity = ((this.venueLastXPos - this.venueImageXPos) * -10);
                                if ((this.venue < 0)) {
                                    this.venue = 0;
                                }
                                
                            }
                        }
                        
                    }
                    
                    // Kept so the next frame can measure drag speed for the swipe velocity.
                    this.venueLastXPos = this.venueImageXPos;
                }
                
                // Once launching has begun (state 3), touches on the button no longer change the
                // state.
                if ((this.playButtonState < 3) && this.rectPlayButton.Contains(touch.position)) {
                    this.playButtonState = 1;
                    if ((touch.phase == UnityEngine.iPhoneTouchPhase.Ended)) {
                        this.playButtonState = 2;
                    }
                    
                }
                
            }
            
        }
        
        if ((venueTouched == false)) {
            // When no finger is on the strip, it eases toward the selected venue's rest offset
            // over about 0.3 seconds.
            this.venueImageXPos = UnityEngine.Mathf.SmoothDamp(this.venueImageXPos, (this.venue * -320), ref this.xVelocity, 0.3f);
        }
        
        if ((matchTypeTouched == false)) {
            this.matchTypeImageXPos = UnityEngine.Mathf.SmoothDamp(this.matchTypeImageXPos, (this.matchType * -320), ref this.matchTypeXVelocity, 0.3f);
        }
        
        // Runs once per release. Setting state 3 stops later frames from starting a second scene
        // load.
        if ((this.playButtonState == 2)) {
            // Venue 0 is the random slot, so the random flag is recalculated from it each time
            // play is pressed.
            if ((this.venue == 0)) {
                this.randomVenue = true;
            } else {
                this.randomVenue = false;
            }
            
            this.StartCoroutine(this.SwitchToGame());
            this.playButtonState = 3;
        }
        
    }
    public void OnGUI() {
        // Draws the full-screen background first, then highlights the tab for the active preset.
        // Each highlight rectangle is the top-down mirror of the matching touch rectangle.
        UnityEngine.GUI.depth = 5;
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), backgroundImage, UnityEngine.ScaleMode.StretchToFill, true);
        if ((this.activePreset == 0)) {
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(62, 1, 73, 58), this.gfxPresetMenu[0]);
        } else {
            if ((this.activePreset == 1)) {
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(135, 1, 46, 58), this.gfxPresetMenu[1]);
            } else {
                if ((this.activePreset == 2)) {
                    UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(181, 1, 48, 58), this.gfxPresetMenu[2]);
                } else {
                    if ((this.activePreset == 3)) {
                        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(229, 1, 63, 58), this.gfxPresetMenu[3]);
                    }
                }
            }
        }
        
        string glyphs = string.Empty;
        checked {
            // One glyph per round, so 3 rounds draw "aaa" in the custom style, with the number
            // shown beside it.
            for (int i = 1; (i <= this.rounds); ++i) {
                glyphs = (glyphs + "a");
            }
            
            UnityEngine.GUI.Label(new UnityEngine.Rect(31, 372, 100, 26), glyphs, this.style);
            UnityEngine.GUI.Label(new UnityEngine.Rect(75, 344, 100, 20), this.rounds.ToString());
            glyphs = string.Empty;
            // One glyph per pair of turns, so 8 turns draw four "b" glyphs, repeated on two rows
            // 11 pixels apart.
            for (int j = 1; (j <= (this.turns * 0.5F)); ++j) {
                glyphs = (glyphs + "b");
            }
            
            UnityEngine.GUI.Label(new UnityEngine.Rect(191, 365, 100, 16), glyphs, this.style);
            UnityEngine.GUI.Label(new UnityEngine.Rect(191, 376, 100, 16), glyphs, this.style);
            UnityEngine.GUI.Label(new UnityEngine.Rect(222, 344, 100, 20), this.turns.ToString());
            int posX = 0;
            // Each image sits 320 pixels to the right of the previous one, starting from the strip
            // offset. Only images with posX between -320 and 320 overlap the 320-wide view, so
            // only those are drawn.
            for (int k = 0; (k < this.gfxVenues.Length); k++) {
                posX = ((int)((this.venueImageXPos + (320 * k))));
                if (((posX > -320) 
                            && (posX < 320))) {
                    UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(posX, 60, 320, 280), this.gfxVenues[k]);
                }
                
            }
            
            // States 1 to 3 all show the pressed button, so it stays lit once launching starts.
            if ((this.playButtonState > 0)) {
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(37, 408, 253, 61), this.buttonGfx);
            }
            
        }
        
    }
    public void OnEnable() {
        // Fades the menu in from its waiting opacity each time it is enabled, and does not destroy
        // it.
        this.SpawnFade(this.gameObject, false, 0F, 1F);
    }
    public void OnDisable() {
        // Saves the edited values under the current preset and remembers that preset for the next
        // Start.
        this.ChangePresets(this.activePreset);
        UnityEngine.PlayerPrefs.SetInt("lastUsedPreset", this.activePreset);
    }
    public void Main() {
    }
}

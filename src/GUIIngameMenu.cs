/// <summary>
/// Runs an in-game menu with three touch buttons. OnGUI highlights a button while a finger is over
/// it and stores its number in buttonPressed when the touch ends. Update acts on that number on its
/// next run. Button 1 fades out, sends SwitchOn to the parent and destroys the menu. Button 2 adds
/// the game guide as a hidden child and shows it after the fade. Button 3 loads the main menu
/// scene. After dispatch, buttonPressed is set to -1, which blocks further presses until SwitchOn
/// or SpawnCustomMatchMenu sets it back to 0.
/// </summary>
[System.Serializable]
public class GUIIngameMenu : UnityEngine.MonoBehaviour {
    public UnityEngine.Texture2D backgroundImage;
    public string url = "http://games.example/curling.php";
    /// <summary>
    /// These are touch rectangles with y measured from the bottom. Button 1 at y 305 is highlighted
    /// at y 114, since 480 - 305 - 61 = 114.
    /// </summary>
    private UnityEngine.Rect rectButton1 = new UnityEngine.Rect(37, 305, 253, 58);
    private UnityEngine.Rect rectButton2 = new UnityEngine.Rect(37, 247, 253, 58);
    private UnityEngine.Rect rectButton3 = new UnityEngine.Rect(37, 109, 253, 58);
    public UnityEngine.GameObject gameGuide;
    public int buttonPressed = 0;
    public UnityEngine.Texture2D buttonGfx;
    private UnityEngine.GameObject topCam;
    private UnityEngine.GameObject mainCam;
    private UnityEngine.GameObject menuCam;
    public void Awake() {
    }
    public void Start() {
    }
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
    public System.Collections.IEnumerator SpawnCustomMatchMenu() {
        this.SpawnFade(this.gameObject, false, 1f, 0f);
        yield return new UnityEngine.WaitForSeconds(1f);
        this.buttonPressed = 0;
        this.gameObject.active = false;
    }
    public System.Collections.IEnumerator SwitchToGame() {
        // Both this menu and its parent fade. Only this menu's fade is created with the destroy
        // flag, and after 1 second the parent gets SwitchOn and this object is destroyed directly.
        this.SpawnFade(this.gameObject, true, 0.95f, 0f);
        this.SpawnFade(this.transform.parent.gameObject, false, 1f, 0.95f);
        yield return new UnityEngine.WaitForSeconds(1f);
        this.transform.parent.gameObject.SendMessage("SwitchOn");
        UnityEngine.Object.Destroy(this.gameObject);
    }
    public System.Collections.IEnumerator SpawnGameGuide() {
        // The guide starts inactive and parented to the menu. It is shown only after the menu's
        // fade-in, and it goes away if the menu object is destroyed.
        UnityEngine.GameObject guide = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.gameGuide, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity)));
        guide.active = false;
        guide.transform.parent = this.transform;
        this.SpawnFade(this.gameObject, false, 0.95f, 0f);
        yield return new UnityEngine.WaitForSeconds(1f);
        guide.active = true;
    }
    public System.Collections.IEnumerator SwitchToMainMenu() {
        this.SpawnFade(this.gameObject, true, 0.95f, 0f);
        yield return new UnityEngine.WaitForSeconds(1f);
        UnityEngine.Application.LoadLevel("curling_mainMenu");
    }
    public void SwitchOn() {
        this.buttonPressed = 0;
    }
    public void Update() {
        // Switches on the value OnGUI recorded. Any nonzero value, including an unmatched one,
        // clears the fullscreen flag and locks input with -1.
        if ((this.buttonPressed != 0)) {
            switch (this.buttonPressed) {
                case 1:
                {
                    this.StartCoroutine(this.SwitchToGame());
                    break;
                }
                case 2:
                {
                    this.StartCoroutine(this.SpawnGameGuide());
                    break;
                }
                case 3:
                {
                    this.StartCoroutine(this.SwitchToMainMenu());
                    break;
                }
            }
            GUIFunctions.fullscreenMenu = false;
            this.buttonPressed = -1;
        }
        
    }
    public void OnGUI() {
        UnityEngine.GUI.depth = 5;
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), backgroundImage, UnityEngine.ScaleMode.StretchToFill, true);
        // OnGUI can run more than once per frame. Writing the same button number again is
        // harmless, and the -1 check keeps a new press from replacing one that is already being
        // handled.
        foreach (UnityEngine.iPhoneTouch touch in UnityEngine.iPhoneInput.touches) {
            if (this.rectButton1.Contains(touch.position)) {
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(37, 114, 253, 61), this.buttonGfx);
                if (((touch.phase == UnityEngine.iPhoneTouchPhase.Ended) 
                            && (this.buttonPressed != -1))) {
                    this.buttonPressed = 1;
                }
                
            }
            
            if (this.rectButton2.Contains(touch.position)) {
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(37, 172, 253, 61), this.buttonGfx);
                if (((touch.phase == UnityEngine.iPhoneTouchPhase.Ended) 
                            && (this.buttonPressed != -1))) {
                    this.buttonPressed = 2;
                }
                
            }
            
            if (this.rectButton3.Contains(touch.position)) {
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(37, 310, 253, 61), this.buttonGfx);
                if (((touch.phase == UnityEngine.iPhoneTouchPhase.Ended) 
                            && (this.buttonPressed != -1))) {
                    this.buttonPressed = 3;
                }
                
            }
            
        }
        
    }
    public void OnDisable() {
    }
    public void Main() {
    }
}

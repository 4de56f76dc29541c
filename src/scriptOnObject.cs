/*
 * Touch visualizer: one particle object follows each finger and emits while the finger is down. A
 * fast horizontal swipe spawns a line object from the swipe's start point to its end point. Touch
 * details go into the shared lines of GUI_show_simple_instructions. Update rewrites the title and
 * lines each frame and passes each touch to processTouch, which uses the start position and time
 * recorded for that finger at Began. The arrays are indexed by fingerId, so ids must be below
 * five.
 */
using UnityEngine;

[System.Serializable]
public class scriptOnObject : MonoBehaviour
{
    public string labeltext;
    private GUI_show_simple_instructions simpleInstructions;
    public Transform particlePrefab;
    public Component[] fingers;
    public Vector2[] startPos;
    public float[] startTime;
    public Transform linePrefab;

    public scriptOnObject()
    {
        labeltext = "Welcome";
        fingers = new Component[5];
        startPos = new Vector2[5];
        startTime = new float[5];
    }

    public void Awake()
    {
        useGUILayout = false;
    }

    public void Start()
    {
        // Needs a GameObject named GUI that carries GUI_show_simple_instructions, because Update
        // writes its title.
        simpleInstructions = (GUI_show_simple_instructions)(GameObject.Find("GUI").GetComponent("GUI_show_simple_instructions"));
        for (int n = 0; n < fingers.Length; n++)
        {
            // Creates the five finger objects at x -28, -8, 12, 32 and 52, at depth 75.
            fingers[n] = (Component)Instantiate(particlePrefab, new Vector3(-28 + 20 * n, -5, 75), Quaternion.identity);
        }
    }

    public void processTouch(iPhoneTouch touch)
    {
        bool toEmit = false;
        if (touch.phase == iPhoneTouchPhase.Began)
        {
            startPos[touch.fingerId] = touch.position;
            startTime[touch.fingerId] = Time.time;
        }
        if (touch.phase == iPhoneTouchPhase.Ended)
        {
            // A swipe needs more than 200 pixels of horizontal travel in either direction;
            // vertical travel is not checked.
            if (touch.position.x > startPos[touch.fingerId].x + 200 || touch.position.x < startPos[touch.fingerId].x - 200)
            {
                // The swipe must also end within 0.5 s of its Began: a touch from x 100 to x 350
                // in 0.3 s draws a line, but the same path in 0.6 s does not.
                if (Time.time < startTime[touch.fingerId] + 0.5f)
                {
                    // The line prefab must carry a LineRenderer. Both end points are projected 75
                    // units in front of the main camera, the same depth as the finger objects.
                    Transform lineObject = (Transform)Instantiate(linePrefab, Vector3.zero, Quaternion.identity);
                    LineRenderer lineRenderer = (LineRenderer)(lineObject.GetComponent("LineRenderer"));
                    lineRenderer.SetPosition(0, Camera.main.ScreenToWorldPoint(new Vector3(startPos[touch.fingerId].x, startPos[touch.fingerId].y, 75)));
                    lineRenderer.SetPosition(1, Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 75f)));
                }
            }
        }
        if (touch.phase != iPhoneTouchPhase.Ended && touch.phase != iPhoneTouchPhase.Canceled)
        {
            GUI_show_simple_instructions.line[touch.fingerId] = touch.fingerId + " (" + touch.phase + ") " + " " + touch.position.ToString() + "";
            fingers[touch.fingerId].transform.position = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 75f));
            toEmit = true;
        }
        // Emission follows toEmit, so an ended or canceled touch turns its particle object off.
        fingers[touch.fingerId].particleEmitter.emit = toEmit;
    }

    /// <summary>
    /// Every frame the shared lines are cleared first, so only touches present in this frame are
    /// listed.
    /// </summary>
    public void Update()
    {
        simpleInstructions.title = "";
        GUI_show_simple_instructions.line[0] = "";
        GUI_show_simple_instructions.line[1] = "";
        GUI_show_simple_instructions.line[2] = "";
        GUI_show_simple_instructions.line[3] = "";
        GUI_show_simple_instructions.line[4] = "";
        // Entries 5 and 6 show the screen size and the device identifier, and they are refilled
        // each frame.
        GUI_show_simple_instructions.line[5] = "v0.1 " + Screen.width + " x " + Screen.height;
        GUI_show_simple_instructions.line[6] = "ID: " + iPhoneSettings.uniqueIdentifier;
        simpleInstructions.title = "touchCount: " + iPhoneInput.touchCount.ToString();
        simpleInstructions.title = simpleInstructions.title + (" AECount: " + iPhoneInput.accelerationEventCount.ToString() + " ");
        simpleInstructions.title = simpleInstructions.title + iPhoneInput.acceleration.ToString();
        foreach (iPhoneTouch touch in iPhoneInput.touches)
        {
            processTouch(touch);
        }
    }

    public void OnGUI()
    {
    }

    public void DoSomething()
    {
        labeltext = iPhoneInput.acceleration.ToString();
    }

    public void Main()
    {
    }
}

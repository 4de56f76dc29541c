/*
 * Shows an averaged frame rate in a box near the top right corner. Each OnGUI call adds a sample
 * of timeScale divided by the frame time. Every updateInterval seconds the mean of those samples
 * is formatted with two decimals, and the sums restart.
 */
using UnityEngine;

[System.Serializable]
public class fps : MonoBehaviour
{
    public float updateInterval;
    public Vector2 screenPosOffsetFromTopRight;
    public int GUIDepth;
    private float accum;
    private int frames;
    private float timeleft;
    private string fpsstring;

    public fps()
    {
        updateInterval = 0.5f;
        screenPosOffsetFromTopRight = new Vector2(100, 15);
        GUIDepth = 120;
        accum = 0f;
        frames = 0;
        fpsstring = "0";
    }

    public void Awake()
    {
        useGUILayout = false;
    }

    public void Start()
    {
        timeleft = updateInterval;
    }

    public void OnGUI()
    {
        timeleft -= Time.deltaTime;
        // OnGUI can run more than once per frame, once per GUI event, and each call adds a sample.
        accum += Time.timeScale / Time.deltaTime;
        frames++;
        if (timeleft <= 0.0)
        {
            fpsstring = "" + (accum / frames).ToString("f2");
            timeleft = updateInterval;
            accum = 0f;
            frames = 0;
        }

        GUI.depth = GUIDepth;
        // The x offset is measured leftward from the right edge, so the default 100 puts the
        // 90-wide box 10 pixels from the edge.
        GUI.Box(new Rect(Screen.width - screenPosOffsetFromTopRight.x, screenPosOffsetFromTopRight.y, 90, 20), fpsstring);
    }

    public void Main()
    {
    }
}

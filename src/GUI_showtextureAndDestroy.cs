/*
 * Draws the assigned texture stretched over the full screen, then removes this component once
 * selfdestructTimerSec seconds have passed since its Start, which ends the drawing.
 */
using UnityEngine;

[System.Serializable]
public class GUI_showtextureAndDestroy : MonoBehaviour
{
    public Texture2D mytexture;
    public float selfdestructTimerSec;
    public int GUIDepth;
    private float startTime;

    public GUI_showtextureAndDestroy()
    {
        selfdestructTimerSec = 1.5f;
        GUIDepth = 50;
    }

    public void Awake()
    {
        useGUILayout = false;
    }

    public void Start()
    {
        startTime = Time.time;
    }

    public void Update()
    {
        // With the default 1.5 s and Start at time 10, the component is destroyed on the first
        // frame after time 11.5; the GameObject stays.
        if (Time.time > startTime + selfdestructTimerSec)
        {
            Destroy(this);
        }
    }

    public void OnGUI()
    {
        if (mytexture)
        {
            GUI.depth = GUIDepth;

            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), mytexture, ScaleMode.StretchToFill, true);
        }
    }

    public void Main()
    {
    }
}

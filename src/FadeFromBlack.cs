/*
 * Overlays the whole screen with a texture whose opacity runs through three timed phases: a ramp
 * from startOpacity to waitOpacity, a hold, then a ramp to endOpacity, after which the component
 * removes itself. Start turns each phase length into a per-second rate. Update advances a 0-to-1
 * progress value by that rate and derives currentOpacity from it. OnGUI draws with that opacity as
 * the GUI alpha. Lengths changed after Start have no effect.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FadeFromBlack : MonoBehaviour
{
    public Texture2D mytexture;
    public Color fadeColor;
    public float startOpacity;
    public float waitOpacity;
    public float endOpacity;
    public float lengthInSec;
    public float lengthWait;
    public float lengthOutSec;
    /// <summary>
    /// Progress through the current phase; a phase ends once this passes 1, and the value then goes
    /// back to 0.
    /// </summary>
    public float fade;
    public float waiting;
    public float timePassed;
    private int xsize;
    private int ysize;
    private float fadeInRate;
    private float waitingRate;
    private float fadeOutRate;
    public float currentOpacity;
    /// <summary>
    /// 1 is the fade in, 2 the hold, 3 the fade out.
    /// </summary>
    protected int phase;
    private Color[] cols;
    public int GUIDepth;

    public FadeFromBlack()
    {
        fadeColor = new Color(0, 0, 0, 1f);
        startOpacity = 0f;
        waitOpacity = 1f;
        endOpacity = 0f;
        lengthInSec = 5f;
        lengthWait = 5f;
        lengthOutSec = 5f;
        fade = 0f;
        waiting = 0f;
        timePassed = 0;
        xsize = 500;
        ysize = 40;
        phase = 1;
        GUIDepth = 100;
    }

    public void Awake()
    {
        useGUILayout = false;
    }

    public void Start()
    {
        // With lengthInSec 5 the rate is 0.2, so at 60 frames per second fade grows by about
        // 0.0033 per frame and the phase takes roughly 300 frames. A length of 0 gives an infinite
        // rate, so that phase ends on its first frame.
        fadeInRate = 1 / lengthInSec;
        waitingRate = 1 / lengthWait;
        fadeOutRate = 1 / lengthOutSec;
        currentOpacity = startOpacity;
        // When no texture is assigned, a 1x1 texture filled with fadeColor is built, and OnGUI
        // stretches it over the screen.
        if (!mytexture)
        {
            mytexture = new Texture2D(1, 1);

            cols = mytexture.GetPixels();
            for (int n = 0; n < cols.Length; n++)
            {
                cols[n] = fadeColor;
            }
            mytexture.SetPixels(cols);
            mytexture.Apply();
        }
    }

    public void Update()
    {
        switch (phase)
        {
            case 1:
                fade += Time.deltaTime * fadeInRate;
                currentOpacity = Mathf.Lerp(startOpacity, waitOpacity, fade);
                if (fade > 1)
                {
                    phase++;
                    fade = 0;
                }
                break;
            case 2:
                fade += Time.deltaTime * waitingRate;
                currentOpacity = waitOpacity;
                if (fade > 1)
                {
                    phase++;
                    fade = 0;
                }
                break;
            case 3:
                fade += Time.deltaTime * fadeOutRate;
                currentOpacity = Mathf.Lerp(waitOpacity, endOpacity, fade);
                if (fade > 1)
                {
                    // Removes only this component, not its GameObject.
                    Destroy(this);
                }
                break;
        }
    }

    public void OnGUI()
    {
        // Lower GUI.depth values are drawn on top of higher ones.
        GUI.depth = GUIDepth;
        Color color = GUI.color;
        color.a = currentOpacity;
        GUI.color = color;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), mytexture, ScaleMode.StretchToFill, true);
    }

    public void Main()
    {
    }
}

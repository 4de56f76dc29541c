/*
 * Stretches the assigned texture over the whole screen at GUI depth 50 when one is set; with no
 * texture nothing is drawn.
 */
using UnityEngine;

[System.Serializable]
public class GUI_showtexture : MonoBehaviour
{
    public Texture2D mytexture;
    public int GUIDepth;

    public void Awake()
    {
        useGUILayout = false;
    }

    public GUI_showtexture()
    {
        GUIDepth = 50;
    }

    public void Update()
    {
    }

    public void OnGUI()
    {
        if (mytexture)
        {
            // At 50 this draws above the fade overlay's default depth of 100.
            GUI.depth = GUIDepth;

            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), mytexture, ScaleMode.StretchToFill, true);
        }
    }

    public void Main()
    {
    }
}

/*
 * Draws a white title and seven green text lines at fixed screen positions. The lines come from a
 * static array, so any script can write them without a reference; scriptOnObject fills them each
 * frame.
 */
using UnityEngine;

[System.Serializable]
public class GUI_show_simple_instructions : MonoBehaviour
{
    public string title;
    public int GUIDepth;

    public GUI_show_simple_instructions()
    {
        GUIDepth = 10;
    }

    /// <summary>
    /// Shared by every instance; entries 0 to 4 appear 15 pixels apart from y 35, and entries 5 and
    /// 6 sit near y 270.
    /// </summary>
    public static string[] line = new string[7];

    public void Awake()
    {
        useGUILayout = false;
    }

    public void OnGUI()
    {
        GUI.depth = GUIDepth;
        GUI.color = new Color(1, 1, 1);
        GUI.Label(new Rect(20, 15, 500, 20), title);
        GUI.color = new Color(0, 0.9F, 0);
        GUI.Label(new Rect(20, 35, 500, 20), line[0]);
        GUI.Label(new Rect(20, 50, 500, 20), line[1]);
        GUI.Label(new Rect(20, 65, 500, 20), line[2]);
        GUI.Label(new Rect(20, 80, 500, 20), line[3]);
        GUI.Label(new Rect(20, 95, 500, 20), line[4]);
        GUI.Label(new Rect(20, 270, 500, 20), line[5]);
        GUI.Label(new Rect(20, 285, 500, 20), line[6]);
    }

    public void Main()
    {
    }
}

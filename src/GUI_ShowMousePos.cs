/*
 * Draws three labels beside the cursor: its GUI position, the same position with y flipped to a
 * bottom-left origin, and its offset from where the mouse was last released.
 */
using UnityEngine;

[System.Serializable]
public class GUI_ShowMousePos : MonoBehaviour
{
    public Vector2 lastPos;

    public GUI_ShowMousePos()
    {
        lastPos = new Vector2(0, 0);
    }

    public void Update()
    {
    }

    public void OnGUI()
    {
        if (Event.current.type == EventType.MouseUp)
        {
            // Only a MouseUp event updates lastPos, so the offset label reads zero at the release
            // point.
            lastPos = Event.current.mousePosition;
        }
        
        Vector2 offsetFromLastRelease = lastPos - Event.current.mousePosition;
        GUI.Label(new Rect(Event.current.mousePosition.x + 15, Event.current.mousePosition.y - 15, 100, 20), Event.current.mousePosition + " (mouse)");

        // For example, on a screen 480 pixels high a GUI y of 100 becomes 380.
        Vector2 flippedPos = new Vector2(Event.current.mousePosition.x, Screen.height - Event.current.mousePosition.y);
        GUI.Label(new Rect(Event.current.mousePosition.x + 15, Event.current.mousePosition.y, 100, 20), flippedPos + " (touch)");

        GUI.Label(new Rect(Event.current.mousePosition.x + 15, Event.current.mousePosition.y + 15, 100, 20), offsetFromLastRelease + "");
    }

    public void Main()
    {
    }
}

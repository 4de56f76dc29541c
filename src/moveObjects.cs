/*
 * Moves one assigned GameObject under each touching finger and lists each active touch's id, phase
 * and position as green text. The touch's fingerId picks both the object and the text line, so it
 * must be below five.
 */
using UnityEngine;

[System.Serializable]
public class moveObjects : MonoBehaviour
{
    public GameObject[] thing;
    public string[] line;

    public moveObjects()
    {
        thing = new GameObject[5];
        line = new string[5];
    }

    public void Update()
    {
        foreach (iPhoneTouch touch in iPhoneInput.touches)
        {
            if (touch.phase == iPhoneTouchPhase.Moved || touch.phase == iPhoneTouchPhase.Began)
            {
                // The object is placed 5 world units in front of the main camera at the touch's
                // screen point.
                thing[touch.fingerId].transform.position = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 5f));
            }
            if (touch.phase != iPhoneTouchPhase.Ended && touch.phase != iPhoneTouchPhase.Canceled)
            {
                line[touch.fingerId] = touch.fingerId + " (" + touch.phase + ") " + " " + touch.position.ToString() + "";
            }
            else
            {
                // Ended or canceled touches blank their line, so lifted fingers drop out of the
                // list.
                line[touch.fingerId] = "";
            }
        }
    }

    public void OnGUI()
    {
        GUI.color = new Color(0, 0.9F, 0);
        GUI.Label(new Rect(20, 35, 500, 20), line[0]);
        GUI.Label(new Rect(20, 50, 500, 20), line[1]);
        GUI.Label(new Rect(20, 65, 500, 20), line[2]);
        GUI.Label(new Rect(20, 80, 500, 20), line[3]);
        GUI.Label(new Rect(20, 95, 500, 20), line[4]);
    }

    public void Main()
    {
    }
}

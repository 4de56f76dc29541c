/*
 * Test panel with a toggle, a button and a label. Clicking the button calls DoStuff on the
 * testscript component of theobject and adds a short fade overlay to this GameObject. While any
 * touch exists, the label shows the first touch's position.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class GUI_TestControls : MonoBehaviour
{
    public GameObject theobject;
    public string labeltext;
    public bool testtoggle;
    public Array arr;
    private testscript theotherobject;

    public GUI_TestControls()
    {
        labeltext = "Welcome";
        testtoggle = true;
        // UnityScript Array; Start appends a fourth entry before printing it.
        arr = new Array(new object[] { Vector3.up, Vector3.zero, new Vector3(0.3f, 0.2f, 0.1f) });
    }

    public void Start()
    {
        iPhoneSettings.verticalOrientation = false;
        // theobject must be assigned and carry a testscript component for the button to reach
        // DoStuff.
        theotherobject = (testscript)(theobject.GetComponent("testscript"));
        arr.Add(Vector3.zero);
        print(arr.ToString());
    }

    public void Update()
    {
        if (iPhoneInput.touchCount > 0)
        {
            labeltext = iPhoneInput.GetTouch(0).position.ToString();
        }
    }

    public void OnGUI()
    {
        testtoggle = GUI.Toggle(new Rect(120, 10, 100, 40), testtoggle, "Toggle");
        if (GUI.Button(new Rect(10, 10, 100, 40), "Hello"))
        {
            theotherobject.DoStuff();
            DoSomething();
        }
        GUI.Label(new Rect(10, 60, 300, 100), labeltext);
    }

    public void DoSomething()
    {
        labeltext = iPhoneInput.acceleration.ToString();
        // Each click adds a separate FadeFromBlack. The lengths set here are read in its Start,
        // which runs after this method returns, giving a half-second fade in and out with no hold.
        FadeFromBlack fader = (FadeFromBlack)(gameObject.AddComponent("FadeFromBlack"));
        fader.lengthInSec = 0.5f;
        fader.lengthWait = 0;
        fader.lengthOutSec = 0.5f;
    }

    public void Main()
    {
    }
}

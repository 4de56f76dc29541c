using UnityEngine;

[System.Serializable]
public class testscript : MonoBehaviour
{
    public testscript()
    {
    }

    /// <summary>
    /// Called by the GUI_TestControls button handler.
    /// </summary>
    public void DoStuff()
    {
        print("hi there");
    }

    public void Update()
    {
    }

    public void Main()
    {
    }
}

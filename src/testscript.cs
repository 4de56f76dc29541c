using UnityEngine;

[System.Serializable]
public class testscript : MonoBehaviour
{
    public testscript()
    {
    }

    /// <summary>
    /// Called by the aw button handler.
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

using UnityEngine;

/// <summary>
/// Sits on the "GUI_HUD" object; the aiming scripts read which fingers began on the rock and
/// whether a fullscreen menu is up.
/// </summary>
[System.Serializable]
public class GUIFunctions : MonoBehaviour
{
	public static bool fullscreenMenu = false;
	public bool[] fingerOnRock = new bool[5];
}

/*
 * Holds a GameControlScript reference, but its empty Update does nothing with it.
 */
using UnityEngine;

[System.Serializable]
public class Cheat_putUp15Rocks : MonoBehaviour 
{
	public GameControlScript GameControlScript;
	
	public void Update () {
	}
}

/*
 * Component whose per-frame Update is empty, so it does nothing at runtime.
 */
using UnityEngine;

[System.Serializable]
public class ChallengeControlScript : MonoBehaviour 
{
	public void Update () {
	}
}

using UnityEngine;

/// <summary>
/// Orbits the camera around its target: distanceCurrent away at yaw x (90 looks down the sheet
/// along +x, 270 looks back from the far end), pitched down, looking at the target.
/// </summary>
[System.Serializable]
public class TiltOrbit : MonoBehaviour
{
	public Transform target;
	public float distanceCurrent = 6f;
	public float x = 90f;
	private float pitch = 20f;

	public void LateUpdate()
	{
		if (target) {
			Quaternion orbit = Quaternion.Euler(pitch, x, 0);
			transform.rotation = orbit;
			transform.position = target.position + orbit * new Vector3(0, 0, -distanceCurrent);
		}
	}
}

/*
 * Writes the rounded seconds elapsed since Start to the HUD status text whenever more than
 * timeStep seconds have passed since the previous write.
 */
using UnityEngine;

[System.Serializable]
public class TempTimeDisplay : MonoBehaviour
{
	private float startTime;
	private float lastTime;
	public float timeStep = 1;
	
	public void Start()
	{
		startTime = Time.time;
		lastTime = Time.time;
	}

	public void Update()
	{
		if (Time.time > lastTime + timeStep) {
			GUI_HUD.SetStatusText(Mathf.Round(Time.time - startTime).ToString(), 9);
			lastTime = Time.time;
		}
	}
	
	public void Main()
	{
	}
}

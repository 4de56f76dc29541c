/*
 * Turns swipes into pushes on the active rock. Once startDelay seconds have passed, Update sets
 * broomingOn for any moving touch inside broomingRect, and FixedUpdate consumes that flag at most
 * once per timeStep seconds.
 */
using UnityEngine;

[System.Serializable]
public class BroomingControlScript : MonoBehaviour 
{
	public Rigidbody activeRockRB;
	float startTime;
	float timeStamp;
	public float timeStep = 0.5f;
	public float startDelay = 4.0f;
	public bool broomingOn = false;
	public Rect broomingRect = new Rect (85, 28, 230, 400); 
	public bool on = false;
	
	public void Start () {
	 startTime = Time.time;
	 timeStamp = startTime;
	}
	
	public void Update () {
		
		if (on) {
			//click
			foreach(iPhoneTouch t in iPhoneInput.touches)
		    {
				if (broomingRect.Contains(t.position) && t.phase == iPhoneTouchPhase.Moved) 
				{
					broomingOn = true;
					}
			}
	
		} else {
			if (Time.time > (startTime+startDelay)) on = true;
		}

	}
	
	public void FixedUpdate () {
			
			if (broomingOn && Time.time > timeStamp+timeStep)
			{
				// The force equals the current velocity, so it pushes along the direction of
				// travel, and a resting rock gets none.
				activeRockRB.AddForce (activeRockRB.velocity*1f);
				timeStamp = Time.time;
				broomingOn = false;
			}
			
	}
	

	
	
}

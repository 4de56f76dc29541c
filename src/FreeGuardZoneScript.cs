/*
 * Tracks whether the active rock is inside this trigger zone by setting its inTheFGZ flag on enter
 * and clearing it on exit. Rocks with other tags are ignored.
 */
using UnityEngine;

[System.Serializable]
public class FreeGuardZoneScript : MonoBehaviour 
{
	public bool isActive = true;
	public GameControlScript gameController;
	
	public void Start () {
		// Found by tag once at start and not used elsewhere in this component.
		gameController = GameObject.FindWithTag("GameController").GetComponent("GameControlScript") as GameControlScript;
	}
	
	public void Update () {
	}
	
	public void OnTriggerEnter(Collider other){	
		if (other.tag == "ActiveRock") {
			rockStats rock = (rockStats) other.gameObject.GetComponent("rockStats");
			rock.inTheFGZ = true;
		}
	}
	
	public void OnTriggerExit(Collider other){
		if (other.tag == "ActiveRock") {
			rockStats rock = (rockStats) other.gameObject.GetComponent("rockStats");
			rock.inTheFGZ = false;
		}
	}
}

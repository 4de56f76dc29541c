/*
 * When a rock leaves this trigger, it is marked stopped and out of the house, and it is taken out
 * of play if it is still in the game.
 */
using UnityEngine;

[System.Serializable]
public class DestroyStonesOutsideArena : MonoBehaviour 
{
	public void OnTriggerExit(Collider other) {
    
		if (other.tag == "RockTeam1" || other.tag == "RockTeam2" || other.tag == "ActiveRock"){
			rockStats rock = other.GetComponent("rockStats") as rockStats;
			rock.isMoving = false;
			if (rock.inTheGame) rock.StartCoroutine(rock.TakeOutOfTheGame(true));
			rock.inTheHouse = false;
		}   
	}
    	
}

/*
 * When any rock collides with this object, starts that rock's TakeOutOfTheGame, passing
 * detectCollision (false by default) as the rock's collision setting once out.
 */
using UnityEngine;

[System.Serializable]
public class onCollisionOutOfTheGame : MonoBehaviour {

  public bool detectCollision = false;

  public void OnCollisionEnter (Collision col) {
 
    // DETECTION
    if (col.gameObject.CompareTag("RockTeam1") || col.gameObject.CompareTag("RockTeam2") || col.gameObject.CompareTag("ActiveRock")) {
 
      rockStats targetRockStats = (rockStats)col.gameObject.GetComponent("rockStats");  
      targetRockStats.StartCoroutine(targetRockStats.TakeOutOfTheGame(detectCollision));
    }
  }
}

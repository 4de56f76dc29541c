using UnityEngine;
using System.Collections;
using UnityScript.Lang;

/// <summary>
/// Runs a whole match as a state machine in FixedUpdate, driven by turnPhase: 0 spawn, 1 aim, 2
/// start brooming, 3 wait for rocks to stop, 4 timeout, 5 score or next turn, 6 new round, 7 leave.
/// Phases 1 and 4 are advanced by other scripts.
/// </summary>
[System.Serializable]
public class GameControlScript : MonoBehaviour
{
	public int turns = 15;
	public int currentTurn = 0;
	/// <summary>
	/// Only -1 and 1 are used; SpawnRock maps -1 to team index 0, and scores are negative for team
	/// -1 and positive for team 1.
	/// </summary>
	public int whosTurn = -1; // 1 = Player; -1 = Opponent
	public string[] teamNames = new string[2]; 
	public Color[] teamColor = new Color[3];
	public Color[] teamColorDarker = new Color[3];
	public int turnPhase = 0;
	public int FGZTurnLimit = 0;
	public int rounds = 8;
	public int currentRound = 0;
	/// <summary>
	/// Static, so it outlives a scene load; Start always replaces it with an array of length
	/// rounds.
	/// </summary>
	public static int[] scores = new int[10];
	// Rocks
	public GameObject[] rocks = new GameObject[16];
	public rockStats[] rocksStats = new rockStats[16];
	public int movingRocksNum = 0;
	// Variables Needed for Storing Old Game Situation
	public Array rockPositions = new Array();
	public Array rockPositionsRound = new Array();
	public Array rockPositionsTeam = new Array();
	public Array tempRockPosArray = new Array();
	public Array tempRockInTheHouse = new Array();
	public Vector3[] rockPositionsBuiltin;
	public int[] rockPositionsRoundBuiltin;
	public int[] rockPositionsTeamBuiltin;
	
	// Other objects references needed
	public Transform spawnPoint;
	public Collider house;
	public Vector3 housePos;
	public Collider hogArea;
	public Collider farHogArea;
	public Transform theButton;
	public GameObject aimAndShootPrefab;
	public TiltOrbit camScript;
	public GUI_HUD GUI_HUD;
	public GameObject GUI_FGZInfo;
	public GameObject[] teamRockModel = new GameObject[2];
	
	// Waiting Boolean
	public bool waiting = true;
	
	private BroomingControlScript broomCtrl;
	
	
	public void Awake() 
	{
		// Needed to make Unity 3 happy
		useGUILayout = false;
		// Load the last used turns and rounds preset
		int setPresetID = PlayerPrefs.GetInt("lastUsedPreset", 0);
		// Each preset has its own keys, e.g. preset 2 reads "turns2" and "rounds2", falling back
		// to 8 turns and 2 rounds.
		turns = PlayerPrefs.GetInt("turns" + setPresetID, 8);
		rounds = PlayerPrefs.GetInt("rounds" + setPresetID, 2);
	}
	
	
	public void Start()
	{
		housePos = house.transform.position;
		GameObject cam = GameObject.Find("Main Camera");
		camScript = cam.GetComponent("TiltOrbit") as TiltOrbit;
		currentRound = 0;
		scores = new int[rounds];
		// Special Features...
		// Configuration of the FGZ depending on the turn number
		switch(turns) {
			case 6:
				FGZTurnLimit = 1;
				break;
			case 8:
				FGZTurnLimit = 2;
				break;
			case 10:
				FGZTurnLimit = 2;
				break;
			case 12:
				FGZTurnLimit = 3;
				break;
			case 14:
				FGZTurnLimit = 3;
				break;
			case 16:
				FGZTurnLimit = 4;
				break;
			default:
				FGZTurnLimit = 0;
				break;
		}
		
		GUI_HUD.NewRound(currentRound, rounds, scores);
		
		waiting = true;
	}
	
	public void SpawnRock(int team) 
	{
		// The prefab array is indexed 0..1, so -1 is mapped to 0 here and back to -1 before it is
		// stored as the team.
		if(team == -1) team = 0;
		rocks[currentTurn] = GameObject.Instantiate(teamRockModel[team], spawnPoint.position, Quaternion.identity) as GameObject;
		rocksStats[currentTurn] = rocks[currentTurn].transform.Find("rock").GetComponent("rockStats") as rockStats;
		if(team == 0) team = -1;
		rocksStats[currentTurn].team = team;
		rocksStats[currentTurn].rockID = currentTurn;
	}
	
	public void SpawnAimShootScriptOn(Transform targetRock)
	{
		targetRock.tag = "ActiveRock";
		// Spawns the aiming helper 0.3 units below the rock.
		GameObject newAimAndShootPrefab = GameObject.Instantiate(aimAndShootPrefab, targetRock.position + new Vector3(0.0f, 0.3f * -1, 0.0f), Quaternion.identity) as GameObject;
		newAimAndShootPrefab.transform.parent = this.transform;
		addForceOnTouch forceScript = newAimAndShootPrefab.GetComponent("addForceOnTouch") as addForceOnTouch;
		forceScript.activeRock = targetRock;
		// send the target rock to the camera
		camScript.target = targetRock;
		camScript.distanceCurrent = 2f;
		camScript.x = 90f;
	}
		
	public void nextPhase() {
		turnPhase += 1;
	}
	
	public void rockIsMoving(int rockID) {
		movingRocksNum++;
	}
	
	public IEnumerator SetCameraTarget(Transform target) {
	// control the camera behaviour while rock is flying
		camScript.distanceCurrent = 6f;
		camScript.x = 90f;
		yield return new WaitForSeconds(0.02f);
		camScript.target = target;
	}
	
	public void FGZFault() {
		waiting = true;
		// Removes the rock just thrown, then puts every earlier rock back where the phase 0
		// snapshot had it.
		var toBeDestroyedRock = rocks[currentTurn].transform.Find("rock");
		if(toBeDestroyedRock)  {
			rockStats toBeDestroyedRockStatsScript = toBeDestroyedRock.GetComponent("rockStats") as rockStats;
			// don't call DestroyRock() when already dead! There might be some more funcationality in there which we might not want to happen..
			if(toBeDestroyedRockStatsScript) toBeDestroyedRockStatsScript.DestroyRock();
		}
		
		GameObject GUI_FGZInfo_active = GameObject.Instantiate(GUI_FGZInfo, this.transform.position, Quaternion.identity) as GameObject;
		for(var i = 0; i < currentTurn; i++) {
			if(rocks[i]) {
				var theRock = rocks[i].transform.Find("rock");
				if(theRock) {
					if(rocksStats[i]) {
						// tempRockPosArray is indexed by rock slot, so slot i here matches the
						// slot stored in phase 0; the 0.1 drop is applied to each restore.
						theRock.transform.position = (Vector3)tempRockPosArray[i] - Vector3.up * 0.1f;
						theRock.rigidbody.velocity = Vector3.zero;
						rocksStats[i].inTheGame = true;
						if((bool)tempRockInTheHouse[i]) rocksStats[i].inTheHouse = true;
					}
				}
			}
		}
	}
	
	public void PrepareForNewRound() {
		rockStats rockSS = null;
		for(var i = 0; i < rocks.Length; i++) {
			if(rocks[i]) {
				var rock = rocks[i].transform.Find("rock");
				
				// A slot without a "rock" child has no stats to record.
				rockSS = rock ? rock.GetComponent("rockStats") as rockStats : null;
				if(rockSS && rockSS.inTheGame) {
					// These lists keep growing across rounds; each entry records its round and
					// team so the arrays can be split later.
					rockPositions.Add(rockSS.returnRelativePosition(housePos));
					rockPositionsRound.Add(currentRound);
					rockPositionsTeam.Add(rockSS.team);
				}
			}
			// Rocks are destroyed even when not in play, so every slot is empty before the arrays
			// are replaced.
			Destroy(rocks[i]);
		}
		rockPositionsBuiltin = rockPositions.ToBuiltin(typeof(Vector3)) as Vector3[];
		rockPositionsRoundBuiltin = rockPositionsRound.ToBuiltin(typeof(int)) as int[];
		rockPositionsTeamBuiltin = rockPositionsTeam.ToBuiltin(typeof(int)) as int[];
		rocks = new GameObject[rocks.Length];
		rocksStats = new rockStats[rocks.Length];
		currentTurn = 0;
		currentRound += 1;
		turnPhase = 0;
		GUI_HUD.NewRound(currentRound, rounds, scores);
	}
	
	public void FixedUpdate()
	{
		if(!waiting) 
		{		
			switch(turnPhase) {
				// Enable next rock
				case 0:
					turnPhase += 1;
					GUI_HUD.NewTurn(currentTurn + 1, turns);
					//store the positions of rocks that have stopped
					for(var i = 0; i < currentTurn; i++) {
						if(rocksStats[i]) {
							if(!rocksStats[i].inTheGame) rocksStats[i].DestroyRock();
							// Protect Rocks inside the FGZ in the first few turns
							if(currentTurn < FGZTurnLimit) {
								if(rocksStats[i].inTheFGZ) rocksStats[i].FGZProtected = true;
								if(!rocksStats[i].inTheFGZ) rocksStats[i].FGZProtected = false;
							} else {
								rocksStats[i].FGZProtected = false;
							}
						}
					}
					
					//store first few turns positions in case of FGZ fault, this way we don't have to store these variables continuosly
					if(currentTurn < FGZTurnLimit) {
						tempRockPosArray.Clear();
						tempRockInTheHouse.Clear();
						for(var j = 0; j < rocks.Length; j++) {
							if(rocks[j]) {
								var inTheHouse = false;
								var theRock =  rocks[j].transform.Find("rock");
								if(theRock) {
									var theRockStats = theRock.GetComponent("rockStats") as rockStats;
									if(theRockStats && theRockStats.inTheGame)  {
										tempRockPosArray.Add(theRock.transform.position);
										if(theRockStats.inTheHouse == true) inTheHouse = true;
									} else {
										tempRockPosArray.Add(Vector3.zero);
									}
								} else {
									tempRockPosArray.Add(Vector3.zero);
								}
								tempRockInTheHouse.Add(inTheHouse);
							}
						}
					} else if(currentTurn <= FGZTurnLimit) { // free some memeory
						tempRockPosArray.Clear();
						tempRockInTheHouse.Clear();
					}
					
					SpawnRock(whosTurn);
					SpawnAimShootScriptOn(rocks[currentTurn].transform.Find("rock"));
					break;
				// Wait for phase 2; By Aiming/Shooting System (AimAndShootScript)	
				case 1:
					return;
				// Brooming Phase
				case 2:
					var _thisRock = rocks[currentTurn];
					var _thisBody = _thisRock.transform.Find("rock");
					
					broomCtrl = this.gameObject.AddComponent("BroomingControlScript") as BroomingControlScript;
					broomCtrl.activeRockRB = _thisBody.rigidbody;
					
					turnPhase += 1;
					break;
				// Wait for brooming to be over and rock to stop moving				
				case 3:
					// Rocks report movement each step through rockIsMoving; the counter is zeroed
					// below whenever it is non-zero, so the next step sees 0 only if no rock
					// reported again.
					if(movingRocksNum == 0) { 
						turnPhase += 1;
						var wait = this.gameObject.AddComponent("WaitForTimeoutOrInput") as WaitForTimeoutOrInput;
						wait.GameControlScript = this;
						wait.GUI_HUD = GUI_HUD;
						wait.waitTime = 2f;
						Destroy(broomCtrl);
						// give back the orginal tag so the player can't broom anymore
						var rockToTag = rocks[currentTurn].transform.Find("rock");
						if(rockToTag) {
							// Set up tag depending on whos turn it su
							string rockTag = string.Empty;
							// Team -1 gets "RockTeam1" and team 1 gets "RockTeam2", matching "Team
							// 1" for negative scores in the status text.
							if(whosTurn == -1) {
								rockTag = "RockTeam1";
							} else {
								rockTag = "RockTeam2";
							}
							rocks[currentTurn].transform.Find("rock").tag = rockTag;
						}
					}
					// Reset the movingRocks Counter so that the system doesn't think the rocks are moving
					else {
					movingRocksNum = 0;
					}
					break;
				// Wait for phase 3; Wait for two seconds			
				case 4:
					return;
				// End of Round, see if next round
				case 5:
					// Check if round is over or if there are rocks left
					if(currentTurn + 1 >= turns) {
						var playerRocks = new Array();
						var opponentRocks = new Array();
						// Only rocks in the house score, ranked by distance from the house centre.
						for(var i = 0; i < rocksStats.Length; i++) {
							if(rocksStats[i]) {
								if(rocksStats[i].inTheHouse) {
									float distance = rocksStats[i].returnDistance(housePos);
									if(rocksStats[i].team == -1) {
										playerRocks.Push(distance);
									} else {
										opponentRocks.Push(distance);
									}
								}
							}
						}
						
						if(playerRocks.length > 0) playerRocks.Sort();
						if(opponentRocks.length > 0) opponentRocks.Sort();
						var playerRocksSorted = playerRocks.ToBuiltin(typeof(float)) as float[];
						var opponentRocksSorted = opponentRocks.ToBuiltin(typeof(float)) as float[];
						
						if(playerRocks.length == 0 && opponentRocks.length == 0) {
							// no rocks found inside the house, skip round and pass whos turn, give noone points
							scores[currentRound] = 0;
							whosTurn *= -1;
						} else if(playerRocks.length > 0 && opponentRocks.length == 0) {
							// only player Rocks
							scores[currentRound] = playerRocks.length * -1;
							whosTurn = -1;
						} else if(playerRocks.length == 0 && opponentRocks.length > 0) {
							// only opponent Rocks
							scores[currentRound] = opponentRocks.length;
							whosTurn = 1;
						} else {
							// standard scoring (closest rock first)
							var counter = 0;
							// Counts the leading team's stones closer than the other team's best
							// stone, e.g. player 0.5, 1.2, 2.0 vs opponent 1.5 gives -2. On an
							// exact tie for the closest stone, neither branch runs and the score
							// stays as it was.
							if(playerRocksSorted[0] < opponentRocksSorted[0]) {
								counter = 0;
								foreach(var entry in playerRocksSorted) {
									if(entry < opponentRocksSorted[0]) {
										counter += 1;
									}
								}
								scores[currentRound] = counter * -1;
								whosTurn = -1;
							} else if(opponentRocksSorted[0] < playerRocksSorted[0]) {
								counter = 0;
								foreach(var entry in opponentRocksSorted) {
									if(entry < playerRocksSorted[0]) {
										counter += 1;
									}
								}
								scores[currentRound] = counter;
								whosTurn = 1;
							}
						}
						
						// Now update the GUI status text
						if(scores[currentRound] > 0) {
							GUI_HUD.SetStatusText(scores[currentRound] + " point(s) for Team 2!", 0);
						} else if(scores[currentRound] < 0) {
							GUI_HUD.SetStatusText(scores[currentRound] * -1 + " point(s) for Team 1!", 0);
						} else {
							GUI_HUD.SetStatusText("Draw - No points awarded!", 0);
						}
						
						// Check if there is a winner
						// Start new round or end game if were iun round numbers
							if(currentRound + 1 >= rounds) {
								// ok, were all done! Who won?
								var totalPlayer = 0;
								var totalOpponent = 0;
								foreach(var entry in scores) {
									if(entry < 0) {
										totalPlayer += entry * -1;
									} else {
										totalOpponent += entry;
									}
								}
								// Color text should be already set
								if(totalPlayer == totalOpponent) {
									GUI_HUD.SetStatusText("Draw! Extension!", 0);
									rounds += 1;
									var newScores = new int[rounds];
									for(var i = 0; i < scores.Length; i++) {
										newScores[i] = scores[i];
									}
									scores = newScores;
									turnPhase += 1;
								} else {
									GUI_HUD.SetStatusText("Final Result: " + totalPlayer + " - " + totalOpponent, 0);
									GUI_HUD.NewRound(currentRound, rounds, scores);
									turnPhase = 7;
								}
							} else {
								turnPhase += 1;
							}
						
						
						// Move Camera to the Button
						camScript.target = theButton;
						camScript.distanceCurrent = 6f;
						camScript.x = 270f;
						// Halts the machine; something outside this script must clear waiting
						// before phase 6 or 7 runs.
						waiting = true;
						// Display the stats to the player - this could potentially occure before the camera has finished moving and get all jumbeled up
						this.GUI_HUD.gameObject.AddComponent("GUI_ShowRoundResult");
						
					} else {
						currentTurn += 1;
						whosTurn *= -1;
						turnPhase = 0;
					}
					break;
				// Prepare for new Round
				case 6: 
					PrepareForNewRound(); 
					break;
				// return to main menu after the game has ended
				case 7: 
					StartCoroutine(ReturnToMainMenu());
					// Phase 7 runs every FixedUpdate while waiting is false, so it can start the
					// coroutine more than once.
					currentTurn += 1;
					break;
			}
		}	
	}
	
	public IEnumerator ReturnToMainMenu() {
		// Fades to black over 0.9 s; the menu loads after 1 s, before the 2 s hold finishes.
		FadeFromBlackAndDestroyGameObject setTotalBlack = this.gameObject.AddComponent("FadeFromBlackAndDestroyGameObject") as FadeFromBlackAndDestroyGameObject;
				setTotalBlack.startOpacity = 0.0f;
				setTotalBlack.waitOpacity = 1.0f;
				setTotalBlack.endOpacity = 1.0f;
				setTotalBlack.lengthInSec = 0.9f;
				setTotalBlack.lengthWait = 2.0f;
				setTotalBlack.lengthOutSec = 0.0f;
		
		yield return new WaitForSeconds(1f);	
		Application.LoadLevel("curling_mainMenu");
		
	}
	
	
	public void LateUpdate()
	{
	}
	
	public void Main()
	{
	}
}

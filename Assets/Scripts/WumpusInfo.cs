/*
 * Holds the wumpus's shared data and runs its state machine. setWumpusInfo must come first: it
 * takes the rigidbody and particle system, fills one IWumpusState slot per WumpusState value from
 * the given components, and resets to echolocation. Every switch leaves the old state, silencing
 * particles, before loading the new one. The states read and write the player-tracking and target
 * fields here.
 */
using UnityEngine;

public class WumpusInfo
{
  /// <summary>
  /// Sizes wumpusStates to the WumpusState value count, so each value's integer is its slot.
  /// </summary>
  public static readonly int NUMBER_OF_STATES = System.Enum.GetNames(typeof(WumpusState)).Length;
  public static readonly float WUMPUS_WAIT_TIME = 1.5f;

  /*Game Objects, Scripts & Components */
  public GameObject myWumpus;
  public Rigidbody2D myRigidbody;
  public ParticleSystem myParticleSystem;

  public readonly float SPEED = 3f;
  /// <summary>
  /// The Vector3 literal converts to Vector2, dropping z; the stored value is (0,-6).
  /// </summary>
  public readonly Vector2 STARTING_COORDINATES = new Vector3(0f, -6f, -6f);

  public Vector2 lastPlayerVelocity;
  public Vector2 lastPlayerPosition;
  public Vector2 nextTargetPosition;

  /*state management*/
  IWumpusState currWumpusState;
  IWumpusState[] wumpusStates = new IWumpusState[NUMBER_OF_STATES];

  private Rigidbody2D playerRigidbody;

  public System.Random rand = new System.Random();

  public WumpusInfo() {
    
  }

  public void setWumpusInfo(GameObject myWumpus, Component[] wumpusStatesComponents) {
    //get wumpus gameobject, script and components
    this.myWumpus = myWumpus;
    myRigidbody = myWumpus.GetComponent<Rigidbody2D>();
    myParticleSystem = myWumpus.GetComponent<ParticleSystem>();
    
    //initialize states using component reference array
    initializeWumpusStates(wumpusStatesComponents);
    // Gives reset's state switch a current state to leave; left unassigned, leaveState would be
    // called on null.
    currWumpusState = wumpusStates[0];

    reset();
  }

  public void reset() {
    // Assigning a Vector2 to a transform position sets z to 0.
    myWumpus.transform.position = STARTING_COORDINATES;
    lastPlayerVelocity = new Vector2();
    lastPlayerPosition = STARTING_COORDINATES;
    nextTargetPosition  = STARTING_COORDINATES;
    setCurrWumpusState(WumpusState.ECHOLOCATION);
  }

  public void setUpdate(bool isEnabled) {
    myRigidbody.velocity = new Vector2();
  }
  
  public Vector2 getPosition() {
    return myWumpus.transform.position;
  }

  public float getWumpusWaitTime() {
    return WUMPUS_WAIT_TIME;
  }

  public void setPosition() {
    myWumpus.transform.position = STARTING_COORDINATES;
  }

  public void setPosition(Vector2 newPosition) {
    myWumpus.transform.position = newPosition;
  }

  public void setCurrWumpusState() {
    setCurrWumpusState(currWumpusState.getWumpusState());
  }

  public void setCurrWumpusState(WumpusState state) {
    unloadCurrWumpusState();
    currWumpusState = wumpusStates[(int)state];
    loadCurrWumpusState();
  }

  private void loadCurrWumpusState() {
    currWumpusState.loadState();
  }

  private void unloadCurrWumpusState() {
    // Particles are stopped here for every state, before that state's own leaveState runs.
    myParticleSystem.Clear(false);
    myParticleSystem.Pause(false);
    myParticleSystem.enableEmission = false;
    currWumpusState.leaveState();
  }

  private WumpusState getCurrWumpusState() {
    return currWumpusState.getWumpusState();
  }

  public void runCurrWumpusState() {
    currWumpusState.runState();
  }

  private void initializeWumpusStates(Component[] wumpusStatesComponents) {
    for(int i = 0; i < NUMBER_OF_STATES; i++) {
      // A missing or non-state component only logs; its slot stays null and the following
      // setWumpusInfo loop would throw on it.
      if(wumpusStatesComponents[i] != null && wumpusStatesComponents[i] is IWumpusState) {
        wumpusStates[i] = wumpusStatesComponents[i] as IWumpusState;
      } else {
        Debug.LogError("Issue converting wumpus state components to interface");
      }
    }

    for(int i = 0; i < NUMBER_OF_STATES; i++) {
      wumpusStates[i].setWumpusInfo(this);
    }
  }

  public void loadNewWumpusEncounter() {
    reset();
    myWumpus.SetActive(true);
    // reset already loaded echolocation before activation; the state is loaded once more with the
    // object active.
    loadCurrWumpusState();
  }

  public void loadContinueWumpusEncounter() {
    myWumpus.SetActive(true);
    // Keeps whichever state was current, so the encounter resumes where it stopped.
    loadCurrWumpusState();
  }

  public void unloadWumpus() {
    unloadCurrWumpusState();
    lastPlayerVelocity = new Vector2();
    lastPlayerPosition = STARTING_COORDINATES;
    nextTargetPosition = STARTING_COORDINATES;
    myWumpus.SetActive(false);
  }

  public void endEncounter() {
    unloadWumpus();
  }

  public void setPlayerRigidbody(Rigidbody2D playerRigidbody) {
    this.playerRigidbody = playerRigidbody;
    // Snapshots the player's motion at once, so WSShootUI.loadState, called right after,
    // extrapolates from real data.
    setPlayerMovementInfo();
  }

  public void setPlayerMovementInfo() {
    lastPlayerPosition = playerRigidbody.transform.position;
    lastPlayerVelocity = playerRigidbody.velocity;
  }

  public Vector2 getDirectionToNextTargetPosition() {
    return getDirectionToPosition(nextTargetPosition);
  }

  /*returns true vector is shorter than radius*/
  public bool isNearTarget(Vector2 targetPos, float goalRadiusFromTarget) {
    // Length of the wumpus-to-target vector: wumpus (0,-6) and target (3,-2) give 5, near for
    // radius 5 but not for the default 2.
    if(getDirectionToPosition(targetPos).magnitude <= goalRadiusFromTarget) {
      return true;
    }
    return false;
  }

  public bool isNearTarget(Vector2 targetPos) {
    return isNearTarget(targetPos, 2);
  }


  public Vector2 getDirectionToPosition(Vector2 position) {
    return position - (Vector2)myWumpus.transform.position;
  }
}

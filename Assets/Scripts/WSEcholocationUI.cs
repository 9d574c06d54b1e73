using UnityEngine;

/// <summary>
/// Wandering state: moves around the start point at half speed and emits particles; a particle
/// hitting the player switches to SHOOT.
/// </summary>
public class WSEcholocationUI : MonoBehaviour, IWumpusState
{
    private static readonly WumpusState myWumpusState = WumpusState.ECHOLOCATION;
    System.Random rand = new System.Random();

    // search is the state of the behavior of the wumpus, while it looks for the player, its a "search"

    static WSEcholocationUI()//static constructor 
    {
    
    }

    private WumpusInfo myWumpusInfo;
    public WumpusState getWumpusState() {
        return myWumpusState;
    }

    public void runState() {
        move();
    }

    public void loadState() {
        //We start the particle system near the wumpus to look for the player
        myWumpusInfo.myParticleSystem.enableEmission = true;
        // The argument false affects only this system, not child particle systems.
        myWumpusInfo.myParticleSystem.Play(false);
    }

    /// <summary>
    /// Clear then Pause removes particles already in flight, so none can hit the player after the
    /// state ends.
    /// </summary>
    public void leaveState() {
        //We stop the particle when he leaves the state
        myWumpusInfo.myParticleSystem.Clear(false);
        myWumpusInfo.myParticleSystem.Pause(false);
        myWumpusInfo.myParticleSystem.enableEmission = false;
    }

    public void setWumpusInfo(WumpusInfo myWumpusInfo) {
        this.myWumpusInfo = myWumpusInfo;
    }

    private void move() {
        // A new target is picked once within 2 units of the current one.
        if (myWumpusInfo.isNearTarget(myWumpusInfo.nextTargetPosition)) {
            setRandomNextTargetPosition();
        }

        Vector2 directionToTarget = myWumpusInfo.getDirectionToPosition(myWumpusInfo.nextTargetPosition);
        directionToTarget.Normalize(); //make magnitude of vector 1
        myWumpusInfo.myRigidbody.velocity = directionToTarget * myWumpusInfo.SPEED / 2;
    }

    private void setRandomNextTargetPosition() {
        // Targets fall inside a square 8 units wide around STARTING_COORDINATES: each axis adds an
        // offset in [-4, 4).
        float bounds = 4;
        myWumpusInfo.nextTargetPosition = 
            new Vector2(
                myWumpusInfo.STARTING_COORDINATES.x + ((float)rand.NextDouble() - 0.5f) * 2 * bounds,
                myWumpusInfo.STARTING_COORDINATES.y + ((float)rand.NextDouble() - 0.5f) * 2 * bounds
                );
    }

    void OnParticleCollision(GameObject other) {
        if (other.tag == "Player") {
            // Collisions can still arrive after a state change; acting only while in ECHOLOCATION
            // keeps SHOOT from being reloaded.
            if (getWumpusState() == WumpusState.ECHOLOCATION) {
                myWumpusInfo.setPlayerRigidbody(other.GetComponent<Rigidbody2D>());
                myWumpusInfo.setCurrWumpusState(WumpusState.SHOOT);
            }
        }
    }
}

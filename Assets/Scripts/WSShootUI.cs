/*
 * Drives the wumpus's shooting behaviour: each run it reads the player's motion, aims at a point
 * ahead of the player, and closes in until within range. Loading starts a repeating coroutine that
 * fires bursts toward that point; leaving destroys projectiles and stops the coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WSShootUI : MonoBehaviour, IWumpusState
{
    private static readonly WumpusState myWumpusState = WumpusState.SHOOT;

    private WumpusInfo myWumpusInfo;

    public WumpusState getWumpusState() {
        return myWumpusState;
    }

    public ProjectileInstantiatorUI myProjectile;

    public void runState() {
        // Needs the player rigidbody, which the echolocation particle hit sets before switching
        // here; refreshing first lets the target use this step's data.
        myWumpusInfo.setPlayerMovementInfo();
        extrapolateNextTargetPosition();
        move();
    }

    public void loadState() {
        extrapolateNextTargetPosition();
        StartCoroutine(shootAtTarget());
    }

    public void leaveState() {
        myProjectile.destroyAllProjectiles();
        StopAllCoroutines();
    }

    public void setWumpusInfo(WumpusInfo myWumpusInfo) {
        this.myWumpusInfo = myWumpusInfo;
    }

    [SerializeField]
    private readonly static float POSITION_EXTRAPOLATION_MULTIPLIER = 0.6f;
    [SerializeField]
    private readonly static float SHOOTING_RADIUS = 7;
    [SerializeField]
    private readonly static float WUMPUS_PROJECTILE_RADIUS = 1.2f;
    [SerializeField]
    private readonly static float PROJECTILE_SPEED = 6.5f;
    [SerializeField]
    private readonly static float SHOOT_WAIT_TIME = 0.2f;
    [SerializeField]
    private readonly static int MAX_PROJECTILES = 10;

    private void move() {
        Vector2 directionToTarget;
        //move closer to target position
        if (!myWumpusInfo.isNearTarget(myWumpusInfo.nextTargetPosition, SHOOTING_RADIUS)) {
            directionToTarget = getDirectionToNextPlayerPosition();
        } else {
            //stay put
            directionToTarget = new Vector2();
        }

        directionToTarget.Normalize(); //make magnitude of vector 1
        myWumpusInfo.myRigidbody.velocity = directionToTarget * myWumpusInfo.SPEED;
    }

    private Vector2 getDirectionToNextPlayerPosition() {
        return myWumpusInfo.getDirectionToPosition(myWumpusInfo.nextTargetPosition);
    }

    private void extrapolateNextTargetPosition() {
        // Leads the player: position (2,0) with velocity (5,0) gives (2,0) + (3,0) = (5,0).
        myWumpusInfo.nextTargetPosition =  //add scuffed buffer
            myWumpusInfo.lastPlayerPosition 
            + myWumpusInfo.lastPlayerVelocity * POSITION_EXTRAPOLATION_MULTIPLIER;
    }

    IEnumerator shootAtTarget() {
        /*shoot 3-9 projectiles, then wait
         */
        System.Random rand = new System.Random();
        // MAX_PROJECTILES - 3 is 7; Next(7) yields 0 to 6, then 3 is added.
        int wave = rand.Next(MAX_PROJECTILES - 3) + 3;

        for (int i = 0; i < wave; i++) {
            shootProjectile();
            yield return new WaitForSeconds(SHOOT_WAIT_TIME);
        }
        // Pauses 0.2 × 11 = 2.2 seconds between bursts, then a fresh coroutine repeats until
        // leaveState calls StopAllCoroutines.
        yield return new WaitForSeconds(SHOOT_WAIT_TIME * 11);

        StartCoroutine(shootAtTarget());
    }

    private void shootProjectile() {
        // Fires from the wumpus's position along the wumpus-to-target vector.
        myProjectile.shootProjectile(getDirectionToNextPlayerPosition(), 
                myWumpusInfo.getPosition(), 
                WUMPUS_PROJECTILE_RADIUS, 
                PROJECTILE_SPEED);
    }
}

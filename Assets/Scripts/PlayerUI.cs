using UnityEngine;

/// <summary>
/// MonoBehaviour on the player object: walks by the axes, wraps the Player's essence rules and
/// turns input and touches into the requests that GameControl polls each frame.
/// </summary>
public class PlayerUI : MonoBehaviour
{
    public readonly float SPEED = 5f;
    /// <summary>
    /// The room's centre, where the Wumpus starts and a bat leaves the player.
    /// </summary>
    public readonly Vector2 CENTER_COORDINATES = new Vector2(0f, -6f);

    private Player myPlayer = new Player();
    private Rigidbody2D myRigidbody;
    private bool isWumpusDefeated = false;

    private bool isAtDoor = false;
    private CaveDirection targetDoorDirection;
    private bool willEnter = false;
    private bool willTalisman = false;
    private bool willMakeTalisman = false;
    private bool willCollectRoomCoin = false;
    private bool willCollectWumpusOrb = false;

    // Awake is called when the script instance is being loaded
    void Awake()
    {
        myRigidbody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 direction = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
        direction.Normalize(); //make magnitude of vector 1
        myRigidbody.velocity = direction * SPEED;

        // A door is used only while the player stands at it.
        if (isAtDoor && Input.GetButtonDown("Enter"))
        {
            willEnter = true;
        }
        else if (isAtDoor && Input.GetButtonDown("Talisman"))
        {
            willTalisman = true;
        }
        if (Input.GetButtonDown("MakeTalisman"))
        {
            willMakeTalisman = myPlayer.makeTalisman(isWumpusDefeated);
        }
    }

    /* Starts the target door, the coin, the orb or a projectile hit from what the player touches */
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Door")
        {
            isAtDoor = true;
            targetDoorDirection = other.GetComponent<DoorUI>().getDirection();
        }
        else if (other.tag == "RoomCoin")
        {
            willCollectRoomCoin = true;
        }
        else if (other.tag == "WumpusOrb")
        {
            // The orb is the Wumpus's essence, so touching it counts the Wumpus as defeated.
            isWumpusDefeated = true;
            willCollectWumpusOrb = true;
        }
        else if (other.tag == "Projectile")
        {
            myPlayer.setProjectileHit();
            other.GetComponent<ProjectileUI>().destroyProjectile();
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Door")
        {
            isAtDoor = false;
        }
    }

    /* Call when the game restarts; the player starts at the room's centre */
    public void reset()
    {
        myPlayer.reset();
        setPositionToCenter();
        isWumpusDefeated = false;
    }

    /* Stops or enables the player's input and stops its movement */
    public void setUpdate(bool isEnabled)
    {
        enabled = isEnabled;
        myRigidbody.velocity = new Vector2();
    }

    public int getScore()
    {
        return myPlayer.getEssence(isWumpusDefeated);
    }

    public int getTalismans()
    {
        return myPlayer.getTalismans();
    }

    public int getTurns()
    {
        return myPlayer.getTurns();
    }

    public int getCoins()
    {
        return myPlayer.getCoins();
    }

    public bool canUseTalisman()
    {
        return myPlayer.canUseTalisman(isWumpusDefeated);
    }

    public void setTalismanDecrement()
    {
        myPlayer.setTalismanDecrement(isWumpusDefeated);
    }

    public void setCoinsIncrement()
    {
        myPlayer.setCoinsIncrement();
    }

    public void setTurnsIncrement()
    {
        myPlayer.setTurnsIncrement();
    }

    public CaveDirection getTargetDoorDirection()
    {
        return targetDoorDirection;
    }

    public void setPosition(Vector3 newPosition)
    {
        transform.position = newPosition;
    }

    public void setPositionToCenter()
    {
        transform.position = CENTER_COORDINATES;
    }

    public bool getWillEnter()
    {
        return willEnter;
    }

    public void setWillEnterFalse()
    {
        willEnter = false;
    }

    public bool getWillTalisman()
    {
        return willTalisman;
    }

    public void setWillTalismanFalse()
    {
        willTalisman = false;
    }

    public bool getWillMakeTalisman()
    {
        return willMakeTalisman;
    }

    public void setWillMakeTalismanFalse()
    {
        willMakeTalisman = false;
    }

    public bool getWillCollectRoomCoin()
    {
        return willCollectRoomCoin;
    }

    public void setWillCollectRoomCoinFalse()
    {
        willCollectRoomCoin = false;
    }

    public bool getWillCollectWumpusOrb()
    {
        return willCollectWumpusOrb;
    }

    public void setWillCollectWumpusOrbFalse()
    {
        willCollectWumpusOrb = false;
    }
}

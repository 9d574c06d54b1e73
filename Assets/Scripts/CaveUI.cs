using UnityEngine;

public class CaveUI : MonoBehaviour
{
    public GameObject myPlayer;
    public DoorUI[] myDoors;
    public TalismanUI myTalisman;
    public BatUI myBat;
    public WumpusUI myWumpus;
    public WumpusOrbUI myWumpusOrb;
    public MazeUI myMaze;
    public GameObject myCoin;

    public TextAsset caveConnectionText;
    public TextAsset[] caveMapsText;
    private Cave myCave;
    private SpriteSorter mySpriteSorter = new SpriteSorter();

    // Awake is called when the script instance is being loaded
    void Awake()
    {
        myCave = new Cave(caveConnectionText, caveMapsText);
        setCaveNumber();

        /* Initializes the priority ordering of the sprites */
        mySpriteSorter.addSprite(myCoin, false, false);
        // The orb and coin are fixed, so they are registered as not moving.
        mySpriteSorter.addSprite(myWumpusOrb.getGameObject(), false, false);
        mySpriteSorter.addSprite(myTalisman.getGameObject(), true, false);
        mySpriteSorter.addSprite(myBat.getGameObject(), true, false);
        mySpriteSorter.addSprite(myWumpus.getGameObject(), true, false);
        // The player is added last among moving sprites.
        mySpriteSorter.addSprite(myPlayer, true, false);
    }

    // Update is called once per frame
    void Update()
    {
        // Moving sprites are resorted each frame so overlaps follow their current positions.
        mySpriteSorter.updateMovingSpritesPosition();
    }

    /* Call when the game restarts */
    public void reset()
    {
        myWumpus.reset();
        myMaze.reset();
        // The sorter is reset along with the Wumpus so a new game starts with no leftover
        // temporary sprites.
        mySpriteSorter.reset();
    }

    /* Shows and instantiates the talisman in the chosen direction */
    public void placeTalisman(CaveDirection dir)
    {
        // The talisman appears in front of the door it is thrown through, not at the player.
        myTalisman.setActive(true, myDoors[(int)dir].getFrontCoordinates());
    }

    /* Triggers the making of a talisman just below the player */
    public void makeTalisman(Vector2 playerPosition)
    {
        // The 0.5 offset puts the crafted talisman just below the player, e.g. player at (2, 3)
        // gives (2, 2.5).
        myTalisman.triggerMakeTalisman(new Vector2(playerPosition.x, playerPosition.y - 0.5f));
    }

    /* Sets the cave map to a random number */
    public void setCaveNumber()
    {
        // Next(1, 6) returns 1 to 5 inclusive, so caveMapsText needs at least five entries.
        System.Random r = new System.Random();
        int caveMapNumber = r.Next(1, 6);
        myCave.setCaveNumber(caveMapNumber);
    }

    public int getCaveNumber()
    {
        return myCave.getCaveNumber();
    }

    public void setUpdate(bool isEnabled)
    {
        // Pausing disables this component and every child UI's Update together so nothing keeps
        // animating.
        enabled = isEnabled;
        foreach (DoorUI door in myDoors)
        {
            door.setUpdate(isEnabled);
        }
        myTalisman.setUpdate(isEnabled);
        myBat.setUpdate(isEnabled);
        myWumpus.setUpdate(isEnabled);
    }


    /* Unloads the item in the room */
    public void unloadRoom()
    {
        myTalisman.setActive(false);
        myCoin.SetActive(false);
        myWumpusOrb.setActive(false);
        myMaze.unloadMaze();
        // Temporary sprites belong to the room being left and are dropped before the next room
        // loads.
        mySpriteSorter.clearTempSpritesList();
    }

    /* Returns the in-game coordinates of the door the player will
     * enter in the CaveDirection they move in */
    public Vector3 getEntranceCoordinates(CaveDirection targetDirection)
    {
        // Opposite direction door
        return myDoors[(((int)targetDirection + 3) % 6)].getFrontCoordinates();
    }

    /* Returns the room number that is connected to the current 
     * room the player is in in the targetDirection */
    public int getAdjacentRoomNumber(int currRoomNumber, CaveDirection targetDirection)
    {
        return myCave.getAdjacentRoomNumber(currRoomNumber, targetDirection);
    }

    /* Returns the adjacent rooms connected to the room number */
    public int[] getAdjacentRooms(int currRoomNumber)
    {
        return myCave.getAdjacentRooms(currRoomNumber);
    }

    /* Checks if doors should be shown in the room and shows or
     * hides the doors */
    public void loadDoors(int playerLocation)
    {
        bool[] doorActivation = myCave.getActiveDoors(playerLocation);
        // The door loop runs only for a six-entry result; myDoors must have six doors in direction
        // order.
        if (doorActivation.Length == 6)
        {
            for (int i = 0; i < myDoors.Length; ++i)
            {
                myDoors[i].loadDoor(doorActivation[i]);
            }
        }
    }

    public void loadCoin(bool hasCoin)
    {
        myCoin.SetActive(hasCoin);
    }

    public void loadWumpusOrb(bool hasWumpusOrb)
    {
        myWumpusOrb.setActive(hasWumpusOrb);
    }

    public void destroyWumpusOrb()
    {
        myWumpusOrb.destroyWumpusOrb();
    }

    /* Shows and instantiates the bat */
    public void loadBat(bool isActive)
    {
        myBat.setActive(isActive);
    }

    /* Shows and instantiates the maze */
    public void loadMaze()
    {
        myMaze.loadMaze();
    }

    /* Shows and instantiates the wumpus*/
    public void loadNewWumpusEncounter()
    {
        // A new encounter uses the Wumpus's default position.
        myWumpus.setPosition();
        myWumpus.loadNewWumpusEncounter();
    }

    public void loadContinueWumpusEncounter(CaveDirection oldTargetDoorDirection)
    {
        // A chasing Wumpus appears at the door the player entered through.
        myWumpus.setPosition(getEntranceCoordinates(oldTargetDoorDirection));
        myWumpus.loadContinueWumpusEncounter();
    }

    public void unloadWumpus()
    {
        myWumpus.unloadWumpus();
    }

    public void endWumpusEncounter()
    {
        myWumpus.endEncounter();
    }
}

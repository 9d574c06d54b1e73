using System.Collections;
using UnityEngine;

public class GameControl : MonoBehaviour
{
    private string playerUsername = "Exorcist";
    private GameLocation myGameLocation = new GameLocation();
    private HighScore myHighScore = new HighScore();
    private EncounterState encounterState;

    public MainControl myMainControl;
    public AudioSource myAudioSource;
    public PlayerUI myPlayer;
    public CaveUI myCave;
    public HudUI myHUD;
    public RoomInfoUI myRoomInfo;

    private CaveDirection lastEntrance;
    private bool isMakingTalisman = false;
    private bool isRunningGame = false;
    private bool isPaused = false;
    private bool willEndTheGame = false;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Order matters: essence is checked first so a zero score ends the game before any door or
        // item acts this frame.
        checkEssence();
        checkCaveDoors();
        checkRoomItems();
        checkMakeTalisman();
        updateDisplay();
    }

    /* Reloads the game */
    private void reset()
    {
        encounterState = EncounterState.NORMAL;
        myPlayer.reset();
        myCave.reset();
        myGameLocation.reset();
        lastEntrance = CaveDirection.N;
        isMakingTalisman = false;
        willEndTheGame = false;
    }

    /* Stops or enables all movements and updates in the game */
    private void setUpdate(bool isEnabled)
    {
        myPlayer.setUpdate(isEnabled);
        myCave.setUpdate(isEnabled);
        myHUD.setUpdate(isEnabled);
        enabled = isEnabled;
    }

    public bool getIsPaused()
    {
        return isPaused;
    }

    public bool getIsRunningGame()
    {
        return isRunningGame;
    }

    public ScoreInfo[] getHighScores()
    {
        return myHighScore.getPlayerHighScores();
    }

    /* Checks if player has no more essence and runs a lost game */
    private void checkEssence()
    {
        // willEndTheGame stops the lost-game run from starting again every frame while the end
        // screen coroutine waits.
        if (myPlayer.getScore() <= 0 && !willEndTheGame)
        {
            runLostGame();
        }
    }

    private void updateDisplay()
    {
        /* Update HUD */
        myHUD.updateDisplay(myPlayer.getTalismans(), myPlayer.getTurns(), myPlayer.getScore());
        myHUD.updateRoomNumber(myGameLocation.getPlayerLocation());

        /* Update RoomInfo */
        myRoomInfo.updateRoomText(myGameLocation.getHazardWarnings(myCave.getAdjacentRooms(myGameLocation.getPlayerLocation())));
    }

    /* Checks if player is trying to enter a door or throw a talisman */
    private void checkCaveDoors()
    {
        if (myPlayer.getWillEnter())
        {
            enterNewRoom();
            // The enter flag is cleared after moving so one press moves exactly one room.
            myPlayer.setWillEnterFalse();
        }
        else if (myPlayer.getWillTalisman())
        {
            // The throw request is cleared even when no talisman can be used, so it is not retried
            // next frame.
            if (myPlayer.canUseTalisman())
            {
                StartCoroutine(runTalisman());
            }
            myPlayer.setWillTalismanFalse();
        }
    }

    /* Checks if player is trying to make a talisman */
    private void checkMakeTalisman()
    {
        if (myPlayer.getWillMakeTalisman() && !isMakingTalisman)
        {
            // Set before starting the coroutine so later frames do not start a second one.
            isMakingTalisman = true;
            StartCoroutine(runMakeTalisman());
        }
    }

    /* Runs the make talisman animation */
    private IEnumerator runMakeTalisman()
    {
        float animationTime = 1;

        // Player input is frozen for the one-second crafting animation.
        myPlayer.setUpdate(false);
        myCave.makeTalisman(myPlayer.transform.position);
        yield return new WaitForSeconds(animationTime);
        myPlayer.setUpdate(true);
        isMakingTalisman = false;
        // The request is cleared only at the end so it cannot re-trigger mid-animation.
        myPlayer.setWillMakeTalismanFalse();
    }

    /* Runs the talisman animation */
    private IEnumerator runTalisman()
    {
        float animationTime = 1.6f;

        myPlayer.setUpdate(false);
        // The talisman is spent and its target fixed before waiting, so moving afterward cannot
        // change which room is hit.
        myPlayer.setTalismanDecrement();
        int talismanIntendedRoom = myCave.getAdjacentRoomNumber(myGameLocation.getPlayerLocation(),
            myPlayer.getTargetDoorDirection());
        myCave.placeTalisman(myPlayer.getTargetDoorDirection());

        yield return new WaitForSeconds(animationTime);
        myPlayer.setUpdate(true);

        /* If talisman defeats Wumpus */
        if (myGameLocation.hasWumpus(talismanIntendedRoom))
        {
            runDefeatedWumpus();
        }
    }

    /* Runs defeat Wumpus procedure that moves Wumpus corpse to current room
     * and places in the cave the wumpus orb that wins the game */
    private void runDefeatedWumpus()
    {
        encounterState = EncounterState.DEFEATED_WUMPUS;
        // Hazards are cleared on defeat, so later rooms load only the orb.
        myGameLocation.setDefeatedWumpusLocation();
    }

    /* Check if player is trying to grab the wumpus orb or a coin in the room */
    private void checkRoomItems()
    {
        /* Collected a Coin in the room */
        if (myPlayer.getWillCollectRoomCoin())
        {
            myGameLocation.setCurrRoomCoinFalse();
            myPlayer.setCoinsIncrement();
            myCave.loadCoin(false);
            myPlayer.setWillCollectRoomCoinFalse();
        }

        /* Player collects the wumpus orb and runs the game won procedure */
        if (myPlayer.getWillCollectWumpusOrb() && !willEndTheGame)
        {
            myPlayer.setWillCollectWumpusOrbFalse();
            myCave.destroyWumpusOrb();
            runWonGame();
        }
    }

    /* Runs the procedure for when Player is entering a new room in the cave */
    private void enterNewRoom()
    {
        // Unloading also moves the player, so loadNewRoom then sees the new room.
        unloadRoom();
        loadNewRoom();
    }

    /* Unloads the objects in the room */
    private void unloadRoom()
    {
        myCave.unloadRoom();
        // The new room comes from the current room and the chosen door, and must be set before
        // lastEntrance and the position.
        myGameLocation.setPlayerLocation(myCave.getAdjacentRoomNumber(myGameLocation.getPlayerLocation(),
            myPlayer.getTargetDoorDirection()));
        lastEntrance = myPlayer.getTargetDoorDirection();
        // The player is placed at the opposite door of the new room.
        myPlayer.setPosition(myCave.getEntranceCoordinates(myPlayer.getTargetDoorDirection()));
        myPlayer.setTurnsIncrement();
    }

    /* Loads the objects in the room */
    private void loadNewRoom()
    {
        myCave.loadDoors(myGameLocation.getPlayerLocation());
        myCave.loadCoin(myGameLocation.getCurrRoomCoin());
        if (encounterState != EncounterState.DEFEATED_WUMPUS)
        {
            loadCaveHazardsAndWumpus();
        }
        else // Wumpus is dead, only load Wumpus orb
        {
            myCave.loadWumpusOrb(myGameLocation.hasWumpusOrb());
        }
        // Refreshes the hazard warnings after a bat move or Wumpus change.
        updateDisplay();   // Update for Wumpus & Bat
    }

    /* Loads hazards based on player location */
    private void loadCaveHazardsAndWumpus()
    {
        // A running chase restarts by name; StopCoroutine(string) only stops routines started by
        // string.
        if(encounterState == EncounterState.WUMPUS_RUNNING)
        {
            StopCoroutine("runContinueWumpusEncounter");
            StartCoroutine("runContinueWumpusEncounter");
        }
        else if (myGameLocation.hasWumpus())
        {
            runWumpusEncounter();
        }
        else if (encounterState == EncounterState.NORMAL)
        {
            if (myGameLocation.hasBat())
            {
                StartCoroutine(runBatEncounter());
            }
            else if (myGameLocation.hasPit())
            {
                runPitEncounter();
            }
        }
    }

    /* Runs the bat encounter procedure if the player enters a room with bats */
    private IEnumerator runBatEncounter()
    {
        encounterState = EncounterState.BAT_RUNNING;
        myPlayer.setUpdate(false);
        myCave.loadBat(true);
        // The room swap happens while the screen is black.
        yield return StartCoroutine(myHUD.fadeToBlack());
        myCave.unloadRoom();
        myPlayer.setTurnsIncrement();
        // The player goes to the bat's new empty room; the player is carried there, not moved by a
        // door.
        myGameLocation.moveBatAndPlayer();
        // Reloading here can start a Wumpus chase or a pit if the new room has one.
        loadNewRoom();
        myPlayer.setPositionToCenter();
        myCave.loadBat(false);
        yield return StartCoroutine(myHUD.fadeToTransparent());
        myPlayer.setUpdate(true);
        // The second move sends the bat elsewhere so the player does not land on it again.
        myGameLocation.moveBat();
        encounterState = EncounterState.NORMAL;
    }

    /* Runs the maze encounter procedure if the player enters a room with a pit */
    private void runPitEncounter()
    {
        myCave.loadMaze();
    }

    /* Runs the Wumpus encounter procedure if the player enters a room with the Wumpus */
    private void runWumpusEncounter()
    {
        encounterState = EncounterState.WUMPUS_RUNNING;
        myCave.loadNewWumpusEncounter();
    }

    /* Runs the continue Wumpus encounter procedure if the player goes back to the cave
     * after an encounter */
    private IEnumerator runContinueWumpusEncounter()
    {
        encounterState = EncounterState.WUMPUS_RUNNING;
        myCave.unloadWumpus();

        // The chase goes on if the player shares the Wumpus room or is in the room the Wumpus
        // reaches through lastEntrance; checked again after the wait.
        if (myGameLocation.hasWumpus()
            || myGameLocation.getPlayerLocation()
            == myCave.getAdjacentRoomNumber(myGameLocation.getWumpusLocation(), 
            lastEntrance))
        {
            yield return new WaitForSeconds(WumpusInfo.WUMPUS_WAIT_TIME);

            if (myGameLocation.hasWumpus()
                || myGameLocation.getPlayerLocation()
                == myCave.getAdjacentRoomNumber(myGameLocation.getWumpusLocation(), 
                lastEntrance))
            {
                // The Wumpus follows into the player's room and appears at the door used.
                myGameLocation.setWumpusToPlayerLocation();
                myCave.loadContinueWumpusEncounter(lastEntrance);
            }
            else
            {
                endWumpusEncounter();
            }
        }
        else
        {
            endWumpusEncounter();
        }
    }

    /* Sets the Wumpus encounter to normal */
    private void endWumpusEncounter()
    {
        myCave.endWumpusEncounter();
        encounterState = EncounterState.NORMAL;
    }

    /* Runs the won game procedure */
    private void runWonGame()
    {
        // Set first so checkEssence and checkRoomItems cannot start another end sequence.
        willEndTheGame = true;
        ScoreInfo playerScore = new ScoreInfo();
        playerScore.setScoreInfo(playerUsername, myPlayer.getTurns(),
            myPlayer.getCoins(), myPlayer.getTalismans(), true, myCave.getCaveNumber(), myPlayer.getScore());
        StartCoroutine(runEndGame(playerScore));
        Debug.Log("Won the game");
    }

    /* Runs the lost game procedure */
    public void runLostGame()
    {
        willEndTheGame = true;
        ScoreInfo playerScore = new ScoreInfo();
        playerScore.setScoreInfo(playerUsername, myPlayer.getTurns(),
            myPlayer.getCoins(), myPlayer.getTalismans(), false, myCave.getCaveNumber(), myPlayer.getScore());
        StartCoroutine(runEndGame(playerScore));
        Debug.Log("Lost the game");
    }

    /* Runs the end game or end round screen procedure and shows the high scores */
    private IEnumerator runEndGame(ScoreInfo playerScore)
    {
        // A two-second pause before the fade lets the last action be seen.
        yield return new WaitForSeconds(2);
        yield return StartCoroutine(myHUD.fadeToBlack());

        // The game is reset under the black screen, then paused so nothing plays behind the end
        // screen.
        reset();
        myAudioSource.Stop();
        pauseGame();
        isRunningGame = false;
        myHighScore.addNewScoreInfo(playerScore);
        myMainControl.showEndScreen(playerScore);

        yield return StartCoroutine(myHUD.fadeToTransparent());
    }

    /* Runs the start game procedure */
    public void createNewGame(string username)
    {
        playerUsername = username;
        // A new random map is chosen before reset places the player and hazards.
        myCave.setCaveNumber();
        myAudioSource.Stop();
        myAudioSource.Play();
        reset();
        // The first room is loaded so doors, coin and hazards show at once.
        loadNewRoom();
        isRunningGame = true;
    }

    public void pauseGame()
    {
        // The guard stops repeated pauses from pausing audio twice; the flag is always set.
        if (!isPaused)
        {
            setUpdate(false);
            myAudioSource.Pause();
        }
        isPaused = true;
    }

    public void unpauseGame()
    {
        if (isPaused)
        {
            setUpdate(true);
            myAudioSource.UnPause();
        }
        isPaused = false;
    }
}

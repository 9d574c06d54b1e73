using System;

public class GameLocation
{
    /// <summary>
    /// Must equal Cave's room count; rooms are zero-based 0 to 29.
    /// </summary>
    private static readonly int NUMBER_OF_ROOMS = 30;
    private static readonly int NUMBER_OF_HAZARDS = 2;

    private int caveEntranceLocation;
    private int playerLocation;

    private Wumpus wumpus;              // 1
    private int defeatedWumpusLocation;

    /* Order of hazards is all PITS, all BATS */
    private Hazard[] hazards = new Hazard[NUMBER_OF_HAZARDS * 2];    // 4

    private Random gen = new Random();
    private bool[] roomCoins = new bool[NUMBER_OF_ROOMS];

    public GameLocation()
    {
        reset();
    }

    public void reset()
    {
        // The entrance is a random room 0 to 29, and the player starts there.
        caveEntranceLocation = gen.Next(NUMBER_OF_ROOMS);
        playerLocation = caveEntranceLocation;
        // The Wumpus starts at room 0 only until placed below; isRoomEmpty also treats room 0 as
        // taken meanwhile.
        wumpus = new Wumpus(0);

        for (int i = 0; i < NUMBER_OF_HAZARDS; i++)        // Place Pits
        {
            // Every hazard starts at room 0 until all exist, so isRoomEmpty can read each one.
            Hazard pit = new Hazard(0, true);
            hazards[i] = pit;
        }
        for (int i = NUMBER_OF_HAZARDS; i < NUMBER_OF_HAZARDS * 2; i++)    // Place Bats
        {
            Hazard bat = new Hazard(0, false);
            hazards[i] = bat;
        }
        // Each hazard gets a room free of other hazards, the player and the entrance.
        for (int i = 0; i < hazards.Length; i++)
        {
            hazards[i].setLocation(getEmptyRoom());
        }

        // The Wumpus is placed last so it avoids all hazards.
        wumpus.setLocation(getEmptyRoom());

        // -1 marks no corpse, which never matches a real room.
        defeatedWumpusLocation = -1;
        loadRoomCoins();
    }

    public bool hasWumpusOrb()
    {
        // True only after a defeat, in the room where the Wumpus died.
        return defeatedWumpusLocation == playerLocation;
    }

    /* Places the Wumpus corpse where the Wumpus was and hides the hazards */
    public void setDefeatedWumpusLocation()
    {
        defeatedWumpusLocation = wumpus.getLocation();
        hideHazards();
    }

    /* Hide Bats, Pits, and Wumpus*/
    private void hideHazards()
    {
        for (int i = 0; i < NUMBER_OF_HAZARDS * 2; i++)
        {
            // -1 moves every hazard off the map so no checks or warnings match.
            hazards[i].setLocation(-1);
        }
        wumpus.setLocation(-1);
    }

    private bool isRoomEmpty(int n)
    {
        for (int i = 0; i < hazards.Length; i++)
        {
            if (hazards[i].getLocation() == n)
            {
                return false;
            }
        }
        if (playerLocation == n)
        {
            return false;
        }
        if (caveEntranceLocation == n)
        {
            return false;
        }
        if (wumpus.getLocation() == n)
        {
            return false;
        }
        return true;
    }

    private int getEmptyRoom()
    {
        // Retries at random until a free room turns up; this relies on free rooms remaining.
        int location = gen.Next(NUMBER_OF_ROOMS);
        while (!isRoomEmpty(location))
        {
            location = gen.Next(NUMBER_OF_ROOMS);
        }
        return location;
    }

    /* Returns the current room of the hazard at the index */
    public int getHazardLocation(int i)
    {
        return hazards[i].getLocation();
    }

    /* Returns the current room that the Wumpus is in */
    public int getWumpusLocation()
    {
        return wumpus.getLocation();
    }

    /* Sets the location of the Wumpus to the room the player is in*/
    public void setWumpusToPlayerLocation()
    {
        wumpus.setLocation(playerLocation);
    }

    /* Returns the Player location */
    public int getPlayerLocation()
    {
        return playerLocation;
    }

    /* Sets the Player location */
    public void setPlayerLocation(int roomNumber)
    {
        playerLocation = roomNumber;
    }   

    public bool getCurrRoomCoin()
    {
        return roomCoins[playerLocation];
    }

    public void setCurrRoomCoinFalse()
    {
        roomCoins[playerLocation] = false;
    }

    /* Moves Bat and returns the bat that was moved */
    public int moveBat()
    {
        for (int i = NUMBER_OF_HAZARDS; i < NUMBER_OF_HAZARDS * 2; i++)
        {
            // Only the first bat in the player's room is moved; -1 when no bat is there.
            if (playerLocation == hazards[i].getLocation())
            {
                hazards[i].setLocation(getEmptyRoom());
                return i;
            }
        }
        return -1;
    }

    public void moveBatAndPlayer()
    {
        int indexBatMoved = moveBat();
        // Must only run when a bat shares the player's room, since -1 would index out of range.
        playerLocation = hazards[indexBatMoved].getLocation();
    }

    /* Returns true if Player enters room with pit */
    public bool hasPit()
    {
        for (int i = 0; i < NUMBER_OF_HAZARDS; i++)
        {
            if (hazards[i].getLocation() == playerLocation)
            {
                return true;
            }
        }
        return false;
    }

    /* Check if the player enters a room with a bat */
    public bool hasBat()
    {
        for (int i = NUMBER_OF_HAZARDS; i < NUMBER_OF_HAZARDS * 2; i++)
        {
            if (hazards[i].getLocation() == playerLocation)
            {
                return true;
            }
        }
        return false;
    }

    /* Checks if player enters a room with a Wumpus */
    public bool hasWumpus()
    {
        if (playerLocation == wumpus.getLocation())
        {
            return true;
        }
        return false;
    }

    public bool hasWumpus(int roomNumber)
    {
        if(roomNumber == wumpus.getLocation())
        {
            return true;
        }
        return false;
    }

    /* Returns a string of the hazard warnings surrounding the player location */
    public string getHazardWarnings(int[] adjacentRooms)
    {
        string hazardWarnings = "";
        for (int i = 0; i < adjacentRooms.Length; i++)
        {
            //Check for Wumpus
            if (adjacentRooms[i] == wumpus.getLocation())
            {
                hazardWarnings += "I smell a Wumpus\n";
            }

            // Check Pits and Bats
            for (int j = 0; j < hazards.Length; j++)
            {
                // Each warning text is added once however many adjacent rooms trigger it.
                if (adjacentRooms[i] == hazards[j].getLocation() 
                    && !hazardWarnings.Contains(hazards[j].getWarning()))
                {
                    hazardWarnings += hazards[j].getWarning();
                }
            }
        }
        // No warnings gives null rather than an empty string.
        if (hazardWarnings.Length == 0)
        {
            return null;
        }
        return hazardWarnings;
    }

    /* Places a coin in every room of the cave */
    private void loadRoomCoins()
    {
        // Every room starts with a coin, the start room included.
        roomCoins = fillBoolArray(roomCoins, true);
    }

    private static bool[] fillBoolArray(bool[] array, bool b)
    {
        for(int i = 0; i < array.Length; ++i)
        {
            array[i] = b;
        }
        return array;
    }
}

using System;
using UnityEngine;

public class Cave
{
    private static int NUMBER_OF_ROOMS = 30;
    private static int NUMBER_OF_CONNECTIONS = 6;

    private TextAsset caveConnectionText;
    private TextAsset[] caveMapsText;

    private CaveDirection[][] tunnelDirections = new CaveDirection[NUMBER_OF_ROOMS][];
    private int[,] caveConnections = new int[NUMBER_OF_ROOMS, NUMBER_OF_CONNECTIONS];
    private int caveMapNumber = 1;

    public Cave(TextAsset cct, TextAsset[] cmt)
    {
        this.caveConnectionText = cct;
        this.caveMapsText = cmt;
        setCaveNumber(1);
    }

    /* Sets the cave number to the given number and loads the corresponding cave */
    public void setCaveNumber(int caveNumber)
    {
        this.caveMapNumber = caveNumber;
        loadCaveConnections();
        loadCaveMap();
    }

    public int getCaveNumber()
    {
        return caveMapNumber;
    }

    /* Loads the connections between each room in the cave */
    private void loadCaveConnections()
    {
        // Each of the first 30 lines holds exactly six comma-and-space separated room numbers,
        // indexed by CaveDirection.
        string[] lines = caveConnectionText.ToString().Split(new string[] { "\n" }, StringSplitOptions.None);

        // Rows are read by zero-based room number, so row 0 is room 0; fewer than 30 lines throws.
        for (int i = 0; i < NUMBER_OF_ROOMS; i++)
        {
            string[] split = lines[i].Split(new string[] { ", " }, StringSplitOptions.None);

            for (int j = 0; j < NUMBER_OF_CONNECTIONS; j++)
            {
                // Parse throws on a malformed entry, so a stray "\r" or missing field stops
                // loading.
                caveConnections[i, j] = Int32.Parse(split[j]);
            }
        }
    }

    /* Loads the direction of the tunnels in each room of the cave */
    private void loadCaveMap()
    {
        // Map numbers start at 1, so map 1 reads caveMapsText[0].
        string[] lines = caveMapsText[caveMapNumber - 1].ToString().Split(new string[] { "\n" }, StringSplitOptions.None);

        for (int i = 0; i < NUMBER_OF_ROOMS; i++)
        {
            string[] split = lines[i].Split(new string[] { ", " }, StringSplitOptions.None);

            // Rooms may list any number of tunnel directions, so each row is sized to its own
            // line.
            tunnelDirections[i] = new CaveDirection[split.Length];
            for (int j = 0; j < split.Length; j++)
            {
                tunnelDirections[i][j] = (CaveDirection)Int32.Parse(split[j]);
            }
        }
    }

    /* Returns the room numbers connected to the current room number */
    public int[] getAdjacentRooms(int currRoomNumber)
    {
        int[] adjacentRooms = new int[NUMBER_OF_CONNECTIONS];

        for (int i = 0; i < NUMBER_OF_CONNECTIONS; i++)
        {
            adjacentRooms[i] = getAdjacentRoomNumber(currRoomNumber, (CaveDirection)i);
        }
        return adjacentRooms;
    }

    /* Returns an array of booleans where true is at the index of a
     * tunnel entrance in the room number */
    public bool[] getActiveDoors(int currRoomNumber)
    {
        bool[] activeDoors = new bool[NUMBER_OF_CONNECTIONS];

        // Each listed direction turns on its door; values must be 0 to 5 or this indexes past the
        // array.
        foreach (CaveDirection i in tunnelDirections[currRoomNumber])
        {
            activeDoors[(int)i] = true;
        }
        return activeDoors;
    }

    /* Checks if a tunnel exists in the room number */
    public bool hasTunnel(int roomNumber, CaveDirection dir)
    {
        // Here the room number is one-based, unlike getActiveDoors and getAdjacentRoomNumber,
        // which index by zero-based room.
        for (int i = 0; i < tunnelDirections[roomNumber - 1].Length; i++)
        {
            if (tunnelDirections[roomNumber - 1][i].Equals(dir))
            {
                return true;
            }
        }
        return false;
    }

    /* Returns the room number connected to the room in this 
     * CaveDirection */
    public int getAdjacentRoomNumber(int roomNumber, CaveDirection dir)
    {
        // No check for open tunnels; this returns the linked room even where no door is shown.
        return caveConnections[roomNumber, (int)dir];
    }
}

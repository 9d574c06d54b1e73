using System.Collections.Generic;
using UnityEngine;
public class MazeUI : MonoBehaviour
{
    private Maze myMaze = new Maze();
    private SpriteSorter mySpriteSorter = new SpriteSorter();
    /// <summary>
    /// Indexed by (int)WallDirection. Only entries 2 and 3 are ever instantiated, so those two must
    /// be set.
    /// </summary>
    public GameObject[] WallPrefabs = new GameObject[4];
    private List<GameObject> temporaryListForMazeWalls = new List<GameObject>();
    private bool isLoaded;

    private void Awake()
    {
    }

    public void reset()
    {
        unloadMaze();
        isLoaded = false;
    }

    public void setUpdate(bool isEnabled)
    {
        enabled = isEnabled;
    }

    /// <summary>
    /// using a grid of mazeCells accepted from Maze.cs
    /// loads the cave by instantiating the correct wallPrefabs at the correct locations
    /// </summary>
    public void loadMaze()
    {
        //loads the maze itself and retrieves the pointer to the maze
        myMaze.loadMaze();
        // Each interior wall is stored on both cells, as d on one and the opposite of d on the
        // other. Opposites differ by 2, so exactly one of each pair is 2 or 3, and drawing only
        // indices 2 and 3 places every shared wall once. The loops use 11 and 16 literally, so
        // they must match Maze's NumRows and NumCols. Column j maps to x = -8 + j and row i to y =
        // -1 - i: columns 0..15 span x -8..7 and rows 0..10 span y -1..-11.
        MazeCell[,] mazeGrid = myMaze.getMazeGrid();
        //constructs the maze walls by row
        for (int i = 0; i < 11; i++)
        {
            //constructs the maze walls by col
            for (int j = 0; j < 16; j++)
            {
                //the row and col of an empty cell will be empty to do not add any walls
                //at the occupied cells we start adding walls
                if (myMaze.isWithinBounds(i, j))
                {
                    //we start at two because the first two walls should be removed anyway
                    for (int walls = 2; walls < 4; walls++)
                    {
                        //if the wall is not supposed to be removed add a wall
                        if (mazeGrid[i, j].getWall((WallDirection)walls))
                        {
                            //instantiates the maze walls using methodic math to place the walls correctly
                            temporaryListForMazeWalls.Add(Instantiate(WallPrefabs[walls], new Vector3(-8 + j,
                                                                                                        -1 - i,
                                                                                                        0),
                                                                                                        transform.rotation));
                        }
                    }
                }
            }
        }
        // Runs after every wall exists, so the sorter receives the full set.
        addMazeSpritesToSpriteSorter();
        // unloadMaze only destroys walls while this is true.
        isLoaded = true;
    }

    //destroy objects when returning back to main menu
    public void unloadMaze()
    {
        if (isLoaded)
        {
            //accesses the list of the maze sprites
            for (int i = 0; i < temporaryListForMazeWalls.Count; i++)
            {
                Destroy(temporaryListForMazeWalls[i]);
            }
            //empty the list after it has been destroyed
            temporaryListForMazeWalls.Clear();
            isLoaded = false;
        }
    }

    /// <summary>
    /// after the maze has been built add all the sprites that make up the map to the spriteSorter class
    /// </summary>
    private void addMazeSpritesToSpriteSorter()
    {
        //accesses the list of the maze sprites
        for (int i = 0; i < temporaryListForMazeWalls.Count; i++)
        {
            //gets the sprite of the end of a list of walls and sends it to the spriteSorter class for
            //sorting
            mySpriteSorter.addStaticMazeSprite(temporaryListForMazeWalls[i]);
        }
    }
}

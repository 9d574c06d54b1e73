using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class will represent a mazeGrid
/// The mazeGrid consists of 11 rows and 16 columns
/// Each cell will have four walls that can be removed
/// Maze will look like this:
///    [ ] []=0   [] []=1
///   [] [] []=2 [] [] []=3
/// [] [] [] [] [] [] [] []=4
/// [] [] [] [] [] [] [] []
/// [] [] [] [] [] [] [] []
/// [] [] [] [] [] [] [] []
/// [] [] [] [] [] [] [] []=5
///   [] [] [] [] [] [] []=6
///    [] [] [] [] [] []=7
///     [] [] [] [] []=8
///      [] [] [] []=9
///       [] [] []=10
/// </summary>

public class Maze
{
    /// <summary>
    /// Only 136 of the 176 slots are cells. GetColBounds decides which, and the rest stay null.
    /// </summary>
    private const int NumRows = 11;
    private const int NumCols = 16;
    private const int GridIndent = 4;

    private static Direction[] directions = { Direction.North, Direction.East, Direction.South, Direction.West };

    private MazeCell[,] mazeGrid;
    private const int OutOfBounds = -1;

    System.Random rand = new System.Random();

    /// <summary>
    /// visited marks a cell once it has entered the frontier, and inMaze marks it once it has been
    /// taken off and joined. A cell can be visited but not yet in the maze.
    /// </summary>
    List<int> frontier = new List<int>();
    BitArray visited = new BitArray(NumRows * NumCols);
    BitArray inMaze = new BitArray(NumRows * NumCols);

    public Maze()
    {
        //initializes a new 2 dimensional array of MazeCells
        mazeGrid = new MazeCell[NumRows, NumCols];
    }

    /// <summary>
    /// Each cell taken from the frontier after the first opens exactly one wall to a neighbour
    /// already in the maze. The passages therefore form a tree: every two cells are linked by a
    /// single path and there are no loops.
    /// </summary>
    public void loadMaze()
    {
        resetMaze();
        //pick a random row
        int randomRow = rand.Next(0, NumRows);
        //get the bounds of that row
        int[] bounds = GetColBounds(randomRow);
        //pick a random column within the bounds
        int randomCol = rand.Next(bounds[0], bounds[1] + 1);
        //find the cell in the 2 dimensional array by converting the random row and col into a number between 0 - 175
        int randomCellLocation = getCellLocation(randomRow, randomCol);
        //add the cell location to the frontier
        frontier.Add(randomCellLocation);
        //mark the cell as having been visited before
        visited[randomCellLocation] = true;
        // The loop only ends with the frontier empty, which is why resetMaze does not need to
        // clear it.
        while (frontier.Count > 0)
        {
            //pick a random cell from the frontier
            int randFrontierIndex = rand.Next(0, frontier.Count);
            //get the cellNumber from the frontier
            int cellNumber = frontier[randFrontierIndex];
            //get the row of the cell from the frontier
            int cellRow = getRow(cellNumber);
            //get the col of the cell from the frontier
            int cellCol = getCol(cellNumber);

            MazeCell myCell = new MazeCell();
            mazeGrid[cellRow, cellCol] = myCell;

            //put the cell in the grid
            inMaze[cellNumber] = true;
            //remove the cell from the frontier
            frontier.RemoveAt(randFrontierIndex);
            // joined limits the cell to one opening into the maze. The random start direction
            // decides which in-maze neighbour gets it.
            bool joined = false;
            //compute a random starting direction
            int randomDirection = rand.Next(0, Direction.numDirections);
            //loop through the directions
            for (int i = randomDirection; i < randomDirection + Direction.numDirections; i++)
            {
                //we use the mod operator with numDirections so that all directions are checked from our start location
                Direction currentDirection = directions[i % Direction.numDirections];
                //get the neighbor in a specific direction - either valid neighbor location or out of bounds constant
                int neighborLocation = getNeighborLocation(cellRow, cellCol, currentDirection.directionVector);
                //if the neighbor location is in bounds
                if (neighborLocation != OutOfBounds)
                {
                    //if we haven't already visited this neighbor
                    if (!visited[neighborLocation])
                    {
                        //mark the cell as having been visited before
                        visited[neighborLocation] = true;
                        //add the cell to the frontier
                        frontier.Add(neighborLocation);
                    }
                    else if (!joined)
                    {
                        // This slot may still be null while the neighbour is only on the frontier.
                        // It is used only after inMaze confirms the cell exists.
                        MazeCell neighbor = mazeGrid[getRow(neighborLocation), getCol(neighborLocation)];
                        //if the cell is a member of the maze
                        if (inMaze[neighborLocation])
                        {
                            //remove the wall of the current cell
                            myCell.removeWall(currentDirection.wallDirection);
                            //remove the wall in the opposite direction of the neighbor
                            neighbor.removeWall(currentDirection.OppositeWallDirection());
                            joined = true;
                        }
                    }
                }
            }
        }
        //For each cell, remove walls outside of the maze to make a circular maze
        for (int r = 0; r < NumRows; r++)
        {
            for (int c = 0; c < NumCols; c++)
            {
                // Slots outside the row bounds are null here. removeEdgeWalls only touches cells
                // whose column lies within the bounds.
                removeEdgeWalls(mazeGrid[r, c], r, c);
            }
        }
    }

    public MazeCell[,] getMazeGrid()
    {
        return mazeGrid;
    }

    /// <summary>
    /// getter for whether or not the desired row and colum is within the bounds of the maze
    /// </summary>
    /// <param name="row"></param>
    /// <param name="col"></param>
    /// <returns>returns whether or not the desired row and column is within the bounds of the maze</returns>
    public bool isWithinBounds(int row, int col)
    {
        // Rows outside 0 to 10 are rejected before GetColBounds, whose formulas only fit that
        // range.
        if (row >= 0 && row < NumRows)
        {
            int[] bounds = GetColBounds(row);
            if (col >= bounds[0] && col <= bounds[1])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// resets the maze so a new maze can be created
    /// empties the conatiners that were used to create an old maze
    /// and sets all cells to null (empty)
    /// </summary>
    private void resetMaze()
    {
        visited.SetAll(false);
        inMaze.SetAll(false);
        // Every slot becomes null, and slots outside the bounds are never refilled.
        Array.Clear(mazeGrid, 0, mazeGrid.Length);
    }

    /// <summary>
    /// returns the bounds of the desired row as an array of two ints
    /// </summary>
    /// <param name="row"></param>
    /// <returns>returns an array containing the smallest possible col and the largest possible col in the given row</returns>
    private int[] GetColBounds(int row)
    {
        int[] bounds = new int[2]; //an array to store the bounds of the given row
        // Rows 0-3 and 7-10 mirror each other, and rows 4-6 span all 16 columns. Each row is
        // centred, so its end is NumCols - 1 - start. For example, row 0 gives 4..11 and row 3
        // gives 1..14. Row 7 gives 4 - (11 - 7) + 1 = 1, so 1..14, and row 10 gives 4..11.
        if (row < GridIndent)
        {
            bounds[0] = GridIndent - row; //Calculates the beginning of given row (the minimum)

            //Calculates the end of given row (the maximum)
            bounds[1] = NumCols - bounds[0] - 1;
        }
        else if (row < 7)
        {
            //Simply returns beginning and end of the center rows since the bounds of those rows are fixed
            bounds[0] = 0;
            bounds[1] = NumCols - 1;
        }
        else
        {
            //Calculates the beginning of given row (the minimum) by starting at the column 4 and subtrating the distance
            // from the 11th row until it reaches row 7
            bounds[0] = GridIndent - (NumRows - row) + 1;

            //Calculates the end of given row (the maximum)
            bounds[1] = NumCols - bounds[0] - 1;
        }
        return bounds;
    }

    /// <summary>
    /// calculates a cellLocation value by multiplying the row by NumCols and adding col
    /// ex row = 1, NumCols = 16, col = 1
    /// 1*16 + 1 = 17
    /// </summary>
    /// <param name="row"></param>
    /// <param name="col"></param>
    /// <returns>returns a number between 0 and 175</returns>
    private int getCellLocation(int row, int col)
    {
        // Valid only for 0 <= col < NumCols, and getRow and getCol invert it.
        return row * NumCols + col;
    }

    /// <summary>
    /// calculates a row from a cellLocation
    /// </summary>
    /// <param name="location"></param>
    /// <returns>returns a number between 0 and 10</returns>
    private int getRow(int location)
    {
        return location / NumCols;
    }

    /// <summary>
    /// calculates a col from a cellLocation
    /// the col is the remainder of the cellLocation divided by NumCols
    /// </summary>
    /// <param name="location"></param>
    /// <returns>returns a number between 0 and 15</returns>
    private int getCol(int location)
    {
        return location % NumCols;
    }

    /// <summary>
    /// get the location of the cell next to our cell
    /// the direction vector holds a row offset (X) and a col offset (Y)
    /// in the 2d grid top left is 0, 0 so moving north subtracts one from the row
    /// for example moving north from cell number 85 (row 5, col 5) gives row 4, col 5 which is cellLocation 69
    /// </summary>
    /// <param name="currentRow"></param>
    /// <param name="currentCol"></param>
    /// <param name="dir"></param>
    /// <returns>returns a cellLocation if the desired neighbor is in bounds and out of bounds if the desired neighbor is not in bounds</returns>
    private int getNeighborLocation(int currentRow, int currentCol, System.Numerics.Vector2 dir)
    {
        // The offsets are whole numbers, so the int casts are exact.
        MazePoint point = new MazePoint((int)(currentRow + dir.X), (int)(currentCol + dir.Y));
        int neighborLocation = OutOfBounds;
        if (isWithinBounds(point.GetX(), point.GetY()))
        {
            neighborLocation = getCellLocation(point.GetX(), point.GetY());
        }
        return neighborLocation;
    }

    /// <summary>
    /// accepts a myCell and a row and col and removes unnecessary walls that would allow access outside of the maze
    /// </summary>
    /// <param name="myCell"></param>
    /// <param name="row"></param>
    /// <param name="col"></param>
    private void removeEdgeWalls(MazeCell myCell, int row, int col)
    {
        // Outer cells have no neighbour beyond the ring. The end cells of rows 0-4 have nothing
        // north because the row above is narrower, and those of rows 6-10 have nothing south. All
        // of row 0 has nothing north and all of row 10 nothing south.
        int[] bounds = GetColBounds(row);
        //remove non cardinal direction walls on the left side of the maze
        if(col == bounds[0])
        {
            if (row < 5)
            {
                myCell.removeWall(WallDirection.North);
                myCell.removeWall(WallDirection.West);
            }
            else if (row < 6)
            {
                myCell.removeWall(WallDirection.West);
            }
            else if (row < NumRows)
            {
                myCell.removeWall(WallDirection.South);
                myCell.removeWall(WallDirection.West);
            }
        }
        //remove non cardinal direction walls from the right side of the maze
        else if (col == bounds[1])
        {
            if (row < 5)
            {
                myCell.removeWall(WallDirection.North);
                myCell.removeWall(WallDirection.East);
            }
            else if (row < 6)
            {
                myCell.removeWall(WallDirection.East);
            }
            else if (row < NumRows)
            {
                myCell.removeWall(WallDirection.South);
                myCell.removeWall(WallDirection.East);
            }
        }
        //remove cardinal walls from the maze if and only if the wall is on the edge of the maze
        else if (col >= bounds[0] && col <= bounds[1])
        {
            //remove north wall
            if (row == 0)
            {
                myCell.removeWall(WallDirection.North);
            }
            //remove south wall
            else if (row == NumRows - 1)
            {
                myCell.removeWall(WallDirection.South);
            }
        }
    }
}

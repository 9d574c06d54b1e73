/*
 * Stores one maze cell's four walls as flags indexed by WallDirection; all stand at first until
 * removeWall clears one.
 */
using UnityEngine;

public class MazeCell
{
    private bool[] cell;

    public MazeCell()
    {
        cell = new bool[4];
        for (int i = 0; i < cell.Length; i++)
        {
            cell[i] = true;
        }
    }

    public void removeWall(WallDirection dir)
    {
        cell[(int)dir] = false;
    }

    public bool getWall(WallDirection dir)
    {
        return cell[(int)dir];
    }

}

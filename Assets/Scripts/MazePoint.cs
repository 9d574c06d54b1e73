/*
 * Holds a row in X and a column in Y, fixed at construction.
 */
using UnityEngine;

public class MazePoint
{
    int X, Y;
    public MazePoint(int X, int Y)
    {
        this.X = X;
        this.Y = Y;
    }
    public int GetX()
    {
        return X;
    }
    public int GetY()
    {
        return Y;
    }
}

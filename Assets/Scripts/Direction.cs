/*
 * Pairs each compass move with the wall it crosses and a grid offset, where X shifts the row and Y
 * the column, so North steps one row up.
 */
using System.Numerics;

public struct Direction
{
    //Holds which way a player wants to move in terms of a wall direction and vector direction
    public static Direction North = new Direction(WallDirection.North, new System.Numerics.Vector2(-1, 0));
    public static Direction East = new Direction(WallDirection.East, new System.Numerics.Vector2(0, 1));
    public static Direction South = new Direction(WallDirection.South, new System.Numerics.Vector2(1, 0));
    public static Direction West = new Direction(WallDirection.West, new System.Numerics.Vector2(0, -1));

    public WallDirection wallDirection;
    public System.Numerics.Vector2 directionVector;
    public const int numDirections = 4;

    private Direction(WallDirection wallDirection, System.Numerics.Vector2 directionVector)
    {
        this.wallDirection = wallDirection;
        this.directionVector = directionVector;
    }

    public WallDirection OppositeWallDirection()
    {
        // Adding two and wrapping at four turns 3 into 1 and 0 into 2. This gives the opposite
        // wall when the WallDirection values run around the compass in order.
        return (WallDirection)(((int)wallDirection + 2) % numDirections);
    }
}

/*
 * Holds a single integer location for a wumpus, set by constructor or setter.
 */
using UnityEngine;

public class Wumpus
{
  private int location;

    public Wumpus()
    {

    }

    public Wumpus(int location)
    {
      this.location = location;
    }

    public void setLocation(int location)
    {
      this.location = location;
    }

    public int getLocation()
    {
      return location;
    }
}

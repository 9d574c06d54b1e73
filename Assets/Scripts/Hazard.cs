/// <summary>
/// Stores the room number of one hazard and whether it is a pit or a bat; the kind picks the
/// warning text, a draft for a pit and bats otherwise.
/// </summary>
public class Hazard
{
    private int location;
    private bool isPit;

    public Hazard() { }

    public Hazard(int location, bool isPit)
    {
        this.location = location;
        this.isPit = isPit;
    }

    public bool getPit()
    {
        return isPit;
    }

    public int getLocation()
    {
        return location;
    }

    public void setLocation(int location)
    {
        this.location = location;
    }
    public string getWarning()
    {
        if (isPit)
        {
            return "I feel a draft\n";
        }
        return "I hear bats\n";
    }
}

/// <summary>
/// Unknown comes first, so it is the default value 0.
/// </summary>
public enum InterlocutorNames
{
    //Unknown used for errors
    Unknown,
    Djohnny,
    Scooter,
    Mia
}

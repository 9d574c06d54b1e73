/// <summary>
/// Four compass wall sides.
/// </summary>
public enum WallDirection {
  North,
  East,
  South,
  West
}

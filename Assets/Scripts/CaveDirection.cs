/// <summary>
/// Six directions, north and south plus four diagonals, with no east or west.
/// </summary>
public enum CaveDirection {
    N,
    NE,
    SE,
    S,
    SW,
    NW,
}

/// <summary>
/// The values index WumpusInfo's state array; reordering them needs the components reordered too.
/// </summary>
public enum WumpusState {
  ECHOLOCATION,
  SHOOT
}

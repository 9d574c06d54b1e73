/// <summary>
/// Two values, each naming the player paired with a numbered bat.
/// </summary>
public enum Interlocutors {
  PLAYER_BAT1,
  PLAYER_BAT2,
}

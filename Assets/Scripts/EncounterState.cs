/// <summary>
/// Four encounter values: normal, a wumpus or bat run, or wumpus defeated.
/// </summary>
public enum EncounterState
{
  NORMAL,
  WUMPUS_RUNNING,
  BAT_RUNNING,
  DEFEATED_WUMPUS,
}

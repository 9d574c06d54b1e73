/// <summary>
/// Contract for wumpus behaviours, letting WumpusInfo swap them through load, run and leave.
/// </summary>
public interface IWumpusState
{
  WumpusState getWumpusState();
  void setWumpusInfo(WumpusInfo myWumpusInfo);
  void loadState();
  void runState();
  void leaveState();
}

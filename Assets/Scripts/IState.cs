/// <summary>
/// Contract of three steps a state exposes: Enter, Execute and Exit.
/// </summary>
public interface IState {
  void Enter();
  void Execute();
  void Exit();
}

/*
 * Wires the wumpus into the scene: Awake builds a WumpusInfo from the assigned object and state
 * components, then hides it, and FixedUpdate runs the current state each physics step. The other
 * methods forward to WumpusInfo.
 */
using UnityEngine;

public class WumpusUI : MonoBehaviour
{
  /* Everything to do with AI Objects */
  public Component[] wumpusStatesComponents = new Component[System.Enum.GetNames(typeof(WumpusState)).Length];
  public GameObject myWumpus;

  WumpusInfo myWumpusInfo;

  /* Unity methods */
  void Awake() 
  {
    myWumpusInfo = new WumpusInfo();
    myWumpusInfo.setWumpusInfo(myWumpus, wumpusStatesComponents);
    myWumpusInfo.unloadWumpus();
  }
  
  void FixedUpdate() {
    myWumpusInfo.runCurrWumpusState();
  }

  /* WumpusUI methods */
  public void reset() {
    // Unloading leaves the state and hides the object; reset then moves it home and loads
    // echolocation while it stays hidden.
    myWumpusInfo.unloadWumpus();
    myWumpusInfo.reset();
  }

  public void setUpdate(bool isEnabled) {
    myWumpusInfo.setUpdate(isEnabled);
    // Disabling the component also stops FixedUpdate, so no state runs until it is enabled again.
    enabled = isEnabled;
  }

  public void setPosition() {
    myWumpusInfo.setPosition();
  }

  public void setPosition(Vector2 newPosition) {
    myWumpusInfo.setPosition(newPosition);
  }

  public GameObject getGameObject() {
    return myWumpus;
  }

  public float getWumpusWaitTime() {
    return myWumpusInfo.getWumpusWaitTime();
  }

  public void loadNewWumpusEncounter() {
    myWumpusInfo.loadNewWumpusEncounter();
  }

  public void loadContinueWumpusEncounter() {
    myWumpusInfo.loadContinueWumpusEncounter();
  }

  public void unloadWumpus() {
    myWumpusInfo.unloadWumpus();
  }

  //used for defeating wumpus
  public void endEncounter() {
    myWumpusInfo.endEncounter();
  }
}

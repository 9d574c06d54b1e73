/*
 * Shows a talisman object at a given spot and starts its creation animation; makeTalismanComplete
 * or talismanComplete hides it again. It starts hidden.
 */
using UnityEngine;

public class TalismanUI : MonoBehaviour
{
  public GameObject myTalisman;

  public Animator myAnimator;

    // Start is called before the first frame update
    void Start()
    {
      myTalisman.SetActive(false);
    }

    public void triggerMakeTalisman(Vector2 position) {
      
      setActive(true, position);
      myAnimator.SetTrigger("MakeTalisman");
    }

    public void makeTalismanComplete() {
      setActive(false);
    }

    public void talismanComplete() {
      setActive(false);
    }

    public void setUpdate(bool isEnabled) {
      enabled = isEnabled;
    }

    public GameObject getGameObject() {
        return myTalisman;
    }

    public void setActive(bool isActive) {
        myTalisman.SetActive(isActive);
    }

    /// <summary>
    /// Moves before toggling, so the object appears already at its new spot; a Vector2 from
    /// triggerMakeTalisman arrives with z 0.
    /// </summary>
    public void setActive(bool isActive, Vector3 newPosition) {
        myTalisman.transform.position = newPosition;
        setActive(isActive);
    }
}

/*
 * Wraps a bat object so other code can show or hide it and toggle this component's per-frame
 * updates.
 */
using UnityEngine;

public class BatUI : MonoBehaviour
{
    public GameObject myBat;
    public Animator myAnimator;

    // Start is called before the first frame update
    private void Start()
    {
        // Starts hidden until setActive(true).
        myBat.SetActive(false);
    }

    public void setActive(bool isActive)
    {
        myBat.SetActive(isActive);
    }

    public void setUpdate(bool isEnabled)
    {
        enabled = isEnabled;
    }

    public GameObject getGameObject()
    {
        return myBat;
    }
}

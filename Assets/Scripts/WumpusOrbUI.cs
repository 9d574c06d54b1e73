/*
 * Shows or hides an orb and plays its destruction: both animators get Destroy, and after two
 * seconds the orb hides and the animators are sent back to Floating and Idling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WumpusOrbUI : MonoBehaviour
{
    public GameObject myWumpusOrb;
    public Animator myWumpusOrbAnimator;
    public Animator myMagicCircleAnimator;

    void Start()
    {
        myWumpusOrb.SetActive(false);
    }

    void Update()
    {
    }

    public GameObject getGameObject() {
        return myWumpusOrb;
    }

    public void setActive(bool isActive) {
        myWumpusOrb.SetActive(isActive);
    }

    public void destroyWumpusOrb() {
        StartCoroutine(animateDestroy());
    }

    private IEnumerator animateDestroy() {
        myWumpusOrbAnimator.SetTrigger("Destroy");
        myMagicCircleAnimator.SetTrigger("Destroy");
        // A fixed wait, not read from the clips' lengths.
        yield return new WaitForSeconds(2);
        myWumpusOrb.SetActive(false);
        myWumpusOrbAnimator.SetTrigger("Floating");
        myMagicCircleAnimator.SetTrigger("Idling");
    }
}

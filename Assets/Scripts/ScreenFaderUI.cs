using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs fade animations and lets callers wait for them to finish.
/// </summary>
public class ScreenFaderUI : MonoBehaviour
{
  public Animator myAnimator;

  private bool isFading;
  // Start is called before the first frame update
  void Start()
  {
    
  }

  // Update is called once per frame
  void Update()
  {
    
  }

  /// <summary>
  /// Must be called by an animation event at the end of each fade clip, or the fade coroutines
  /// never end.
  /// </summary>
  public void animationComplete() {
    isFading = false;
  }

  /// <summary>
  /// Yield on this to wait until the fade clip reports it is done.
  /// </summary>
  public IEnumerator fadeToBlack() {
    isFading = true;
    myAnimator.SetTrigger("FadeToBlack");
    while(isFading) {
      yield return null;
    }
  }

  public IEnumerator fadeToTransparent() {
    isFading = true;
    myAnimator.SetTrigger("FadeToTransparent");
    while(isFading) {
      yield return null;
    }
  }
}

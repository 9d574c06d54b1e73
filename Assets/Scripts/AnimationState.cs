/*
 * Names an idle value plus four screen directions: up, right, down, left.
 */
using UnityEngine;

public enum AnimationState {
  IDLE,
  UP,
  RIGHT,
  DOWN,
  LEFT
}

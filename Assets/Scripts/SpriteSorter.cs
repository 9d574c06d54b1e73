/*
 * Keeps sprites depth-ordered by copying each one's y position into its z. Static sprites are
 * adjusted once when added, while moving ones are stored and readjusted on every
 * updateMovingSpritesPosition call. The lists are static, so all instances share them, and reset
 * empties only the temporary ones.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteSorter {
  /// <summary>
  /// Static, so entries persist across reset and are shared by every instance.
  /// </summary>
  private static List<GameObject> movingSprites = new List<GameObject>();
  private static List<GameObject> staticTempSprites = new List<GameObject>();
  private static List<GameObject> movingTempSprites = new List<GameObject>();

  public SpriteSorter() { }
  
  public void reset() {
    //clear the temporary sprites
    clearTempSpritesList();
  }

  public void addSprite(GameObject sprite, bool isMoving, bool isTemporary) {
    if(isMoving) {
      if(isTemporary) {
        movingTempSprites.Add(sprite);
      } else {
        movingSprites.Add(sprite);
      }
    } else {
      if(isTemporary) {
        staticTempSprites.Add(sprite);
      }
      updatePosition(sprite);
    }
  }

  public void addStaticMazeSprite(GameObject sprite) {
    updatePosition(sprite);
  }

  public void updateMovingSpritesPosition() {
    for(int i = 0; i < movingSprites.Count; i++) {
      // Unity's == null is true for destroyed objects; removing the entry and stepping i back
      // keeps the next entry from being skipped.
      if(movingSprites[i] == null) {
        movingSprites.RemoveAt(i);
        i--;
      } else {
        updatePosition(movingSprites[i]);
      }
    }
    
    for(int i = 0; i < movingTempSprites.Count; i++) {
      if(movingTempSprites[i] == null) {
        movingTempSprites.RemoveAt(i);
        i--;
      } else {
        updatePosition(movingTempSprites[i]);
      }
    }
  }

  public void clearTempSpritesList() {
    movingTempSprites.Clear();
    staticTempSprites.Clear();
  }

  private void updatePosition(GameObject g) {
    g.transform.position = new Vector3(g.transform.position.x, g.transform.position.y, 
    g.transform.position.y);
  }
}

using System;
using UnityEngine;

/// <summary>
/// Coords handles the size, position conversions.
/// All the values of transform.position of the game, are analogous
/// to screen pixels. That is, there is very little difference between the
/// dimensions of gameObjects and world coordinates, which helps keep
/// calculations between physics and collisions very easy.
/// </summary>
[Serializable]
public class Coords : MonoBehaviour {
  /* Here we put the z coordinates for all the renderers in the game */ 
  [NonSerialized]
  public static int zExplosion;
  [NonSerialized]
  public static int zBackground = 500, zSeparators = 499, zDarknessBack = 400, zTri = 200,
    zObstacles = 110, zBossBack = 101, zPlayer = -70, zRobotsBack = 93, zStars = 91,
    zRobots = 90, zScrap = -1, zDarknessFront = -50, zBossFront = -71;

  [NonSerialized]
  public static int trashXScrap = 2000, trashXElevator = -800;

  /* gets the pixels of the phone's screen */
  [NonSerialized]
  public static int codeWidth = 768, codeHeight = 1136,
    newWidth = 768, newHeight = 1136;

  /* size of the vertical bars (they are the real edges)*/
  [NonSerialized]
  public static float buffer = 64;

  /* lane size */
  public static float getLaneWidth() {
    return 160;
  }
	
  public static float getLaneHeight() {
    return 123;
  }

  public static float getLaneOffset() {
    return 40;
  }
	
  [NonSerialized]
  public static float arenaHeight;

  [NonSerialized]
  public static float hard_limit;

  public static float getBuffer() {
    return getX(buffer);
  }
	
  public static float getEdgeLeft() {
    return getX(buffer);
  }
	
  public static float getEdgeRight() {
    return gameWidth() + getX(buffer);
  }
	
  public static float getMiddle() {
    return getEdgeLeft() + (getEdgeRight() - getEdgeLeft()) / 2;
  }

  public static float getMiddleY() {
    return offsetY() + gameHeight() / 2;
  }

  public static float getRiseStart() {
    return (GameObject.Find("Floor").GetComponent(typeof(tk2dSprite)) as tk2dSprite).GetBounds().size.y +
      (GameObject.Find("Wall").GetComponent(typeof(tk2dSprite)) as tk2dSprite).GetBounds().size.y;
  }

  /* converts coordinates from the code resolution to the new screen resolution */
  public static Vector2 getXY(float inX, float inY) {
    float trueX = 0;
    float trueY = 0;
    Vector2 v = new Vector2();

    trueX = inX * newWidth / codeWidth;
    trueY = inY * newHeight / codeHeight;

    v = new Vector2(trueX, trueY);
    return v;
  }

  /* converts horizontal distances from the code resolution to the new screen resolution */
  public static float getX(float inX) {
    float trueX = 0;

    trueX = inX * newWidth / codeWidth;

    return trueX;
  }

  /* converts vertical distances from the code resolution to the new screen resolution */
  public static float getY(float inY) {
    float trueY = 0;

    trueY = inY * newHeight / codeHeight;

    return trueY;
  }

  public static float gameWidth() {
    return getX(640);
  }

  public static float gameHeight() {
    return getY(1024);
  }

  public static float totalHeight() {
    return getY(codeHeight);
  }

  public static float totalWidth() {
    return getX(codeWidth);
  }

  public static float offsetX() {
    return getX(64);
  }

  public static float offsetY() {
    return getY(56);
  }

  public virtual void  Main () {}
}

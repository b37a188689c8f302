/*
 * Static tuning curves: BoostFunc is quadratic in velocity, ObstacleInt falls linearly with time
 * (0 gives 10, 60 gives about 5), and EnemiesInt is quadratic in height.
 */
using System;
using UnityEngine;

[Serializable]
public class Funcs : MonoBehaviour {
  /**
   * This are all the fuctions of the game
   */
  public Funcs () {}

  public static float BoostFunc (float vel) {
    return (0.00003f * vel * vel - 0.1922f * vel + 305.25f);
  }

  public static float ObstacleInt (float time) {
    return (-0.0833f*time + 10);
  }

  public static float EnemiesInt (float height) {
    return (0.0000000002f*height*height - 0.00004f*height + 3.1588f);
  }

  public virtual void  Main () {}
}

/*
 * Easing curves with the signature (t, b, c, d). Each one divides t by d, so d must be nonzero,
 * and returns b plus c times a polynomial in the normalised t. For every curve the polynomial is 0
 * at t = 0 and its coefficients sum to 1. For example, outQuartic gives 1.5025 − 3.8025 + 4 − 3.4
 * + 2.7 = 1, so the result runs from b to b + c as t goes from 0 to d.
 */
using System;
using UnityEngine;

[Serializable]
public class Ease : MonoBehaviour {
  public Ease () {}

  public static float outQuartic (float t, float b, float c, float d) {
    t = t / d;
    float t2 = t * t;
    float t3 = t2 * t;
    return b + c * (1.5025f * t3 * t2 + -3.8025f * t2 * t2 + 4 * t3 + -3.4f * t2 + 2.7f * t);
  }
	
  public static float linear (float t, float b, float c, float d) {
    t = t / d;
    return b + c * t;
  }
	
  public static float inCubic (float t, float b, float c, float d) {
    t = t / d;
    float t2 = t * t;
    return b + c * t2 * t;
  }
	
  public static float outCubic (float t, float b, float c, float d) {
    t = t / d;
    float t2 = t * t;
    float t3 = t2 * t;
    return b + c * (t3 + -3 * t2 + 3 * t);
  }

  public static float outSmoothEnd (float t, float b, float c, float d) {
    t = t / d;
    float t2 = t * t;
    float t3 = t2 * t;
    return b + c * (-0.5975f * t3 * t2 + 0.1975f * t2 * t2 + 0.6f * t3 + -0.5f * t2 + 1.3f * t);
  }

  public static float inOutCubic (float t, float b, float c, float d) {
    t = t / d;
    float t2 = t * t;
    float t3 = t2 * t;
    return b + c * (-2 * t3 + 3 * t2);
  }

  public virtual void  Main () {}
}

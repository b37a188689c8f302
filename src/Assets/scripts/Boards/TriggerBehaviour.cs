/*
 * Makes the child object named Button blink by switching it on and off whenever the time since the
 * last switch passes the current interval. blinkSlow and blinkFast choose the interval and set the
 * sprite's alpha to 1 or 0.6. The blink timer and the on/off phase carry over when the mode
 * changes.
 */
using System;
using UnityEngine;

[Serializable]
public class TriggerBehaviour : MonoBehaviour {
  /* Value to indicate if it's blinking slow. If not it means it's blinking fast. */
  private bool blinkingSlow;
	
  private bool blinkOn;

  private GameObject button;

  private tk2dSprite buttonComp;

  private float blinkTime;

  private float blinkDurationS;
  private float blinkDurationF;
	
	
  public TriggerBehaviour () {  
    this.blinkingSlow = true;
    this.blinkOn = true;
    this.blinkDurationS = 0.5f;
    // At 0.01 seconds, any frame longer than that toggles, so at 60 frames per second the button
    // flips every frame.
    this.blinkDurationF = 0.01f;
  }
	
	// Use this for initialization
  public virtual void  Start () {
    this.button = base.transform.Find("Button").gameObject;
    this.buttonComp = this.button.GetComponent(typeof(tk2dSprite)) as tk2dSprite;
  }
	
	// Update is called once per frame
  public virtual void  Update () {
    if (this.blinkingSlow) {
      this.blinkTime += Time.deltaTime;
			
      if (this.blinkTime > this.blinkDurationS) {
        // Resetting to zero drops the overshoot, so each slow cycle lasts slightly more than 0.5
        // seconds.
        this.blinkTime = 0;
        if (this.blinkOn) {
          this.button.active = false;
          this.blinkOn = false;
        } else {
          this.button.active = true;
          this.blinkOn = true;
        }
      }
		
    } else {
      this.blinkTime += Time.deltaTime;
			
      if (this.blinkTime > this.blinkDurationF) {
        this.blinkTime = 0;
        if (this.blinkOn) {
          this.button.active = false;
          this.blinkOn = false;
        } else {
          this.button.active = true;
          this.blinkOn = true;
        }
      }
		
    }
  }

  public virtual void  blinkFast () {
    this.blinkingSlow = false;
    // Color is a struct, so it is copied, changed and assigned back for the sprite to take the new
    // alpha.
    Color color = this.buttonComp.color;
    color.a = 0.6f;
    this.buttonComp.color = color;
  }

  public virtual void  blinkSlow () {
    this.blinkingSlow = true;
    Color color = this.buttonComp.color;
    color.a = 1;
    this.buttonComp.color = color;
  }

  public virtual void  Main () {}
}

/*
 * Reads mouse, touch and keyboard input each frame and forwards it to the handler for whichever
 * scene SceneManage reports. The arena gets jumps, play mode sends lane taps and keys to Felix,
 * the falling scene gets hold-to-trigger presses, and the credits scene gets taps. Start must find
 * the Scene, Felix, Button and GUI objects first. checkTouch returns a press position or a (-1,
 * -1, -1) marker, which the callers test through its x value.
 */
using System;
using UnityEngine;

[Serializable]
public class Control : MonoBehaviour {
  private HeightManage heightmanager;
  private SceneManage scenemanager;
  private FelixBehaviour felixB;
  private tk2dSprite button;
  private GUIPause guipause;
  private GameObject creds;

  public Control () {}

  // Use this for initialization
  public virtual void  Start () {
    this.heightmanager = (GameObject.Find("Scene").GetComponent(typeof(HeightManage)) as HeightManage);
    this.scenemanager = (GameObject.Find("Scene").GetComponent(typeof(SceneManage)) as SceneManage);
    this.felixB = (GameObject.Find("Felix").GetComponent(typeof(FelixBehaviour)) as FelixBehaviour);
    this.button = (GameObject.Find("Button").GetComponent(typeof(tk2dSprite)) as tk2dSprite);
    this.guipause = (GameObject.Find("GUI").GetComponent(typeof(GUIPause)) as GUIPause);
  }
	
	// Update is called once per frame
  public virtual void  Update () {
    if (this.scenemanager.CurrentScene == SceneManage.Arena) {
      if (checkTouch().x != -1) {
        heightmanager.Jump();
      }
      if (Input.GetKeyDown(KeyCode.Space)) {
        heightmanager.Jump();
      }
    } else if (this.scenemanager.CurrentScene == SceneManage.Playing) {
      Vector3 t = checkTouch();
      // Screen y grows upward, so presses in the top third are ignored, as are all presses while
      // the pause GUI is enabled; the limit uses integer division, e.g. a height of 1136 gives
      // 757.
      if (t.x != -1 && !(t.y > 2 * Screen.height / 3)
        && !guipause.enabled) {
        Vector3 screenPos = Camera.main.ScreenToWorldPoint(t);
        felixB.addStack(screenPos.x);
      }

      // Each key pair selects a lane: A or H is 0, S or J is 1, D or K is 2, F or L is 3.
      if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.H)) {
        felixB.addStackKey(0);
      }
      if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.J)) {
        felixB.addStackKey(1);
      }
      if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.K)) {
        felixB.addStackKey(2);
      }
      if (Input.GetKeyDown(KeyCode.F) || Input.GetKeyDown(KeyCode.L)) {
        felixB.addStackKey(3);
      }
    } else if (this.scenemanager.CurrentScene == SceneManage.Falling) {
      checkTouchHoldTrigger();
    } else if (this.scenemanager.CurrentScene == SceneManage.Credits) {
      Vector3 t = checkTouch();
      Vector3 screenPos = Camera.main.ScreenToWorldPoint(t);
      // Credits taps count only while time runs; CreditsScene is looked up on every tap and
      // skipped if absent.
      if (t.x != -1 && Time.timeScale != 0) {
        this.creds = GameObject.Find("CreditsScene");
        if (this.creds != null) {
          (this.creds.GetComponent(typeof(CreditsBehaviour)) as CreditsBehaviour).touchMe(screenPos);
        }
      }
    }
  }

    /* just for the arcade game */
  public virtual void  checkTouchHoldTrigger () {
    Bounds b = button.GetBounds();
    Vector3 pos = button.transform.position;
    // Paused frames, where timeScale is zero, ignore presses and releases alike, so a release
    // during a pause does not end the hold.
    if (Input.GetMouseButtonDown(0) && Time.timeScale != 0) {
      Vector3 screenPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

      // The sprite is treated as a box centred on its position with strict edges, e.g. x 300 and
      // width 100 accept x strictly between 250 and 350.
      if ((pos.x - b.size.x / 2 < screenPos.x) && (pos.x + b.size.x / 2 > screenPos.x)
        && (pos.y + b.size.y / 2 > screenPos.y) && (pos.y - b.size.y / 2 < screenPos.y)) {
        this.heightmanager.FallTouchYes();
      }

    } else if(Input.GetMouseButtonUp(0) && Time.timeScale != 0) {
      // Releasing anywhere ends the hold, even if the press began outside the button.
      this.heightmanager.FallTouchNo();
    }
    
    if(Input.GetKeyDown(KeyCode.Space) && Time.timeScale != 0) {
      this.heightmanager.FallTouchYes();
    } else if(Input.GetKeyUp(KeyCode.Space) && Time.timeScale != 0) {
      this.heightmanager.FallTouchNo();
    }
  }

  /// <summary>
  /// Only the frame on which the button goes down counts; holding it returns the marker.
  /// </summary>
  public virtual Vector3 checkTouch () {
    if (Input.GetMouseButtonDown(0)) {
      return Input.mousePosition;
    } else
      return new Vector3(-1, -1, -1);
  }
    
  public virtual float checkAccel () {
    return 0;
  }

  public virtual void  Main () {}
}

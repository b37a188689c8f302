/*
 * Flashes a looping pattern of eleven scene sprites by switching between four overlapping sets
 * every 0.05 seconds, and darkens the scene with a half-transparent overlay while the pattern
 * runs. Start must run first, because it finds the sprites by name and hides them. Begin starts
 * the effect and Stop ends it. Update moves the pattern forward through the shared activeNum and
 * flashTimer fields.
 */
using System;
using UnityEngine;

[Serializable]
public class FallFXBehaviour : MonoBehaviour
{
    
    tk2dSprite line1;
    tk2dSprite line2;
    tk2dSprite line3;
    tk2dSprite line4;
    tk2dSprite line5;
    tk2dSprite line6;
    tk2dSprite line7;
    tk2dSprite line8;
    tk2dSprite line9;
    tk2dSprite line10;
    tk2dSprite line11;
    /// <summary>
    /// Index from 0 to 3 of the set now shown; Update hides this set and shows the next one.
    /// </summary>
    int activeNum = 0;
    bool flashing = false;
    float flashTimer = 0.0f;
    
    /// <summary>
    /// Overlay whose alpha is set to 0.5 in Begin and to 0 in Stop.
    /// </summary>
    tk2dSprite darkness;
    
    public virtual void Start() {
        line1 = GameObject.Find("FallLine1").GetComponent<tk2dSprite>();
        line2 = GameObject.Find("FallLine2").GetComponent<tk2dSprite>();
        line3 = GameObject.Find("FallLine3").GetComponent<tk2dSprite>();
        line4 = GameObject.Find("FallLine4").GetComponent<tk2dSprite>();
        line5 = GameObject.Find("FallLine5").GetComponent<tk2dSprite>();
        line6 = GameObject.Find("FallLine6").GetComponent<tk2dSprite>();
        line7 = GameObject.Find("FallLine7").GetComponent<tk2dSprite>();
        line8 = GameObject.Find("FallLine8").GetComponent<tk2dSprite>();
        line9 = GameObject.Find("FallLine9").GetComponent<tk2dSprite>();
        line10 = GameObject.Find("FallLine10").GetComponent<tk2dSprite>();
        line11 = GameObject.Find("FallLine11").GetComponent<tk2dSprite>();
        // All lines start hidden, so nothing shows until Begin is called.
        line1.active = false;
        line2.active = false;
        line3.active = false;
        line4.active = false;
        line5.active = false;
        line6.active = false;
        line7.active = false;
        line8.active = false;
        line9.active = false;
        line10.active = false;
        line11.active = false;
        darkness = GameObject.Find("DarknessBoost").GetComponent<tk2dSprite>();
    }
    
    public virtual void Update() {
        if(flashing) {
            flashTimer = flashTimer + Time.deltaTime;
            // The timer resets to 0 after each step, so a long frame still moves the pattern
            // forward only one step.
            if(flashTimer>=0.05f) {
                if(activeNum==0) {
                    // The old set is hidden before the new set is shown because the sets share
                    // lines. For example, line6 is in all four sets: on the step from 0 to 1,
                    // Deactivate1 clears line6 and Activate2 sets it again. In the reverse order
                    // it would stay hidden.
                    Deactivate1();
                    Activate2();
                    activeNum = 1;
                } else if(activeNum==1) {
                    Deactivate2();
                    Activate3();
                    activeNum = 2;
                } else if(activeNum==2) {
                    Deactivate3();
                    Activate4();
                    activeNum = 3;
                } else {
                    Deactivate4();
                    Activate1();
                    activeNum = 0;
                }
                flashTimer = 0;
            }
        }
    }
    
    public virtual void Activate1() {
        line2.active = true;
        line5.active = true;
        line6.active = true;
        line8.active = true;
        line9.active = true;
        line11.active = true;
    }
    
    public virtual void Activate2() {
        line4.active = true;
        line6.active = true;
        line7.active = true;
        line10.active = true;
    }
    
    public virtual void Activate3() {
        line1.active = true;
        line3.active = true;
        line6.active = true;
        line8.active = true;
    }
    
    public virtual void Activate4() {
        line2.active = true;
        line4.active = true;
        line5.active = true;
        line6.active = true;
        line7.active = true;
        line11.active = true;
    }
    
    public virtual void Deactivate1() {
        line2.active = false;
        line5.active = false;
        line6.active = false;
        line8.active = false;
        line9.active = false;
        line11.active = false;
    }
    
    public virtual void Deactivate2() {
        line4.active = false;
        line6.active = false;
        line7.active = false;
        line10.active = false;
    }
    
    public virtual void Deactivate3() {
        line1.active = false;
        line3.active = false;
        line6.active = false;
        line8.active = false;
    }
    
    public virtual void Deactivate4() {
        line2.active = false;
        line4.active = false;
        line5.active = false;
        line6.active = false;
        line7.active = false;
        line11.active = false;
    }
    
    public virtual void Stop() {
        // Between them, the four sets cover every line from line1 to line11, so these calls hide
        // them all.
        Deactivate1();
        Deactivate2();
        Deactivate3();
        Deactivate4();
        flashing = false;
        Color color = darkness.color;
        color.a = 0;
        darkness.color = color;
    }
    
    public virtual void Begin(float speed_factorIN) {
        // At a speed of 0.6 or below nothing changes, so a low value does not stop a flash that is
        // already running.
        if(speed_factorIN>0.6f) {
            flashing = true;
            // A start value above 0.05 makes the next Update step at once; activeNum is not reset,
            // so the cycle goes on from where it stopped.
            flashTimer = 1;
            Color color = darkness.color;
            color.a = 0.5f;
            darkness.color = color;
        }
    }
    
    public FallFXBehaviour() {
    }
}

/*
 * Drives a fourteen-segment meter. While it runs, the lit level swings up and down on a sine wave,
 * and CheckLevel freezes it, returns the level and flashes the lit segments before the meter
 * hides. Show slides the meter in with cleared segments, and Activate starts the swing. Update
 * runs the swing, the blink and the slide from the going, blinking and showing flags. Start must
 * run first, because every method uses the bars, shine and sounds it finds by name.
 */
using UnityEngine;

[System.Serializable]
public class BarBehaviour : MonoBehaviour {
	
	tk2dSprite bar1;
	tk2dSprite bar2;
	tk2dSprite bar3;
	tk2dSprite bar4;
	tk2dSprite bar5;
	tk2dSprite bar6;
	tk2dSprite bar7;
	tk2dSprite bar8;
	tk2dSprite bar9;
	tk2dSprite bar10;
	tk2dSprite bar11;
	tk2dSprite bar12;
	tk2dSprite bar13;
	tk2dSprite bar14;
	GameObject barShine;
	
	public tk2dSprite[] bars;
	
	float time = 0;
	
	/// <summary>
	/// Current level, a whole number from 1 to 14. Value never writes anything below 1, so the
	/// division in CheckLevel never divides by zero.
	/// </summary>
	float barValue = 1;
	bool going = false;
	
	bool blinking;
	float blinkTime = 0;
	
	float blinkDuration = 0.8f;
	float switchTime;
	float switchDuration = 0.1f;
	
	bool showing;
	float showTime = 0;
	
	AudioSource s_max;
	AudioSource s_blink;
	
	public virtual void Start() {
		s_max = ((AudioSource)(GameObject.Find("S_EnergyBar").GetComponent(typeof(AudioSource))));
		s_blink = ((AudioSource)(GameObject.Find("S_BarBlink").GetComponent(typeof(AudioSource))));
		// Parks the meter at y 2000 until Show slides it down.
		transform.position = new Vector3(transform.position.x, 2000, transform.position.z);
		bars = new tk2dSprite[14];
		barShine = (GameObject.Find("BarShine"));
		bars[0] = ((tk2dSprite)(GameObject.Find("Bar1").GetComponent(typeof(tk2dSprite))));
		bars[1] = ((tk2dSprite)(GameObject.Find("Bar2").GetComponent(typeof(tk2dSprite))));
		bars[2] = ((tk2dSprite)(GameObject.Find("Bar3").GetComponent(typeof(tk2dSprite))));
		bars[3] = ((tk2dSprite)(GameObject.Find("Bar4").GetComponent(typeof(tk2dSprite))));
		bars[4] = ((tk2dSprite)(GameObject.Find("Bar5").GetComponent(typeof(tk2dSprite))));
		bars[5] = ((tk2dSprite)(GameObject.Find("Bar6").GetComponent(typeof(tk2dSprite))));
		bars[6] = ((tk2dSprite)(GameObject.Find("Bar7").GetComponent(typeof(tk2dSprite))));
		bars[7] = ((tk2dSprite)(GameObject.Find("Bar8").GetComponent(typeof(tk2dSprite))));
		bars[8] = ((tk2dSprite)(GameObject.Find("Bar9").GetComponent(typeof(tk2dSprite))));
		bars[9] = ((tk2dSprite)(GameObject.Find("Bar10").GetComponent(typeof(tk2dSprite))));
		bars[10] = ((tk2dSprite)(GameObject.Find("Bar11").GetComponent(typeof(tk2dSprite))));
		bars[11] = ((tk2dSprite)(GameObject.Find("Bar12").GetComponent(typeof(tk2dSprite))));
		bars[12] = ((tk2dSprite)(GameObject.Find("Bar13").GetComponent(typeof(tk2dSprite))));
		bars[13] = ((tk2dSprite)(GameObject.Find("Bar14").GetComponent(typeof(tk2dSprite))));
	}
	
	public virtual void Update() {
		if (going) {
			Value();
			Lights();
		}
		if (blinking) {
			Blink();
		}
		if (showing) {
			showTime += Time.deltaTime;
			// Ease.outCubic runs from 0 to 1300 over 0.7 s, so y goes from 2000 to 700. Once the
			// time passes 0.7 s, the position is snapped to exactly 700.
			float yy = 2000 - (Ease.outCubic(showTime, 0, 1300, 0.7f));
			transform.position = new Vector3(transform.position.x, yy, transform.position.z);
			if (showTime >= 0.7f) {
				showing = false;
				transform.position = new Vector3(transform.position.x, 700, transform.position.z);
			}
		}
	}
	
	public virtual float CheckLevel() {
		going = false;
		blinking = true;
		blinkTime = 0;
		// The blink rate grows with the level. Level 14 toggles every 1/14 ≈ 0.07 s, while level 1
		// waits 1 s, which is longer than the 0.8 s blink, so a low level may not flash at all.
		switchDuration = 1 / barValue;
		return barValue;
	}
	
	public virtual void Lights() {
		for (int i = 1; (i <= 14); ++i) {
			if (barValue >= i) {
				bars[i - 1].active = true;
			} else {
				bars[i - 1].active = false;
			}
		}
		// The max sound plays only on the frame the shine turns on, not on every frame spent at
		// level 14.
		if ((barValue >= 14)
			&& !barShine.active) {
			s_max.Play();
			barShine.active = true;
		}
		if (barValue != 14) {
			barShine.active = false;
		}
	}
	
	public virtual void Blink() {
		blinkTime += Time.deltaTime;
		switchTime += Time.deltaTime;
		if (switchTime >= switchDuration) {
			for (int i = 0; (i < barValue); ++i) {
				if (bars[i].color == Color.white) {
					bars[i].color = Color.magenta;
					// At level 14 the shine toggles together with the top segment.
					if ((barValue == 14)
						&& (i == (barValue - 1))) {
						barShine.active = !barShine.active;
					}
				} else {
					bars[i].color = Color.white;
					if ((barValue == 14)
						&& (i == (barValue - 1))) {
						barShine.active = !barShine.active;
					}
				}
			}
			switchTime = 0;
			s_blink.Play();
		}
		// After 0.8 s the meter hides through Deactivate.
		if (blinkTime >= blinkDuration) {
			blinking = false;
			Deactivate();
		}
	}
	
	public virtual void Value() {
		time += Time.deltaTime * 3.5f;
		// Time advances 3.5 units per second and |sin| repeats every π, so one full rise and fall
		// takes about 0.9 s. bValue spans 0 to 10.55.
		float bValue = Mathf.Abs(Mathf.Sin(time)) * 10.55f;
		Mathf.Clamp(barValue, 0, 10.55f);
		// The bands narrow toward the top: level 14 needs bValue above 10.5, while level 2 covers
		// 2.7 to 3.9. A value of 1.4 or less matches no band and leaves the previous level in
		// place.
		if (bValue > 10.5f) {
			barValue = 14;
		} else if (bValue > 10.4f) {
			barValue = 13;
		} else if (bValue > 10.2f) {
			barValue = 12;
		} else if (bValue > 9.9f) {
			barValue = 11;
		} else if (bValue > 9.5f) {
			barValue = 10;
		} else if (bValue > 9f) {
			barValue = 9;
		} else if (bValue > 8.4f) {
			barValue = 8;
		} else if (bValue > 7.7f) {
			barValue = 7;
		} else if (bValue > 6.9f) {
			barValue = 6;
		} else if (bValue > 6f) {
			barValue = 5;
		} else if (bValue > 5f) {
			barValue = 4;
		} else if (bValue > 3.9f) {
			barValue = 3;
		} else if (bValue > 2.7f) {
			barValue = 2;
		} else if (bValue > 1.4f) {
			barValue = 1;
		}
	}
	
	public virtual void Deactivate() {
		transform.position = new Vector3(transform.position.x, 2000, transform.position.z);
		going = false;
	}
	
	public virtual void Activate() {
		going = true;
	}
	
	public virtual void Show() {
		for (int i = 1; (i <= 14); ++i) {
			bars[i - 1].active = false;
		}
		barShine.active = false;
		showing = true;
		showTime = 0;
	}
	
	// required empty Main for each object in UnityScript
	public virtual void Main() {}
}

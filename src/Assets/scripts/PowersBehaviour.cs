/*
 * Runs three timed power-ups, each with a sprite, an active flag, a timer and a duration of 10, 10
 * and 7 s. activate maps a robot type to one power, which starts a half-second flicker-in and its
 * countdown. FixedUpdate advances the three countdowns first and then the three flicker-ins. In
 * the last 2 s of a countdown the sprite blinks, and at the end a particle burst plays and the
 * power switches off. The first power also drops the frenzy music pitch to half until its
 * countdown nears its end.
 */
using UnityEngine;

[System.Serializable]
public class PowersBehaviour : MonoBehaviour {
	
	tk2dSprite power1;
	tk2dSprite power2;
	tk2dSprite power3;
	/// <summary>
	/// The public flags report whether each power is in effect; the isactivating flags mark only
	/// the half-second flicker-in.
	/// </summary>
	[HideInInspector]
	public bool power1active = false;
	float power1Timer = 0;
	float power1Duration = 10;
	[HideInInspector]
	public bool power2active = false;
	float power2Timer = 0;
	float power2Duration = 10;
	[HideInInspector]
	public bool power3active = false;
	float power3Timer = 0;
	float power3Duration = 7;
	bool isactivating1 = false;
	float activating1Timer = 0;
	float activating1flasher = 0;
	bool isactivating2 = false;
	float activating2Timer = 0;
	float activating2flasher = 0;
	bool isactivating3 = false;
	float activating3Timer = 0;
	float activating3flasher = 0;
	/// <summary>
	/// These accumulate time for the 0.2 s visibility toggles during each power's final 2 s.
	/// </summary>
	float deactivate1timer = 0;
	float deactivate2timer = 0;
	float deactivate3timer = 0;
	
	AudioSource s_specialActivate;
	AudioSource s_slowDown;
	AudioSource s_frenzyMusic;
	
	public virtual void Start() {
		power1 = (tk2dSprite)GameObject.Find("powerGreen").GetComponent(typeof(tk2dSprite));
		power2 = (tk2dSprite)GameObject.Find("powerBlue").GetComponent(typeof(tk2dSprite));
		power3 = (tk2dSprite)GameObject.Find("powerRed").GetComponent(typeof(tk2dSprite));
		power1.active = false;
		power2.active = false;
		power3.active = false;
		
		s_specialActivate = (AudioSource)GameObject.Find("S_SpecialActivate").GetComponent(typeof(AudioSource));
		s_slowDown = (AudioSource)GameObject.Find("S_SlowDown").GetComponent(typeof(AudioSource));
		s_frenzyMusic = (AudioSource)GameObject.Find("GameTheme4").GetComponent(typeof(AudioSource));
	}
	
	/// <summary>
	/// Inside FixedUpdate, Time.deltaTime gives the fixed step length, so all timers here count in
	/// fixed steps.
	/// </summary>
	public virtual void FixedUpdate() {
		countdown1();
		countdown2();
		countdown3();
		
		activating1();
		activating2();
		activating3();
	}
	
	/// <summary>
	/// Calling Start again re-fetches the sprites and hides them before the flags and music pitch
	/// are reset.
	/// </summary>
	public virtual void Restart() {
		Start();
		power1active = power2active = power3active = false;
		s_frenzyMusic.pitch = 1f;
	}
	
	public virtual void activating1() {
		if (isactivating1) {
			activating1Timer += Time.deltaTime;
			activating1flasher += Time.deltaTime;
			
			// While flickering, each step with at least 0.01 s gathered re-rolls both scales
			// between 0.3 and 4.3 and the alpha between 0 and 1.
			if (activating1flasher >= 0.01f) {
				power1.scale = new Vector3(0.3f + (Random.value * 4), power1.scale.y, power1.scale.z);
				power1.scale = new Vector3(power1.scale.x, 0.3f + (Random.value * 4), power1.scale.z);
				power1.color = new Color(power1.color.r, power1.color.g, power1.color.b, Random.value);
				
				activating1flasher = 0;
			}
			
			// After 0.5 s the sprite settles at full alpha and unit scale, and the particle system
			// on its child named Particles plays.
			if (activating1Timer >= 0.5f) {
				
				power1.color = new Color(power1.color.r, power1.color.g, power1.color.b, 1);
				isactivating1 = false;
				activating1Timer = 0;
				power1.scale = new Vector3(1, power1.scale.y, power1.scale.z);
				power1.scale = new Vector3(power1.scale.x, 1, power1.scale.z);
				
				((ParticleSystem)power1.transform.Find("Particles").GetComponent(typeof(ParticleSystem))).Play();
			}
		}
	}
	
	public virtual void activating2() {
		if (isactivating2) {
			activating2Timer += Time.deltaTime;
			activating2flasher += Time.deltaTime;
			
			if (activating2flasher >= 0.01f) {
				power2.scale = new Vector3(0.3f + (Random.value * 4), power2.scale.y, power2.scale.z);
				power2.scale = new Vector3(power2.scale.x, 0.3f + (Random.value * 4), power2.scale.z);
				power2.color = new Color(power2.color.r, power2.color.g, power2.color.b, Random.value);
				
				activating2flasher = 0;
			}
			
			if (activating2Timer >= 0.5f) {
				
				power2.color = new Color(power2.color.r, power2.color.g, power2.color.b, 1);
				isactivating2 = false;
				activating2Timer = 0;
				power2.scale = new Vector3(1, power2.scale.y, power2.scale.z);
				power2.scale = new Vector3(power2.scale.x, 1, power2.scale.z);
				
				((ParticleSystem)power2.transform.Find("Particles").GetComponent(typeof(ParticleSystem))).Play();
			}
		}
	}
	
	public virtual void activating3() {
		if (isactivating3) {
			activating3Timer += Time.deltaTime;
			activating3flasher += Time.deltaTime;
			
			if (activating3flasher >= 0.01f) {
				power3.scale = new Vector3(0.3f + (Random.value * 4), power3.scale.y, power3.scale.z);
				power3.scale = new Vector3(power3.scale.x, 0.3f + (Random.value * 4), power3.scale.z);
				power3.color = new Color(power3.color.r, power3.color.g, power3.color.b, Random.value);
				
				activating3flasher = 0;
			}
			
			if (activating3Timer >= 0.5f) {
				
				power3.color = new Color(power3.color.r, power3.color.g, power3.color.b, 1);
				isactivating3 = false;
				activating3Timer = 0;
				power3.scale = new Vector3(1, power3.scale.y, power3.scale.z);
				power3.scale = new Vector3(power3.scale.x, 1, power3.scale.z);
				
				((ParticleSystem)power3.transform.Find("Particles").GetComponent(typeof(ParticleSystem))).Play();
			}
		}
	}
	
	/// <summary>
	/// Only ROBO1 slows the music. The special-activate sound plays for any type, even one that
	/// matches none of the three.
	/// </summary>
	public virtual void activate(int type) {
		if (type == Ref.ROBO1) {
			activate1();
			s_slowDown.Play();
			s_frenzyMusic.pitch = 0.5f;
		}
		else if (type == Ref.ROBO2) {
			activate2();
		} else if (type == Ref.ROBO3) {
			activate3();
		}
		s_specialActivate.Play();
	}
	
	/// <summary>
	/// Calling this while the power is already on restarts its countdown from zero, giving it a
	/// full duration again.
	/// </summary>
	public virtual void activate1() {
		power1active = true;
		power1Timer = 0;
		power1.active = true;
		isactivating1 = true;
	}
	
	public virtual void activate2() {
		power2active = true;
		power2Timer = 0;
		power2.active = true;
		isactivating2 = true;
	}
	
	public virtual void activate3() {
		power3active = true;
		power3Timer = 0;
		power3.active = true;
		isactivating3 = true;
	}
	
	public virtual void countdown1() {
		if (power1active) {
			power1Timer += Time.deltaTime;
			
			if (power1Timer >= power1Duration) {
				((ParticleSystem)power1.transform.Find("Particles").GetComponent(typeof(ParticleSystem))).Play();
				power1active = false;
				power1.active = false;
			} else if (power1Timer >= power1Duration - 2) {
				deactivate1timer += Time.deltaTime;
				
				if (deactivate1timer >= 0.2f) {
					power1.active = !power1.active;
					deactivate1timer = 0;
					s_frenzyMusic.pitch = 1f;
				}
			}
		}
	}
	
	public virtual void countdown2() {
		if (power2active) {
			power2Timer += Time.deltaTime;
			
			if (power2Timer >= power2Duration) {
				((ParticleSystem)power2.transform.Find("Particles").GetComponent(typeof(ParticleSystem))).Play();
				power2active = false;
				power2.active = false;
			} else if (power2Timer >= power2Duration - 2) {
				deactivate2timer += Time.deltaTime;
				
				if (deactivate2timer >= 0.2f) {
					power2.active = !power2.active;
					deactivate2timer = 0;
				}
			}
		}
	}
	
	public virtual void countdown3() {
		if (power3active) {
			power3Timer += Time.deltaTime;
			
			// The 7 s power starts blinking at 5 s. When its time runs out, the sprite is hidden
			// whatever its blink state.
			if (power3Timer >= power3Duration) {
				((ParticleSystem)power3.transform.Find("Particles").GetComponent(typeof(ParticleSystem))).Play();
				power3active = false;
				power3.active = false;
			} else if (power3Timer >= power3Duration - 2) {
				deactivate3timer += Time.deltaTime;
				
				if (deactivate3timer >= 0.2f) {
					power3.active = !power3.active;
					deactivate3timer = 0;
				}
			}
		}
	}
	
	// required empty Main for each object in UnityScript
	public virtual void Main() {}
}

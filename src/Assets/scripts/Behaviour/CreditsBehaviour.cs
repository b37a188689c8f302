using UnityEngine;
using System.Collections;

/// <summary>
/// Controls the animation and behaviours of the credits page
/// </summary>
[System.Serializable]
public class CreditsBehaviour : MonoBehaviour {
	/// <summary>
	/// Sprite animators for the credits characters and their eyes.
	/// </summary>
	private tk2dSpriteAnimator prideza;
	private tk2dSpriteAnimator norvavio;
	
	private tk2dSpriteAnimator pridezaEyes;
	private tk2dSpriteAnimator norvavioEyes;
	
	private tk2dSprite pic1;
	private tk2dSprite pic2;
	private tk2dSprite pic3;
	private tk2dSprite pic4;
		
	/// <summary>
	/// Time left until the eyes blink again
	/// </summary>
	private float pridezaTime = 2;
	private float norvavioTime = 1;
	
	/// <summary>
	/// Makes prideza's eyes blink
	/// </summary>
	private bool pridezaBlink = true;
	private bool norvavioBlink = true;
	
	/// <summary>
	/// The x load script.
	/// </summary>
	private XLoad xload;
	private bool showingPic = false;
	
	/// <summary>
	/// Left the application.
	/// </summary>
	private bool leftApp = false;
	
	/// <summary>
	/// Start this instance capturing components into their respective variables.
	/// </summary>
	void Start () {
		prideza = (tk2dSpriteAnimator)GameObject.Find("Prideza").GetComponent(typeof(tk2dSpriteAnimator));
		norvavio = (tk2dSpriteAnimator)GameObject.Find("Norvavio").GetComponent(typeof(tk2dSpriteAnimator));
		
		pridezaEyes = (tk2dSpriteAnimator)GameObject.Find("PridezaEyes").GetComponent(typeof(tk2dSpriteAnimator));
		norvavioEyes = (tk2dSpriteAnimator)GameObject.Find("NorvavioEyes").GetComponent(typeof(tk2dSpriteAnimator));
		
		// Both animators share one completion handler, which branches on clip name. Clip names
		// played here must match the names tested in AnimComplete.
		prideza.AnimationCompleted = AnimComplete;
		norvavio.AnimationCompleted = AnimComplete;
		
		pic1 = (tk2dSprite)GameObject.Find("Pic1Back").GetComponent(typeof(tk2dSprite));
		pic2 = (tk2dSprite)GameObject.Find("Pic2Back").GetComponent(typeof(tk2dSprite));
		pic3 = (tk2dSprite)GameObject.Find("Pic3Back").GetComponent(typeof(tk2dSprite));
		pic4 = (tk2dSprite)GameObject.Find("Pic4Back").GetComponent(typeof(tk2dSprite));
		
		xload = (XLoad)GameObject.Find("XLoad").GetComponent(typeof(XLoad));
	}
	
	/// <summary>
	/// Coroutine for waiting 1sec to open the studio's Twitter page
	/// </summary>
    public IEnumerator callTwitter() {
		// Cleared on entry so that only a pause during the following second counts.
		leftApp = false;
		yield return new WaitForSeconds(1);
		// If the app was paused during the wait, the page is not opened and the flag is reset for
		// the next call.
		if(leftApp) leftApp = false;
		else Application.OpenURL("https://twitter.com/TeltanorStudios");
    }
	
	/// <summary>
	/// Raises the application pause event, if true, don't open popup nor twitter
	/// </summary>
	void OnApplicationPause () { leftApp = true; }
	
	/// <summary>
	/// Coroutine for waiting 1sec to open the Fb page
	/// </summary>
    public IEnumerator callFacebook() {
		leftApp = false;
		yield return new WaitForSeconds(1);
		if(leftApp) leftApp = false;
		else Application.OpenURL("https://www.facebook.com/artbitgames");
    }
	
	/// <summary>
	/// Update this instance for Blinking mainly
	/// </summary>
	void Update () {
		
		// Blinking is suspended while a hello animation plays. AnimComplete turns it back on.
		if(pridezaBlink){
			pridezaTime -= Time.deltaTime;
			if(pridezaTime <= 0){
				pridezaEyes.Play("PridezaEyes");
				// The next blink comes after a random 3 to 6 seconds. Norvavio uses 4 to 8, so the
				// two rarely blink together.
				pridezaTime = 3 + Random.value*3;
			}
		}
		
		if(norvavioBlink){
		norvavioTime -= Time.deltaTime;
			if(norvavioTime <= 0){
				norvavioEyes.Play("NorvavioEyes");
				norvavioTime = 4 + Random.value*4;
			}
		}
	}
	
	/// <summary>
	/// Touch Me method for the main script.
	/// </summary>
	/// <param name='pos'>
	/// Position to compare with the icons
	/// </param>
	public void touchMe (Vector3 pos) {
		// While a picture is shown, any touch only closes it and no hit test runs.
		if(!showingPic){
			// Prideza click
			if(prideza.transform.position.x < pos.x){
				// The hit box spans from the transform position up and right by the sprite bounds.
				// The comparisons are strict, so a touch exactly on an edge misses.
				if(prideza.transform.position.x + ((tk2dSprite)GameObject.Find("Prideza").GetComponent(typeof(tk2dSprite))).GetBounds().size.x > pos.x){
					if(prideza.transform.position.y < pos.y){
						if(prideza.transform.position.y + ((tk2dSprite)GameObject.Find("Prideza").GetComponent(typeof(tk2dSprite))).GetBounds().size.y > pos.y){
							prideza.Play("helloPridezaPre");
							pridezaBlink = false;
							pridezaEyes.active = false;
						}
					}
				}
			}
			// Norvavio click
			if(norvavio.transform.position.x < pos.x){
				if(norvavio.transform.position.x + ((tk2dSprite)GameObject.Find("Norvavio").GetComponent(typeof(tk2dSprite))).GetBounds().size.x > pos.x){
					if(norvavio.transform.position.y < pos.y){
						if(norvavio.transform.position.y + ((tk2dSprite)GameObject.Find("Norvavio").GetComponent(typeof(tk2dSprite))).GetBounds().size.y > pos.y){
							norvavio.Play("helloNorvavioPre");
							norvavioBlink = false;
							norvavioEyes.active = false;
						}
					}
				}
			}
			
			// The picture tests are independent ifs. Overlapping boxes could open more than one
			// picture in a single touch.
			if(pic1.transform.position.x < pos.x){
				if(pic1.transform.position.x + pic1.GetBounds().size.x > pos.x){
					if(pic1.transform.position.y < pos.y){
						if(pic1.transform.position.y + pic1.GetBounds().size.y > pos.y){
							// A locked picture ignores the touch until the saved level reaches its
							// unlock value.
							if(Prefs.GetLevel() >= Ref.UNLOCK_PIC1){
								xload.Picture1();
								showingPic = true;
							}
						}
					}
				}
			}
			
			if(pic2.transform.position.x < pos.x){
				if(pic2.transform.position.x + pic2.GetBounds().size.x > pos.x){
					if(pic2.transform.position.y < pos.y){
						if(pic2.transform.position.y + pic2.GetBounds().size.y > pos.y){
							if(Prefs.GetLevel() >= Ref.UNLOCK_PIC2){
								xload.Picture2();
								showingPic = true;
							}
						}
					}
				}
			}
			
			if(pic3.transform.position.x < pos.x){
				if(pic3.transform.position.x + pic3.GetBounds().size.x > pos.x){
					if(pic3.transform.position.y < pos.y){
						if(pic3.transform.position.y + pic3.GetBounds().size.y > pos.y){
							if(Prefs.GetLevel() >= Ref.UNLOCK_PIC3){
								xload.Picture3();
								showingPic = true;
							}
						}
					}
				}
			}
			
			if(pic4.transform.position.x < pos.x){
				if(pic4.transform.position.x + pic4.GetBounds().size.x > pos.x){
					if(pic4.transform.position.y < pos.y){
						if(pic4.transform.position.y + pic4.GetBounds().size.y > pos.y){
							if(Prefs.GetLevel() >= Ref.UNLOCK_PIC4){
								xload.Picture4();
								showingPic = true;
							}
						}
					}
				}
			}
		}
		else{
			xload.UnloadPic();
			showingPic = false;
		}
	}
	
	/// <summary>
	/// What to do when an animation is complete
	/// </summary>
	/// <param name='caller'>
	/// Animator
	/// </param>
	/// <param name='currentClip'>
	/// Animation which was completed
	/// </param>
	public void AnimComplete (tk2dSpriteAnimator caller, tk2dSpriteAnimationClip currentClip){
		
		// The eyes and blinking return only after the main greeting clip ends, not after the "Pre"
		// clip.
		if(currentClip.name == "helloPrideza"){
			pridezaEyes.active = true;
			pridezaBlink = true;
		}
		else if(currentClip.name == "helloNorvavio"){
			norvavioEyes.active = true;
			norvavioBlink = true;
		}
		
		// When the "Pre" clip ends, it chains into the greeting and starts the one-second link
		// delay. The page opens while the greeting plays.
		if(currentClip.name == "helloPridezaPre"){
			StartCoroutine(callFacebook());
			prideza.Play ("helloPrideza");
		}
		else if(currentClip.name == "helloNorvavioPre"){
			StartCoroutine(callTwitter());
			norvavio.Play ("helloNorvavio");
		}
	}
	
	/// <summary>
	/// Empty entry point of the script.
	/// </summary>
	void Main () {}
}

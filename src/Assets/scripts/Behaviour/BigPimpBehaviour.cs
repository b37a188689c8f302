using UnityEngine;

/// <summary>
/// Controls the sprite, animation and position of the BigPimp in game. 
/// The Big Pimp is that guy with an ovni that takes you to space.
/// </summary>
[System.Serializable]
public class BigPimpBehaviour : MonoBehaviour {
	
	/// <summary>
	/// Controls the time on some situation, when a situation is over, this is reset.
	/// </summary>
	private float timer = 0;
	/// <summary>
	/// Flag for the big pimp comings and goings
	/// </summary>
	private bool playing = false;
	/// <summary>
	/// Flag for the big pimp entering state
	/// </summary>
	private bool enter = false;
	/// <summary>
	/// Flag for the big pimp staying state
	/// </summary>
	private bool stay = false;
	/// <summary>
	/// Flag for the big pimp leaving state
	/// </summary>
	private bool leave = false;
	/// <summary>
	/// The sprite collection data for the big pimp
	/// </summary>
	public tk2dSpriteCollectionData spriteCollectionData;
		
	/// <summary>
	/// Sprite of the balon.
	/// </summary>
	private tk2dSprite baloon;
	/// <summary>
	/// Textmesh of the big pimp baloon
	/// </summary>
	private TextMesh baloonText;
	/// <summary>
	/// Textmesh of the big pimp baloon customer dialogue
	/// </summary>
	private TextMesh baloonTextUp;
	/// <summary>
	/// Textmesh group holds the two above textmesh (dialogues)
	/// </summary>
	private GameObject baloonGroup;
	
	/// <summary>
	/// Audiosource for the big pimp sound, a little beep
	/// </summary>
	private AudioSource s_PimpEnter;
	
	/// <summary>
	/// Starts this instance, capture the components into their variables
	/// </summary>
	void Start () {
		baloon = (tk2dSprite)GameObject.Find("pimpBaloon").GetComponent(typeof(tk2dSprite));
		baloonText = (TextMesh) GameObject.Find("baloonText").GetComponent(typeof(TextMesh));
		baloonTextUp = (TextMesh) GameObject.Find("baloonTextUp").GetComponent(typeof(TextMesh));
		baloonGroup = GameObject.Find("baloonGroup");
		s_PimpEnter = (AudioSource) GameObject.Find("S_PimpEnter").GetComponent(typeof(AudioSource));
		baloonGroup.active = false;
	}
	
	/// <summary>
	/// Update this instance for the big pimp animations
	/// </summary>
	void Update () {
		if(playing){
			//Move In
			if(enter){
				timer += Time.deltaTime;
				// Show sets timer to -1, so the entrance waits one second.
				if(timer < 0) return;
				
				// x runs from 300 to 50 over 0.3 s; at 0.15 s it is 175.
				float posX = 300 - (250 * (timer/0.3f));
				Vector3 newPos = transform.localPosition;
				newPos.x = posX;
				transform.localPosition = newPos;
				
				if(timer >= 0.3f){
					enter = false;
					stay = true;
					timer = 0;
					
					baloonGroup.active = true;
					
					// The last frame can pass 0.3 s, so x is set to 50 exactly.
					Vector3 endPos = transform.localPosition;
					endPos.x = 50;
					transform.localPosition = endPos;
					
					s_PimpEnter.Play ();
				}
			}
			//Stay
			else if(stay){
				timer += Time.deltaTime;
				// The balloon stays up for 3 seconds before the pimp leaves.
				if(timer >= 3f){
					stay = false;
					leave = true;	
					baloonGroup.active = false;
					timer = 0;
				}
			}
			//Move Out
			else if (leave){
				timer += Time.deltaTime;
				
				// x runs back from 50 to 300 over 0.5 s.
				float posX = 50 + 250 * (timer/0.5f);
				Vector3 newPos = transform.localPosition;
				newPos.x = posX;
				transform.localPosition = newPos;
				
				if(timer >= 0.5f){
					// playing stays true with every state off, so Update does nothing until the
					// next Show.
					leave = false;
					timer = 0;
					
					Vector3 endPos = transform.localPosition;
					endPos.x = 300;
					transform.localPosition = endPos;
				}
			}
		}
	}
	
	/// <summary>
	/// Updates the begining of playing the big pimp
	/// </summary>
	/// <param name='levelIn'>
	/// Level in.
	/// </param>
	public void Show(int levelIn){
		// The pimp only shows when the tutorial pref reads 0 and the level is past 10, and then
		// one time in five, because a Random.value at or below 0.8 returns.
		if( Prefs.GetTutorial() == 0){
	        int bot = Prefs.GetBotSentence();
			if(levelIn > 10){
				if(Random.value <= 0.8f) return;
				// After sentence 12 the pimp never shows again.
				if(bot > 12) return;
				// The sentence shown is the value read before this increment, so each visit moves
				// on to the next one. Values outside 1 to 12 leave the text as it was.
				Prefs.SetBotSentence(bot + 1);
				playing = true;
				
				enter = true;
				timer = -1;
				
				if(bot == 1){
					// scale is a Vector3 struct, so it is copied, changed and assigned back. The
					// balloon is sized to fit each sentence.
					Vector3 scaleXb = baloon.scale;
					scaleXb.x = 1.2f;
					baloon.scale = scaleXb;
					
					Vector3 scaleYb = baloon.scale;
					scaleYb.y = 0.94f;
					baloon.scale = scaleYb;
					
					baloonTextUp.text = "";
					baloonText.text = "Oh! Nice!";
				}
				if(bot == 2){
					Vector3 scaleXb = baloon.scale;
					scaleXb.x = 3.3f;
					baloon.scale = scaleXb;
					
					Vector3 scaleYb = baloon.scale;
					scaleYb.y = 0.94f;
					baloon.scale = scaleYb;
					
					baloonTextUp.text = "";
					baloonText.text = "Have you tried punching?";
				}
				if(bot == 3){
					Vector3 scaleXb = baloon.scale;
					scaleXb.x = 2.23f;
					baloon.scale = scaleXb;
					
					Vector3 scaleYb = baloon.scale;
					scaleYb.y = 1.94f;
					baloon.scale = scaleYb;
					
					baloonTextUp.text = "i bet you wont";
					baloonText.text = "last 61 seconds.";
				}
				if(bot == 4){
					Vector3 scaleXb = baloon.scale;
					scaleXb.x = 2.49f;
					baloon.scale = scaleXb;
					
					Vector3 scaleYb = baloon.scale;
					scaleYb.y = 1.94f;
					baloon.scale = scaleYb;
					
					baloonTextUp.text = "How tall is this";
					baloonText.text = "building anyway??";
				}
				if(bot == 5){
					Vector3 scaleXb = baloon.scale;
					scaleXb.x = 4.03f;
					baloon.scale = scaleXb;
					
					Vector3 scaleYb = baloon.scale;
					scaleYb.y = 1.94f;
					baloon.scale = scaleYb;
					
					baloonTextUp.text = "where did you learn to punch??";
					baloonText.text = "some.. punching.. i got nothing";
				}
				
				if(bot == 6){
					Vector3 scaleXb = baloon.scale;
					scaleXb.x = 2.97f;
					baloon.scale = scaleXb;
					
					Vector3 scaleYb = baloon.scale;
					scaleYb.y = 1.93f;
					baloon.scale = scaleYb;
					
					baloonTextUp.text = "What do you have";
					baloonText.text = "against looking right?";
				}
				
				if(bot == 7){
					Vector3 scaleXb = baloon.scale;
					scaleXb.x = 4.6f;
					baloon.scale = scaleXb;
					
					Vector3 scaleYb = baloon.scale;
					scaleYb.y = 1.85f;
					baloon.scale = scaleYb;
					
					baloonTextUp.text = "i'm making a movie about a robot";
					baloonText.text = "cop. it's called 'robo police officer'.";
				}
				
				if(bot == 8){
					Vector3 scaleXb = baloon.scale;
					scaleXb.x = 2.91f;
					baloon.scale = scaleXb;
					
					Vector3 scaleYb = baloon.scale;
					scaleYb.y = 1.94f;
					baloon.scale = scaleYb;
					
					baloonTextUp.text = "you can do a lot in";
					baloonText.text = "60 seconds, you know.";
				}
				
				if(bot == 9){
					Vector3 scaleXb = baloon.scale;
					scaleXb.x = 2.43f;
					baloon.scale = scaleXb;
					
					Vector3 scaleYb = baloon.scale;
					scaleYb.y = 0.96f;
					baloon.scale = scaleYb;
					
					baloonTextUp.text = "";
					baloonText.text = "Wait!! Your keys!!!!";
				}
				
				if(bot == 10){
					Vector3 scaleXb = baloon.scale;
					scaleXb.x = 3.29f;
					baloon.scale = scaleXb;
					
					Vector3 scaleYb = baloon.scale;
					scaleYb.y = 1.87f;
					baloon.scale = scaleYb;
					
					baloonTextUp.text = "if only you had some kind";
					baloonText.text = "of instrument to fly...";
				}
				
				if(bot == 11){
					Vector3 scaleXb = baloon.scale;
					scaleXb.x = 3.7f;
					baloon.scale = scaleXb;
					
					Vector3 scaleYb = baloon.scale;
					scaleYb.y = 1.9f;
					baloon.scale = scaleYb;
					
					baloonTextUp.text = "tip: you can press the screen";
					baloonText.text = "or shout 'punch'. try it now!";
					
				}
				
				if(bot == 12){
					Vector3 scaleXb = baloon.scale;
					scaleXb.x = 2.9f;
					baloon.scale = scaleXb;
					
					Vector3 scaleYb = baloon.scale;
					scaleYb.y = 1.9f;
					baloon.scale = scaleYb;
					
					baloonTextUp.text = "TOASTY!!";
					baloonText.text = "Oh sorry! wrong game";
				}
			}
		}
	}
	
	/// <summary>
	/// Empty entry point of the script.
	/// </summary>
	void Main () {}
}

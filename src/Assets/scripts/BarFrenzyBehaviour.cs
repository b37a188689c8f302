/*
 * Draws a 33-segment strip along the bottom of the screen, reading its numbers each frame from the
 * HeightManage on the Scene object. While a frenzy runs, the strip shows the frenzy time left;
 * otherwise it shows combo progress toward Ref.FRENZY_NUM. When the combo is within 0.8 s of
 * timing out, the strip flickers and a warning sound starts once.
 */
using UnityEngine;

[System.Serializable]
public class BarFrenzyBehaviour : MonoBehaviour {
	
	public static float HEIGHT = 1000;
	public static float WIDTH = 700;
	public GameObject up;
	public GameObject down;
	
	GameObject[] parts = new GameObject[33];
	HeightManage height;
	SceneManage scene;
	
	bool blinkOn = false;
	float blinkTime = 0;
	
	float heightF;
	float widthF;
	
	GameObject anchor;
	
	public float spriteH;
	
	bool place = false;
	
	AudioSource s_ComboTimeout;
	
	public BarFrenzyBehaviour() {
		heightF = Screen.height / HEIGHT;
		widthF = Screen.width / WIDTH;
	}
	
	public virtual void Start() {
		anchor = (GameObject.Find("AnchorDownLeft"));
		height = ((HeightManage)(GameObject.Find("Scene").GetComponent(typeof(HeightManage))));
		scene = ((SceneManage)(GameObject.Find("Scene").GetComponent(typeof(SceneManage))));
		spriteH = ((tk2dSprite)up.GetComponent(typeof(tk2dSprite))).GetBounds().size.y;
		BuildBar();
		s_ComboTimeout = ((AudioSource)(GameObject.Find("S_ComboTimeout").GetComponent(typeof(AudioSource))));
	}
	
	public virtual void BuildBar() {
		bool top = true;
		// Segments alternate between the down and up prefabs, starting with down at index 0. They
		// sit 18 units apart from the left edge, so the last one is 576 units in.
		for (int i = 0; (i < parts.Length); ++i) {
			if (top) {
				parts[i] = ((GameObject)(Instantiate(down, new Vector3(Coords.getEdgeLeft() + (18 * i), 0, 0), Quaternion.identity)));
			} else {
				parts[i] = ((GameObject)(Instantiate(up, new Vector3(Coords.getEdgeLeft() + (18 * i), 0, 0), Quaternion.identity)));
			}
			top = !top;
		}
	}
	
	public virtual Color getRightColor(int type) {
		if (type == Ref.ROBO1) {
			return Color.green;
		} else if (type == Ref.ROBO2) {
			return Color.blue;
		} else if (type == Ref.ROBO3) {
			return Color.red;
		}
		return Color.white;
	}
	
	public virtual void Update() {
		float maxTime = height.GetFrenzyDuration();
		float time = height.frenzyTime;
		float comboPercent = height.combo;
		int show = 0;
		if (time > 0) {
			// The fill is proportional: 5 s left of 10 lights int(33 × 0.5) = 16 segments, tinted
			// with the scene's pipe color.
			show = (int)((float)(parts.Length) * (time / maxTime));
			for (int i = 0; (i < parts.Length); ++i) {
				if (i < show) {
					parts[i].active = true;
					((tk2dSprite)parts[i].GetComponent(typeof(tk2dSprite))).color = scene.colorPipe;
				} else {
					parts[i].active = false;
				}
			}
		} else {
			if (height.frenzyUnlocked) {
				show = (int)((float)(parts.Length) * (comboPercent / Ref.FRENZY_NUM));
			} else {
				show = 0;
			}
			for (int i = 0; (i < parts.Length); ++i) {
				if ((i < show) && blinkOn) {
					parts[i].active = true;
					((tk2dSprite)parts[i].GetComponent(typeof(tk2dSprite))).color = Color.white;
				} else {
					parts[i].active = false;
				}
				// Segments are moved to the world y of the screen's bottom edge only once, on the
				// first frame outside a frenzy.
				if (!place) {
					float yy = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y;
					parts[i].transform.position = new Vector3(parts[i].transform.position.x, yy, parts[i].transform.position.z);
				}
			}
			place = true;
		}
		// With less than 0.8 s of combo left, blinkOn flips each time more than 0.05 s has
		// gathered, hiding the combo segments on alternate phases.
		if ((height.comboDuration - height.comboTime) < 0.8f) {
			blinkTime += Time.deltaTime;
			if (blinkTime > 0.05f) {
				blinkOn = !blinkOn;
				blinkTime = 0;
			}
			if (!playedSound) {
				s_ComboTimeout.Play();
				playedSound = true;
			}
		} else {
			blinkOn = true;
			playedSound = false;
			s_ComboTimeout.Stop();
		}
	}
	
	/// <summary>
	/// Limits the timeout sound to one start per warning period.
	/// </summary>
	bool playedSound;
	
	// required empty Main for each object in UnityScript
	public virtual void Main() {}
}

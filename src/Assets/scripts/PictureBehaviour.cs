/*
 * Shows each of the four front pictures only when the saved level reaches its unlock value in Ref,
 * matched by object name; objects with other names keep their state.
 */
using UnityEngine;

[System.Serializable]
public class PictureBehaviour : MonoBehaviour {
	
	public virtual void Start () {
		if (name == "Pic1Front")
		{
			if (Prefs.GetLevel() >= Ref.UNLOCK_PIC1)
				active = true;
			else active = false;
		}
		if (name == "Pic2Front")
		{
			if (Prefs.GetLevel() >= Ref.UNLOCK_PIC2)
				active = true;
			else active = false;
		}
		if (name == "Pic3Front")
		{
			if (Prefs.GetLevel() >= Ref.UNLOCK_PIC3)
				active = true;
			else active = false;
		}
		if (name == "Pic4Front")
		{
			if (Prefs.GetLevel() >= Ref.UNLOCK_PIC4)
				active = true;
			else active = false;
		}
		
	}
	
	public virtual void Update () {
	
	}
}

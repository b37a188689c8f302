/*
 * Asks the host web page to initialise its API, which calls back with the player's id, name and
 * token.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class KongregateAPI : MonoBehaviour {
	
	static public string username = "Guest";
	public bool isKongregate = false;
	public int userId = 0;
	public string gameAuthToken = "";
	
	public virtual void OnKongregateAPILoaded(string userInfoString) {
		isKongregate = true;
		Debug.Log("ON KONG");
		// Expects "id|name|token", e.g. "7|x|t" sets userId 7.
		string[] parameters = userInfoString.Split('|');
		userId = UnityBuiltins.parseInt(parameters[0]);
		username = parameters[1];
		gameAuthToken = parameters[2];
	}
	
	public virtual void Awake() {
		DontDestroyOnLoad(this);
		// The page calls back by GameObject name and method name, so both must match.
		Application.ExternalEval("if(typeof(kongregateUnitySupport) != 'undefined'){" + " kongregateUnitySupport.initAPI('KongregateAPI', 'OnKongregateAPILoaded');}");
	}
	
	// required empty Main for each object in UnityScript
	public virtual void Main() {}
}

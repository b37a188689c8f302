using System;
using UnityEngine;

/// <summary>
/// ArenaManager sits on "ArenaScene" and returns the arena's objects (the boss,
/// the ring, the rocks...) to their place before the launch, through the
/// Restart() each of them has.
/// </summary>
[Serializable]
public class ArenaManager : MonoBehaviour
{
	public virtual void ArenaRestart()
	{
		this.gameObject.BroadcastMessage("Restart");
	}
}

/*
 * Moves the attached object to a fixed spot on Start and again whenever Restart is called, passing
 * posX and posY through Coords and leaving z unchanged.
 */
using System;

using UnityScript.Lang;

[Serializable]
public class InitPos : UnityEngine.MonoBehaviour
{
	public float posX;
	
	public float posY;
	
	 public virtual void Start()
	{
		// Vector3 is a struct, so the copy is edited and then written back whole.
		UnityEngine.Vector3 pos = this.transform.position;
		pos.x = Coords.getX(posX);
		pos.y = Coords.getY(posY);
		this.transform.position = pos;
	} /* Start */
	
	 public virtual void Restart()
	{
		UnityEngine.Vector3 pos = this.transform.position;
		pos.x = Coords.getX(posX);
		pos.y = Coords.getY(posY);
		this.transform.position = pos;
	} /* Restart */
	
	 public virtual void Main()
	{
	} /* Main */
} /* InitPos */

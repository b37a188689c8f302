/*
 * On start, moves this object's x and y to Coords.offsetX() and Coords.offsetY(), keeping z.
 */
using System;

using UnityScript.Lang;

[Serializable]
public class OffsetPos : UnityEngine.MonoBehaviour
{
	 public virtual void Start()
	{
		UnityEngine.Vector3 pos = this.transform.position;
		pos.x = Coords.offsetX();
		pos.y = Coords.offsetY();
		this.transform.position = pos;
	} /* Start */
	
	 public virtual void Update()
	{
	} /* Update */
	
	 public virtual void Main()
	{
	} /* Main */
} /* OffsetPos */

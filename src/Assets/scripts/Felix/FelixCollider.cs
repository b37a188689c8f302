/*
 * Unity component that caches the HeightManage component of the object named Scene when it starts.
 */
using System;
using UnityEngine;


[Serializable]
public class FelixCollider : MonoBehaviour
{
	HeightManage height;
		
	public virtual void Start()
	{
		// Throws if no active object named Scene exists, because Find then returns null.
		height = (HeightManage)GameObject.Find("Scene").GetComponent(typeof(HeightManage));
	}
		
	public virtual void OnTriggerEnter( Collider other )
	{
	}
		
	public virtual void Main()
	{
	}
		
		
}

/*
 * Attaches the Fist object to Felix at start and keeps a smash flag that CanSmash and CantSmash
 * switch.
 */
using System;
using UnityEngine;


[Serializable]
public class FistCollider : MonoBehaviour
{
	bool canSmash = true;
	float canSmashTime;
	HeightManage Scene;
		
	public virtual void Start()
	{
		// Reparenting comes first, so the z set below is measured from Felix.
		GameObject.Find("Fist").transform.parent = GameObject.Find("Felix").transform;
		Vector3 pos = GameObject.Find("Fist").transform.localPosition;
		pos.z = -10;
		GameObject.Find("Fist").transform.localPosition = pos;
	}
		
	public virtual void Update()
	{
	}
		
	public virtual void OnTriggerEnter( Collider other )
	{
	}
		
	public virtual void CanSmash()
	{
		canSmash = true;
	}
		
	public virtual void CantSmash()
	{
		canSmash = false;
	}
		
	public virtual void Main()
	{
	}
		
		
}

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
		GameObject.Find("Fist").transform.parent = GameObject.Find("Felix").transform;
		int _V022 = -10;
		Vector3 _V059 = GameObject.Find("Fist").transform.localPosition;
		float _V060 = _V059.z = _V022;
		GameObject.Find("Fist").transform.localPosition = _V059;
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

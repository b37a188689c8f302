/*
 * Reuses robot GameObjects: Start fills a free list with robotCache inactive copies,
 * GetRobotForUse takes the first free one, and FreeRobot returns one and deactivates it. Restart
 * destroys only robots still free, then refills the list.
 */
using System;

using UnityScript.Lang;

[Serializable]
public class ObjectPool : UnityEngine.MonoBehaviour
{
	 public UnityEngine.GameObject robot;
	
	 public System.Collections.ArrayList robotsFree;
	
	 public int robotCache = 1;
	
	 public virtual void Start()
	{
		robotsFree = new System.Collections.ArrayList();
		UnityEngine.GameObject newRobot = null;
		for(int i = 0; i < robotCache; i++)
		{
			newRobot = InstantiateRobot();
			robotsFree.Add(newRobot);
			newRobot.active = false;
		} /*for*/
	} /* Start */
	
	 public virtual void Restart()
	{
		foreach (UnityEngine.GameObject free in robotsFree)
			UnityEngine.Object.Destroy(free);
		Start();
	} /* Restart */
	
	 public virtual UnityEngine.GameObject GetRobotForUse()
	{
		UnityEngine.GameObject robo = null;
		// An empty free list grows the pool: the new robot comes back active and joins the list
		// only when it is later passed to FreeRobot.
		if(robotsFree.Count == 0)
		{
			robo = InstantiateRobot();
		} else
		{
			robo = (UnityEngine.GameObject) robotsFree[0];
			robo.active = true;
			robotsFree.RemoveAt(0);
		} /* if */
		return robo;
	} /* GetRobotForUse */
	
	 public virtual UnityEngine.GameObject InstantiateRobot()
	{
		// New copies appear at x = Coords.totalWidth() + 1000, past the right edge of the
		// playfield.
		return (UnityEngine.GameObject) UnityEngine.Object.Instantiate(this.robot,new UnityEngine.Vector3(Coords.totalWidth() + 1000,0f,1f),UnityEngine.Quaternion.identity);
	} /* InstantiateRobot */
	
	 public virtual void FreeRobot(UnityEngine.GameObject robo)
	{
		robotsFree.Add(robo);
		robo.active = false;
	} /* FreeRobot */
	
	 public virtual void Main()
	{
	} /* Main */
} /* ObjectPool */

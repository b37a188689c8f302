/*
 * Sets memoryWarning when ReceivedMemoryWarning is called, and nothing here clears it.
 */
using System;
using UnityEngine;
 
[Serializable]
public class MemoryManageBehaviour : MonoBehaviour
{
	public bool memoryWarning ;

	public void ReceivedMemoryWarning ()
	{
		memoryWarning = true;
	}
}

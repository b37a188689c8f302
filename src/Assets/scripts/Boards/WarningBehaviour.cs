using System;
using UnityEngine;

[Serializable]
public class WarningBehaviour : MonoBehaviour {
	
  /* we need a reference to the pool in order to free the object from the pool */
  public ObjectPool pool;
	
  public WarningBehaviour () {}

  // Use this for initialization
  public virtual void  Start () {
  }
	
	// Update is called once per frame
  public virtual void  Update () {
		
  }

  public virtual void  Free () {
    transform.position = new Vector3(transform.position.x, transform.position.y, 1000);
    pool.FreeRobot(this.gameObject);
  }

  public virtual void  Main () {}
}

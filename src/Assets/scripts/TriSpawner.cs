/*
 * Scatters pooled triangle objects at random positions and fades a tint colour. Activate takes 20
 * objects from tripool and gives each a random x across the game width, a random y from two lane
 * heights up to 370 above that, and the triangle depth. Update fades the alpha of tricolor while
 * showing is set, and Free returns an object to the pool.
 */
using UnityEngine;

[System.Serializable]
public class TriSpawner : MonoBehaviour
{
    private ObjectPool tripool;
    public Color tricolor;
    public bool showing = false;
    private float showTime = 0;

    public void Start()
    {
        
    }

    public void Activate()
    {
        GameObject newobj = null;
        float obj_x;

        
        for (int iterator = 1; iterator <= 20; iterator ++)
        {
            newobj = tripool.GetRobotForUse();
            obj_x = Coords.getEdgeLeft() + Coords.gameWidth() * Random.value;
            
            newobj.transform.position = new Vector3(obj_x,
                                                    newobj.transform.position.y,
                                                    newobj.transform.position.z);

            float obj_y = 370*Random.value + Coords.getLaneHeight()*2;
            newobj.transform.position = new Vector3(newobj.transform.position.x,
                                                    obj_y,
                                                    newobj.transform.position.z);

            newobj.transform.position = new Vector3(newobj.transform.position.x,
                                                    newobj.transform.position.y,
                                                    Coords.zTri);
        }
    }

    public void Update()
    {
        if (showing)
        {
            showTime += Time.deltaTime;
            // Alpha starts at 1.5 and falls linearly, reaching 0.25 at 0.5 s; after that it is set
            // to 0.
            if (showTime <= 0.5f)
                tricolor.a = 1.5f - 1.5f*(showTime/0.6f);
            else
                tricolor.a = 0;
        }
    }

    public void Show()
    {
        ((ParticleSystem)(GameObject.Find("TriangleParticle").GetComponent(typeof(ParticleSystem)))).Play();
    }

    public void Free(GameObject tri)
    {
        tripool.FreeRobot(tri);
    }

}

/*
 * Spawns pooled stars in a lane other than the one Felix occupies. Activate picks a lane and
 * starts a one-second wait, after which Update spawns a star whenever the timer multiplied by
 * -speed exceeds 300. The spawner deactivates itself once the player height drops below 2000.
 */
using UnityEngine;

[System.Serializable]
public class StarSpawner : MonoBehaviour
{
    public ObjectPool pool;
    private float timer;
    private bool activated;
    public float speed;
    private int starquantity = 25;
    private int spawnedStars;
    private bool waiting = true;
    private float waitTime;
    private float waitDelay = 1;
    private float pos;
    private float lastPos;
    private HeightManage heightmanager;
    private FelixBehaviour felix;
    private int lane;
    
    public void Start()
    {
        heightmanager = (HeightManage)GameObject.Find("Scene").GetComponent(typeof(HeightManage));
        felix = (FelixBehaviour)GameObject.Find("Felix").GetComponent(typeof(FelixBehaviour));
    }

    public void Activate()
    {
        activated = true;
        waiting = true;
        Position();
    }

    public void Deactivate()
    {
        activated = false;
    }

    public void Update()
    {
        if (activated == true)
        {
            if (waiting)
            {
                waitTime += Time.deltaTime;
                if (waitTime >= waitDelay)
                {
                    waitTime = 0;
                    spawnedStars = 0;
                    waiting = false;
                    timer = 0;
                    // The lane is chosen again when the wait ends, because Felix may have moved
                    // since Activate.
                    Position();
                }
            }
            else
            {
                timer += Time.deltaTime;
                // speed must be negative for this value to grow; with a speed of -600, a star
                // spawns about every 0.5 s.
                float starheight = timer * -speed;
                if (starheight > 300)
                {
                    SpawnStar();
                    timer = 0;
                }
            }


            if (heightmanager.player_height < 2000)
            {
                Deactivate();
            }


        }
    }

    public void SpawnStar()
    {
        GameObject newobj = pool.GetRobotForUse();
        // Adds up to half a lane width to pos, which already sits a quarter into the lane, so each
        // star lands in the middle half of its lane.
        newobj.transform.position = new Vector3(pos + Random.value * Coords.getLaneWidth()/2,
                                                0,
                                                Coords.zStars);
        ((StarBehaviour)(newobj.GetComponent(typeof(StarBehaviour)))).Move();
        ((StarBehaviour)(newobj.GetComponent(typeof(StarBehaviour)))).lane = lane;
    }

    public void Position()
    {
        // Seeding lane with Felix's lane forces at least one random draw. Rounding Random.value *
        // 3 yields lanes 0 to 3, with 0 and 3 half as likely as 1 and 2, and draws repeat until
        // the lane differs from Felix's.
        lane = felix.lane;
        while (lane == felix.lane) lane = (int)Mathf.Round(Random.value * 3);

        // For example, with a left edge of -240 and a lane width of 120, lane 2 gives pos = -240 +
        // 240 + 30 = 30.
        pos = Coords.getEdgeLeft() + lane * Coords.getLaneWidth() + Coords.getLaneWidth()/4;
    }
}

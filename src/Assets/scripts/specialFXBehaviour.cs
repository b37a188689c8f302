/*
 * Plays a two-phase line flash at a given point. Activate moves the object and starts the flash.
 * Update then shows the downward line and eases its x scale from 3 toward 0 over 0.1 s, and next
 * shows the sideways line and eases its y scale from 1 toward 0 over 0.3 s. Each line is hidden
 * when its phase ends.
 */
using UnityEngine;

[System.Serializable]
public class specialFXBehaviour : MonoBehaviour
{
    private bool flashing = false;
    private bool enterLineDown = false;
    private bool enterLineSide = false;
    private float enterLineDownTime = 0;
    private float enterLineSideTime = 0;
    private float rotA = 0;
    private float rotB = 0;
    private tk2dSprite lineDown;
    private tk2dSprite lineSide;

    public void Awake()
    {
        // Both sprites are found by name and hidden at startup, so nothing shows until Activate
        // starts a flash.
        lineDown = (tk2dSprite)(GameObject.Find("specialFXDown").GetComponent(typeof(tk2dSprite)));
        lineSide = (tk2dSprite)(GameObject.Find("specialFXSide").GetComponent(typeof(tk2dSprite)));

        lineDown.active = false;
        lineSide.active = false;
    }

    /// <summary>
    /// Only hides the two sprites; the phase flags and timers keep their values.
    /// </summary>
    public void Restart()
    {
        lineDown.active = false;
        lineSide.active = false;
    }

    public void Update()
    {
        if (flashing)
        {
            if (enterLineDown)
            {
                lineDown.active = true;
                enterLineDownTime += Time.deltaTime;
                float scaleX = 3 - 3 * Ease.outCubic(enterLineDownTime, 0, 1, 0.1f);
                lineDown.transform.localScale = new Vector3(scaleX,
                                                            lineDown.transform.localScale.y,
                                                            lineDown.transform.localScale.z);
                // Ending this phase sets enterLineSide, and because the next block is a separate
                // if rather than an else, the side phase starts in the same frame.
                if (enterLineDownTime >= 0.1f)
                {
                    lineDown.active = false;
                    enterLineDown = false;
                    enterLineSide = true;
                    enterLineDownTime = 0;
                }
            }
            if (enterLineSide)
            {
                lineSide.active = true;
                enterLineSideTime += Time.deltaTime;
                float scaleY = 1 - Ease.outCubic(enterLineSideTime, 0, 1, 0.3f);
                lineSide.transform.localScale = new Vector3(lineSide.transform.localScale.x,
                                                            scaleY,
                                                            lineSide.transform.localScale.z);
                if (enterLineSideTime >= 0.3f)
                {
                    lineSide.active = false;
                    enterLineSide = false;
                    enterLineSideTime = 0;
                    // Clearing flashing stops Update from touching either line until the next
                    // Activate.
                    flashing = false;
                }
            }
        }
    }

    public void Activate(float posX, float posY)
    {
        rotA = -500 + Random.value * 1000;
        rotB = -500 + Random.value * 1000;
        // The position is set in two steps, x first and then y, while z keeps its current value.
        transform.position = new Vector3(posX,
                                         transform.position.y,
                                         transform.position.z);
        transform.position = new Vector3(transform.position.x,
                                         posY,
                                         transform.position.z);
        flashing = true;
        enterLineDown = true;
    }
}

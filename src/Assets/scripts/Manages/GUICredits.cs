/*
 * Draws the credits list with immediate-mode GUI while Show(true) is in effect, scaling fonts and
 * positions every frame from a 700 by 1000 reference to the current screen. Start hooks the
 * backCredits button's release to returnPress, which asks XLoad to close the credits. Each row
 * puts a job title right-aligned just left of the screen centre and a name just right of it.
 */
using System;
using UnityEngine;

[Serializable]
public class GUICredits : MonoBehaviour {
  /* NEW SIZE REFERENCE IS OURS */
  [NonSerialized]
  public static float HEIGHT = 1000, WIDTH = 700;
  public GUIStyle titleStyle, nameStyle;
  private float titleSize, nameSize;
  private bool show;
  private float heightF, widthF, namesPos;

  private GameObject returnButton;

  public GUICredits () {
    titleSize = 36; //size for the title of each job
    nameSize = 39; //size for the name of each person
    // Screen.height divided by the float HEIGHT is a float division; a height of 2000 pixels gives
    // 2.
    heightF = Screen.height / GUICredits.HEIGHT;
    widthF = Screen.width / GUICredits.WIDTH;
    namesPos = 510; //the place it starts in height
  }

  // Use this for initialization
  public virtual void  Start () {
    returnButton = GameObject.Find("backCredits");
    returnButton.GetComponent<tk2dUIItem>().OnUp += returnPress;
  }
	
	// Update is called once per frame
  public virtual void  Update () {
    // Recomputed every frame so a resize or a different screen takes effect; widthF is kept, but
    // the drawing uses only heightF.
    heightF = Screen.height / GUICredits.HEIGHT;
    widthF = Screen.width / GUICredits.WIDTH;
  }

  public virtual void  returnPress () {
    (GameObject.Find("XLoad").GetComponent(typeof(XLoad)) as XLoad).CloseCredits();
  }

  public virtual void  OnGUI () {
    if (show)
      onNames();
  }

  public virtual void  Show (bool bolIn) {
    show = bolIn;
  }

  public virtual void  onReturn () {
  }

  public virtual void  onNames () {
    /* set styles according to the new proportion of the screen */
    titleStyle.fontSize = (int)(titleSize * heightF);
    nameStyle.fontSize = (int)(nameSize * heightF);
    // With heightF 2, the fonts become 72 and 78, the gap becomes 20 and the first row sits at
    // 1020.
    float buffer = 10 * heightF;

    Vector2 labelSize = titleStyle.CalcSize(new GUIContent("marketing"));
    // Subtracting the measured title width and the gap right-aligns each title to the same point
    // left of centre.
    GUI.Label(new Rect(Screen.width / 2 - labelSize.x - buffer, namesPos * heightF, 1, 1), "marketing", titleStyle);
    GUI.Label(new Rect(Screen.width / 2 + buffer, namesPos * heightF, 1, 1), "KATE MORROW", nameStyle);

    labelSize = titleStyle.CalcSize(new GUIContent("sound & music"));
    GUI.Label(new Rect(Screen.width / 2 - labelSize.x - buffer, namesPos * heightF + labelSize.y, 1, 1), "sound & music", titleStyle);
    GUI.Label(new Rect(Screen.width / 2 + buffer, namesPos * heightF + labelSize.y, 1, 1), "DAVID LANE", nameStyle);

    labelSize = titleStyle.CalcSize(new GUIContent("artwork"));
    // Row offsets are 0, 1, 2.3 and 3.3 times the height of that row's title, which is measured
    // just above each row.
    GUI.Label(new Rect(Screen.width / 2 - labelSize.x - buffer, namesPos * heightF + labelSize.y * 2.3f, 1, 1), "artwork", titleStyle);
    GUI.Label(new Rect(Screen.width / 2 + buffer, namesPos * heightF + labelSize.y * 2.3f, 1, 1), "SAM 'SPARK' REED", nameStyle);

    labelSize = titleStyle.CalcSize(new GUIContent("game design"));
    GUI.Label(new Rect(Screen.width / 2 - labelSize.x - buffer, namesPos * heightF + labelSize.y * 3.3f, 1, 1), "game design", titleStyle);
    GUI.Label(new Rect(Screen.width / 2 + buffer, namesPos * heightF + labelSize.y * 3.3f, 1, 1), "TOM HALE", nameStyle);
  }

  public virtual void  Main () {}
}

using System;
using UnityEngine;

/// <summary>
/// GuiTutorial shows the first game's tutorial messages. RobotSpawner switches it
/// on for the first game and FelixBehaviour drives its steps (1..8) and switches it
/// off at the end. Time may be frozen while a message shows, so nothing here uses it.
/// </summary>
[Serializable]
public class GuiTutorial : MonoBehaviour
{
	[NonSerialized]
	public static float HEIGHT = 1000f;
	[NonSerialized]
	public static float WIDTH = 700f;
	public GUIStyle tutorialStyle;
	public GUIStyle laneStyle;
	public float tutorialPos = 150;
	public float tutorialFont = 40;
	public bool showStep;
	public int tutorialStep;
	private float heightF;
	private float widthF;

	/* what each step asks, and the lane it accepts (-1: any lane) */
	private static string[] messages = {
		"",
		"PUNCH THE ROBOTS TO CLIMB! TAP TO CONTINUE",
		"TAP THE 3RD LANE TO SWITCH THE ROBOTS",
		"TAP THE 4TH LANE TWICE TO LINE UP THREE OF A COLOR",
		"SMASH THE GREEN LINE",
		"SMASH THE BLUE COLUMN: TAP THE 1ST LANE",
		"LINES AND COLUMNS OF ONE COLOR BLOW UP TOGETHER. TAP TO CONTINUE",
		"SMASH FAST TO GO FRENZY BEFORE THE 60 SECONDS ARE OVER. TAP TO CONTINUE",
		"READY? TAP TO PLAY!"
	};
	/// <summary>
	/// One entry per message at the same index. A step whose entry is -1 draws no lane pointer.
	/// </summary>
	private static int[] lanes = { -1, -1, 2, 3, -1, 0, -1, -1, -1 };

	public virtual void OnEnable()
	{
		this.tutorialStep = 1;
		this.showStep = true;
	}

	public virtual void OnGUI()
	{
		// Step 0, and any step at or past the length of messages, draws nothing, so neither array
		// is ever indexed out of range.
		if (!this.showStep || this.tutorialStep < 1 || this.tutorialStep >= messages.Length)
			return;
		// Layout numbers are authored for a 700 x 1000 screen. On a 1400 x 2000 screen both
		// factors are 2, so a font of 40 becomes 80.
		this.heightF = (Screen.height / HEIGHT);
		this.widthF = (Screen.width / WIDTH);
		this.tutorialStyle.fontSize = (int)(this.tutorialFont * this.widthF);
		GUI.Label(new Rect(0f, this.tutorialPos * this.heightF, Screen.width, this.tutorialFont * 2f * this.heightF), messages[this.tutorialStep], this.tutorialStyle);
		this.onLane(lanes[this.tutorialStep]);
	}

	/* points at the lane to tap, above the top row of robots */
	public virtual void onLane(int lane)
	{
		if (lane < 0)
			return;
		float x = Coords.getEdgeLeft() + lane * Coords.getLaneWidth();
		// GUI rows count down from the top, so the height of the offset, three lane rows and the
		// lane offset is subtracted from Screen.height.
		float y = Screen.height - (Coords.offsetY() + 3 * Coords.getLaneHeight() + Coords.getLaneOffset());
		this.laneStyle.fontSize = (int)(this.tutorialFont * this.widthF);
		GUI.Label(new Rect(x, y, Coords.getLaneWidth(), this.tutorialFont * this.heightF), "TAP LANE " + (lane + 1), this.laneStyle);
	}
}

/*
 * Draws the pause overlay: a one-pixel texture stretched over the whole screen, then a centred
 * resume button and a centred restart button, each laid out against a 700 by 1000 reference
 * screen. GUIPlay.PauseGame stops time and enables this component. Resume reverses that hand-off,
 * and restart reloads scene 0 after restoring time.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIPause : MonoBehaviour
{
    [NonSerialized]
    public static float HEIGHT = 1000f;
    [NonSerialized]
    public static float WIDTH = 700f;
    public GUIStyle pauseStyle;
    public Texture resumeIcon;
    public Texture restartIcon;
    public float resumePos;
    public float resumeScale;
    public float restartPos;
    public float restartScale;
    private float heightF;
    private float widthF;
    private Texture2D dark;
    private AudioSource s_Click;

    public virtual void Awake()
    {
        // Pixel scale factors against the reference size, for example 0.7 on a 700 by 1000 screen
        // laid out at 490 by 700; Update refreshes them so a resized screen still lays out
        // correctly.
        this.heightF = (Screen.height / HEIGHT);
        this.widthF = (Screen.width / WIDTH);
    }

    public virtual void Main()
    {
    }

    public virtual void OnGUI()
    {
        this.onDark();
        this.onResume();
        this.onRestart();
    }

    public virtual void onDark()
    {
        GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.dark, ScaleMode.StretchToFill);
    }

    public virtual void onResume()
    {
        // resumeScale and the button are both sized by the width factor, so the icon stays square.
        float size = this.resumeScale * this.widthF;
        GUI.DrawTexture(new Rect((Screen.width / 2) - (size / 2f), this.resumePos * this.heightF, size, size), this.resumeIcon, ScaleMode.StretchToFill);
        if (GUI.Button(new Rect((Screen.width / 2) - (size / 2f), this.resumePos * this.heightF, size, size), string.Empty, this.pauseStyle))
        {
            Time.timeScale = 1f;
            this.enabled = false;
            GameObject.Find("GUI").GetComponent<GUIPlay>().enabled = true;
        }
    }

    public virtual void onRestart()
    {
        // The icon is 0.7 times as tall as it is wide; the button below is twice the icon's height
        // and starts half an icon higher, so the touch area reaches half an icon above and below
        // the drawn image.
        float height = (this.restartScale * this.widthF) * 0.7f;
        float width = this.restartScale * this.widthF;
        GUI.DrawTexture(new Rect((Screen.width / 2) - (width / 2f), this.restartPos * this.heightF, width, height), this.restartIcon, ScaleMode.StretchToFill);
        if (GUI.Button(new Rect((Screen.width / 2) - (width / 2f), (this.restartPos * this.heightF) - (height / 2f), width, height * 2f), string.Empty, this.pauseStyle))
        {
            // Time.timeScale is global and stays at 0 through a level load, so it has to be
            // restored before LoadLevel.
            Time.timeScale = 1f;
            this.s_Click.Play();
            Application.LoadLevel(0);
        }
    }

    public virtual void Start()
    {
        // Starts disabled so the overlay only draws after the pause hand-off enables it; the
        // backdrop texture is built once here and reused every frame.
        this.enabled = false;
        this.dark = new Texture2D(1, 1, TextureFormat.RGBA32, false);
        this.dark.SetPixel(0, 0, new Color(0.945f, 0f, 0f, 1f));
        this.dark.Apply();
        this.s_Click = (AudioSource) GameObject.Find("S_KeyPress").GetComponent(typeof(AudioSource));
    }

    public virtual void Update()
    {
        this.heightF = (Screen.height / HEIGHT);
        this.widthF = (Screen.width / WIDTH);
    }
}

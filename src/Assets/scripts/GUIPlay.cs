/*
 * Draws the in-run HUD and drives its timed effects: the centred height readout with its "meters"
 * caption, a countdown banner, the scrap banner with its total and pending "+N", and a pause
 * button, all laid out against a 700 by 1000 reference screen. Other scripts push state in through
 * Phase1 and Phase2, FallOn and FallOff, setCombo, Incentive, popPresses and setScrap. FixedUpdate
 * advances the slide-in offsets, combo text flashing, shake jitter and the world-space coin
 * counters, and OnGUI reads that state to draw. The component starts disabled until Phase1, and
 * PauseGame hands control to GUIPause.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GUIPlay : MonoBehaviour
{
    [NonSerialized]
    public static float HEIGHT = 1000f;
    [NonSerialized]
    public static float WIDTH = 700f;
    public GUIStyle heightStyle;
    public GUIStyle metersStyle;
    public GUIStyle scrapStyle;
    public GUIStyle bestStyle;
    public GUIStyle timeStyle;
    public GUIStyle comboStyle;
    public Texture heightBanner;
    private int height;
    public float heightFont;
    public float metersFont;
    public float scrapFont;
    public float timeFont;
    public float comboFont;
    public Texture scrapBanner;
    public Texture scrapIcon;
    public Texture bestBanner;
    public float bestFont;
    public Texture pauseBanner;
    private float heightF;
    private float widthF;
    private HeightManage heightManager;
    private SceneManage scene;
    private float best;
    private string bestS;
    private float flashTime;
    private bool flashOn = true;
    private int partialScrap;
    private int totalScrap;
    private bool resettingScrap;
    private float resetTime;
    private float partialOffset;
    private float scrapTime;
    private bool poppingScrap;
    private float popTime;
    private float popSize;
    private bool entering2;
    private float enterTime2;
    private float offset2;
    private bool entering1;
    private float enterTime1;
    private float offset1;
    public Vector3 scrapPos;
    public float centerline;
    private float offsetCombo;
    private bool comboing;
    private float comboTime;
    private bool comboFlash;
    private float comboFlashTime;
    private bool comboFadeIn;
    private bool comboFadeOut;
    private float comboFadeTime;
    private int combo;
    private string comboS;
    private int incentive;
    private AudioSource s_comboup;
    private bool shownOnce;
    private int drawCount = 3;
    private float RandomOffsetXH;
    private float RandomOffsetYH;
    private float RandomOffsetXM;
    private float RandomOffsetYM;
    private float RandomOffsetXB;
    private float RandomOffsetYB;
    private bool MaxFall;
    public int presses;
    public bool fallEnded;
    private TextMesh pressedCoins;
    private TextMesh pressedCoinsAfter;
    private float coinBlinkCounter;
    private bool coinBlinkOn;
    private TextMesh heightText;
    private TextMesh metersText;
    private bool poppingP;
    private float popTimerP;
    private float popDurationP;
    private float popScaleP;
    private TextMesh comboText;
    private bool calledAds;

    public virtual void Awake()
    {
        this.heightF = (Screen.height / HEIGHT);
        this.widthF = (Screen.width / WIDTH);
        // Panels start pushed off-screen: offset1 lifts the height readout and offset2 pushes the
        // side banners sideways, until Phase1 and Phase2 start the slide in FixedUpdate.
        this.offset2 = 200f * this.widthF;
        this.offset1 = 300f * this.widthF;
    }

    public virtual void FallOff()
    {
        // Ends the shake and folds the presses counted during the fall into the scrap total; for
        // example a total of 40 with 12 presses becomes 52.
        this.fallEnded = true;
        this.MaxFall = false;
        this.RandomOffsetXH = 0f;
        this.RandomOffsetYH = 0f;
        this.RandomOffsetXM = 0f;
        this.RandomOffsetYM = 0f;
        this.RandomOffsetXB = 0f;
        this.RandomOffsetYB = 0f;
        this.totalScrap += this.presses;
    }

    public virtual void FallOn(float speed_factorIN)
    {
        // Only a fall faster than 0.6 of the speed factor turns on the HUD shake; FallOff is what
        // turns it off.
        if (speed_factorIN > 0.6f)
        {
            this.MaxFall = true;
        }
    }

    public virtual void Incentive(int extraCombo)
    {
        // The listed counts get a fixed word and any other count shows as a number, so 4 gives "4x
        // COMBO!". Calling this restarts the one-second combo timer in FixedUpdate.
        switch (extraCombo)
        {
            case 3:
                this.comboS = "AWESOME!";
                break;
            case 6:
                this.comboS = "AMAZING!";
                break;
            case 9:
                this.comboS = "CRAZY!!";
                break;
            case 12:
                this.comboS = "OH MY!!";
                break;
            case 15:
                this.comboS = "TREMENDOUS!";
                break;
            case 18:
                this.comboS = "INCREDIBLE!";
                break;
            case 21:
                this.comboS = "OMG!!!";
                break;
            case 24:
                this.comboS = "INSANE!!";
                break;
            case 25:
                this.comboS = "MAX COMBO!!";
                break;
            case 27:
                this.comboS = "MY GOD..";
                break;
            case 30:
                this.comboS = "WHAT???";
                break;
            default:
                this.comboS = RuntimeServices.op_Addition(extraCombo.ToString(), "x COMBO!");
                break;
        }
        this.comboText.text = this.comboS;
        this.comboing = true;
        this.comboTime = 0f;
        this.s_comboup.Play();
    }

    public virtual void Main()
    {
    }

    public virtual void onBest()
    {
        // Banner width and height both use the width factor, keeping the banner's 10 to 1 shape;
        // it slides with offset1 like the height readout.
        float bannerWidth = 100f * this.widthF;
        float bannerHeight = 10f * this.widthF;
        float y = (150f * this.heightF) - (bannerHeight / 2f);
        GUI.DrawTexture(new Rect(-this.offset1, y, bannerWidth, bannerHeight), this.bestBanner, ScaleMode.StretchToFill);
        this.bestStyle.fontSize = (int) (this.bestFont * this.widthF);
        Vector2 size = this.bestStyle.CalcSize(new GUIContent(RuntimeServices.op_Addition("BEST ", this.bestS)));
        float top = (150f * this.heightF) - size.y + (4f * this.widthF);
        GUI.Label(new Rect((-this.offset1 + (bannerWidth / 2f)) - (size.x / 2f), top, 100f, 100f), RuntimeServices.op_Addition("BEST ", this.bestS), this.bestStyle);
    }

    public virtual void onCombo()
    {
        // The text only draws while a combo is running and comboFlash is true; it borrows the
        // height style's current colour, so it follows the frenzy tint.
        if (this.comboing && this.comboFlash)
        {
            this.comboStyle.fontSize = (int) (this.comboFont * this.widthF);
            this.comboStyle.normal.textColor = this.heightStyle.normal.textColor;
            Vector2 size = this.comboStyle.CalcSize(new GUIContent(this.comboS));
            GUI.Label(new Rect((Screen.width / 2) - (size.x / 2f), (400f * this.heightF) - (size.y / 2f), 1f, 1f), this.comboS, this.comboStyle);
        }
    }

    public virtual void onDisable()
    {
        // Saves the scrap total through Prefs and hides both world-space coin counters.
        Prefs.SetLastScrap(this.totalScrap);
        this.pressedCoins.active = false;
        this.pressedCoinsAfter.active = false;
    }

    public virtual void OnGUI()
    {
        this.onHeight();
        this.onScrap();
        this.onPause();
        this.onTime();
    }

    public virtual void onHeight()
    {
        // The alpha is forced back to 1 each frame before drawing; the colour chosen at the end of
        // this method is the one the next frame draws with.
        Color color = this.heightStyle.normal.textColor;
        color.a = 1f;
        this.heightStyle.normal.textColor = color;
        this.heightStyle.fontSize = (int) (this.heightFont * this.widthF);
        // Height is converted to whole meters and split into thousands and the rest. 12345 gives
        // 12 and 345 and shows "12 345", 1005 shows "1 005" because the rest is zero-padded to
        // three digits, and 999 shows "999".
        int meters = (int) (this.heightManager.player_height / Ref.HEIGHT_F);
        int thousands = (int) Mathf.Floor((float) (meters / 1000));
        int rest = meters - (thousands * 1000);
        string str = null;
        if (thousands != 0)
        {
            str = RuntimeServices.op_Addition(RuntimeServices.op_Addition(thousands.ToString(), " "), rest.ToString("000"));
        }
        else
        {
            str = rest.ToString();
        }
        Vector2 size = this.heightStyle.CalcSize(new GUIContent(str));
        GUI.Label(new Rect(((Screen.width / 2) - (size.x / 2f)) + this.RandomOffsetXH, (-this.offset1 + (this.centerline * this.widthF)) - (size.y / 2f) + this.RandomOffsetYH, 1f, 1f), str, this.heightStyle);
        this.metersStyle.fontSize = (int) (this.metersFont * this.widthF);
        Vector2 metersSize = this.metersStyle.CalcSize(new GUIContent("meters"));
        GUI.Label(new Rect(((Screen.width / 2) - (metersSize.x / 2f)) + this.RandomOffsetXM, (-this.offset1 + (80f * this.widthF)) + this.RandomOffsetYM, 1f, 1f), "meters", this.metersStyle);
        // During frenzy both texts take the scene's pipe colour; otherwise they return to white.
        if (this.heightManager.frenzy)
        {
            this.heightStyle.normal.textColor = this.scene.colorPipe;
            this.metersStyle.normal.textColor = this.scene.colorPipe;
        }
        else
        {
            this.heightStyle.normal.textColor = Color.white;
            this.metersStyle.normal.textColor = Color.white;
        }
    }

    public virtual void onPause()
    {
        // The banner's top uses the width factor while its height uses the height factor, so its
        // shape follows the screen's aspect.
        float width = 88f * this.widthF;
        float height = 39f * this.heightF;
        float top = 100f * this.widthF;
        GUI.DrawTexture(new Rect((-this.offset2 + (20f * this.widthF)) + this.RandomOffsetXB, top + this.RandomOffsetYB, width, height), this.pauseBanner, ScaleMode.StretchToFill);
        // The invisible button starts one banner width left of and one banner height above the
        // drawn banner and is three times its size, giving a touch area centred on it.
        if (GUI.Button(new Rect(((-this.offset2 + (20f * this.widthF)) + this.RandomOffsetXB) - width, (top + this.RandomOffsetYB) - height, width * 3f, height * 3f), string.Empty, this.bestStyle))
        {
            this.PauseGame();
        }
    }

    public virtual void onScrap()
    {
        float bannerWidth = 160f * this.widthF;
        float bannerHeight = 23f * this.widthF;
        // The pending "+N" is measured with the style's size from the previous draw, since
        // fontSize is only set further down.
        Vector2 partialSize = this.scrapStyle.CalcSize(new GUIContent(RuntimeServices.op_Addition("+", this.partialScrap.ToString())));
        float partialTop = (this.centerline * this.widthF) + (30f * this.widthF);
        // Nothing pending, nothing drawn; the banner and total below always draw.
        if (this.partialScrap > 0)
        {
            GUI.Label(new Rect(((this.offset2 + Screen.width) - (bannerWidth / 2f)) - (partialSize.x / 2f) + (30f * this.widthF) + this.RandomOffsetXB, (partialTop + this.partialOffset) + this.RandomOffsetYB, 1f, 1f), RuntimeServices.op_Addition("+", this.partialScrap.ToString()), this.scrapStyle);
        }
        GUI.DrawTexture(new Rect(((this.offset2 + Screen.width) - bannerWidth) + this.RandomOffsetXB, ((this.centerline * this.widthF) - (bannerHeight / 2f)) + this.RandomOffsetYB, bannerWidth, bannerHeight), this.scrapBanner, ScaleMode.StretchToFill);
        float iconWidth = bannerHeight * 3f;
        float iconHeight = bannerHeight * 3f;
        GUI.DrawTexture(new Rect((((this.offset2 + Screen.width) - bannerWidth) + (10f * this.widthF)) + this.RandomOffsetXB, ((this.centerline * this.widthF) - (iconHeight / 2f)) + this.RandomOffsetYB, iconWidth, iconHeight), this.scrapIcon, ScaleMode.StretchToFill);
        // popSize is added on top of the scaled font so a non-zero value enlarges the total.
        this.scrapStyle.fontSize = (int) ((this.scrapFont * this.widthF) + this.popSize);
        Vector2 totalSize = this.scrapStyle.CalcSize(new GUIContent(this.totalScrap.ToString()));
        float totalTop = (this.centerline * this.widthF) - (totalSize.y / 2f);
        GUI.Label(new Rect(((((this.offset2 + Screen.width) - (bannerWidth / 2f)) - (totalSize.x / 2f)) + (30f * this.widthF)) + this.RandomOffsetXB, totalTop + this.RandomOffsetYB, 1f, 1f), this.totalScrap.ToString(), this.scrapStyle);
        // The total's screen position becomes a world point for other scripts to read. GUI y grows
        // downward and screen y grows upward, so the y is flipped against Screen.height.
        this.scrapPos = Camera.main.ScreenToWorldPoint(new Vector3(((this.offset2 + Screen.width) - bannerWidth) + (20f * this.widthF) + this.RandomOffsetXB, Screen.height - totalTop, 0f));
    }

    public virtual void onTime()
    {
        float bannerWidth = 160f * this.widthF;
        float bannerHeight = 23f * this.widthF;
        float y = (this.centerline * this.widthF) - (bannerHeight / 2f);
        GUI.DrawTexture(new Rect(-this.offset2 + this.RandomOffsetXB, y + this.RandomOffsetYB, bannerWidth, bannerHeight), this.scrapBanner, ScaleMode.StretchToFill);
        this.timeStyle.fontSize = (int) (this.timeFont * this.widthF);
        // Counts down from 60 seconds of run time, rounding up. A run time of 0 gives 60 and
        // "1:00", 52.3 gives 8 and "0:08", 45.5 gives 15 and "0:15", and anything past 60 stays at
        // "0:00".
        int seconds = (int) Mathf.Ceil(60f - Mathf.Clamp(this.heightManager.run_time, 0f, 60f));
        string str = null;
        if (seconds == 60)
        {
            str = "1:00";
        }
        else if (seconds < 10)
        {
            str = RuntimeServices.op_Addition("0:0", seconds.ToString());
        }
        else
        {
            str = RuntimeServices.op_Addition("0:", seconds.ToString());
        }
        Vector2 size = this.timeStyle.CalcSize(new GUIContent(str));
        float top = (this.centerline * this.widthF) - (size.y / 2f);
        GUI.Label(new Rect(((-this.offset2 + (bannerWidth / 2f)) - (size.x / 2f)) + this.RandomOffsetXB, top + this.RandomOffsetYB, 1f, 1f), str, this.timeStyle);
    }

    public virtual void PauseGame()
    {
        // A time scale of 0 stops FixedUpdate, so every timed effect here freezes until GUIPause
        // sets it back to 1.
        Time.timeScale = 0f;
        this.enabled = false;
        GameObject.Find("GUI").GetComponent<GUIPause>().enabled = true;
    }

    public virtual void Phase1()
    {
        // Enabling here is what first makes OnGUI draw, since Start disables the component.
        this.entering1 = true;
        this.enabled = true;
    }

    public virtual void Phase2()
    {
        this.entering2 = true;
    }

    public virtual void popPresses(int pressesIn)
    {
        // Restarts the coin counter's pop in showCoins, which shrinks it from three times to
        // normal size over 0.08 seconds.
        this.presses = pressesIn;
        this.poppingP = true;
        this.popTimerP = 0f;
    }

    public virtual void PopScrap()
    {
        this.poppingScrap = true;
    }

    public virtual void resetScrap()
    {
        this.resettingScrap = true;
        this.resetTime = 0f;
    }

    public virtual void setCombo(int comboIn)
    {
        this.comboing = true;
        this.comboTime = 0f;
        this.combo = comboIn;
        // A combo of 1 clears the text and re-arms the one-time FRENZY banner. A combo of 3 shows
        // it only if it has not been shown since that reset, and a combo of 4 always shows it. Any
        // other value keeps the previous text.
        if (this.combo == 1)
        {
            this.comboS = string.Empty;
            this.shownOnce = false;
        }
        else if (this.combo == 2)
        {
            this.comboS = string.Empty;
        }
        else if ((this.combo == 3) && !this.shownOnce)
        {
            this.comboS = "FRENZY!!!";
            this.comboing = true;
            this.comboTime = 0f;
            this.shownOnce = true;
        }
        else if (this.combo == 4)
        {
            this.comboS = "FRENZY!!!";
        }
        this.comboText.text = this.comboS;
        // Pitch rises 0.05 for each step above 1, so a combo of 4 plays at 1.15.
        this.s_comboup.pitch = 1f + (0.05f * (this.combo - 1));
        this.s_comboup.Play();
    }

    public virtual void setScrap(int s)
    {
        this.totalScrap = s;
    }

    public virtual void showCoins()
    {
        // Presses are shown in one of two ways. After the fall ends, a flashing "after" counter is
        // shown; before that, a popping counter is shown. With no presses only the popping counter
        // is hidden here.
        if (this.presses > 0)
        {
            float duration;
            float alpha;
            if (this.fallEnded)
            {
                this.pressedCoinsAfter.active = true;
                this.pressedCoins.active = false;
                alpha = 1f;
                Color color = this.pressedCoinsAfter.color;
                color.a = alpha;
                this.pressedCoinsAfter.color = color;
                // Grows by 0.1 per press up to 25, so 200 presses would give 30 and is held at 25.
                this.pressedCoinsAfter.characterSize = 10f + (this.presses * 0.1f);
                Vector3 position = this.pressedCoinsAfter.transform.position;
                position.y = Coords.getMiddleY() + 50f;
                this.pressedCoinsAfter.transform.position = position;
                if (this.pressedCoinsAfter.characterSize > 25f)
                {
                    this.pressedCoinsAfter.characterSize = 25f;
                }
                this.flashTime += Time.deltaTime;
                duration = 0.08f;
                // Each 0.08 second half-cycle ramps one colour channel up from -0.15 while the
                // others stay full, and flashOn swaps which channel ramps.
                if (this.flashOn)
                {
                    this.pressedCoinsAfter.color = new Color(((1f * this.flashTime) / duration) - 0.15f, 1f, 1f, 1f);
                }
                else
                {
                    this.pressedCoinsAfter.color = new Color(1f, ((1f * this.flashTime) / duration) - 0.15f, 1f, 1f);
                }
                if (this.flashTime > duration)
                {
                    this.flashOn = !this.flashOn;
                    this.flashTime = 0f;
                }
                this.pressedCoinsAfter.text = this.presses.ToString();
            }
            else
            {
                this.pressedCoins.active = true;
                duration = 0.08f;
                if (this.poppingP)
                {
                    this.popTimerP += Time.deltaTime;
                    // Scale runs from 3 at the start of the pop to 1 at 0.08 seconds; at 0.04
                    // seconds it is 2.
                    this.popScaleP = 3f - (2f * (this.popTimerP / duration));
                    if (this.popTimerP >= duration)
                    {
                        this.poppingP = false;
                        // The timer is held at the full duration after the pop, which keeps the
                        // alpha below at 0.7 until popPresses restarts it.
                        this.popTimerP = duration;
                        Vector3 position = this.pressedCoins.transform.position;
                        position.z = Coords.zPlayer + 20;
                        this.pressedCoins.transform.position = position;
                        this.popScaleP = 1f;
                    }
                }
                alpha = 1f - (0.3f * (this.popTimerP / duration));
                Color color2 = this.pressedCoins.color;
                color2.a = alpha;
                this.pressedCoins.color = color2;
                // Grows by 0.2 per press up to 23 before the pop scale; 10 presses give 17, or 51
                // at the start of a pop.
                this.pressedCoins.characterSize = 15f + (this.presses * 0.2f);
                if (this.pressedCoins.characterSize > 23f)
                {
                    this.pressedCoins.characterSize = 23f;
                }
                this.pressedCoins.characterSize *= this.popScaleP;
                this.pressedCoins.text = this.presses.ToString();
            }
        }
        else
        {
            this.pressedCoins.active = false;
        }
    }

    public virtual void Start()
    {
        this.pressedCoins = (TextMesh) GameObject.Find("PressedCoins").GetComponent(typeof(TextMesh));
        this.pressedCoins.active = false;
        this.pressedCoinsAfter = (TextMesh) GameObject.Find("PressedCoinsAfter").GetComponent(typeof(TextMesh));
        this.pressedCoinsAfter.active = false;
        this.s_comboup = (AudioSource) GameObject.Find("S_ComboUp").GetComponent(typeof(AudioSource));
        // The best height is converted and formatted the same way as the live height, so 2050
        // shows "2 050".
        this.best = Prefs.GetBestHeight() / Ref.HEIGHT_F;
        int thousands = (int) Mathf.Floor(this.best / 1000f);
        int rest = (int) (this.best - (thousands * 1000));
        if (thousands != 0)
        {
            this.bestS = RuntimeServices.op_Addition(RuntimeServices.op_Addition(thousands.ToString(), " "), rest.ToString("000"));
        }
        else
        {
            this.bestS = rest.ToString();
        }
        this.heightManager = (HeightManage) GameObject.Find("Scene").GetComponent(typeof(HeightManage));
        this.scene = (SceneManage) GameObject.Find("Scene").GetComponent(typeof(SceneManage));
        // The HUD stays hidden until Phase1 enables it.
        this.enabled = false;
        this.comboText = (TextMesh) GameObject.Find("comboText").GetComponent(typeof(TextMesh));
        Vector3 position = this.comboText.transform.position;
        position.x = Coords.getMiddle();
        this.comboText.transform.position = position;
        this.comboText.active = false;
    }

    public virtual void FixedUpdate()
    {
        float duration;
        // drawCount starts at 3 so the first call runs this block, and after that it runs once
        // every four calls. Each run adds only one step's deltaTime, so the slide-ins take four
        // times as many fixed steps as their stated durations.
        if (this.drawCount == 3)
        {
            this.drawCount = 0;
            if (this.entering1)
            {
                this.enterTime1 += Time.deltaTime;
                duration = 0.2f;
                // offset1 falls linearly from 200 to 0 over 0.2 seconds of accumulated time, which
                // replaces the width-scaled start offset set in Awake.
                this.offset1 = 200f - (200f * (this.enterTime1 / duration));
                if (this.enterTime1 >= duration)
                {
                    this.entering1 = false;
                    this.offset1 = 0f;
                }
            }
            if (this.entering2)
            {
                this.enterTime2 += Time.deltaTime;
                duration = 0.1f;
                // offset2 makes the same 200 to 0 slide, but over 0.1 seconds.
                this.offset2 = 200f - (200f * (this.enterTime2 / duration));
                if (this.enterTime2 >= duration)
                {
                    this.entering2 = false;
                    this.offset2 = 0f;
                }
            }
            this.heightF = (Screen.height / HEIGHT);
            this.widthF = (Screen.width / WIDTH);
        }
        else
        {
            this.drawCount++;
        }
        if (this.comboing)
        {
            this.comboTime += Time.deltaTime;
            this.comboFlashTime += Time.deltaTime;
            // The combo text toggles roughly every 0.03 seconds, and after one second it is hidden
            // and the combo ends.
            if (this.comboFlashTime > 0.03f)
            {
                this.comboText.active = !this.comboText.active;
                this.comboFlashTime = 0f;
            }
            if (this.comboTime >= 1f)
            {
                this.comboText.active = false;
                this.comboing = false;
            }
        }
        if (this.MaxFall)
        {
            // While the fast fall lasts, new jitter is drawn every fixed step: up to 6 pixels
            // either way for the height, 4 for the caption and 5 for the banners.
            this.RandomOffsetXH = -6f + (UnityEngine.Random.value * 12f);
            this.RandomOffsetYH = -6f + (UnityEngine.Random.value * 12f);
            this.RandomOffsetXM = -4f + (UnityEngine.Random.value * 8f);
            this.RandomOffsetYM = -4f + (UnityEngine.Random.value * 8f);
            this.RandomOffsetXB = -5f + (UnityEngine.Random.value * 10f);
            this.RandomOffsetYB = -5f + (UnityEngine.Random.value * 10f);
        }
        this.showCoins();
        // calledAds is never cleared in this class, so ShowAds runs at most once per component, on
        // the first step after run time passes 60 seconds.
        if ((this.heightManager.run_time > 60f) && !this.calledAds)
        {
            ShowAds();
            this.calledAds = true;
        }
    }

    /* a key press lasts one frame: read it once a frame */
    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PauseGame();
        }
    }

    public virtual void ShowAds()
    {
    }
}

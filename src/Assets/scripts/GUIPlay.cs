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
        this.offset2 = 200f * this.widthF;
        this.offset1 = 300f * this.widthF;
    }

    public virtual void FallOff()
    {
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
        if (speed_factorIN > 0.6f)
        {
            this.MaxFall = true;
        }
    }

    public virtual void Incentive(int extraCombo)
    {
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
        float num = 100f * this.widthF;
        float num2 = 10f * this.widthF;
        float y = (150f * this.heightF) - (num2 / 2f);
        GUI.DrawTexture(new Rect(-this.offset1, y, num, num2), this.bestBanner, ScaleMode.StretchToFill);
        this.bestStyle.fontSize = (int) (this.bestFont * this.widthF);
        Vector2 vector = this.bestStyle.CalcSize(new GUIContent(RuntimeServices.op_Addition("BEST ", this.bestS)));
        float top = (150f * this.heightF) - vector.y + (4f * this.widthF);
        GUI.Label(new Rect((-this.offset1 + (num / 2f)) - (vector.x / 2f), top, 100f, 100f), RuntimeServices.op_Addition("BEST ", this.bestS), this.bestStyle);
    }

    public virtual void onCombo()
    {
        if (this.comboing && this.comboFlash)
        {
            this.comboStyle.fontSize = (int) (this.comboFont * this.widthF);
            this.comboStyle.normal.textColor = this.heightStyle.normal.textColor;
            Vector2 vector = this.comboStyle.CalcSize(new GUIContent(this.comboS));
            GUI.Label(new Rect((Screen.width / 2) - (vector.x / 2f), (400f * this.heightF) - (vector.y / 2f), 1f, 1f), this.comboS, this.comboStyle);
        }
    }

    public virtual void onDisable()
    {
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
        Color normal = this.heightStyle.normal.textColor;
        normal.a = 1f;
        this.heightStyle.normal.textColor = normal;
        this.heightStyle.fontSize = (int) (this.heightFont * this.widthF);
        int num = (int) (this.heightManager.player_height / Ref.HEIGHT_F);
        int num2 = (int) Mathf.Floor((float) (num / 0x3e8));
        int num3 = num - (num2 * 0x3e8);
        string str = null;
        if (num2 != 0)
        {
            str = RuntimeServices.op_Addition(RuntimeServices.op_Addition(num2.ToString(), " "), num3.ToString("000"));
        }
        else
        {
            str = num3.ToString();
        }
        Vector2 vector = this.heightStyle.CalcSize(new GUIContent(str));
        GUI.Label(new Rect(((Screen.width / 2) - (vector.x / 2f)) + this.RandomOffsetXH, (-this.offset1 + (this.centerline * this.widthF)) - (vector.y / 2f) + this.RandomOffsetYH, 1f, 1f), str, this.heightStyle);
        this.metersStyle.fontSize = (int) (this.metersFont * this.widthF);
        Vector2 vector2 = this.metersStyle.CalcSize(new GUIContent("meters"));
        GUI.Label(new Rect(((Screen.width / 2) - (vector2.x / 2f)) + this.RandomOffsetXM, (-this.offset1 + (80f * this.widthF)) + this.RandomOffsetYM, 1f, 1f), "meters", this.metersStyle);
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
        float num = 88f * this.widthF;
        float num2 = 39f * this.heightF;
        float num3 = 100f * this.widthF;
        GUI.DrawTexture(new Rect((-this.offset2 + (20f * this.widthF)) + this.RandomOffsetXB, num3 + this.RandomOffsetYB, num, num2), this.pauseBanner, ScaleMode.StretchToFill);
        if (GUI.Button(new Rect(((-this.offset2 + (20f * this.widthF)) + this.RandomOffsetXB) - num, (num3 + this.RandomOffsetYB) - num2, num * 3f, num2 * 3f), string.Empty, this.bestStyle))
        {
            this.PauseGame();
        }
    }

    public virtual void onScrap()
    {
        float num = 160f * this.widthF;
        float num2 = 23f * this.widthF;
        Vector2 vector = this.scrapStyle.CalcSize(new GUIContent(RuntimeServices.op_Addition("+", this.partialScrap.ToString())));
        float num3 = (this.centerline * this.widthF) + (30f * this.widthF);
        if (this.partialScrap > 0)
        {
            GUI.Label(new Rect(((this.offset2 + Screen.width) - (num / 2f)) - (vector.x / 2f) + (30f * this.widthF) + this.RandomOffsetXB, (num3 + this.partialOffset) + this.RandomOffsetYB, 1f, 1f), RuntimeServices.op_Addition("+", this.partialScrap.ToString()), this.scrapStyle);
        }
        GUI.DrawTexture(new Rect(((this.offset2 + Screen.width) - num) + this.RandomOffsetXB, ((this.centerline * this.widthF) - (num2 / 2f)) + this.RandomOffsetYB, num, num2), this.scrapBanner, ScaleMode.StretchToFill);
        float num4 = num2 * 3f;
        float num5 = num2 * 3f;
        GUI.DrawTexture(new Rect((((this.offset2 + Screen.width) - num) + (10f * this.widthF)) + this.RandomOffsetXB, ((this.centerline * this.widthF) - (num5 / 2f)) + this.RandomOffsetYB, num4, num5), this.scrapIcon, ScaleMode.StretchToFill);
        this.scrapStyle.fontSize = (int) ((this.scrapFont * this.widthF) + this.popSize);
        Vector2 vector2 = this.scrapStyle.CalcSize(new GUIContent(this.totalScrap.ToString()));
        float num6 = (this.centerline * this.widthF) - (vector2.y / 2f);
        GUI.Label(new Rect(((((this.offset2 + Screen.width) - (num / 2f)) - (vector2.x / 2f)) + (30f * this.widthF)) + this.RandomOffsetXB, num6 + this.RandomOffsetYB, 1f, 1f), this.totalScrap.ToString(), this.scrapStyle);
        this.scrapPos = Camera.main.ScreenToWorldPoint(new Vector3(((this.offset2 + Screen.width) - num) + (20f * this.widthF) + this.RandomOffsetXB, Screen.height - num6, 0f));
    }

    public virtual void onTime()
    {
        float num = 160f * this.widthF;
        float num2 = 23f * this.widthF;
        float y = (this.centerline * this.widthF) - (num2 / 2f);
        GUI.DrawTexture(new Rect(-this.offset2 + this.RandomOffsetXB, y + this.RandomOffsetYB, num, num2), this.scrapBanner, ScaleMode.StretchToFill);
        this.timeStyle.fontSize = (int) (this.timeFont * this.widthF);
        int num4 = (int) Mathf.Ceil(60f - Mathf.Clamp(this.heightManager.run_time, 0f, 60f));
        string str = null;
        if (num4 == 60)
        {
            str = "1:00";
        }
        else if (num4 < 10)
        {
            str = RuntimeServices.op_Addition("0:0", num4.ToString());
        }
        else
        {
            str = RuntimeServices.op_Addition("0:", num4.ToString());
        }
        Vector2 vector = this.timeStyle.CalcSize(new GUIContent(str));
        float num5 = (this.centerline * this.widthF) - (vector.y / 2f);
        GUI.Label(new Rect(((-this.offset2 + (num / 2f)) - (vector.x / 2f)) + this.RandomOffsetXB, num5 + this.RandomOffsetYB, 1f, 1f), str, this.timeStyle);
    }

    public virtual void PauseGame()
    {
        Time.timeScale = 0f;
        this.enabled = false;
        ((GUIPause) GameObject.Find("GUI").GetComponent<GUIPause>()).enabled = true;
    }

    public virtual void Phase1()
    {
        this.entering1 = true;
        this.enabled = true;
    }

    public virtual void Phase2()
    {
        this.entering2 = true;
    }

    public virtual void popPresses(int pressesIn)
    {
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
        this.s_comboup.pitch = 1f + (0.05f * (this.combo - 1));
        this.s_comboup.Play();
    }

    public virtual void setScrap(int s)
    {
        this.totalScrap = s;
    }

    public virtual void showCoins()
    {
        if (this.presses > 0)
        {
            float num;
            float num2;
            if (this.fallEnded)
            {
                this.pressedCoinsAfter.active = true;
                this.pressedCoins.active = false;
                num2 = 1f;
                Color color = this.pressedCoinsAfter.color;
                color.a = num2;
                this.pressedCoinsAfter.color = color;
                this.pressedCoinsAfter.characterSize = 10f + (this.presses * 0.1f);
                float num3 = Coords.getMiddleY() + 50f;
                Vector3 position = this.pressedCoinsAfter.transform.position;
                position.y = num3;
                this.pressedCoinsAfter.transform.position = position;
                if (this.pressedCoinsAfter.characterSize > 25f)
                {
                    this.pressedCoinsAfter.characterSize = 25f;
                }
                this.flashTime += Time.deltaTime;
                num = 0.08f;
                if (this.flashOn)
                {
                    this.pressedCoinsAfter.color = new Color(((1f * this.flashTime) / num) - 0.15f, 1f, 1f, 1f);
                }
                else
                {
                    this.pressedCoinsAfter.color = new Color(1f, ((1f * this.flashTime) / num) - 0.15f, 1f, 1f);
                }
                if (this.flashTime > num)
                {
                    this.flashOn = !this.flashOn;
                    this.flashTime = 0f;
                }
                this.pressedCoinsAfter.text = this.presses.ToString();
            }
            else
            {
                this.pressedCoins.active = true;
                num = 0.08f;
                if (this.poppingP)
                {
                    this.popTimerP += Time.deltaTime;
                    this.popScaleP = 3f - (2f * (this.popTimerP / num));
                    if (this.popTimerP >= num)
                    {
                        this.poppingP = false;
                        this.popTimerP = num;
                        int num4 = Coords.zPlayer + 20;
                        Vector3 vector2 = this.pressedCoins.transform.position;
                        vector2.z = num4;
                        this.pressedCoins.transform.position = vector2;
                        this.popScaleP = 1f;
                    }
                }
                num2 = 1f - (0.3f * (this.popTimerP / num));
                Color color2 = this.pressedCoins.color;
                color2.a = num2;
                this.pressedCoins.color = color2;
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
        this.best = Prefs.GetBestHeight() / Ref.HEIGHT_F;
        int num = (int) Mathf.Floor((float) (this.best / 1000f));
        int num2 = (int) (this.best - (num * 0x3e8));
        if (num != 0)
        {
            this.bestS = RuntimeServices.op_Addition(RuntimeServices.op_Addition(num.ToString(), " "), num2.ToString("000"));
        }
        else
        {
            this.bestS = num2.ToString();
        }
        this.heightManager = (HeightManage) GameObject.Find("Scene").GetComponent(typeof(HeightManage));
        this.scene = (SceneManage) GameObject.Find("Scene").GetComponent(typeof(SceneManage));
        this.enabled = false;
        this.comboText = (TextMesh) GameObject.Find("comboText").GetComponent(typeof(TextMesh));
        float middle = Coords.getMiddle();
        Vector3 position = this.comboText.transform.position;
        position.x = middle;
        this.comboText.transform.position = position;
        this.comboText.active = false;
    }

    public virtual void FixedUpdate()
    {
        float num;
        if (this.drawCount == 3)
        {
            this.drawCount = 0;
            if (this.entering1)
            {
                this.enterTime1 += Time.deltaTime;
                num = 0.2f;
                this.offset1 = 200f - (200f * (this.enterTime1 / num));
                if (this.enterTime1 >= num)
                {
                    this.entering1 = false;
                    this.offset1 = 0f;
                }
            }
            if (this.entering2)
            {
                this.enterTime2 += Time.deltaTime;
                num = 0.1f;
                this.offset2 = 200f - (200f * (this.enterTime2 / num));
                if (this.enterTime2 >= num)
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
            this.RandomOffsetXH = -6f + (UnityEngine.Random.value * 12f);
            this.RandomOffsetYH = -6f + (UnityEngine.Random.value * 12f);
            this.RandomOffsetXM = -4f + (UnityEngine.Random.value * 8f);
            this.RandomOffsetYM = -4f + (UnityEngine.Random.value * 8f);
            this.RandomOffsetXB = -5f + (UnityEngine.Random.value * 10f);
            this.RandomOffsetYB = -5f + (UnityEngine.Random.value * 10f);
        }
        this.showCoins();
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

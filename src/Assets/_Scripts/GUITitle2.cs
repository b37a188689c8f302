/*
 * Runs the animated title screen. Start looks up the scene's sprites, text and audio by name,
 * wires the button callbacks and hides most elements. FixedUpdate then advances a set of
 * flag-and-timer animations on every physics step. Once level 0 has loaded, enterZEZ fades in from
 * black, sweeps two lines and pops in the title text. musicLoop counts 7.5-second bars of the
 * second theme and replays that entry on most bars, while RiseUpDown and flashZEZ bounce and tint
 * the text in between. A tap or Space calls pressZEZ, which stops those animations and hands
 * control to exitZEZ; its last step starts the manual or the intro and disables the component.
 */
using System;
using UnityEngine;

[Serializable]
public class GUITitle2 : MonoBehaviour
{
	[NonSerialized]
	public static float HEIGHT = 1000f;

	[NonSerialized]
	public static float WIDTH = 700f;

	public GUIStyle zezStyle;

	public GUIStyle zezStyle2;

	public GUIStyle tapStyle;

	public GUIStyle bestStyle;

	public float zezSize;

	public float tapSize;

	public float bestSize;

	public Texture teltanorBanner;

	public Texture bestBanner;

	public Texture creditsIcon;

	public Texture soundIcon;

	public Texture soundOffIcon;

	public Texture storeIcon;

	/// <summary>
	/// Screen height divided by HEIGHT, read once in the constructor; a 2000-pixel-tall screen
	/// gives 2.
	/// </summary>
	private float heightF;

	private float widthF;

	private AudioSource s_press;

	private float flashTime;

	private float riseY;

	private float riseTime;

	/// <summary>
	/// Multiplier on the 300-unit shift in onTeltanor and onBest; it stays 1 in the code here.
	/// </summary>
	private float offset;

	private float enterTime;

	private float enterDuration;

	private bool entering;

	private bool exiting;

	private float exitTime;

	private float exitDuration;

	/// <summary>
	/// Set by the first pressZEZ and cleared nowhere here, so later taps or Space presses do
	/// nothing.
	/// </summary>
	private bool pressed;

	public float lineIcons;

	private XLoad xload;

	private AudioSource s_themeMain1;

	private AudioSource s_themeMain2;

	private AudioSource s_KeyPress;

	private AudioSource s_TitlePress;

	private bool canStart;

	private bool startMusic;

	private bool continueMusic;

	/// <summary>
	/// True until FixedUpdate first sees level 0 fully loaded, so that trigger starts the entry
	/// only once.
	/// </summary>
	private bool loading;

	private tk2dSprite darkness;

	private float vibrateTime;

	private float offsetFx;

	private float offsetFy;

	private bool enterLineDown;

	private bool enterLineSide;

	private bool enterText;

	private bool showBlackScreen;

	private bool showUpDown;

	private bool flashingZEZ;

	private bool poppingZEZ;

	private bool risingUpDown;

	private bool delaying;

	private bool exitingZEZ;

	private bool musicLooping;

	private bool exitZEZtext;

	private bool exitLineSide;

	private bool exitLineDown;

	private float enterLineDownTime;

	private float enterLineSideTime;

	private float enterTextTime;

	private float showBlackScreenTime;

	private float showUpDownTime;

	private float poppingZEZTime;

	private float delayTime;

	private float exitingTime;

	/// <summary>
	/// Position inside the current 7.5-second bar; musicLoop sets it back to 0 at each bar.
	/// </summary>
	private float musicLoopingTime;

	/// <summary>
	/// Grows only during the last 3 s of bars 2 and 6. Divided by musicLoopingTimeShortDur it gives
	/// a ratio from 0 to about 1.5, which darkens the screen, lowers the bounce and fades the text.
	/// </summary>
	private float musicLoopingTimeShort;

	private float exitZEZtextTime;

	private float exitLineSideTime;

	private float exitLineDownTime;

	private float exitingZEZTime;

	/// <summary>
	/// Stays 0 until musicLoop first runs and sets it to 2.
	/// </summary>
	private float musicLoopingTimeShortDur;

	private tk2dSprite lineDown;

	private tk2dSprite lineSide;

	private tk2dSprite blackScreen;

	private GameObject ZEZtext;

	private GameObject ZEZtextUp;

	private GameObject ZEZtextDown;

	private Vector2 positionTouch;

	private GameObject buttons;

	private tk2dSprite soundButton;

	private tk2dSprite creditsButton;

	private tk2dSprite scoreButton;

	private tk2dSprite teltanorPresents;

	private TextMesh bestText;

	private tk2dSprite gcButton;

	/// <summary>
	/// Bar number, cycling 1 to 6; musicLoop moves it on every 7.5 s and it picks the bounce
	/// height, the white flash and the strobe.
	/// </summary>
	private int beatCounter;

	private float fadeBlackTime;

	private tk2dUIItem playManual;

	/// <summary>
	/// While true, musicLoop blinks the black screen on and off every step until the next bar.
	/// </summary>
	private bool blackScreenStrobe;

	private float beforeX;

	private float beforeY;

	private GameObject zeztitleAll;

	private GameObject mobileButtons;

	private GameObject mobileAnd;

	private GameObject mobileIOS;

	private GameObject mobileWin;

	/// <summary>
	/// Set by Space so pressZEZ centres on the screen instead of reading a touch; nothing here
	/// clears it.
	/// </summary>
	private bool wasKey;

	/// <summary>
	/// Sets defaults before Start. riseTime begins at 0.5, so the first bounce in RiseUpDown starts
	/// partway through its falling phase.
	/// </summary>
	public GUITitle2()
	{
		heightF = Screen.height / HEIGHT;
		widthF = Screen.width / WIDTH;
		riseTime = 0.5f;
		offset = 1;
		enterDuration = 0.5f;
		exitDuration = 0.2f;
		loading = true;
		beatCounter = 1;
	}

	public virtual void Start()
	{
		// Every lookup in Start is by object name; a missing name makes GameObject.Find return
		// null and the GetComponent call on it throws.
		s_themeMain1 = (AudioSource)GameObject.Find("MainTheme1").GetComponent(typeof(AudioSource));
		s_themeMain2 = (AudioSource)GameObject.Find("MainTheme2").GetComponent(typeof(AudioSource));
		s_KeyPress = (AudioSource)GameObject.Find("S_KeyPress").GetComponent(typeof(AudioSource));
		s_TitlePress = (AudioSource)GameObject.Find("S_TitlePress").GetComponent(typeof(AudioSource));
		xload = (XLoad)GameObject.Find("XLoad").GetComponent(typeof(XLoad));
		darkness = (tk2dSprite)GameObject.Find("DarknessGUI").GetComponent(typeof(tk2dSprite));
		zeztitleAll = GameObject.Find("ZEZTitle");
		// Applies the stored sound setting to the global listener before any sound plays.
		ControlSound();
		lineDown = (tk2dSprite)GameObject.Find("lineDown").GetComponent(typeof(tk2dSprite));
		lineDown.active = false;
		lineSide = (tk2dSprite)GameObject.Find("lineSide").GetComponent(typeof(tk2dSprite));
		lineSide.active = false;
		((tk2dUIItem)GameObject.Find("ZEZButton").GetComponent(typeof(tk2dUIItem))).OnUp += new System.Action(pressZEZ);
		ZEZtext = GameObject.Find("ZEZtext");
		ZEZtext.active = false;
		ZEZtextUp = GameObject.Find("ZEZtextUp");
		ZEZtextUp.active = false;
		ZEZtextDown = GameObject.Find("ZEZtextDown");
		ZEZtextDown.active = false;
		blackScreen = (tk2dSprite)GameObject.Find("blackTitleScreen").GetComponent(typeof(tk2dSprite));
		// The black screen starts fully opaque; enterZEZ fades its alpha from 1 to 0.5 during the
		// first second.
		blackScreen.active = true;
		Color blackColor = blackScreen.color;
		blackColor.a = 1;
		blackScreen.color = blackColor;
		soundButton = (tk2dSprite)GameObject.Find("soundTitle").GetComponent(typeof(tk2dSprite));
		// Only stored values 0 and 1 choose an icon; any other value keeps the sprite as it is.
		if (Prefs.GetSound() == 0)
		{
			soundButton.SetSprite("soundofficon");
		}
		else if (Prefs.GetSound() == 1)
		{
			soundButton.SetSprite("soundicon");
		}
		((tk2dUIItem)soundButton.GetComponent(typeof(tk2dUIItem))).OnUp += new System.Action(soundPress);
		creditsButton = (tk2dSprite)GameObject.Find("creditsTitle").GetComponent(typeof(tk2dSprite));
		((tk2dUIItem)creditsButton.GetComponent(typeof(tk2dUIItem))).OnUp += new System.Action(creditsPress);
		// Credits appear only once the saved level reaches Ref.UNLOCK_PIC1.
		if (Prefs.GetLevel() >= Ref.UNLOCK_PIC1)
		{
			creditsButton.active = true;
		}
		else
		{
			creditsButton.active = false;
		}
		scoreButton = (tk2dSprite)GameObject.Find("scoreTitle").GetComponent(typeof(tk2dSprite));
		((tk2dUIItem)scoreButton.GetComponent(typeof(tk2dUIItem))).OnUp += new System.Action(scorePress);
		// The score button needs a previous run with a positive last height.
		if (Prefs.GetLastHeight() > 0)
		{
			scoreButton.active = true;
		}
		else
		{
			scoreButton.active = false;
		}
		gcButton = (tk2dSprite)GameObject.Find("gamecenterTitle").GetComponent(typeof(tk2dSprite));
		((tk2dUIItem)gcButton.GetComponent(typeof(tk2dUIItem))).OnUp += new System.Action(gcPress);
		if (Prefs.GetLastHeight() > 0)
		{
			gcButton.active = true;
		}
		else
		{
			gcButton.active = false;
		}
		// Whichever branch ran above, the button ends hidden; only ProcessAuthentication and
		// Scorecallback show it again.
		gcButton.active = false;
		buttons = GameObject.Find("buttonsTitle");
		buttons.active = false;
		bestText = (TextMesh)GameObject.Find("bestScoreText").GetComponent(typeof(TextMesh));
		// The stored height is divided by Ref.HEIGHT_F and truncated. With a factor of 2, a stored
		// 251.8 shows as BEST 125.
		int bestHeight = (int)(Prefs.GetBestHeight() / Ref.HEIGHT_F);
		if (Prefs.GetBestHeight() > 0)
		{
			bestText.text = "BEST " + bestHeight;
		}
		else
		{
			// With no best height the label is empty and its banner child is hidden.
			bestText.text = string.Empty;
			bestText.transform.Find("bestScoreBanner").active = false;
		}
		// Stays hidden until enableAll runs at the end of the text entry.
		bestText.active = false;
		teltanorPresents = (tk2dSprite)GameObject.Find("teltanorPresents").GetComponent(typeof(tk2dSprite));
		teltanorPresents.active = false;
		playManual = (tk2dUIItem)GameObject.Find("playManual").GetComponent(typeof(tk2dUIItem));
		playManual.OnUp += new System.Action(manualPress);
		// exitZEZ shows this only while the manual has not been seen.
		playManual.active = false;
		showInterstitial();
		Publicity.Start();
		Publicity.RemoveBanner();
		mobileButtons = GameObject.Find("MobileButtons");
		mobileAnd = GameObject.Find("mobileAnd");
		((tk2dUIItem)mobileAnd.GetComponent(typeof(tk2dUIItem))).OnUp += new System.Action(mobileAndPress);
		mobileIOS = GameObject.Find("mobileIOS");
		((tk2dUIItem)mobileIOS.GetComponent(typeof(tk2dUIItem))).OnUp += new System.Action(mobileIOSPress);
		mobileWin = GameObject.Find("mobileWin");
		((tk2dUIItem)mobileWin.GetComponent(typeof(tk2dUIItem))).OnUp += new System.Action(mobileWinPress);
		mobileButtons.active = false;
	}

	public virtual void mobileAndPress()
	{
		Application.OpenURL("http://play.google.com/store/apps/details?id=YOUR_ANDROID_APP_ID");
	}

	public virtual void mobileIOSPress()
	{
		Application.OpenURL("http://itunes.com/apps/zez");
	}

	public virtual void mobileWinPress()
	{
		Application.OpenURL("http://windowsphone.com/s?appId=YOUR_WINDOWS_PHONE_APP_ID");
	}

	public virtual void showInterstitial()
	{
	}

	public virtual void manualPress()
	{
		// Starts the game once the manual is dismissed, with the same two calls exitZEZ makes
		// directly. It saves the flag so later exits skip the manual.
		playManual.active = false;
		((SceneManage)GameObject.Find("Scene").GetComponent(typeof(SceneManage))).CallIntroAnimation();
		((GUIPlay)GetComponent(typeof(GUIPlay))).Phase1();
		Prefs.SetShowedManual(1);
	}

	public virtual void hideForLeaderboard()
	{
		// Moves three groups 5000 units down, finding each object again by name.
		// showAfterLeaderboard adds the same 5000, so positions only come back when every hide is
		// matched by one show.
		float newY = GameObject.Find("ZEZParentParent").transform.position.y - 5000;
		Vector3 position = GameObject.Find("ZEZParentParent").transform.position;
		position.y = newY;
		GameObject.Find("ZEZParentParent").transform.position = position;
		newY = GameObject.Find("teltanorPresents").transform.position.y - 5000;
		position = GameObject.Find("teltanorPresents").transform.position;
		position.y = newY;
		GameObject.Find("teltanorPresents").transform.position = position;
		newY = GameObject.Find("buttonsTitle").transform.position.y - 5000;
		position = GameObject.Find("buttonsTitle").transform.position;
		position.y = newY;
		GameObject.Find("buttonsTitle").transform.position = position;
	}

	public virtual void showAfterLeaderboard()
	{
		float newY = GameObject.Find("ZEZParentParent").transform.position.y + 5000;
		Vector3 position = GameObject.Find("ZEZParentParent").transform.position;
		position.y = newY;
		GameObject.Find("ZEZParentParent").transform.position = position;
		newY = GameObject.Find("teltanorPresents").transform.position.y + 5000;
		position = GameObject.Find("teltanorPresents").transform.position;
		position.y = newY;
		GameObject.Find("teltanorPresents").transform.position = position;
		newY = GameObject.Find("buttonsTitle").transform.position.y + 5000;
		position = GameObject.Find("buttonsTitle").transform.position;
		position.y = newY;
		GameObject.Find("buttonsTitle").transform.position = position;
	}

	public virtual void gcPress()
	{
		HideForLeader();
	}

	public virtual void HideForLeader()
	{
		// Deactivating the root and disabling this behaviour stops Unity calling its Update and
		// FixedUpdate. Animations and key handling pause until ShowAfterLeader.
		zeztitleAll.active = false;
		disableAll();
		enabled = false;
	}

	public virtual void ShowAfterLeader()
	{
		zeztitleAll.active = true;
		// enableAll leaves the black screen as it was, so after returning it stays off until
		// musicLoop activates it at the next bar.
		enableAll();
		enabled = true;
	}

	public virtual void ProcessAuthentication(bool status)
	{
		// After a successful sign-in, the best height is truncated as for the BEST label and
		// reported to leaderboard "1". The callback ignores the result flag and opens the
		// leaderboard UI. The button is shown whatever the status.
		if (status)
		{
			Social.Active.ReportScore((long)(Prefs.GetBestHeight() / Ref.HEIGHT_F), "1", delegate
			{
				Scorecallback();
			});
			Achievements.SubmitAchievements();
		}
		gcButton.active = true;
	}

	public virtual void Scorecallback()
	{
		Social.ShowLeaderboardUI();
		gcButton.active = true;
	}

	public virtual void disableAll()
	{
		// Hides the title extras; enableAll reverses this for everything except the black screen.
		teltanorPresents.active = false;
		bestText.active = false;
		buttons.active = false;
		blackScreen.active = false;
		mobileButtons.active = false;
	}

	public virtual void enableAll()
	{
		teltanorPresents.active = true;
		bestText.active = true;
		buttons.active = true;
		mobileButtons.active = true;
	}

	public virtual void FixedUpdate()
	{
		// The check on level 0 ties the entry to the first scene, and clearing loading makes it
		// fire once.
		if (!Application.isLoadingLevel && loading && Application.loadedLevel == 0)
		{
			entering = true;
			enterLineDown = true;
			loading = false;
		}
		// Inside FixedUpdate, Time.deltaTime is the fixed step, so every timer below advances in
		// fixed increments. The order matters: musicLoop runs after enterZEZ, so it overwrites the
		// black-screen alpha enterZEZ leaves in the same step. It also sets
		// musicLoopingTimeShortDur on the step the loop starts, before flashZEZ and RiseUpDown are
		// switched on and divide by it.
		enterZEZ();
		exitZEZ();
		flashZEZ();
		RiseUpDown();
		musicLoop();
		popCredits();
	}

	/* a key press lasts one frame: read it once a frame */
	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
		if (Input.GetKeyDown(KeyCode.Space))
		{
			// wasKey is set before the call so pressZEZ uses the screen middle.
			wasKey = true;
			pressZEZ();
		}
	}

	public virtual void popCredits()
	{
		if (Prefs.GetNewStuff() == 1)
		{
			// The sine has a period of 2π/13, about 0.48 s, so the scale swings between 0.8 and
			// 1.2. x is written first and then copied into y, so the button scales evenly.
			float pulse = 1 + 0.2f * Mathf.Sin(Time.time * 13);
			Vector3 scale = creditsButton.scale;
			scale.x = pulse;
			creditsButton.scale = scale;
			float scaleX = creditsButton.scale.x;
			scale = creditsButton.scale;
			scale.y = scaleX;
			creditsButton.scale = scale;
		}
		else
		{
			// Without new content, the scale is set back to 1 on every step.
			Vector3 scale = creditsButton.scale;
			scale.x = 1;
			creditsButton.scale = scale;
			scale = creditsButton.scale;
			scale.y = 1;
			creditsButton.scale = scale;
		}
	}

	public virtual void soundPress()
	{
		// Switching on updates the preference and the listener volume first, so the click that
		// follows is heard; switching off plays no click.
		if (Prefs.GetSound() == 0)
		{
			Prefs.SetSound(1);
			ControlSound();
			s_KeyPress.Play();
			soundButton.SetSprite("soundicon");
		}
		else if (Prefs.GetSound() == 1)
		{
			Prefs.SetSound(0);
			ControlSound();
			soundButton.SetSprite("soundofficon");
		}
	}

	public virtual void creditsPress()
	{
		// These two become root objects before the credits load, so later moves of their former
		// parent no longer carry them.
		buttons.transform.parent = null;
		teltanorPresents.transform.parent = null;
		xload.Credits();
		SceneManage sceneManage = (SceneManage)GameObject.Find("Scene").GetComponent(typeof(SceneManage));
		sceneManage.CurrentScene = SceneManage.Credits;
		// Clearing the flag stops the pulse in popCredits.
		Prefs.SetNewStuff(0);
		s_KeyPress.Play();
	}

	public virtual void scorePress()
	{
		// Hides every title element, including both lines, hands the screen to GUIScore and
		// disables this component so its animations stop.
		disableAll();
		ZEZtext.active = false;
		ZEZtextUp.active = false;
		ZEZtextDown.active = false;
		lineDown.active = false;
		lineSide.active = false;
		((GUIScore)GameObject.Find("GUI").GetComponent(typeof(GUIScore))).enabled = true;
		((GUIScore)GameObject.Find("GUI").GetComponent(typeof(GUIScore))).ShowStatic();
		s_KeyPress.Play();
		enabled = false;
	}

	public virtual void exitZEZ()
	{
		// Runs only after pressZEZ, in stages. First the text is squashed for 0.05 s, then both
		// lines shrink: the vertical one over 0.1 s and the side one over 0.3 s. The side line's
		// end closes the exit, and by then the vertical line has already finished.
		if (exitingZEZ)
		{
			exitingZEZTime += Time.deltaTime;
			// Each theme starts from its Ref level and loses exit time divided by that same level,
			// so a lower level fades faster.
			s_themeMain1.volume = Ref.MUSIC_LOAD - exitingZEZTime / Ref.MUSIC_LOAD;
			s_themeMain2.volume = Ref.MUSIC_MAIN - exitingZEZTime / Ref.MUSIC_MAIN;
			// exitZEZtextTime is 0 only on the first exit step, so disableAll and the text stage
			// start once.
			if (exitZEZtextTime == 0)
			{
				exitZEZtext = true;
				disableAll();
			}
			if (exitZEZtext)
			{
				float textDuration = 0.05f;
				ZEZtextDown.active = false;
				exitZEZtextTime += Time.deltaTime;
				Vector3 parentScale = GameObject.Find("ZEZParent").transform.localScale;
				parentScale.x = 0.2f;
				GameObject.Find("ZEZParent").transform.localScale = parentScale;
				parentScale = GameObject.Find("ZEZParent").transform.localScale;
				parentScale.y = 1.5f;
				GameObject.Find("ZEZParent").transform.localScale = parentScale;
				// After 0.05 s the text is scaled to zero and both line stages start in the same
				// step.
				if (!(exitZEZtextTime < textDuration))
				{
					exitZEZtext = false;
					exitLineSide = true;
					exitLineDown = true;
					parentScale = GameObject.Find("ZEZParent").transform.localScale;
					parentScale.x = 0;
					GameObject.Find("ZEZParent").transform.localScale = parentScale;
					parentScale = GameObject.Find("ZEZParent").transform.localScale;
					parentScale.y = 0;
					GameObject.Find("ZEZParent").transform.localScale = parentScale;
				}
			}
			if (exitLineSide)
			{
				lineSide.active = true;
				exitLineSideTime += Time.deltaTime;
				// The line's height is 1 minus Ease.outCubic of the elapsed time over 0.3 s.
				float sideScaleY = 1 - Ease.outCubic(exitLineSideTime, 0, 1, 0.3f);
				Vector3 sideScale = lineSide.transform.localScale;
				sideScale.y = sideScaleY;
				lineSide.transform.localScale = sideScale;
				if (!(exitLineSideTime < 0.3f))
				{
					lineSide.active = false;
					exitLineSide = false;
					exitingZEZ = false;
					// On the first exit the manual is shown and manualPress waits for it;
					// otherwise the intro and GUIPlay.Phase1 start at once.
					if (Prefs.GetShowedManual() == 0)
					{
						playManual.active = true;
					}
					else
					{
						((SceneManage)GameObject.Find("Scene").GetComponent(typeof(SceneManage))).CallIntroAnimation();
						((GUIPlay)GetComponent(typeof(GUIPlay))).Phase1();
					}
					ZEZtext.active = false;
					ZEZtextUp.active = false;
					ZEZtextDown.active = false;
					// Disabling the component stops FixedUpdate, which ends every title animation.
					enabled = false;
				}
			}
			if (exitLineDown)
			{
				exitLineDownTime += Time.deltaTime;
				lineDown.active = true;
				((tk2dSprite)lineDown.GetComponent(typeof(tk2dSprite))).color = Color.white;
				float downScaleX = 1 - Ease.outCubic(exitLineDownTime, 0, 1, 0.1f);
				Vector3 downScale = lineDown.transform.localScale;
				downScale.x = downScaleX;
				lineDown.transform.localScale = downScale;
				if (!(exitLineDownTime < 0.1f))
				{
					exitLineDown = false;
					lineDown.active = false;
				}
			}
		}
	}

	public virtual void pressZEZ()
	{
		// Only the first press acts. Clearing entering, flashingZEZ, musicLooping and risingUpDown
		// freezes those animations where they stand; exitZEZ takes over from the next step.
		if (!pressed)
		{
			s_TitlePress.Play();
			entering = false;
			flashingZEZ = false;
			musicLooping = false;
			risingUpDown = false;
			exitingZEZ = true;
			pressed = !pressed;
			riseTime = 0;
			if (!wasKey)
			{
				// The touch's screen position is turned into world space by the main camera.
				positionTouch = ((tk2dUIItem)GameObject.Find("ZEZButton").GetComponent(typeof(tk2dUIItem))).Touch.position;
				positionTouch = Camera.main.ScreenToWorldPoint(positionTouch);
			}
			else
			{
				positionTouch.x = Coords.getMiddle();
				positionTouch.y = Coords.getMiddleY();
			}
			// The text parent moves to the chosen point, the vertical line to its x and the side
			// line to its y, so both lines cross where the player tapped.
			Vector3 parentPosition = GameObject.Find("ZEZParent").transform.position;
			parentPosition.y = positionTouch.y;
			GameObject.Find("ZEZParent").transform.position = parentPosition;
			parentPosition = GameObject.Find("ZEZParent").transform.position;
			parentPosition.x = positionTouch.x;
			GameObject.Find("ZEZParent").transform.position = parentPosition;
			Vector3 downPosition = lineDown.transform.position;
			downPosition.x = positionTouch.x;
			lineDown.transform.position = downPosition;
			Vector3 sidePosition = lineSide.transform.position;
			sidePosition.y = positionTouch.y;
			lineSide.transform.position = sidePosition;
			disableAll();
		}
	}

	public virtual void flashZEZ()
	{
		if (flashingZEZ)
		{
			flashTime += Time.deltaTime;
			ZEZtextDown.active = true;
			// The colour runs a 0.2 s cycle. During the first 0.1 s red ramps while green and blue
			// stay 1; at 0.05 s red is 0.35. During the second 0.1 s red stays 1 and green ramps,
			// then flashTime resets. Alpha falls as musicLoopingTimeShort grows and reaches 0 when
			// it equals musicLoopingTimeShortDur.
			if (!(flashTime >= 0.1f))
			{
				((TextMesh)ZEZtextDown.transform.Find("Z1text").GetComponent(typeof(TextMesh))).color = new Color(1 * flashTime / 0.1f - 0.15f, 1, 1, 1 - exitingTime / 0.3f - musicLoopingTimeShort / musicLoopingTimeShortDur);
				((TextMesh)ZEZtextDown.transform.Find("Z2text").GetComponent(typeof(TextMesh))).color = new Color(1 * flashTime / 0.1f - 0.15f, 1, 1, 1 - exitingTime / 0.3f - musicLoopingTimeShort / musicLoopingTimeShortDur);
				((TextMesh)ZEZtextDown.transform.Find("Etext").GetComponent(typeof(TextMesh))).color = new Color(1 * flashTime / 0.1f - 0.15f, 1, 1, 1 - exitingTime / 0.3f - musicLoopingTimeShort / musicLoopingTimeShortDur);
			}
			else if (!(flashTime >= 0.2f))
			{
				((TextMesh)ZEZtextDown.transform.Find("Z1text").GetComponent(typeof(TextMesh))).color = new Color(1, 1 * (flashTime - 0.1f) / 0.1f - 0.15f, 1, 1 - exitingTime / 0.3f - musicLoopingTimeShort / musicLoopingTimeShortDur);
				((TextMesh)ZEZtextDown.transform.Find("Z2text").GetComponent(typeof(TextMesh))).color = new Color(1, 1 * (flashTime - 0.1f) / 0.1f - 0.15f, 1, 1 - exitingTime / 0.3f - musicLoopingTimeShort / musicLoopingTimeShortDur);
				((TextMesh)ZEZtextDown.transform.Find("Etext").GetComponent(typeof(TextMesh))).color = new Color(1, 1 * (flashTime - 0.1f) / 0.1f - 0.15f, 1, 1 - exitingTime / 0.3f - musicLoopingTimeShort / musicLoopingTimeShortDur);
			}
			else
			{
				flashTime = 0;
			}
		}
	}

	public virtual void enterZEZ()
	{
		// Each stage's flag starts the next one. musicLoop re-enters this method with enterTime at
		// 1, which skips the fade.
		if (!entering)
		{
			return;
		}
		enterTime += Time.deltaTime;
		float fadeDuration = 1f;
		// During the first second the black alpha falls from 1 to 0.5. The first theme's volume
		// reaches 0 at 0.7 s, because it is divided by the fade minus 0.3.
		if (!(enterTime >= fadeDuration))
		{
			float fadeAlpha = 1f - 0.5f * (enterTime / fadeDuration);
			Color fadeColor = blackScreen.color;
			fadeColor.a = fadeAlpha;
			blackScreen.color = fadeColor;
			s_themeMain1.volume = Ref.MUSIC_LOAD - Ref.MUSIC_LOAD * (enterTime / (fadeDuration - 0.3f));
		}
		// The vertical line starts only after the fade. The second theme is started once, and the
		// music loop starts with it.
		if (enterLineDown && !(enterTime <= fadeDuration))
		{
			if (!s_themeMain2.isPlaying)
			{
				s_themeMain2.Play();
				musicLooping = true;
			}
			lineDown.active = true;
			enterLineDownTime += Time.deltaTime;
			float downScaleX = 1 - Ease.outCubic(enterLineDownTime, 0, 1, 0.1f);
			Vector3 downScale = lineDown.transform.localScale;
			downScale.x = downScaleX;
			lineDown.transform.localScale = downScale;
			if (!(enterLineDownTime < 0.1f))
			{
				// When the vertical line ends, the side line, the text squash and the black flash
				// all start in the same step. Timers are zeroed so the replays on later bars start
				// fresh.
				lineDown.active = false;
				enterLineDown = false;
				enterLineSide = true;
				enterText = true;
				showBlackScreen = true;
				showBlackScreenTime = 0;
				enterLineDownTime = 0;
			}
		}
		if (enterLineSide)
		{
			lineSide.active = true;
			enterLineSideTime += Time.deltaTime;
			float sideScaleY = 1 - Ease.outCubic(enterLineSideTime, 0, 1, 0.3f);
			Vector3 sideScale = lineSide.transform.localScale;
			sideScale.y = sideScaleY;
			lineSide.transform.localScale = sideScale;
			if (!(enterLineSideTime < 0.3f))
			{
				lineSide.active = false;
				enterLineSide = false;
				enterLineSideTime = 0;
			}
		}
		// Holds the text 1.5 wide and 0.2 tall for 0.05 s, then sets normal size. It then starts
		// the echo, pop, bounce and flash, and shows the title extras.
		if (enterText)
		{
			ZEZtext.active = true;
			Vector3 parentScale = GameObject.Find("ZEZParent").transform.localScale;
			parentScale.x = 1.5f;
			GameObject.Find("ZEZParent").transform.localScale = parentScale;
			parentScale = GameObject.Find("ZEZParent").transform.localScale;
			parentScale.y = 0.2f;
			GameObject.Find("ZEZParent").transform.localScale = parentScale;
			enterTextTime += Time.deltaTime;
			if (!(enterTextTime < 0.05f))
			{
				parentScale = GameObject.Find("ZEZParent").transform.localScale;
				parentScale.x = 1;
				GameObject.Find("ZEZParent").transform.localScale = parentScale;
				parentScale = GameObject.Find("ZEZParent").transform.localScale;
				parentScale.y = 1;
				GameObject.Find("ZEZParent").transform.localScale = parentScale;
				enterText = false;
				showUpDown = true;
				poppingZEZ = true;
				risingUpDown = true;
				flashingZEZ = true;
				enterTextTime = 0;
				enableAll();
			}
		}
		if (showBlackScreen)
		{
			showBlackScreenTime += Time.deltaTime;
			blackScreen.active = true;
			// The flash alpha falls from 0.6 to 0 over 0.05 s, and on bar 3 the screen turns white
			// instead. The final Color.black has alpha 1, which musicLoop replaces later in the
			// same step.
			float flashAlpha = 0.6f - 0.6f * (showBlackScreenTime / 0.05f);
			Color flashColor = blackScreen.color;
			flashColor.a = flashAlpha;
			blackScreen.color = flashColor;
			if (beatCounter == 3)
			{
				blackScreen.color = Color.white;
			}
			if (!(showBlackScreenTime < 0.05f))
			{
				showBlackScreen = false;
				flashColor = blackScreen.color;
				flashColor.a = 0;
				blackScreen.color = flashColor;
				showBlackScreenTime = 0;
				blackScreen.color = Color.black;
			}
		}
		if (showUpDown)
		{
			showUpDownTime += Time.deltaTime;
			float upDownDuration = 0.4f;
			ZEZtextUp.active = true;
			// The echo copy stretches in y from 1.3 to 1.8 while its alpha falls from 0.8 to 0
			// over 0.4 s.
			float upScaleY = 1.3f + 0.5f * (showUpDownTime / upDownDuration);
			Vector3 upScale = ZEZtextUp.transform.localScale;
			upScale.y = upScaleY;
			ZEZtextUp.transform.localScale = upScale;
			float upAlpha = 0.8f - 0.8f * (showUpDownTime / upDownDuration);
			Color letterColor = ((TextMesh)ZEZtextUp.transform.Find("Z1text").GetComponent(typeof(TextMesh))).color;
			letterColor.a = upAlpha;
			((TextMesh)ZEZtextUp.transform.Find("Z1text").GetComponent(typeof(TextMesh))).color = letterColor;
			upAlpha = 0.8f - 0.8f * (showUpDownTime / upDownDuration);
			letterColor = ((TextMesh)ZEZtextUp.transform.Find("Z2text").GetComponent(typeof(TextMesh))).color;
			letterColor.a = upAlpha;
			((TextMesh)ZEZtextUp.transform.Find("Z2text").GetComponent(typeof(TextMesh))).color = letterColor;
			upAlpha = 0.8f - 0.8f * (showUpDownTime / upDownDuration);
			letterColor = ((TextMesh)ZEZtextUp.transform.Find("Etext").GetComponent(typeof(TextMesh))).color;
			letterColor.a = upAlpha;
			((TextMesh)ZEZtextUp.transform.Find("Etext").GetComponent(typeof(TextMesh))).color = letterColor;
			if (!(showUpDownTime < upDownDuration))
			{
				showUpDown = false;
				ZEZtextUp.active = false;
				showUpDownTime = 0;
			}
		}
		if (poppingZEZ)
		{
			float popDuration = 1.2f;
			poppingZEZTime += Time.deltaTime;
			ZEZtextDown.active = true;
			// Random.value lies between 0 and 1, so the factor runs from -0.12 to 0.48 and the
			// first scale lies between 0.88 and 1.48. The spread narrows linearly to exactly 1 at
			// 1.2 s. Each axis of each letter draws a new value every step, which makes the
			// jitter, while alpha falls from 1 to 0.
			float popScale = 1 + 0.6f * (-0.2f + UnityEngine.Random.value) * (1 - poppingZEZTime / popDuration);
			Vector3 letterScale = ZEZtextDown.transform.Find("Z1text").localScale;
			letterScale.y = popScale;
			ZEZtextDown.transform.Find("Z1text").localScale = letterScale;
			popScale = 1 + 0.6f * (-0.2f + UnityEngine.Random.value) * (1 - poppingZEZTime / popDuration);
			letterScale = ZEZtextDown.transform.Find("Z2text").localScale;
			letterScale.y = popScale;
			ZEZtextDown.transform.Find("Z2text").localScale = letterScale;
			popScale = 1 + 0.6f * (-0.2f + UnityEngine.Random.value) * (1 - poppingZEZTime / popDuration);
			letterScale = ZEZtextDown.transform.Find("Etext").localScale;
			letterScale.y = popScale;
			ZEZtextDown.transform.Find("Etext").localScale = letterScale;
			popScale = 1 + 0.6f * (-0.2f + UnityEngine.Random.value) * (1 - poppingZEZTime / popDuration);
			letterScale = ZEZtextDown.transform.Find("Z1text").localScale;
			letterScale.x = popScale;
			ZEZtextDown.transform.Find("Z1text").localScale = letterScale;
			popScale = 1 + 0.6f * (-0.2f + UnityEngine.Random.value) * (1 - poppingZEZTime / popDuration);
			letterScale = ZEZtextDown.transform.Find("Z2text").localScale;
			letterScale.x = popScale;
			ZEZtextDown.transform.Find("Z2text").localScale = letterScale;
			popScale = 1 + 0.6f * (-0.2f + UnityEngine.Random.value) * (1 - poppingZEZTime / popDuration);
			letterScale = ZEZtextDown.transform.Find("Etext").localScale;
			letterScale.x = popScale;
			ZEZtextDown.transform.Find("Etext").localScale = letterScale;
			float popAlpha = 1 - poppingZEZTime / popDuration;
			Color letterColor = ((TextMesh)ZEZtextDown.transform.Find("Z1text").GetComponent(typeof(TextMesh))).color;
			letterColor.a = popAlpha;
			((TextMesh)ZEZtextDown.transform.Find("Z1text").GetComponent(typeof(TextMesh))).color = letterColor;
			popAlpha = 1 - poppingZEZTime / popDuration;
			letterColor = ((TextMesh)ZEZtextDown.transform.Find("Z2text").GetComponent(typeof(TextMesh))).color;
			letterColor.a = popAlpha;
			((TextMesh)ZEZtextDown.transform.Find("Z2text").GetComponent(typeof(TextMesh))).color = letterColor;
			popAlpha = 1 - poppingZEZTime / popDuration;
			letterColor = ((TextMesh)ZEZtextDown.transform.Find("Etext").GetComponent(typeof(TextMesh))).color;
			letterColor.a = popAlpha;
			((TextMesh)ZEZtextDown.transform.Find("Etext").GetComponent(typeof(TextMesh))).color = letterColor;
			// After 1.2 s every letter scale returns to 1 and the delay begins.
			if (!(poppingZEZTime <= popDuration))
			{
				poppingZEZ = false;
				letterScale = ZEZtextDown.transform.Find("Z1text").localScale;
				letterScale.y = 1;
				ZEZtextDown.transform.Find("Z1text").localScale = letterScale;
				letterScale = ZEZtextDown.transform.Find("Z2text").localScale;
				letterScale.y = 1;
				ZEZtextDown.transform.Find("Z2text").localScale = letterScale;
				letterScale = ZEZtextDown.transform.Find("Etext").localScale;
				letterScale.y = 1;
				ZEZtextDown.transform.Find("Etext").localScale = letterScale;
				letterScale = ZEZtextDown.transform.Find("Z1text").localScale;
				letterScale.x = 1;
				ZEZtextDown.transform.Find("Z1text").localScale = letterScale;
				letterScale = ZEZtextDown.transform.Find("Z2text").localScale;
				letterScale.x = 1;
				ZEZtextDown.transform.Find("Z2text").localScale = letterScale;
				letterScale = ZEZtextDown.transform.Find("Etext").localScale;
				letterScale.x = 1;
				ZEZtextDown.transform.Find("Etext").localScale = letterScale;
				delaying = true;
				poppingZEZTime = 0;
			}
		}
		// Nothing here resets delayTime or delaying, so after 2 s every step re-arms rising and
		// flashing. This lasts as long as entering is true, and pressZEZ clearing it ends that.
		if (delaying)
		{
			delayTime += Time.deltaTime;
			if (!(delayTime < 2f))
			{
				risingUpDown = true;
				flashingZEZ = true;
			}
		}
	}

	public virtual void ControlSound()
	{
		// Any nonzero value counts as on. AudioListener.volume is global, so 0 mutes every source
		// in the scene.
		if (Prefs.GetSound() == 0)
		{
			AudioListener.volume = 0.0f;
		}
		else
		{
			AudioListener.volume = 1f;
		}
	}

	public virtual void OnGUI()
	{
	}

	public virtual void onTeltanor()
	{
		// Both sides scale by widthF, which keeps the banner's shape. Its y is 160·heightF minus
		// offset·300·heightF; with offset 1 and heightF 2 that is -280, above the top edge.
		float bannerWidth = 555 * widthF;
		float bannerHeight = 45 * widthF;
		float bannerY = 160 * heightF;
		GUI.DrawTexture(new Rect(Screen.width / 2 - bannerWidth / 2, 0 + bannerY - offset * 300 * heightF, bannerWidth, bannerHeight), teltanorBanner, ScaleMode.StretchToFill);
	}

	public virtual void RiseUpDown()
	{
		if (risingUpDown)
		{
			// One bounce cycle lasts 0.938 s: a 0.04 s rise, a 0.8 s fall and about 0.098 s of
			// rest.
			float riseDuration = 0.04f;
			float fallDuration = 0.8f;
			float restDuration = 0.938f - riseDuration - fallDuration;
			float riseHeight = 0;
			// musicLoopingTimeShort grows only on bars 2 and 6 and is reset at each bar, so bars 3
			// and 4 bounce a full 56 units. On bars 2 and 6 the 30-unit height shrinks and reaches
			// 0 once the ratio passes about 0.91, about 1.82 s accumulated; the clamp holds it
			// there.
			if (beatCounter == 3 || beatCounter == 4)
			{
				riseHeight = 56 - 61f * (musicLoopingTimeShort / musicLoopingTimeShortDur);
			}
			else
			{
				riseHeight = 30 - 33f * (musicLoopingTimeShort / musicLoopingTimeShortDur);
			}
			if (!(riseHeight >= 0))
			{
				riseHeight = 0;
			}
			riseTime += Time.deltaTime;
			if (!(riseTime >= riseDuration))
			{
				float textY = Ease.linear(riseTime, 0, riseHeight, riseDuration);
				Vector3 textPosition = ZEZtext.transform.localPosition;
				textPosition.y = textY;
				ZEZtext.transform.localPosition = textPosition;
			}
			else if (!(riseTime >= riseDuration + fallDuration))
			{
				float textY = riseHeight - Ease.linear(riseTime - riseDuration, 0, riseHeight, fallDuration);
				Vector3 textPosition = ZEZtext.transform.localPosition;
				textPosition.y = textY;
				ZEZtext.transform.localPosition = textPosition;
			}
			else if (!(riseTime >= riseDuration + fallDuration + restDuration))
			{
				Vector3 textPosition = ZEZtext.transform.localPosition;
				textPosition.y = 0;
				ZEZtext.transform.localPosition = textPosition;
			}
			else
			{
				// Subtracting the whole cycle keeps the overrun, so the next cycle stays in phase.
				// The text is not moved on that step.
				riseTime = riseTime - restDuration - fallDuration - riseDuration;
			}
			// Text alpha is 1 minus 0.4 times the ratio, so a ratio of 1.5 leaves 0.4.
			float textAlpha = 1 - 0.4f * (musicLoopingTimeShort / musicLoopingTimeShortDur) - exitingTime / 0.3f;
			Color letterColor = ((TextMesh)ZEZtext.transform.FindChild("Z1text").GetComponent(typeof(TextMesh))).color;
			letterColor.a = textAlpha;
			((TextMesh)ZEZtext.transform.FindChild("Z1text").GetComponent(typeof(TextMesh))).color = letterColor;
			textAlpha = 1 - 0.4f * (musicLoopingTimeShort / musicLoopingTimeShortDur) - exitingTime / 0.3f;
			letterColor = ((TextMesh)ZEZtext.transform.FindChild("Z2text").GetComponent(typeof(TextMesh))).color;
			letterColor.a = textAlpha;
			((TextMesh)ZEZtext.transform.FindChild("Z2text").GetComponent(typeof(TextMesh))).color = letterColor;
			textAlpha = 1 - 0.4f * (musicLoopingTimeShort / musicLoopingTimeShortDur) - exitingTime / 0.3f;
			letterColor = ((TextMesh)ZEZtext.transform.FindChild("Etext").GetComponent(typeof(TextMesh))).color;
			letterColor.a = textAlpha;
			((TextMesh)ZEZtext.transform.FindChild("Etext").GetComponent(typeof(TextMesh))).color = letterColor;
		}
	}

	public virtual void musicLoop()
	{
		if (!musicLooping)
		{
			return;
		}
		musicLoopingTimeShortDur = 2f;
		musicLoopingTime += Time.deltaTime;
		// At each 7.5 s rollover the bar advances, and after bar 6 it wraps to 1. Bars 1 to 5
		// replay the entry from enterTime 1; bar 6 replays nothing.
		if (!(musicLoopingTime < 7.5f))
		{
			beatCounter++;
			if (beatCounter == 7)
			{
				beatCounter = 1;
			}
			if (beatCounter == 1 || beatCounter == 2 || beatCounter == 3 || beatCounter == 4 || beatCounter == 5)
			{
				enterTime = 1f;
				entering = true;
				enterLineDown = true;
			}
			musicLoopingTime = 0;
			musicLoopingTimeShort = 0;
			blackScreenStrobe = false;
			blackScreen.active = true;
		}
		// The threshold is 7.5 − 2 − 1 = 4.5 s, so on bars 2 and 6 the last 3 s accumulate and the
		// ratio ends near 1.5.
		if (!(musicLoopingTime < 7.5f - musicLoopingTimeShortDur - 1))
		{
			if (beatCounter == 2 || beatCounter == 6)
			{
				musicLoopingTimeShort += Time.deltaTime;
			}
		}
		// From about 6.83 s into bar 2, the strobe starts and the letters are forced fully opaque
		// on every step.
		if (!(musicLoopingTime < 7.5f - musicLoopingTimeShortDur / 3f) && beatCounter == 2)
		{
			blackScreenStrobe = true;
			Color letterColor = ((TextMesh)ZEZtext.transform.FindChild("Z1text").GetComponent(typeof(TextMesh))).color;
			letterColor.a = 1;
			((TextMesh)ZEZtext.transform.FindChild("Z1text").GetComponent(typeof(TextMesh))).color = letterColor;
			letterColor = ((TextMesh)ZEZtext.transform.FindChild("Z2text").GetComponent(typeof(TextMesh))).color;
			letterColor.a = 1;
			((TextMesh)ZEZtext.transform.FindChild("Z2text").GetComponent(typeof(TextMesh))).color = letterColor;
			letterColor = ((TextMesh)ZEZtext.transform.FindChild("Etext").GetComponent(typeof(TextMesh))).color;
			letterColor.a = 1;
			((TextMesh)ZEZtext.transform.FindChild("Etext").GetComponent(typeof(TextMesh))).color = letterColor;
		}
		if (!showBlackScreen)
		{
			// The darkening alpha is 0.3 times the ratio, up to about 0.45. It is skipped while
			// enterZEZ's flash is running.
			float darkAlpha = 0.3f * (musicLoopingTimeShort / musicLoopingTimeShortDur);
			Color darkColor = blackScreen.color;
			darkColor.a = darkAlpha;
			blackScreen.color = darkColor;
		}
		if (blackScreenStrobe && !showBlackScreen)
		{
			Color strobeColor = blackScreen.color;
			strobeColor.a = 0.6f;
			blackScreen.color = strobeColor;
			// Toggling active on each step makes the screen show on alternate fixed steps at alpha
			// 0.6.
			blackScreen.active = !blackScreen.active;
		}
	}

	public virtual void onTap()
	{
		// The font scales with heightF and the label is centred horizontally by its measured
		// width. The vertical offset uses the height of the ZEZ style, not this label's.
		tapStyle.fontSize = (int)(tapSize * heightF);
		Vector2 zezTextSize = zezStyle.CalcSize(new GUIContent("ZEZ"));
		Vector2 tapTextSize = tapStyle.CalcSize(new GUIContent("TAP TO START"));
		GUI.Label(new Rect((float)(Screen.width / 2) - tapTextSize.x / 2, (float)(Screen.height / 2) - zezTextSize.y / 2, 1, 1), "TAP TO START", tapStyle);
	}

	public virtual void onBest()
	{
		float bannerWidth = 300 * widthF;
		float bannerHeight = 35 * widthF;
		float bannerY = 930 * heightF;
		// Uses the same truncation as Start and draws nothing when the result is 0. Its y is
		// 930·heightF plus offset·300·heightF, which is 1230·heightF with offset 1, past the
		// 1000·heightF screen bottom.
		int best = (int)(Prefs.GetBestHeight() / Ref.HEIGHT_F);
		if (best != 0)
		{
			bestStyle.fontSize = (int)(bestSize * widthF);
			Vector2 textSize = bestStyle.CalcSize(new GUIContent("BEST " + best));
			GUI.DrawTexture(new Rect(Screen.width / 2 - bannerWidth / 2, 0 + bannerY + offset * 300 * heightF - bannerHeight / 2, bannerWidth, bannerHeight), bestBanner, ScaleMode.StretchToFill);
			GUI.Label(new Rect(Screen.width / 2 - textSize.x / 2, 0 + bannerY + offset * 300 * heightF - textSize.y / 2, 1, 1), "BEST " + best, bestStyle);
		}
	}

	public virtual void Main()
	{
	}
}

/*
 * Drives the score screen shown after a run or from the menu: Start caches every scene object it
 * animates, hides them and disables the component, and ShowDinamic or ShowStatic later fills the
 * texts and starts the show. The after-run path is a chain of flags that FixedUpdate polls each
 * fixed step: the score block slides in, the best score may blink, the height bar slides, the
 * coins block enters, coins are counted into the level bar (or skipped by a tap), a level-up
 * dialog may appear, new achievements flash, and finally the fist shelves and buttons slide in.
 * Coins, level, perks, fists and achievements are read from and written to Prefs, with fist
 * purchases and level bonuses going through Unibiller's parts balance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GUIScore : MonoBehaviour
{
	/// <summary>
	/// Style passed to the full-screen button that onCountAdvance draws while coins are being
	/// counted; being a public field, it is set in the inspector.
	/// </summary>
	public GUIStyle scrapStyle;
	/// <summary>
	/// Set when counting ends after a level-up; enterLevelUp runs the dialog animation while it is
	/// true and clears it when the backdrop fade ends.
	/// </summary>
	bool goDialog = false;
	/// <summary>
	/// Coins from the last run that are still to be counted; countingCoins drains it step by step
	/// and AdvanceCounting uses whatever is left in one go.
	/// </summary>
	float lastScrap;
	/// <summary>
	/// Stored coin total before this run's coins are committed; the final display is this value
	/// plus the run's coins.
	/// </summary>
	float previousScrap;
	/// <summary>
	/// The number written to coinsText; it runs ahead of the stored total during counting and is
	/// set exactly when counting ends.
	/// </summary>
	int showScrap;
	/// <summary>
	/// Fill of the level bar: accumulated coins divided by the current level's threshold, from 0 to
	/// 1.
	/// </summary>
	float percent;
	/// <summary>
	/// True once a level was gained on this screen; it sends the end of counting to the level-up
	/// dialog and holds the count sound at its top pitch.
	/// </summary>
	bool levelUp;
	XLoad xload;
	AudioSource s_LevelUp;
	AudioSource s_HighScore;
	AudioSource s_ScrapCount;
	AudioSource s_Activate;
	AudioSource s_Purchase;
	AudioSource s_Press;
	AudioSource s_Hihi1;
	AudioSource s_Hihi2;
	AudioSource s_CountEnd;
	MemoryManageBehaviour MemManage;
	bool tier1complete = false;
	bool tier2complete = false;
	bool tier3complete = false;
	
	GameObject scoreBlock;
	GameObject coinsBlock;
	TextMesh heightText;
	TextMesh levelText;
	TextMesh coinsText;
	tk2dSprite shelf1;
	tk2dSprite shelf2;
	tk2dSprite glove1;
	tk2dSprite glove2;
	tk2dSprite glove3;
	tk2dSprite glove4;
	tk2dSprite glove5;
	tk2dSprite glove6;
	tk2dSprite glove7;
	tk2dSprite glove8;
	tk2dSprite glove9;
	tk2dSprite glove10;
	tk2dSprite barTop;
	tk2dSprite levelBadge;
	GameObject back;
	GameObject store;
	GameObject bestScore;
	
	/// <summary>
	/// Each entering flag starts one slide-in that its method advances on its own timer; the timers
	/// are only ever increased here, so a second start of the same animation would finish on its
	/// first step.
	/// </summary>
	bool enteringScore;
	float enteringScoreTime = 0;
	bool enteringCoins;
	float enteringCoinsTime = 0;
	bool enteringStore;
	float enteringStoreTime = 0;
	bool enteringButtons;
	float enteringButtonsTime = 0;
	/// <summary>
	/// Set by enterScore when this run equals the best height; blinkBest uses its two timers, one
	/// for the whole blink and one per toggle.
	/// </summary>
	bool blinkingBest = false;
	float blinkingBestTime;
	float flickerBestTime;
	
	/// <summary>
	/// True while coins tick into the bar; it also gates the skip button that OnGUI draws.
	/// </summary>
	bool counting = false;
	
	GameObject guiscore;
	
	TextMesh multText;
	
	tk2dSprite selectBox;
	ParticleSystem levelUpParticles;
	
	//LEVEL UP PROPS.
	GameObject levelUpGroup;
	TextMesh levelUpDown;
	TextMesh levelUpTitle;
	TextMesh levelUpLine1;
	TextMesh levelUpLine2;
	GameObject levelUpOK;
	bool enteringLevelUp;
	bool enterLevelUpDown;
	float enterLevelUpDownTime;
	bool enterLevelUpTitle;
	float enterLevelUpTitleTime;
	bool fadeLevelUpDown;
	float fadeLevelUpDownTime;
	
	/// <summary>
	/// Marker that slides along the height bar to the last run's height; its x decides which perks
	/// slideHeight turns on.
	/// </summary>
	GameObject heightBarFelix;
	bool slidingHeight;
	float slidingHeightTime;
	
	/// <summary>
	/// Per-perk pop-in state: the flag is set by slideHeight and the timer drives activatePerks'
	/// 0.1 s fade and scale.
	/// </summary>
	bool perk1active;
	bool perk2active;
	bool perk3active;
	bool perk4active;
	bool perk5active;
	float perk1time = 0;
	float perk2time = 0;
	float perk3time = 0;
	float perk4time = 0;
	float perk5time = 0;
	
	GameObject perk1;
	GameObject perk2;
	GameObject perk3;
	GameObject perk4;
	GameObject perk5;
	GameObject perk1Icon;
	GameObject perk2Icon;
	GameObject perk3Icon;
	GameObject perk4Icon;
	GameObject perk5Icon;
	GameObject perk1Locked;
	GameObject perk2Locked;
	GameObject perk3Locked;
	GameObject perk4Locked;
	GameObject perk5Locked;
	GameObject perksPart;
	
	TextMesh level1;
	TextMesh level2;
	TextMesh level3;
	TextMesh level4;
	TextMesh level5;
	
	AudioSource s_perk;
	
	GameObject scrap2;
	
	AudioSource s_themeMain2;
	AudioSource s_themeMain3;
	
	/// <summary>
	/// Set by ShowStatic; switchTheme holds the second theme's volume for one second while it is
	/// true.
	/// </summary>
	bool switchingTheme;
	float switchThemeTime = 0;
	
	GameObject heightBar;
	
	/// <summary>
	/// Icons for achievements 1 to 16 at indices 0 to 15; the Prefs getters and
	/// Achievements.newAchievements use the achievement number, one above the index.
	/// </summary>
	tk2dSprite[] achievementIcons = new tk2dSprite[16];
	
	float enteringAchieveTime = 0;
	bool enteringAchievements;
	
	GameObject achieveDescription;
	TextMesh achieveDescText;
	
	GameObject achievePart;

	/// <summary>
	/// Icons that newAchievements has announced; shineAchievements flashes every non-null entry
	/// each step, and entries are never removed here.
	/// </summary>
	tk2dSprite[] achievementShine = new tk2dSprite[16];
	
	/// <summary>
	/// Timer and phase for the shine flash; the phase flips every 0.08 s.
	/// </summary>
	float flashTime = 0;
	bool flashOn = true;

	AudioSource s_achievement;
	
	/// <summary>
	/// Set by ShowDinamic; lets newAchievements start the store slide-in after its announcements on
	/// the after-run path only.
	/// </summary>
	bool showdinamic;
	bool showstatic;
	tk2dSprite achievementSel;
	tk2dUIItem tweetScore;
	/// <summary>
	/// Set by OnApplicationPause; TweetRoutine reads it to tell whether its app link took the game
	/// to the background.
	/// </summary>
	bool mIsAppLeft;
	GameObject loadingText;
	
	public virtual void Start()
	{
		// Every lookup here uses GameObject.Find by name, which finds only active objects, so
		// Start must run while all of these are still active; each is then hidden until a Show
		// method or an animation needs it.
		levelUpParticles = (ParticleSystem)GameObject.Find("LevelUpParticle").GetComponent(typeof(ParticleSystem));
		levelUpParticles.active = false;
		
		scoreBlock = GameObject.Find("ScorePart");	
		coinsBlock = GameObject.Find("CoinsPart");
		back = GameObject.Find("backButton");
		back.GetComponent<tk2dUIItem>().OnUp += pressBack;
		store = GameObject.Find("storeButton");
		store.GetComponent<tk2dUIItem>().OnUp += pressStore;
		heightText = (TextMesh)GameObject.Find("heightText").GetComponent(typeof(TextMesh));
		levelText = (TextMesh)GameObject.Find("levelText").GetComponent(typeof(TextMesh));
		coinsText = (TextMesh)GameObject.Find("coinsText").GetComponent(typeof(TextMesh));
		bestScore = GameObject.Find("bestScore");
		multText = (TextMesh)GameObject.Find("multiText").GetComponent(typeof(TextMesh));
		multText.active = false;
		barTop = (tk2dSprite)GameObject.Find("barTop").GetComponent(typeof(tk2dSprite));
		shelf1 = (tk2dSprite)GameObject.Find("shelf1").GetComponent(typeof(tk2dSprite));
		shelf2 = (tk2dSprite)GameObject.Find("shelf2").GetComponent(typeof(tk2dSprite));
		glove1 = (tk2dSprite)GameObject.Find("glove1").GetComponent(typeof(tk2dSprite));
		glove2 = (tk2dSprite)GameObject.Find("glove2").GetComponent(typeof(tk2dSprite));
		glove3 = (tk2dSprite)GameObject.Find("glove3").GetComponent(typeof(tk2dSprite));
		glove4 = (tk2dSprite)GameObject.Find("glove4").GetComponent(typeof(tk2dSprite));
		glove5 = (tk2dSprite)GameObject.Find("glove5").GetComponent(typeof(tk2dSprite));
		glove6 = (tk2dSprite)GameObject.Find("glove6").GetComponent(typeof(tk2dSprite));
		glove7 = (tk2dSprite)GameObject.Find("glove7").GetComponent(typeof(tk2dSprite));
		glove8 = (tk2dSprite)GameObject.Find("glove8").GetComponent(typeof(tk2dSprite));
		glove9 = (tk2dSprite)GameObject.Find("glove9").GetComponent(typeof(tk2dSprite));
		glove10 = (tk2dSprite)GameObject.Find("glove10").GetComponent(typeof(tk2dSprite));
		levelBadge = (tk2dSprite)GameObject.Find("levelIcon").GetComponent(typeof(tk2dSprite));
		selectBox = (tk2dSprite)GameObject.Find("selectBox").GetComponent(typeof(tk2dSprite));
		selectBox.active = false;
		
		// This object is shown later only when Prefs.GetCD() returns 1.
		scrap2 = GameObject.Find("scrapCD");
		scrap2.active = false;
		tweetScore = (tk2dUIItem)GameObject.Find("tweetScore").GetComponent(typeof(tk2dUIItem));
		tweetScore.OnUp += shareToTwitter;

		scoreBlock.active = false;
		coinsBlock.active = false;
		back.active = false;
		store.active = false;
		bestScore.active = false;
		shelf1.active = false;
		shelf2.active = false;
		// Each glove's release runs its pressG handler, which passes the matching Ref fist index
		// to handleFists.
		glove1.GetComponent<tk2dUIItem>().OnUp += pressG1;
		glove1.active = false;
		glove2.GetComponent<tk2dUIItem>().OnUp += pressG2;
		glove2.active = false;
		glove3.GetComponent<tk2dUIItem>().OnUp += pressG3;
		glove3.active = false;
		glove4.GetComponent<tk2dUIItem>().OnUp += pressG4;
		glove4.active = false;
		glove5.GetComponent<tk2dUIItem>().OnUp += pressG5;
		glove5.active = false;
		glove6.GetComponent<tk2dUIItem>().OnUp += pressG6;
		glove6.active = false;
		glove7.GetComponent<tk2dUIItem>().OnUp += pressG7;
		glove7.active = false;
		glove8.GetComponent<tk2dUIItem>().OnUp += pressG8;
		glove8.active = false;
		glove9.GetComponent<tk2dUIItem>().OnUp += pressG9;
		glove9.active = false;
		glove10.GetComponent<tk2dUIItem>().OnUp += pressG10;
		glove10.active = false;
		
		xload = (XLoad)GameObject.Find("XLoad").GetComponent(typeof(XLoad));
		
		MemManage = (MemoryManageBehaviour)GameObject.Find("MemoryManager").GetComponent(typeof(MemoryManageBehaviour));
		  
		// Disabling the behaviour stops FixedUpdate and OnGUI, so none of the animations advance
		// until the component is enabled again.
		enabled = false;
		
		s_LevelUp = (AudioSource)GameObject.Find("S_LevelUp").GetComponent(typeof(AudioSource));
		s_HighScore = (AudioSource)GameObject.Find("S_HighScore").GetComponent(typeof(AudioSource));
		s_ScrapCount = (AudioSource)GameObject.Find("S_ScrapCount").GetComponent(typeof(AudioSource));
		s_Activate = (AudioSource)GameObject.Find("S_Activate").GetComponent(typeof(AudioSource));
		s_Press = (AudioSource)GameObject.Find("S_KeyPress").GetComponent(typeof(AudioSource));
		
		s_Hihi1 = (AudioSource)GameObject.Find("S_Hihi1").GetComponent(typeof(AudioSource));
		s_Hihi2 = (AudioSource)GameObject.Find("S_Hihi2").GetComponent(typeof(AudioSource));
		s_Purchase = (AudioSource)GameObject.Find("S_BigPress2").GetComponent(typeof(AudioSource));
		s_CountEnd = (AudioSource)GameObject.Find("S_CountEnd").GetComponent(typeof(AudioSource));
		
		//LEVEL UP.
		levelUpDown = (TextMesh)GameObject.Find("levelUpDown").GetComponent(typeof(TextMesh));levelUpDown.active = false;
		levelUpTitle = (TextMesh)GameObject.Find("levelUpTitle").GetComponent(typeof(TextMesh));levelUpTitle.active = false;
		levelUpLine1 = (TextMesh)GameObject.Find("levelUpLine1").GetComponent(typeof(TextMesh));levelUpLine1.active = false;
		levelUpLine2 = (TextMesh)GameObject.Find("levelUpLine2").GetComponent(typeof(TextMesh));levelUpLine2.active = false;
		levelUpOK = GameObject.Find("levelUpOK");
		// The OK handler sits on a child of levelUpOK, reached through the transform and hooked
		// before the parent is hidden.
		levelUpOK.transform.Find("levelUpOKButton").GetComponent<tk2dUIItem>().OnUp += pressOK;
		levelUpOK.active = false;
		
		levelUpGroup = GameObject.Find("levelUpGroup");
		levelUpGroup.active = false;
		
		//HEIGHT BAR.
		heightBarFelix = GameObject.Find("heightBarFelix");
		heightBarFelix.active = false;
		perk1 = GameObject.Find("heightPerk1");perk1.active = false;
		perk2 = GameObject.Find("heightPerk2");perk2.active = false;
		perk3 = GameObject.Find("heightPerk3");perk3.active = false;
		perk4 = GameObject.Find("heightPerk4");perk4.active = false;
		perk5 = GameObject.Find("heightPerk5");perk5.active = false;
		//LOCKED.
		perk1Locked = GameObject.Find("heightPerk1Locked");
		perk2Locked = GameObject.Find("heightPerk2Locked");
		perk3Locked = GameObject.Find("heightPerk3Locked");
		perk4Locked = GameObject.Find("heightPerk4Locked");
		perk5Locked = GameObject.Find("heightPerk5Locked");

		//PERK ICONS.
		perk1Icon = GameObject.Find("perkIcon1");perk1Icon.active = false;
		perk2Icon = GameObject.Find("perkIcon2");perk2Icon.active = false;
		perk3Icon = GameObject.Find("perkIcon3");perk3Icon.active = false;
		perk4Icon = GameObject.Find("perkIcon4");perk4Icon.active = false;
		perk5Icon = GameObject.Find("perkIcon5");perk5Icon.active = false;

		//LEVEL NUMBERS.
		level1 = (TextMesh)GameObject.Find("heightLevel1").GetComponent(typeof(TextMesh));
		level2 = (TextMesh)GameObject.Find("heightLevel2").GetComponent(typeof(TextMesh));
		level3 = (TextMesh)GameObject.Find("heightLevel3").GetComponent(typeof(TextMesh));
		level4 = (TextMesh)GameObject.Find("heightLevel4").GetComponent(typeof(TextMesh));
		level5 = (TextMesh)GameObject.Find("heightLevel5").GetComponent(typeof(TextMesh));
		
		heightBar = GameObject.Find("heightBar");
		heightBar.active = false;
		
		perksPart = GameObject.Find("PerksPart");
		perksPart.active = false;
		
		achievementIcons[0] = (tk2dSprite)GameObject.Find("achieve1").GetComponent(typeof(tk2dSprite));
		achievementIcons[1] = (tk2dSprite)GameObject.Find("achieve2").GetComponent(typeof(tk2dSprite));
		achievementIcons[2] = (tk2dSprite)GameObject.Find("achieve3").GetComponent(typeof(tk2dSprite));
		achievementIcons[3] = (tk2dSprite)GameObject.Find("achieve4").GetComponent(typeof(tk2dSprite));
		achievementIcons[4] = (tk2dSprite)GameObject.Find("achieve5").GetComponent(typeof(tk2dSprite));
		achievementIcons[5] = (tk2dSprite)GameObject.Find("achieve6").GetComponent(typeof(tk2dSprite));
		achievementIcons[6] = (tk2dSprite)GameObject.Find("achieve7").GetComponent(typeof(tk2dSprite));
		achievementIcons[7] = (tk2dSprite)GameObject.Find("achieve8").GetComponent(typeof(tk2dSprite));
		achievementIcons[8] = (tk2dSprite)GameObject.Find("achieve9").GetComponent(typeof(tk2dSprite));
		achievementIcons[9] = (tk2dSprite)GameObject.Find("achieve10").GetComponent(typeof(tk2dSprite));
		achievementIcons[10] = (tk2dSprite)GameObject.Find("achieve11").GetComponent(typeof(tk2dSprite));
		achievementIcons[11] = (tk2dSprite)GameObject.Find("achieve12").GetComponent(typeof(tk2dSprite));
		achievementIcons[12] = (tk2dSprite)GameObject.Find("achieve13").GetComponent(typeof(tk2dSprite));
		achievementIcons[13] = (tk2dSprite)GameObject.Find("achieve14").GetComponent(typeof(tk2dSprite));
		achievementIcons[14] = (tk2dSprite)GameObject.Find("achieve15").GetComponent(typeof(tk2dSprite));
		achievementIcons[15] = (tk2dSprite)GameObject.Find("achieve16").GetComponent(typeof(tk2dSprite));

		// All sixteen icons share PressAchievement, which tells them apart by object name.
		achievementIcons[0].GetComponent<tk2dUIItem>().OnUpUIItem += PressAchievement;
		achievementIcons[1].GetComponent<tk2dUIItem>().OnUpUIItem += PressAchievement;
		achievementIcons[2].GetComponent<tk2dUIItem>().OnUpUIItem += PressAchievement;
		achievementIcons[3].GetComponent<tk2dUIItem>().OnUpUIItem += PressAchievement;
		achievementIcons[4].GetComponent<tk2dUIItem>().OnUpUIItem += PressAchievement;
		achievementIcons[5].GetComponent<tk2dUIItem>().OnUpUIItem += PressAchievement;
		achievementIcons[6].GetComponent<tk2dUIItem>().OnUpUIItem += PressAchievement;
		achievementIcons[7].GetComponent<tk2dUIItem>().OnUpUIItem += PressAchievement;
		achievementIcons[8].GetComponent<tk2dUIItem>().OnUpUIItem += PressAchievement;
		achievementIcons[9].GetComponent<tk2dUIItem>().OnUpUIItem += PressAchievement;
		achievementIcons[10].GetComponent<tk2dUIItem>().OnUpUIItem += PressAchievement;
		achievementIcons[11].GetComponent<tk2dUIItem>().OnUpUIItem += PressAchievement;
		achievementIcons[12].GetComponent<tk2dUIItem>().OnUpUIItem += PressAchievement;
		achievementIcons[13].GetComponent<tk2dUIItem>().OnUpUIItem += PressAchievement;
		achievementIcons[14].GetComponent<tk2dUIItem>().OnUpUIItem += PressAchievement;
		achievementIcons[15].GetComponent<tk2dUIItem>().OnUpUIItem += PressAchievement;
		
		
		// Tints the icons now, before the achievements group is hidden below.
		checkAchievements();

		achieveDescText = (TextMesh)GameObject.Find("discText").GetComponent(typeof(TextMesh));
		achieveDescription = GameObject.Find("achieveDiscription");
		achieveDescription.active = false;
			
		achievePart = GameObject.Find("Achievements");
		achievePart.active = false;

		guiscore = GameObject.Find("GUISCORE");
		// The whole score screen stays hidden until ShowDinamic or ShowStatic shows it again.
		guiscore.active = false;
		
		s_perk = (AudioSource)GameObject.Find("S_Perk").GetComponent(typeof(AudioSource));
		s_themeMain2 = (AudioSource)GameObject.Find("MainTheme2").GetComponent(typeof(AudioSource));
		s_achievement = (AudioSource)GameObject.Find("S_Achievement").GetComponent(typeof(AudioSource));
		
		loadingText = GameObject.Find("LoadingText");
		loadingText.active = false;

		Publicity.Start();
	}

	public virtual void FixedUpdate()
	{
		// Every animation step is polled each fixed step and returns at once unless its flag is
		// set, so the order only matters when flags flip within one step; for example slideHeight
		// sets enteringCoins and enterCoins, called later, starts in that same step.
		enterScore();
		slideHeight(true);
		activatePerks();
		blinkBest();
		enterCoins();
		countingCoins();
		enterStore();
		enterAchievements();
		enterButtons();
		updateCoins();
		enterLevelUp();
		switchTheme();
		shineAchievements();
	}
	
	public virtual void shareToTwitter()
	{
		// Runs as a coroutine because the fallback needs a two-second wait.
		StartCoroutine(TweetRoutine());
	}
	
	public virtual IEnumerator TweetRoutine()
	{	
		// Cleared just before the app link is opened so that only a pause caused by this attempt
		// counts.
		mIsAppLeft = false;
		// Tries the Twitter app link first, with the best height, stored value divided by
		// Ref.HEIGHT_F and rounded, in the message.
		Application.OpenURL ("twitter:///post?message=Scored%20"+(Mathf.RoundToInt(Prefs.GetBestHeight()/Ref.HEIGHT_F).ToString()+"%20on%20ZEZ!%20I%20can%27t%20be%20beat!%20%23ZEZRise%20-%3E%20http%3A%2F%2Fwww.playgame.example"));
		
		// Gives the app link two seconds to send the game to the background.
		yield return new WaitForSeconds (2.0f);
		
		// A pause or resume callback during the wait means the app opened, so the web fallback is
		// skipped; otherwise the tweet is sent through the web intent page with its text and
		// language escaped for the query string.
		if(mIsAppLeft)
			mIsAppLeft = false;
		else
		{
			//Open Tweet window with pre-populated tweet
			string TWITTER_ADDRESS = "http://twitter.com/intent/tweet";
			string TWEET_LANGUAGE = "en";
			
			Application.OpenURL(TWITTER_ADDRESS +
	            "?text=" + WWW.EscapeURL("Scored "+(Mathf.RoundToInt(Prefs.GetBestHeight()/Ref.HEIGHT_F).ToString()+" on ZEZ! Can't be beat! #ZEZRise -> http://www.playgame.example")) +
	            "&lang=" + WWW.EscapeURL(TWEET_LANGUAGE));
			
		}
		
	}
	
	public virtual void OnApplicationPause(bool inIsPause)
	{ 
		// Set on both pausing and resuming; TweetRoutine only asks whether either happened during
		// its wait.
		mIsAppLeft = true;
	}
	
	public virtual void ShowAds()
	{
	}
	
	public virtual void WPLayout()
	{
	}
	
	public virtual void shineAchievements()
	{
		bool newOne = false;
		
		// Each colour phase lasts 0.08 s and the flashing channel ramps with flashTime; for
		// example at 0.04 s it is 0.04/0.08 - 0.15 = 0.35, reaching about 0.85 near the switch.
		float flashSpeed = 0.08f;
		
		Color c = new Color(1,1,1,1);
		
		flashTime += Time.deltaTime;
		
		// In one phase red ramps while green and blue stay at 1, in the other green ramps instead,
		// so the icons alternate between cyan-like and magenta-like tints.
		if(flashOn)
			c = new Color(1*flashTime/(flashSpeed)-0.15f,1,1,1);
		else
			c = new Color(1,1*flashTime/(flashSpeed)-0.15f,1,1);
		
		if(flashTime > flashSpeed)
		{
			flashOn = !flashOn;
			flashTime = 0;
		}
		
		
		
		// Only icons placed in achievementShine by newAchievements flash; if any does, the
		// multiplier text takes the same colour.
		for(int i=0;i<achievementShine.Length;i++)
			if(achievementShine[i] != null)
			{
				achievementShine[i].color = c;
				newOne = true;
			}
				
		if(newOne)
			multText.color = c;
		
	}
	
	public virtual void checkAchievements()
	{
		// Icon at index i shows achievement i+1: it gets its own tint only when stored as earned
		// and no longer flagged new, otherwise white at 0.6 alpha, so a new achievement stays dim
		// until newAchievements announces it and clears the flag.
		if(Prefs.GetAchievement1() == 1 && Achievements.newAchievements[1] == 0)
			achievementIcons[0].color = new Color(202/255.0f, 243/255.0f, 49/255.0f);
		else
			achievementIcons[0].color = new Color(1,1,1,0.6f);
		
		if(Prefs.GetAchievement2() == 1 && Achievements.newAchievements[2] == 0)
			achievementIcons[1].color = new Color(160/255.0f, 247/255.0f, 47/255.0f);
		else
			achievementIcons[1].color = new Color(1,1,1,0.6f);
		
		if(Prefs.GetAchievement3() == 1 && Achievements.newAchievements[3] == 0)
			achievementIcons[2].color = new Color(144/255.0f, 243/255.0f, 49/255.0f);
		else
			achievementIcons[2].color = new Color(1,1,1,0.6f);
		
		if(Prefs.GetAchievement4() == 1 && Achievements.newAchievements[4] == 0)
			achievementIcons[3].color = new Color(125/255.0f, 249/255.0f, 45/255.0f);
		else
			achievementIcons[3].color = new Color(1,1,1,0.6f);
		
		if(Prefs.GetAchievement5() == 1 && Achievements.newAchievements[5] == 0)
			achievementIcons[4].color = new Color(91/255.0f, 247/255.0f, 47/255.0f);
		else
			achievementIcons[4].color = new Color(1,1,1,0.6f);
		
		if(Prefs.GetAchievement6() == 1 && Achievements.newAchievements[6] == 0)
			achievementIcons[5].color = new Color(73/255.0f, 247/255.0f, 47/255.0f);
		else
			achievementIcons[5].color = new Color(1,1,1,0.6f);
		
		if(Prefs.GetAchievement7() == 1 && Achievements.newAchievements[7] == 0)
			achievementIcons[6].color = new Color(49/255.0f, 243/255.0f, 49/255.0f);
		else
			achievementIcons[6].color = new Color(1,1,1,0.6f);
		
		if(Prefs.GetAchievement8() == 1 && Achievements.newAchievements[8] == 0)
			achievementIcons[7].color = new Color(49/255.0f, 243/255.0f, 90/255.0f);
		else
			achievementIcons[7].color = new Color(1,1,1,0.6f);
		
		if(Prefs.GetAchievement9() == 1 && Achievements.newAchievements[9] == 0)
			achievementIcons[8].color = new Color(51/255.0f, 242/255.0f, 128/255.0f);
		else
			achievementIcons[8].color = new Color(1,1,1,0.6f);
		
		if(Prefs.GetAchievement10() == 1 && Achievements.newAchievements[10] == 0)
			achievementIcons[9].color = new Color(53/255.0f, 239/255.0f, 177/255.0f);
		else
			achievementIcons[9].color = new Color(1,1,1,0.6f);
		
		if(Prefs.GetAchievement11() == 1 && Achievements.newAchievements[11] == 0)
			achievementIcons[10].color = new Color(55/255.0f, 237/255.0f, 206/255.0f);
		else
			achievementIcons[10].color = new Color(1,1,1,0.6f);
		
		if(Prefs.GetAchievement12() == 1 && Achievements.newAchievements[12] == 0)
			achievementIcons[11].color = new Color(53/255.0f, 239/255.0f, 239/255.0f);
		else
			achievementIcons[11].color = new Color(1,1,1,0.6f);
		
		if(Prefs.GetAchievement13() == 1 && Achievements.newAchievements[13] == 0)
			achievementIcons[12].color = new Color(55/255.0f, 220/255.0f, 237/255.0f);
		else
			achievementIcons[12].color = new Color(1,1,1,0.6f);
		
		if(Prefs.GetAchievement14() == 1 && Achievements.newAchievements[14] == 0)
			achievementIcons[13].color = new Color(57/255.0f, 201/255.0f, 234/255.0f);
		else
			achievementIcons[13].color = new Color(1,1,1,0.6f);
		
		if(Prefs.GetAchievement15() == 1 && Achievements.newAchievements[15] == 0)
			achievementIcons[14].color = new Color(52/255.0f, 183/255.0f, 234/255.0f);
		else
			achievementIcons[14].color = new Color(1,1,1,0.6f);
		
		if(Prefs.GetAchievement16() == 1 && Achievements.newAchievements[16] == 0)
			achievementIcons[15].color = new Color(34/255.0f, 171/255.0f, 1.0f);
		else
			achievementIcons[15].color = new Color(1,1,1,0.6f);
	}
	
	public virtual void PressAchievement(tk2dUIItem item)
	{
		// Resets every icon's tint first so that only the pressed icon keeps the red highlight set
		// below.
		checkAchievements();
		
		// The icon is matched by its scene object name, and the bracketed counters show current
		// progress from Prefs. A name outside achieve1 to achieve16 changes no text but still
		// opens the description box.
		if(item.gameObject.name == "achieve1")
		{
			achieveDescText.text = "Perform 3 perfect launches  ("+Prefs.GetPerfectLaunches()+")";
			((tk2dSprite)item.GetComponent(typeof(tk2dSprite))).color = new Color(238/255.0f, 34/255.0f, 34/255.0f);
		}
		else if(item.gameObject.name == "achieve2")
		{
			achieveDescText.text = "Smash 10101 Robots  ("+Prefs.GetRobotsSmashed()+")";
			((tk2dSprite)item.GetComponent(typeof(tk2dSprite))).color = new Color(238/255.0f, 34/255.0f, 34/255.0f);
		}
		else if(item.gameObject.name == "achieve3")
		{
			// Frenzy time is cut to whole seconds for display.
			int timeInFrenzy = (int)Prefs.GetTimeInFrenzy();
			achieveDescText.text = "Spend 180 seconds in frenzy  ("+timeInFrenzy+")";
			((tk2dSprite)item.GetComponent(typeof(tk2dSprite))).color = new Color(238/255.0f, 34/255.0f, 34/255.0f);
		}
		else if(item.gameObject.name == "achieve4")
		{
			achieveDescText.text = "Score Over 30.000 meters";
			((tk2dSprite)item.GetComponent(typeof(tk2dSprite))).color = new Color(238/255.0f, 34/255.0f, 34/255.0f);
		}
		else if(item.gameObject.name == "achieve5")
		{
			achieveDescText.text = "Destroy the arena";
			((tk2dSprite)item.GetComponent(typeof(tk2dSprite))).color = new Color(238/255.0f, 34/255.0f, 34/255.0f);
		}
		else if(item.gameObject.name == "achieve6")
		{
			achieveDescText.text = "Destroy the planet";
			((tk2dSprite)item.GetComponent(typeof(tk2dSprite))).color = new Color(238/255.0f, 34/255.0f, 34/255.0f);
		}
		else if(item.gameObject.name == "achieve7")
		{
			achieveDescText.text = "5 perfect launches in a row  ("+Prefs.GetPerfectSeqLaunches()+")";
			((tk2dSprite)item.GetComponent(typeof(tk2dSprite))).color = new Color(238/255.0f, 34/255.0f, 34/255.0f);
		}
		else if(item.gameObject.name == "achieve8")
		{
			achieveDescText.text = "Smash 12 blue robots in a row";
			((tk2dSprite)item.GetComponent(typeof(tk2dSprite))).color = new Color(238/255.0f, 34/255.0f, 34/255.0f);
		}
		else if(item.gameObject.name == "achieve9")
		{
			achieveDescText.text = "Go into frenzy in less than 5 seconds";
			((tk2dSprite)item.GetComponent(typeof(tk2dSprite))).color = new Color(238/255.0f, 34/255.0f, 34/255.0f);
		}
		else if(item.gameObject.name == "achieve10")
		{
			achieveDescText.text = "Own all fists";
			((tk2dSprite)item.GetComponent(typeof(tk2dSprite))).color = new Color(238/255.0f, 34/255.0f, 34/255.0f);
		}
		else if(item.gameObject.name == "achieve11")
		{
			achieveDescText.text = "Play one game for over 75 seconds";
			((tk2dSprite)item.GetComponent(typeof(tk2dSprite))).color = new Color(238/255.0f, 34/255.0f, 34/255.0f);
		}
		else if(item.gameObject.name == "achieve12")
		{
			achieveDescText.text = "Collect 2000 coins in a single game";
			((tk2dSprite)item.GetComponent(typeof(tk2dSprite))).color = new Color(238/255.0f, 34/255.0f, 34/255.0f);
		}
		else if(item.gameObject.name == "achieve13")
		{
			achieveDescText.text = "2.000.000 meters total  ("+Prefs.GetClimbedTotal()+")";
			((tk2dSprite)item.GetComponent(typeof(tk2dSprite))).color = new Color(238/255.0f, 34/255.0f, 34/255.0f);
		}
		else if(item.gameObject.name == "achieve14")
		{
			achieveDescText.text = "Score over 60.000M twice in a row";
			((tk2dSprite)item.GetComponent(typeof(tk2dSprite))).color = new Color(238/255.0f, 34/255.0f, 34/255.0f);
		}
		else if(item.gameObject.name == "achieve15")
		{
			achieveDescText.text = "Play 202 games  ("+Prefs.GetGamesNum()+")";
			((tk2dSprite)item.GetComponent(typeof(tk2dSprite))).color = new Color(238/255.0f, 34/255.0f, 34/255.0f);
		}
		else if(item.gameObject.name == "achieve16")
		{
			achieveDescText.text = "Reach level 20";
			((tk2dSprite)item.GetComponent(typeof(tk2dSprite))).color = new Color(238/255.0f, 34/255.0f, 34/255.0f);
		}
		
		// Nothing here closes the box; newAchievements hides it after its 1.5 s wait.
		achieveDescription.active = true;
	}
	
	public virtual void enterAchievements()
	{
		if(enteringAchievements)
		{
			// The group is shown on every step while the animation runs.
			achievePart.active = true;
			
			enteringAchieveTime += Time.deltaTime;
			
			float totalTime = 1.0f;
			
			// Both rows start 1000 units below their rest height of -183 and rise with a cubic
			// ease-out over one second, landing at -183 when the eased value reaches 1000; each
			// row is looked up by name on every step.
			Vector3 rowBotPos = GameObject.Find("achieveRowBot").transform.localPosition;
			rowBotPos.y = -183.0f-(1000.0f-Ease.outCubic(enteringAchieveTime,0,1000,totalTime));
			GameObject.Find("achieveRowBot").transform.localPosition = rowBotPos;
			
			Vector3 rowTopPos = GameObject.Find("achieveRowTop").transform.localPosition;
			rowTopPos.y = -183.0f-(1000.0f-Ease.outCubic(enteringAchieveTime,0,1000,totalTime));
			GameObject.Find("achieveRowTop").transform.localPosition = rowTopPos;
			
			// When the rows land, any flagged new achievements are announced; if there are none,
			// whoever set enteringAchievements has already started the store.
			if(enteringAchieveTime >= totalTime)
			{
				enteringAchievements = false;
				if(Achievements.areNewAchievements())
					StartCoroutine(newAchievements());
			}
		}
	}
	
	public virtual IEnumerator newAchievements()
	{	
		// Entry i of Achievements.newAchievements belongs to icon i-1. Each flagged one joins the
		// flashing set, gets the special effect at its position, opens its description and plays
		// the sound; after 1.5 s the box closes and the flag is cleared before the next one.
		for(int i=0;i<Achievements.newAchievements.Length;i++)
		{	
			if(Achievements.newAchievements[i] == 1)
			{
				achievementShine[i-1] = achievementIcons[i-1];
				
				((specialFXBehaviour)GameObject.Find("SpecialFX").GetComponent(typeof(specialFXBehaviour))).Activate(achievementIcons[i-1].transform.position.x, achievementIcons[i-1].transform.position.y);
				PressAchievement((tk2dUIItem)achievementIcons[i-1].GetComponent(typeof(tk2dUIItem)));
				s_achievement.Play();
				
				yield return new WaitForSeconds (1.5f);
				
				achieveDescription.active = false;
				
				// Clearing the flag is what lets checkAchievements and GetBoostMultiplier count
				// this achievement, so the multiplier text is rebuilt right after.
				Achievements.newAchievements[i] = 0;
				
				multText.text = "launch multiplier: "+GetBoostMultiplier()+"x";
			}
		}
		
		// After a run the store slides in only once every announcement has played; on the
		// ShowStatic path it is left as is.
		if(showdinamic)
			enteringStore = true;
	}
	
	public virtual void unlockPerks()
	{
		// Hides the lock overlay of each perk whose Ref unlock level has been reached; overlays
		// are never shown again here, so a lower level later would not relock them.
		int level = Prefs.GetLevel();
		if(level >= Ref.UNLOCK_COMBOS) 
			perk1Locked.active = false;
		if(level >= Ref.UNLOCK_FRENZY) 
			perk2Locked.active = false;
		if(level >= Ref.UNLOCK_SPECIAL1) 
			perk3Locked.active = false;
		if(level >= Ref.UNLOCK_SPECIAL2) 
			perk4Locked.active = false;
		if(level >= Ref.UNLOCK_SPECIAL3) 
			perk5Locked.active = false;
	}
	
	public virtual void switchTheme()
	{
		if(switchingTheme)
		{
			// Holds the second theme at 0.3 volume for one second after ShowStatic sets the flag,
			// then stops touching it.
			switchThemeTime += Time.deltaTime;
			
			s_themeMain2.volume = 0.3f;
		
			if(switchThemeTime > 1)
			{
				switchingTheme = false;
			}
		}
	}
	
	public virtual void pressOK()
	{
		// Closing the level-up dialog continues the chain counting takes when there is no
		// level-up: the achievements rise, and the store enters at once unless new achievements
		// must be announced first.
		enteringAchievements = true;
		if(!Achievements.areNewAchievements())
			enteringStore = true;
		levelUpGroup.active = false;
		// Refreshes the gloves, since the new level may have unlocked one.
		checkFistState();
		
		// At exactly the combo unlock level, slideHeight(false) hides the height bar and runs the
		// perk checks without sound.
		if(Prefs.GetLevel() == Ref.UNLOCK_COMBOS)
			slideHeight(false);

		s_Press.Play();
	}
	
	public virtual void activatePerks()
	{
		// Each active perk pops in over 0.1 s: its level number fades from alpha 0 to 1 while the
		// perk scales from 2 down to 1; for example at 0.05 s alpha is 0.5 and scale 1.5. The
		// flags are set by slideHeight and never cleared here.
		float enterTime = 0.1f;
		
		if(perk1active)
		{
			perk1.active = true;
			perk1time += Time.deltaTime;
			if(perk1time <= enterTime)
			{
				float alphaLine1 = perk1time/enterTime;
				Color lvl = level1.color;
				lvl.a = alphaLine1;
				level1.color = lvl;
				
				Vector3 scaleScrap = perk1.transform.localScale;
				scaleScrap.x = 2-perk1time/enterTime;
				perk1.transform.localScale = scaleScrap;
				
				Vector3 scaleScrap2 = perk1.transform.localScale;
				scaleScrap2.y = 2-perk1time/enterTime;
				perk1.transform.localScale = scaleScrap2;
			}
		}
		
		if(perk2active)
		{
			perk2.active = true;
			perk2time += Time.deltaTime;
			if(perk2time <= enterTime)
			{
				float alphaLine1 = perk2time/enterTime;
				Color lvl = level2.color;
				lvl.a = alphaLine1;
				level2.color = lvl;
				
				Vector3 scaleScrap = perk2.transform.localScale;
				scaleScrap.x = 2-perk2time/enterTime;
				perk2.transform.localScale = scaleScrap;
				
				Vector3 scaleScrap2 = perk2.transform.localScale;
				scaleScrap2.y = 2-perk2time/enterTime;
				perk2.transform.localScale = scaleScrap2;
			}
		}
		
		if(perk3active)
		{
			perk3.active = true;
			perk3time += Time.deltaTime;
			if(perk3time <= enterTime)
			{
				float alphaLine1 = perk3time/enterTime;
				Color lvl = level3.color;
				lvl.a = alphaLine1;
				level3.color = lvl;
				
				Vector3 scaleScrap = perk3.transform.localScale;
				scaleScrap.x = 2-perk3time/enterTime;
				perk3.transform.localScale = scaleScrap;
				
				Vector3 scaleScrap2 = perk3.transform.localScale;
				scaleScrap2.y = 2-perk3time/enterTime;
				perk3.transform.localScale = scaleScrap2;
			}
		}
		
		if(perk4active)
		{
			perk4.active = true;
			perk4time += Time.deltaTime;
			if(perk4time <= enterTime)
			{
				float alphaLine1 = perk4time/enterTime;
				Color lvl = level4.color;
				lvl.a = alphaLine1;
				level4.color = lvl;
				
				Vector3 scaleScrap = perk4.transform.localScale;
				scaleScrap.x = 2-perk4time/enterTime;
				perk4.transform.localScale = scaleScrap;
				
				Vector3 scaleScrap2 = perk4.transform.localScale;
				scaleScrap2.y = 2-perk4time/enterTime;
				perk4.transform.localScale = scaleScrap2;
			}
		}
		
		if(perk5active)
		{
			perk5.active = true;
			perk5time += Time.deltaTime;
			if(perk5time <= enterTime)
			{
				float alphaLine1 = perk5time/enterTime;
				Color lvl = level5.color;
				lvl.a = alphaLine1;
				level5.color = lvl;
				
				Vector3 scaleScrap = perk5.transform.localScale;
				scaleScrap.x = 2-perk5time/enterTime;
				perk5.transform.localScale = scaleScrap;
				
				Vector3 scaleScrap2 = perk5.transform.localScale;
				scaleScrap2.y = 2-perk5time/enterTime;
				perk5.transform.localScale = scaleScrap2;
			}
		}
	}
	
	public virtual void slideHeight(bool dinamic)
	{
		// Nothing happens below the combo unlock level. Perk thresholds come from
		// Ref.HEIGHTLEVELS[1] to [5] and are compared with the last height divided by
		// Ref.HEIGHT_F.
		if(Prefs.GetLevel() >= Ref.UNLOCK_COMBOS)
		{
			int perk1Shows = Ref.HEIGHTLEVELS[1];
		    int perk2Shows = Ref.HEIGHTLEVELS[2];
			int perk3Shows = Ref.HEIGHTLEVELS[3];
			int perk4Shows = Ref.HEIGHTLEVELS[4];
			int perk5Shows = Ref.HEIGHTLEVELS[5];
			
			// dinamic is true for the animated after-run call from FixedUpdate; false, from
			// ShowStatic and pressOK, only hides the bar and runs the perk checks without sound.
			if(dinamic)
			{
				if(slidingHeight)
				{
					heightBar.active = true;
					heightBarFelix.active = true;
					slidingHeightTime += Time.deltaTime;
					
					// The target x is a linear interpolation between the labels of the segment
					// holding the last height, and a segment whose perk is still locked pins the
					// marker to its left label. For example, with thresholds 100 and 300 and
					// labels at x 200 and 400, a height of 200 gives 200 +
					// (400-200)/(300-100)*(200-100) = 300.
					float lastHeight = Prefs.GetLastHeight()/Ref.HEIGHT_F;
					float lastPos=0;
				
					//pos in 1-2 perk
					if(lastHeight <= perk1Shows)
						lastPos = Coords.getBuffer()+(level1.transform.position.x)*(lastHeight/perk1Shows);
					else if(lastHeight > perk1Shows && lastHeight <= perk2Shows)
					{
						if(Prefs.GetLevel() >= Ref.UNLOCK_COMBOS)
							lastPos = level1.transform.position.x+(level2.transform.position.x-(level1.transform.position.x))/(perk2Shows-perk1Shows)*(lastHeight-perk1Shows);
						else
							lastPos = level1.transform.position.x;
					}
					else if(lastHeight > perk2Shows && lastHeight <= perk3Shows)
					{
						if(Prefs.GetLevel() >= Ref.UNLOCK_FRENZY)
							lastPos = level2.transform.position.x+(level3.transform.position.x-(level2.transform.position.x))/(perk3Shows-perk2Shows)*(lastHeight-perk2Shows);
						else
							lastPos = level2.transform.position.x;
					}
					else if(lastHeight > perk3Shows && lastHeight <= perk4Shows)
					{
						if(Prefs.GetLevel() >= Ref.UNLOCK_SPECIAL1)
							lastPos = level3.transform.position.x+(level4.transform.position.x-(level3.transform.position.x))/(perk4Shows-perk3Shows)*(lastHeight-perk3Shows);
						else
							lastPos = level3.transform.position.x;
					}
					else if(lastHeight > perk4Shows && lastHeight <= perk5Shows)
					{
						if(Prefs.GetLevel() >= Ref.UNLOCK_SPECIAL2)
							lastPos = level4.transform.position.x+(level5.transform.position.x-(level4.transform.position.x))/(perk5Shows-perk4Shows)*(lastHeight-perk4Shows);
						else
							lastPos = level4.transform.position.x;
					}
					else if(lastHeight > perk5Shows)
					{
						// Past the last threshold with every perk unlocked, the target is the game
						// width plus two buffers, beyond the last label.
						if(Prefs.GetLevel() >= Ref.UNLOCK_SPECIAL3)
							lastPos = Coords.gameWidth()+Coords.getBuffer()*2;
						else
							lastPos = level5.transform.position.x;
					}
					
					Vector3 felixPos = heightBarFelix.transform.position;
					// Quartic ease-out from x 0 to the target over 1.3 s; when it ends the coins
					// block takes over.
					felixPos.x = Ease.outQuartic(slidingHeightTime,0,lastPos,1.3f);
					heightBarFelix.transform.position = felixPos;
					
					if(slidingHeightTime >= 1.3f)
					{
						slidingHeight = false;
						enteringCoins = true;
					}
				}
			}
			else
			{
				heightBar.active = false;
			}
			
			
			// A perk turns on once the marker passes its label, the level has unlocked it and the
			// last height reached its threshold. Each perk after the first raises the activate
			// sound's pitch by 0.1 for a rising tone, and handleFists resets it to 1. The static
			// path only skips the sound.
			if(heightBarFelix.transform.position.x >= level1.transform.position.x && !perk1active)
				if(Prefs.GetLevel() >= Ref.UNLOCK_COMBOS) 
					if(Prefs.GetLastHeight()/Ref.HEIGHT_F >= Ref.HEIGHTLEVELS[1])
					{
						perk1active = true;
						if(dinamic)
							s_Activate.Play();
					}
			
			if(heightBarFelix.transform.position.x >= level2.transform.position.x && !perk2active)
				if(Prefs.GetLevel() >= Ref.UNLOCK_FRENZY)
					if(Prefs.GetLastHeight()/Ref.HEIGHT_F >= Ref.HEIGHTLEVELS[2])
					{
						perk2active = true;
						s_Activate.pitch += 0.1f;
						if(dinamic)
							s_Activate.Play();
					}
			
			if(heightBarFelix.transform.position.x >= level3.transform.position.x && !perk3active)
				if(Prefs.GetLevel() >= Ref.UNLOCK_SPECIAL1)
					if(Prefs.GetLastHeight()/Ref.HEIGHT_F >= Ref.HEIGHTLEVELS[3])
					{
						perk3active = true;
						s_Activate.pitch += 0.1f;
						if(dinamic)
							s_Activate.Play();
					}
			
			if(heightBarFelix.transform.position.x >= level4.transform.position.x && !perk4active)
				if(Prefs.GetLevel() >= Ref.UNLOCK_SPECIAL2)
					if(Prefs.GetLastHeight()/Ref.HEIGHT_F >= Ref.HEIGHTLEVELS[4])
					{
						perk4active = true;
						s_Activate.pitch += 0.1f;
						if(dinamic)
							s_Activate.Play();
					}
			
			if(heightBarFelix.transform.position.x >= level5.transform.position.x && !perk5active)
				if(Prefs.GetLevel() >= Ref.UNLOCK_SPECIAL3)
					if(Prefs.GetLastHeight()/Ref.HEIGHT_F >= Ref.HEIGHTLEVELS[5])
					{
						perk5active = true;
						s_Activate.pitch += 0.1f;
						if(dinamic)
							s_Activate.Play();
					}
			
		}
	}
	
	public virtual void enterLevelUp()
	{
		if(goDialog)
		{
			levelUpGroup.active = true;
			
			// The timer is zero only on the dialog's first step, so this setup and the text
			// coroutine run once; the timer is never reset here.
			if(enterLevelUpDownTime == 0)
			{
				enterLevelUpDown = true;
				levelUpDown.active = true;
				StartCoroutine(setDialogStrings());
			}
			
			if(enterLevelUpDown)
			{
				// Over 0.7 s the backdrop fades from alpha 0 to 0.5 while shrinking from scale 5
				// to 1.
				float durationDown = 0.7f;
				
				enterLevelUpDownTime += Time.deltaTime;
				
				Color newColorDown = levelUpDown.color;
				newColorDown.a = 0.0f+0.5f*(enterLevelUpDownTime/durationDown);
				levelUpDown.color = newColorDown;
				
				Vector3 newScaleDown = levelUpDown.transform.localScale;	
				newScaleDown.x = 5.0f-(4.0f)*(enterLevelUpDownTime/durationDown);
				levelUpDown.transform.localScale = newScaleDown;
				
				newScaleDown = levelUpDown.transform.localScale;	
				newScaleDown.y = 5.0f-(4.0f)*(enterLevelUpDownTime/durationDown);
				levelUpDown.transform.localScale = newScaleDown;
				
				// The title starts in the last 0.15 s of that phase with the same fade to 0.5 and
				// shrink from 5, on its own timer; for example 0.1 s in, its scale is 5 -
				// 4*0.1/0.15, about 2.33.
				if(enterLevelUpDownTime >= durationDown-0.15f)
				{
					enterLevelUpTitleTime += Time.deltaTime;
					
					Color newColorTitle = levelUpTitle.color;
					newColorTitle.a = 0.0f+0.5f*(enterLevelUpTitleTime/0.15f);
					levelUpTitle.color = newColorTitle;
					
					levelUpTitle.active = true;
				
					Vector3 newScaleTitle = levelUpTitle.transform.localScale;	
					newScaleTitle.x = 5.0f-(4.0f)*(enterLevelUpTitleTime/0.15f);
					levelUpTitle.transform.localScale = newScaleTitle;
					
					newScaleTitle = levelUpTitle.transform.localScale;	
					newScaleTitle.y = 5.0f-(4.0f)*(enterLevelUpTitleTime/0.15f);
					levelUpTitle.transform.localScale = newScaleTitle;
				}
				
				// At the end both scales snap to exactly 1, removing any overshoot from the last
				// step's time, and the text lines and OK button appear.
				if(enterLevelUpDownTime >= durationDown)
				{
					newScaleDown = levelUpDown.transform.localScale;	
					newScaleDown.x = 1.0f;
					levelUpDown.transform.localScale = newScaleDown;
					
					newScaleDown = levelUpDown.transform.localScale;	
					newScaleDown.y = 1.0f;
					levelUpDown.transform.localScale = newScaleDown;
					
					Vector3 newScaleTitle = levelUpTitle.transform.localScale;	
					newScaleTitle.x = 1.0f;
					levelUpTitle.transform.localScale = newScaleTitle;
					
					newScaleTitle = levelUpTitle.transform.localScale;	
					newScaleTitle.y = 1.0f;
					levelUpTitle.transform.localScale = newScaleTitle;
					
					enterLevelUpDown = false;
					fadeLevelUpDown = true;
					
					levelUpLine1.active = true;
					levelUpLine2.active = true;
					levelUpOK.active = true;
				}
			}
			
			// Then the backdrop fades from 0.5 to 0 while stretching vertically from 1 to 4 over
			// 0.5 s; the dialog itself stays open until the OK button.
			if(fadeLevelUpDown)
			{
				float durationDown = 0.5f;
				
				fadeLevelUpDownTime += Time.deltaTime;
				
				Color newColorDown = levelUpDown.color;
				newColorDown.a = 0.5f-(0.5f)*(fadeLevelUpDownTime/durationDown);
				levelUpDown.color = newColorDown;
				
				Vector3 newScaleDown = levelUpDown.transform.localScale;	
				newScaleDown.y = 1.0f+(3.0f)*(fadeLevelUpDownTime/durationDown);
				levelUpDown.transform.localScale = newScaleDown;
				
				if(fadeLevelUpDownTime >= durationDown)
				{
					fadeLevelUpDown = false;
					
					newColorDown = levelUpDown.color;
					newColorDown.a = 0;
					levelUpDown.color = newColorDown;
					// Only the animation ends here; levelUpGroup stays visible until pressOK hides
					// it.
					goDialog = false;
				}
			}
			
		}
	}
	
	public virtual IEnumerator setDialogStrings()
	{
		// Fills the two dialog lines for the new level. The checks are separate ifs, so if two Ref
		// unlock levels were equal the later text would win. Perk unlocks also refresh the stored
		// perk flags, and levels 8 and 14 credit a 2500 or 4000 coin bonus to the parts balance
		// through Unibiller, reloading the coin text from Prefs a second later.
		int Mon3 = 2500;
		int Mon4 = 4000;
		
		if(Prefs.GetLevel() == Ref.UNLOCK_COMBOS)
		{
			levelUpLine1.text = "COMBO Perk Unlocked!";
			levelUpLine2.text = "Smash 4 robots to get a combo boost. ("+Ref.HEIGHTLEVELS[1]+") M";
			
			CalculatePerks();
		}
		
		if(Prefs.GetLevel() == Ref.UNLOCK_FRENZY)
		{
			levelUpLine1.text = "FRENZY Perk Unlocked!";
			levelUpLine2.text = "Activate Frenzy Mode after 4 combos. ("+Ref.HEIGHTLEVELS[2]+") M";
			
			CalculatePerks();
		}
		
		if(Prefs.GetLevel() == Ref.UNLOCK_SPECIAL1)
		{
			levelUpLine1.text = "SLOW FRENZY Perk Unlocked!";
			levelUpLine2.text = "Pop special greens to slow down the frenzy. ("+Ref.HEIGHTLEVELS[3]+") M";
			
			CalculatePerks();
		}
		
		if(Prefs.GetLevel() == Ref.UNLOCK_SPECIAL2)
		{
			levelUpLine1.text = "TELEPORT Perk Unlocked!";
			levelUpLine2.text = "Pop special blues to gain the teleport power. ("+Ref.HEIGHTLEVELS[4]+") M";
	
			CalculatePerks();
		}
		
		if(Prefs.GetLevel() == Ref.UNLOCK_SPECIAL3)
		{
			levelUpLine1.text = "MEGABOOST Perk Unlocked!";
			levelUpLine2.text = "Pop special reds for double explosion power. ("+Ref.HEIGHTLEVELS[5]+") M";
			
			CalculatePerks();
		}

		if(Prefs.GetLevel() == Ref.UNLOCK_F2)
		{
			levelUpLine1.text = "DIY Fist Unlocked!";
			levelUpLine2.text = "Permanently add +"+Ref.GLOVEMULTS[Ref.FISTDIY]+" to the launch multiplier.";
		}
		
		if(Prefs.GetLevel() == Ref.UNLOCK_F3)
		{
			levelUpLine1.text = "BEAR Fist Unlocked!";
			levelUpLine2.text = "Permanently add +"+Ref.GLOVEMULTS[Ref.FISTBEAR]+" to the launch multiplier.";
		}
		
		if(Prefs.GetLevel() == Ref.UNLOCK_F4)
		{
			levelUpLine1.text = "ASTRO Fist Unlocked!";
			levelUpLine2.text = "Permanently add +"+Ref.GLOVEMULTS[Ref.FISTASTRO]+" to the launch multiplier.";
		}
		
		if(Prefs.GetLevel() == Ref.UNLOCK_F5)
		{
			levelUpLine1.text = "ZOMBIE Fist Unlocked!";
			levelUpLine2.text = "Permanently add +"+Ref.GLOVEMULTS[Ref.FISTZOMBIE]+" to the launch multiplier.";
		}
		
		if(Prefs.GetLevel() == Ref.UNLOCK_F6)
		{
			levelUpLine1.text = "MR. BUBBLES Fist Unlocked!";
			levelUpLine2.text = "Permanently add +"+Ref.GLOVEMULTS[Ref.FIST6]+" to the launch multiplier.";
		}
		
		if(Prefs.GetLevel() == Ref.UNLOCK_F7)
		{
			levelUpLine1.text = "POWER Fist Unlocked!";
			levelUpLine2.text = "Permanently add +"+Ref.GLOVEMULTS[Ref.FIST7]+" to the launch multiplier.";
		}
		
		if(Prefs.GetLevel() == Ref.UNLOCK_F8)
		{
			levelUpLine1.text = "GHOST Fist Unlocked!";
			levelUpLine2.text = "Permanently add +"+Ref.GLOVEMULTS[Ref.FIST8]+" to the launch multiplier.";
		}
		
		if(Prefs.GetLevel() == Ref.UNLOCK_F9)
		{
			levelUpLine1.text = "LAZER Fist Unlocked!";
			levelUpLine2.text = "Permanently add +"+Ref.GLOVEMULTS[Ref.FIST9]+" to the launch multiplier.";
		}
		
		if(Prefs.GetLevel() == Ref.UNLOCK_F10)
		{
			levelUpLine1.text = "KING OF POPPING Unlocked!";
			levelUpLine2.text = "You deserve this.";
		}
		
		if(Prefs.GetLevel() == 8)
		{
			levelUpLine1.text = "+"+Mon3+" Coins";
			levelUpLine2.text = "Go buy something nice.";
			Unibiller.CreditBalance("parts", Mon3);
			yield return new WaitForSeconds (1);
			coinsText.text = Prefs.GetTotalScrap().ToString();
		}
		
		if(Prefs.GetLevel() == 14)
		{
			levelUpLine1.text = "+"+Mon4+" Coins";
			levelUpLine2.text = "You like money, yes?";
			Unibiller.CreditBalance("parts", Mon4);
			yield return new WaitForSeconds (1);
			coinsText.text = Prefs.GetTotalScrap().ToString();
		}
		
		if(Prefs.GetLevel() == Ref.UNLOCK_PIC1)
		{
			levelUpLine1.text = "COMIC I Unlocked!";
			levelUpLine2.text = "Just a small town cat.";
			// Each comic unlock sets the new-stuff flag in Prefs.
			Prefs.SetNewStuff(1);
		}
		
		if(Prefs.GetLevel() == Ref.UNLOCK_PIC2)
		{
			levelUpLine1.text = "COMIC II Unlocked!";
			levelUpLine2.text = "Woah!";
			Prefs.SetNewStuff(1);
		}
		
		if(Prefs.GetLevel() == Ref.UNLOCK_PIC3)
		{
			levelUpLine1.text = "COMIC III Unlocked!";
			levelUpLine2.text = "Zez + Rocket <3 xoxo";
			Prefs.SetNewStuff(1);
		}
		
		if(Prefs.GetLevel() == Ref.UNLOCK_PIC4)
		{
			levelUpLine1.text = "COMIC IV Unlocked!";
			levelUpLine2.text = "The conclusion to this epic 4 comic saga.";
			Prefs.SetNewStuff(1);
		}
	}
	
	//glove select;
	public virtual void pressG1()
	{
		// Glove buttons 1 to 10 map to the Ref fist indices in shelf order.
		handleFists(Ref.FISTBASE);
	}
	
	public virtual void pressG2()
	{
		handleFists(Ref.FISTDIY);
	}
	
	public virtual void pressG3()
	{
		handleFists(Ref.FISTBEAR);
	}
	
	public virtual void pressG4()
	{
		handleFists(Ref.FISTASTRO);
	}
	
	public virtual void pressG5()
	{
		handleFists(Ref.FISTZOMBIE);
	}
	
	public virtual void pressG6()
	{
		handleFists(Ref.FIST6);
	}
	
	public virtual void pressG7()
	{
		handleFists(Ref.FIST7);
	}
	
	public virtual void pressG8()
	{
		handleFists(Ref.FIST8);
	}
	
	public virtual void pressG9()
	{
		handleFists(Ref.FIST9);
	}
	
	public virtual void pressG10()
	{
		handleFists(Ref.FIST10);
	}
	
	public virtual void CalculatePerks()
	{
		// Stores each perk flag as 1 when the last height reached its threshold and the level has
		// unlocked it, else 0, so the flags follow the latest run and a shorter run clears them.
		if(Prefs.GetLastHeight()/Ref.HEIGHT_F >= Ref.HEIGHTLEVELS[1] && Prefs.GetLevel() >= Ref.UNLOCK_COMBOS) Prefs.SetPerk1(1); else Prefs.SetPerk1(0);
		if(Prefs.GetLastHeight()/Ref.HEIGHT_F >= Ref.HEIGHTLEVELS[2] && Prefs.GetLevel() >= Ref.UNLOCK_FRENZY) Prefs.SetPerk2(1); else Prefs.SetPerk2(0);
		if(Prefs.GetLastHeight()/Ref.HEIGHT_F >= Ref.HEIGHTLEVELS[3] && Prefs.GetLevel() >= Ref.UNLOCK_SPECIAL1) Prefs.SetPerk3(1); else Prefs.SetPerk3(0);
		if(Prefs.GetLastHeight()/Ref.HEIGHT_F >= Ref.HEIGHTLEVELS[4] && Prefs.GetLevel() >= Ref.UNLOCK_SPECIAL2) Prefs.SetPerk4(1); else Prefs.SetPerk4(0);
		if(Prefs.GetLastHeight()/Ref.HEIGHT_F >= Ref.HEIGHTLEVELS[5] && Prefs.GetLevel() >= Ref.UNLOCK_SPECIAL3) Prefs.SetPerk5(1); else Prefs.SetPerk5(0);
	}
	
	public virtual void Scorecallback()
	{
		
	}
	
	public virtual void ShowDinamic()
	{
		// Entry point after a run: shows the last height, loads the coin values counting will use
		// and starts the slide-in chain through enteringScore.
		showdinamic = true;
		
		int newHeight = (int)(Prefs.GetLastHeight()/Ref.HEIGHT_F);
		heightText.text = newHeight.ToString();
		
		heightBar.active = true;
		
		if(Prefs.GetCD() == 1)
			scrap2.active = true;
		
		guiscore.active = true;
		
		xload.InitBilling();
		
		// lastScrap holds this run's coins; previousScrap and showScrap start at the stored total,
		// which counting adds the run's coins to when it ends.
		lastScrap = Prefs.GetLastScrap();
		previousScrap = Prefs.GetTotalScrap();
		showScrap = (int)previousScrap;
		float startAccum = Prefs.GetAccumScrap();
		
		//Check level.
		if(Prefs.GetLevel() < Ref.SCRAPLEVELS.Length)
		{
			float level = Ref.SCRAPLEVELS[Prefs.GetLevel()];
			percent = startAccum/level;
			if(percent > 1)
			{
				startAccum = 0;
				Prefs.SetAccumScrap(0);
				percent = 0;
			}
		}			
		else 
			percent = 1;
		
		SetBar();
		
		Prefs.SetPlayedOnce(1);	
		enteringScore = true;
		
		glove1.active = true;
		glove2.active = true;
		glove3.active = true;
		glove4.active = true;
		glove5.active = true;
		glove6.active = true;
		glove7.active = true;
		glove8.active = true;
		glove9.active = true;
		glove10.active = true;
		
		// Gloves are moved to x -2000 so that enterStore can slide them in from off-screen.
		Vector3 pos1 = glove1.transform.position;
		pos1.x = -2000;
		glove1.transform.position = pos1;
		
		Vector3 pos2 = glove2.transform.position;
		pos2.x = -2000;
		glove2.transform.position = pos2;
		
		Vector3 pos3 = glove3.transform.position;
		pos3.x = -2000;
		glove3.transform.position = pos3;
		
		Vector3 pos4 = glove4.transform.position;
		pos4.x = -2000;
		glove4.transform.position = pos4;
		
		Vector3 pos5 = glove5.transform.position;
		pos5.x = -2000;
		glove5.transform.position = pos5;
		
		Vector3 pos6 = glove6.transform.position;
		pos6.x = -2000;
		glove6.transform.position = pos6;
		
		Vector3 pos7 = glove7.transform.position;
		pos7.x = -2000;
		glove7.transform.position = pos7;
		
		Vector3 pos8 = glove8.transform.position;
		pos8.x = -2000;
		glove8.transform.position = pos8;
		
		Vector3 pos9 = glove9.transform.position;
		pos9.x = -2000;
		glove9.transform.position = pos9;
		
		Vector3 pos10 = glove10.transform.position;
		pos10.x = -2000;
		glove10.transform.position = pos10;
		
		checkFistState();
		initStrings();
		// Reports this run's coins and one more game played to Achievements.
		Achievements.collectedCoins((int)lastScrap);
		
		Achievements.playedAnotherGame();
	}
	
	public virtual void initStrings()
	{
		// Coin text, level badge, perk locks and stored perk flags are refreshed together from
		// Prefs.
		coinsText.text = showScrap.ToString();
		
		setLevel();
		
		unlockPerks();
		CalculatePerks();
	}
	
	public virtual void setLevel()
	{
		// Level 0 hides the text and badge; a level at or above the length of Ref.SCRAPLEVELS
		// shows MAX. Badge sprites exist for levels 1 to 20, and any other level keeps the current
		// sprite.
		int level = Prefs.GetLevel();
		if(level > 0)
		{
			levelText.active = true;
			if(level < Ref.SCRAPLEVELS.Length)
				levelText.text = "lv. "+level;
			else
				levelText.text = "MAX";
			
			levelBadge.active = true;
			
			if(level == 1) 		levelBadge.SetSprite("lv01");
			else if(level == 2) levelBadge.SetSprite("lv02");
			else if(level == 3) levelBadge.SetSprite("lv03");
			else if(level == 4) levelBadge.SetSprite("lv04");
			else if(level == 5) levelBadge.SetSprite("lv05");
			else if(level == 6) levelBadge.SetSprite("lv06");
			else if(level == 7) levelBadge.SetSprite("lv07");
			else if(level == 8) levelBadge.SetSprite("lv08");
			else if(level == 9) levelBadge.SetSprite("lv09");
			else if(level == 10) levelBadge.SetSprite("lv10");
			else if(level == 11) levelBadge.SetSprite("lv11");
			else if(level == 12) levelBadge.SetSprite("lv12");
			else if(level == 13) levelBadge.SetSprite("lv13");
			else if(level == 14) levelBadge.SetSprite("lv14");
			else if(level == 15) levelBadge.SetSprite("lv15");
			else if(level == 16) levelBadge.SetSprite("lv16");
			else if(level == 17) levelBadge.SetSprite("lv17");
			else if(level == 18) levelBadge.SetSprite("lv18");
			else if(level == 19) levelBadge.SetSprite("lv19");
			else if(level == 20) levelBadge.SetSprite("lv20");
		}
		else
		{
			levelText.active = false;
			levelBadge.active = false;
		}
			
	}
	
	public virtual void ShowStatic()
	{
		// Menu entry point: shows the best height, puts every part in place at once instead of
		// animating it, and starts the theme volume change.
		showstatic = true;
		
		int newHeight = (int)(Prefs.GetBestHeight()/Ref.HEIGHT_F);
		heightText.text = newHeight.ToString();
		
		switchingTheme = true;
		
		if(Prefs.GetCD() == 1)
			scrap2.active = true;
			
		guiscore.active = true;
		
		previousScrap = Prefs.GetTotalScrap();
		showScrap = (int)previousScrap;
		float startAccum = Prefs.GetAccumScrap();
		
		//Check level.
		if(Prefs.GetLevel() < Ref.SCRAPLEVELS.Length)
		{
			float level = Ref.SCRAPLEVELS[Prefs.GetLevel()];
			percent = startAccum/level;
			if(percent > 1)
			{
				startAccum = 0;
				Prefs.SetAccumScrap(0);
				percent = 0;
			}
		}			
		else 
			percent = 1;
			
		SetBar();
			
		// No height animation on this path; only the perk checks run.
		slideHeight(false);
		initStrings();
		
		scoreBlock.active = true;
		coinsBlock.active = true;
		back.active = true;
		store.active = true;
	
		bestScore.active = true;
		shelf1.active = true;
		shelf2.active = true;
		glove1.active = true;
		glove2.active = true;
		glove3.active = true;
		glove4.active = true;
		glove5.active = true;
		glove6.active = true;
		glove7.active = true;
		glove8.active = true;
		glove9.active = true;
		glove10.active = true;
		
		checkFistState();
		
		multText.active = true;
		activePerksBottom();
		
		achievePart.active = true;
	}
	
	public virtual void UpdateMoney()
	{
		// Resyncs the shown coins with the stored total without touching any animation flag.
		previousScrap = Prefs.GetTotalScrap();
		showScrap = (int)previousScrap;
	}
	
	public virtual void updateCoins()
	{
		// Rewrites coinsText on every fixed step, so any change to showScrap appears on the next
		// step.
		coinsText.text = showScrap.ToString();
	}
	
	public virtual void blinkBest()
	{
		if(blinkingBest)
		{
			blinkingBestTime += Time.deltaTime;
			flickerBestTime += Time.deltaTime;
			
			// Toggles the best-score badge every 0.05 s for one second, about 20 toggles, then
			// leaves it visible and goes on as enterScore does for a non-record run.
			if(flickerBestTime >= 0.05f)
			{
				bestScore.active = !bestScore.active;
				flickerBestTime = 0;
			}
			
			if(blinkingBestTime >= 1)
			{
				blinkingBest = false;
				bestScore.active = true;
				
				if(Prefs.GetLevel() > 1) 	slidingHeight = true;
				else 						enteringCoins = true;
			}
		}
	}
	
	////////////////////////////////////////////////
	//BUTTONS EVENTS
	////////////////////////////////////////////////
	public virtual void pressBack()
	{
		s_Press.Play();
		// Restores timeScale to 1 before loading scene 0 so the next scene starts at normal speed.
		Time.timeScale = 1;
		Application.LoadLevel(0);
		
		loadingText.active = true;
		
		guiscore.active = false;
		enabled = false;
	}
	
	public virtual void pressStore()
	{
		s_Press.Play();
		xload.LoadStore();
	}
	
	public virtual void countingCoins()
	{
		if(counting)
		{
			// Moves up to 3 coins per fixed step from lastScrap into the display and the
			// accumulated count, taking 1 or 2 when less remains; for example 7 coins go as 3, 3
			// and 1. A fractional rest such as 2.5 still moves 3 and leaves -0.5, which ends the
			// count.
			if(lastScrap <= 0)
			{
				//no coin caught: nothing to count
			}
			else if(lastScrap <= 1)
			{
				showScrap += 1;
				lastScrap -= 1;
				Prefs.SetAccumScrap(Prefs.GetAccumScrap()+1);
			}
			else if(lastScrap <= 2)
			{
				showScrap += 2;
				lastScrap -= 2;
				Prefs.SetAccumScrap(Prefs.GetAccumScrap()+2);
			}
			else 
			{
				showScrap += 3;
				lastScrap -= 3;
				Prefs.SetAccumScrap(Prefs.GetAccumScrap()+3);
			}
				
			// SetBar may raise the level in the middle of the count whenever the accumulated coins
			// fill the threshold.
			SetBar();
			
			if(lastScrap <= 0)
			{
				counting = false;
				// The display is set exactly to the old total plus the run's coins, undoing any
				// excess from the step sizes, and the run's coins are committed to the stored
				// total.
				showScrap = (int)(previousScrap + Prefs.GetLastScrap());
				Prefs.AddTotalScrap(Prefs.GetLastScrap());
				
				// With a level-up the dialog comes next; otherwise the achievements rise and the
				// store follows at once unless new achievements are waiting.
				if(levelUp)
					goDialog = true;
				else
				{
					enteringAchievements = true;
					if(!Achievements.areNewAchievements())
						enteringStore = true;
				}
				
				s_ScrapCount.Stop();
				s_CountEnd.Play();
			}
		}
	}
	
	public virtual void AdvanceCounting()
	{
		// Skip path: all remaining coins go into the accumulated count at once, gaining at most
		// one level here. If the sum exceeds the threshold the surplus carries over, e.g.
		// threshold 500, 450 accumulated and 120 left gives a level-up with 70 carried; at max
		// level the count is pinned at the old threshold. A sum equal to the threshold is stored
		// as is.
		int level = Prefs.GetLevel();
		if(level < Ref.SCRAPLEVELS.Length)
		{
			float toNextLevel = Ref.SCRAPLEVELS[level];
			int accum = Prefs.GetAccumScrap();
			float overCounting = lastScrap;
			
			if(accum+overCounting > toNextLevel)
			{
				Prefs.SetLevel(level+1);
				level = Prefs.GetLevel();
				if(level == 20)
					Achievements.reachedLevel20();
				
				if(level<Ref.SCRAPLEVELS.Length)
					Prefs.SetAccumScrap((int)(accum+overCounting-toNextLevel));
				else
					Prefs.SetAccumScrap((int)toNextLevel);
					
				percent = 0;
				levelUp = true;
				s_LevelUp.Play();
				
				levelUpParticles.active = true;
				levelUpParticles.Play();
				
				setLevel();
				unlockPerks();
				CalculatePerks();
			}
			else
				Prefs.SetAccumScrap((int)(accum+overCounting));
		}
		
		// From here it finishes exactly as countingCoins does when its count runs out.
		counting = false;
		showScrap = (int)(previousScrap + Prefs.GetLastScrap());
		Prefs.AddTotalScrap(Prefs.GetLastScrap());
		
		if(levelUp)
			goDialog = true;
		else
		{
			enteringAchievements = true;
			if(!Achievements.areNewAchievements())
				enteringStore = true;
		}
			
		s_ScrapCount.Stop();
		s_CountEnd.Play();
		
		// SetBar runs last, so a sum equal to the threshold, or a carried surplus that fills the
		// next threshold, gives one more level.
		SetBar();
	}
	
	public virtual void SetBar()
	{
		// Recomputes the bar from the stored coins and level; during step-by-step counting this is
		// where levels are gained.
		int level = Prefs.GetLevel();
		if(level < Ref.SCRAPLEVELS.Length)
		{
			float toNextLevel = Ref.SCRAPLEVELS[level];
			int accum = Prefs.GetAccumScrap();
			percent = accum/toNextLevel;
			
			// The count sound rises with the fill, e.g. half full gives 0.9 + 0.4*0.5 = 1.1, and
			// stays at 1.3 after a level-up.
			if(!levelUp)
				s_ScrapCount.pitch = 0.9f+0.4f*percent;
			else
				s_ScrapCount.pitch = 1.3f;
				
			// A full bar raises the level by one and restarts the accumulated count at 0 without
			// carrying any surplus; at max level the count is left as it was. Reaching level 20 is
			// reported to Achievements.
			if(percent >= 1)
			{
				Prefs.SetLevel(level+1);
				level = Prefs.GetLevel();
				if(level == 20)
					Achievements.reachedLevel20();
					
				if(level<Ref.SCRAPLEVELS.Length)
					Prefs.SetAccumScrap(0);
					
				percent = 0;
				levelUp = true;
				s_LevelUp.Play();
				
				levelUpParticles.active = true;
				levelUpParticles.Play();
				
				setLevel();
				unlockPerks();
				CalculatePerks();
			}
			
			coinsText.text = showScrap.ToString();
			
			Vector3 scrapScale = barTop.scale;
			scrapScale.x = percent;
			barTop.scale = scrapScale;
		}
		else
		{
			// At max level the bar is always drawn full.
			Vector3 scrapScale = barTop.scale;
			scrapScale.x = 1;
			barTop.scale = scrapScale;
		}
	}
	
	public virtual void OnGUI ()
	{
		// The skip button is drawn only while counting, so it exists only then.
		if(counting)
			onCountAdvance();
	}
	
	public virtual void onCountAdvance()
	{
		// A button covering the whole screen, drawn with scrapStyle, or the space key skips the
		// rest of the count.
		if(GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, scrapStyle) || Input.GetKeyDown(KeyCode.Space))
		{
			AdvanceCounting();
		}
	}


	////////////////////////////////////////////////
	//GLOVES
	////////////////////////////////////////////////	
	public virtual void handleFists(int ind)
	{
		// Locked fists ignore the press. An owned fist becomes active; an unlocked, unowned one is
		// bought only if Unibiller debits its Ref.GLOVEPRICES price from the parts balance, after
		// which it is marked purchased, the shown coins resync from Prefs and it becomes active.
		// The last fist plays one of two voice clips, each about half the time.
		bool unlocked = unlockedFists(ind);
		bool purchased = purchasedFists(ind);
		
		if(unlocked)
		{
			if(purchased)
			{
				Prefs.SetActiveFist(ind);
				
				// Resets the pitch that slideHeight raises for each perk.
				s_Activate.pitch = 1.0f;
				s_Activate.Play();
				
				checkFistState();
				if(ind == Ref.FIST10)
				{
					if(UnityEngine.Random.value > 0.5f)
						s_Hihi1.Play();
					else
						s_Hihi2.Play();
				}
			}
			else
			{
				if(Unibiller.DebitBalance("parts",(decimal)Ref.GLOVEPRICES[ind]))
				{
					purchaseFist(ind);
					showScrap = (int)Prefs.GetTotalScrap();
					Prefs.SetActiveFist(ind);
					
					s_Activate.pitch = 1.0f;
					s_Activate.Play();
					
					s_Purchase.Play();
					
					checkFistState();
					if(ind == Ref.FIST10)
					{
						if(UnityEngine.Random.value > 0.5f)
							s_Hihi1.Play();
						else
							s_Hihi2.Play();
					}
				}
			}
		}
	}
	
	public virtual void purchaseFist(int ind)
	{
		// Stores the purchase flag for the given fist; the base fist and unknown indices store
		// nothing.
		if(ind == Ref.FISTDIY)
			Prefs.SetDiyFistPurchased(1);
		else if(ind == Ref.FISTBEAR)
			Prefs.SetBearFistPurchased(1);
		else if(ind == Ref.FISTASTRO)
			Prefs.SetAstroFistPurchased(1);
		else if(ind == Ref.FISTZOMBIE)
			Prefs.SetZombieFistPurchased(1);
		else if(ind == Ref.FIST6)
			Prefs.Set6FistPurchased(1);
		else if(ind == Ref.FIST7)
			Prefs.Set7FistPurchased(1);
		else if(ind == Ref.FIST8)
			Prefs.Set8FistPurchased(1);
		else if(ind == Ref.FIST9)
			Prefs.Set9FistPurchased(1);
		else if(ind == Ref.FIST10)
			Prefs.Set10FistPurchased(1);
	}
	
	public virtual bool unlockedFists(int ind)
	{
		// && binds tighter than ||, so each fist index is paired with its own level check; the
		// base fist is always unlocked.
		bool unlocked = ind == Ref.FISTBASE 
			|| ind == Ref.FISTDIY && Prefs.GetLevel() >= Ref.UNLOCK_F2
			|| ind == Ref.FISTBEAR && Prefs.GetLevel() >= Ref.UNLOCK_F3
			|| ind == Ref.FISTASTRO && Prefs.GetLevel() >= Ref.UNLOCK_F4
			|| ind == Ref.FISTZOMBIE && Prefs.GetLevel() >= Ref.UNLOCK_F5
			
			|| ind == Ref.FIST6 && Prefs.GetLevel() >= Ref.UNLOCK_F6
			|| ind == Ref.FIST7 && Prefs.GetLevel() >= Ref.UNLOCK_F7
			|| ind == Ref.FIST8 && Prefs.GetLevel() >= Ref.UNLOCK_F8
			|| ind == Ref.FIST9 && Prefs.GetLevel() >= Ref.UNLOCK_F9
			|| ind == Ref.FIST10 && Prefs.GetLevel() >= Ref.UNLOCK_F10
			;
		return unlocked;
	}
	
	public virtual float GetBoostMultiplier()
	{
		// Starts at 1, adds each purchased fist's Ref.GLOVEMULTS value, then Ref.ACHIEVE_MULT for
		// each earned achievement no longer flagged new; for example the DIY and bear fists plus
		// two such achievements give 1 + both glove values + 2 × ACHIEVE_MULT.
		float launch = 1;
		
		if(Prefs.GetDiyFistPurchased())
			launch += Ref.GLOVEMULTS[Ref.FISTDIY];
		if(Prefs.GetBearFistPurchased())
			launch += Ref.GLOVEMULTS[Ref.FISTBEAR];
		if(Prefs.GetAstroFistPurchased())
			launch += Ref.GLOVEMULTS[Ref.FISTASTRO];
		if(Prefs.GetZombieFistPurchased())
			launch += Ref.GLOVEMULTS[Ref.FISTZOMBIE];
			
		if(Prefs.Get6FistPurchased())
			launch += Ref.GLOVEMULTS[Ref.FIST6];
		if(Prefs.Get7FistPurchased())
			launch += Ref.GLOVEMULTS[Ref.FIST7];
		if(Prefs.Get8FistPurchased())
			launch += Ref.GLOVEMULTS[Ref.FIST8];
		if(Prefs.Get9FistPurchased())
			launch += Ref.GLOVEMULTS[Ref.FIST9];
		if(Prefs.Get10FistPurchased())
			launch += Ref.GLOVEMULTS[Ref.FIST10];
		
		if(Prefs.GetAchievement1() == 1 && Achievements.newAchievements[1] == 0)
			launch += Ref.ACHIEVE_MULT;
		if(Prefs.GetAchievement2() == 1 && Achievements.newAchievements[2] == 0)
			launch += Ref.ACHIEVE_MULT;
		if(Prefs.GetAchievement3() == 1 && Achievements.newAchievements[3] == 0)
			launch += Ref.ACHIEVE_MULT;
		if(Prefs.GetAchievement4() == 1 && Achievements.newAchievements[4] == 0)
			launch += Ref.ACHIEVE_MULT;
		if(Prefs.GetAchievement5() == 1 && Achievements.newAchievements[5] == 0)
			launch += Ref.ACHIEVE_MULT;
		if(Prefs.GetAchievement6() == 1 && Achievements.newAchievements[6] == 0)
			launch += Ref.ACHIEVE_MULT;
		if(Prefs.GetAchievement7() == 1 && Achievements.newAchievements[7] == 0)
			launch += Ref.ACHIEVE_MULT;
		if(Prefs.GetAchievement8() == 1 && Achievements.newAchievements[8] == 0)
			launch += Ref.ACHIEVE_MULT;
		if(Prefs.GetAchievement9() == 1 && Achievements.newAchievements[9] == 0)
			launch += Ref.ACHIEVE_MULT;
		if(Prefs.GetAchievement10() == 1 && Achievements.newAchievements[10] == 0)
			launch += Ref.ACHIEVE_MULT;
		if(Prefs.GetAchievement11() == 1 && Achievements.newAchievements[11] == 0)
			launch += Ref.ACHIEVE_MULT;
		if(Prefs.GetAchievement12() == 1 && Achievements.newAchievements[12] == 0)
			launch += Ref.ACHIEVE_MULT;
		if(Prefs.GetAchievement13() == 1 && Achievements.newAchievements[13] == 0)
			launch += Ref.ACHIEVE_MULT;
		if(Prefs.GetAchievement14() == 1 && Achievements.newAchievements[14] == 0)
			launch += Ref.ACHIEVE_MULT;
		if(Prefs.GetAchievement15() == 1 && Achievements.newAchievements[15] == 0)
			launch += Ref.ACHIEVE_MULT;
		if(Prefs.GetAchievement16() == 1 && Achievements.newAchievements[16] == 0)
			launch += Ref.ACHIEVE_MULT;
			
		return launch;
	}
	
	public virtual bool purchasedFists(int ind)
	{
		// The base fist always counts as owned; an index matching no fist gives false.
		return ind == Ref.FISTBASE ? true
			: ind == Ref.FISTDIY ? Prefs.GetDiyFistPurchased()
			: ind == Ref.FISTBEAR ? Prefs.GetBearFistPurchased()
			: ind == Ref.FISTASTRO ? Prefs.GetAstroFistPurchased()
			: ind == Ref.FISTZOMBIE ? Prefs.GetZombieFistPurchased()
			
			: ind == Ref.FIST6 ? Prefs.Get6FistPurchased()
			: ind == Ref.FIST7 ? Prefs.Get7FistPurchased()
			: ind == Ref.FIST8 ? Prefs.Get8FistPurchased()
			: ind == Ref.FIST9 ? Prefs.Get9FistPurchased()
			: ind == Ref.FIST10 ? Prefs.Get10FistPurchased()
			: false;
	}
	
	public virtual void checkFistState()
	{
		// Redraws the multiplier text, the selection box and every glove's state from Prefs; it is
		// called after each change to purchases, level or the active fist.
		int haveFists = 0;
		multText.text = "launch multiplier: "+GetBoostMultiplier()+"x";
		
		int active = Prefs.GetActiveFist();
		// The box becomes a child of the active glove at local offset 0, so it moves with that
		// glove during its slide-in.
		selectBox.active = true;
		if(active == Ref.FISTBASE)
		{
			selectBox.transform.parent = glove1.transform;
			selectBox.transform.localPosition = new Vector3(0,0,0);
		}
		else if(active == Ref.FISTDIY)
		{
			selectBox.transform.parent = glove2.transform;
			selectBox.transform.localPosition = new Vector3(0,0,0);
		}
		else if(active == Ref.FISTBEAR)
		{
			selectBox.transform.parent = glove3.transform;
			selectBox.transform.localPosition = new Vector3(0,0,0);
		}
		else if(active == Ref.FISTASTRO)
		{
			selectBox.transform.parent = glove4.transform;
			selectBox.transform.localPosition = new Vector3(0,0,0);
		}
		else if(active == Ref.FISTZOMBIE)
		{
			selectBox.transform.parent = glove5.transform;
			selectBox.transform.localPosition = new Vector3(0,0,0);
		}
		else if(active == Ref.FIST6)
		{
			selectBox.transform.parent = glove6.transform;
			selectBox.transform.localPosition = new Vector3(0,0,0);
		}
		else if(active == Ref.FIST7)
		{
			selectBox.transform.parent = glove7.transform;
			selectBox.transform.localPosition = new Vector3(0,0,0);
		}
		else if(active == Ref.FIST8)
		{
			selectBox.transform.parent = glove8.transform;
			selectBox.transform.localPosition = new Vector3(0,0,0);
		}
		else if(active == Ref.FIST9)
		{
			selectBox.transform.parent = glove9.transform;
			selectBox.transform.localPosition = new Vector3(0,0,0);
		}
		else if(active == Ref.FIST10)
		{
			selectBox.transform.parent = glove10.transform;
			selectBox.transform.localPosition = new Vector3(0,0,0);
		}
		
		// The base glove never shows a price banner.
		glove1.transform.Find("gloveBanner").active = false;
		
		// Gloves 2 to 10 each take one of three looks: owned is full colour with no banner and
		// counts toward haveFists; unlocked but not owned shows the banner with price and added
		// multiplier at half alpha; locked is a black silhouette.
		if(purchasedFists(Ref.FISTDIY))
		{
			glove2.transform.Find("gloveBanner").active = false;
			glove2.color = new Color(1,1,1,1);
			haveFists = haveFists + 1;
		}
		else if(unlockedFists(Ref.FISTDIY))
		{
			glove2.transform.Find("gloveBanner").active = true;	
			((TextMesh)glove2.transform.Find("gloveBanner").transform.Find("priceText").GetComponent(typeof(TextMesh))).text = Ref.GLOVEPRICES[Ref.FISTDIY].ToString();
			((TextMesh)glove2.transform.Find("gloveBanner").transform.Find("multText").GetComponent(typeof(TextMesh))).text = "+"+Ref.GLOVEMULTS[Ref.FISTDIY]+"x";
			glove2.color = new Color(1,1,1,0.5f);
		}
		else
		{
			glove2.transform.Find("gloveBanner").active = false;	
			glove2.color = new Color(0,0,0,1);
		}
		
		if(purchasedFists(Ref.FISTBEAR))
		{
			glove3.transform.Find("gloveBanner").active = false;
			glove3.color = new Color(1,1,1,1);
			haveFists = haveFists + 1;
		}
		else if(unlockedFists(Ref.FISTBEAR))
		{
			glove3.transform.Find("gloveBanner").active = true;	
			((TextMesh)glove3.transform.Find("gloveBanner").transform.Find("priceText").GetComponent(typeof(TextMesh))).text = Ref.GLOVEPRICES[Ref.FISTBEAR].ToString();
			((TextMesh)glove3.transform.Find("gloveBanner").transform.Find("multText").GetComponent(typeof(TextMesh))).text = "+"+Ref.GLOVEMULTS[Ref.FISTBEAR]+"x";
			glove3.color = new Color(1,1,1,0.5f);
		}
		else
		{
			glove3.transform.Find("gloveBanner").active = false;	
			glove3.color = new Color(0,0,0,1);
		}
		
		if(purchasedFists(Ref.FISTASTRO))
		{
			glove4.transform.Find("gloveBanner").active = false;
			glove4.color = new Color(1,1,1,1);
			haveFists = haveFists + 1;
		}
		else if(unlockedFists(Ref.FISTASTRO))
		{
			glove4.transform.Find("gloveBanner").active = true;	
			((TextMesh)glove4.transform.Find("gloveBanner").transform.Find("priceText").GetComponent(typeof(TextMesh))).text = Ref.GLOVEPRICES[Ref.FISTASTRO].ToString();
			((TextMesh)glove4.transform.Find("gloveBanner").transform.Find("multText").GetComponent(typeof(TextMesh))).text = "+"+Ref.GLOVEMULTS[Ref.FISTASTRO]+"x";
			glove4.color = new Color(1,1,1,0.5f);
		}
		else
		{
			glove4.transform.Find("gloveBanner").active = false;	
			glove4.color = new Color(0,0,0,1);
		}
		
		if(purchasedFists(Ref.FISTZOMBIE))
		{
			glove5.transform.Find("gloveBanner").active = false;
			glove5.color = new Color(1,1,1,1);
			haveFists = haveFists + 1;
		}
		else if(unlockedFists(Ref.FISTZOMBIE))
		{
			glove5.transform.Find("gloveBanner").active = true;	
			((TextMesh)glove5.transform.Find("gloveBanner").transform.Find("priceText").GetComponent(typeof(TextMesh))).text = Ref.GLOVEPRICES[Ref.FISTZOMBIE].ToString();
			((TextMesh)glove5.transform.Find("gloveBanner").transform.Find("multText").GetComponent(typeof(TextMesh))).text = "+"+Ref.GLOVEMULTS[Ref.FISTZOMBIE]+"x";
			glove5.color = new Color(1,1,1,0.5f);
		}
		else
		{
			glove5.transform.Find("gloveBanner").active = false;	
			glove5.color = new Color(0,0,0,1);
		}
		
		if(purchasedFists(Ref.FIST6))
		{
			glove6.transform.Find("gloveBanner").active = false;
			glove6.color = new Color(1,1,1,1);
			haveFists = haveFists + 1;
		}
		else if(unlockedFists(Ref.FIST6))
		{
			glove6.transform.Find("gloveBanner").active = true;	
			((TextMesh)glove6.transform.Find("gloveBanner").transform.Find("priceText").GetComponent(typeof(TextMesh))).text = Ref.GLOVEPRICES[Ref.FIST6].ToString();
			((TextMesh)glove6.transform.Find("gloveBanner").transform.Find("multText").GetComponent(typeof(TextMesh))).text = "+"+Ref.GLOVEMULTS[Ref.FIST6]+"x";
			glove6.color = new Color(1,1,1,0.5f);
		}
		else
		{
			glove6.transform.Find("gloveBanner").active = false;	
			glove6.color = new Color(0,0,0,1);
		}
		
		if(purchasedFists(Ref.FIST7))
		{
			glove7.transform.Find("gloveBanner").active = false;
			glove7.color = new Color(1,1,1,1);
			haveFists = haveFists + 1;
		}
		else if(unlockedFists(Ref.FIST7))
		{
			glove7.transform.Find("gloveBanner").active = true;	
			((TextMesh)glove7.transform.Find("gloveBanner").transform.Find("priceText").GetComponent(typeof(TextMesh))).text = Ref.GLOVEPRICES[Ref.FIST7].ToString();
			((TextMesh)glove7.transform.Find("gloveBanner").transform.Find("multText").GetComponent(typeof(TextMesh))).text = "+"+Ref.GLOVEMULTS[Ref.FIST7]+"x";
			glove7.color = new Color(1,1,1,0.5f);
		}
		else
		{
			glove7.transform.Find("gloveBanner").active = false;	
			glove7.color = new Color(0,0,0,1);
		}
		
		if(purchasedFists(Ref.FIST8))
		{
			glove8.transform.Find("gloveBanner").active = false;
			glove8.color = new Color(1,1,1,1);
			haveFists = haveFists + 1;
		}
		else if(unlockedFists(Ref.FIST8))
		{
			glove8.transform.Find("gloveBanner").active = true;	
			((TextMesh)glove8.transform.Find("gloveBanner").transform.Find("priceText").GetComponent(typeof(TextMesh))).text = Ref.GLOVEPRICES[Ref.FIST8].ToString();
			((TextMesh)glove8.transform.Find("gloveBanner").transform.Find("multText").GetComponent(typeof(TextMesh))).text = "+"+Ref.GLOVEMULTS[Ref.FIST8]+"x";
			glove8.color = new Color(1,1,1,0.5f);
		}
		else
		{
			glove8.transform.Find("gloveBanner").active = false;	
			glove8.color = new Color(0,0,0,1);
		}
		
		if(purchasedFists(Ref.FIST9))
		{
			glove9.transform.Find("gloveBanner").active = false;
			glove9.color = new Color(1,1,1,1);
			haveFists = haveFists + 1;
		}
		else if(unlockedFists(Ref.FIST9))
		{
			glove9.transform.Find("gloveBanner").active = true;	
			((TextMesh)glove9.transform.Find("gloveBanner").transform.Find("priceText").GetComponent(typeof(TextMesh))).text = Ref.GLOVEPRICES[Ref.FIST9].ToString();
			((TextMesh)glove9.transform.Find("gloveBanner").transform.Find("multText").GetComponent(typeof(TextMesh))).text = "+"+Ref.GLOVEMULTS[Ref.FIST9]+"x";
			glove9.color = new Color(1,1,1,0.5f);
		}
		else
		{
			glove9.transform.Find("gloveBanner").active = false;	
			glove9.color = new Color(0,0,0,1);
		}
		
		if(purchasedFists(Ref.FIST10))
		{
			glove10.transform.Find("gloveBanner").active = false;
			glove10.color = new Color(1,1,1,1);
			 haveFists = haveFists + 1;
		}
		else if(unlockedFists(Ref.FIST10))
		{
			glove10.transform.Find("gloveBanner").active = true;	
			((TextMesh)glove10.transform.Find("gloveBanner").transform.Find("priceText").GetComponent(typeof(TextMesh))).text = Ref.GLOVEPRICES[Ref.FIST10].ToString();
			((TextMesh)glove10.transform.Find("gloveBanner").transform.Find("multText").GetComponent(typeof(TextMesh))).text = "+"+Ref.GLOVEMULTS[Ref.FIST10]+"x";
			glove10.color = new Color(1,1,1,0.5f);
		}
		else
		{
			glove10.transform.Find("gloveBanner").active = false;	
			glove10.color = new Color(0,0,0,1);
		}
		
		// Nine owned means every glove except the base one; when shelf1 is active, the store being
		// on screen, the announcement coroutine starts right away.
		if(haveFists == 9)
		{
			Achievements.ownAllFists();
			
			if(shelf1.active)
				StartCoroutine(newAchievements());
		}
			
	}
	
	public virtual void ShareScreen()
	{
	}
	
	public virtual void enterScore()
	{
		if(enteringScore)
		{
			// Slides the score block from x -500 by 564 to rest at 64 over 0.5 s.
			scoreBlock.active = true;
			
			enteringScoreTime += Time.deltaTime;
			
			float totalTime = 0.5f;
		
			Vector3 scorePos = scoreBlock.transform.position;
			scorePos.x = Ease.outCubic(enteringScoreTime,-500,564,totalTime);
			scoreBlock.transform.position = scorePos;
			
			if(enteringScoreTime >= totalTime)
			{
				// Equal best and last heights mean this run set the record, so the best badge
				// blinks before the chain goes on.
				if(Prefs.GetBestHeight() == Prefs.GetLastHeight())
				{
					blinkingBest = true;
					s_HighScore.Play();
					enteringScore = false;
				}
				else
				{
					enteringScore = false;
				
					// Above level 1 the height bar slides next; otherwise the coins block enters
					// directly.
					if(Prefs.GetLevel() > 1)	
						slidingHeight = true;
					else 			
						enteringCoins = true;
				}
			}
		}
	}
	
	public virtual void enterCoins()
	{
		if(enteringCoins)
		{
			coinsBlock.active = true;
			
			enteringCoinsTime += Time.deltaTime;
			float totalTime = 0.5f;
		
			Vector3 coinsPos = coinsBlock.transform.position;
			// Moves the coins block from x 915 left by 500 to 415 over 0.5 s with a quartic
			// ease-out, then starts the count and its sound.
			coinsPos.x = 915-Ease.outQuartic(enteringCoinsTime,0,500,totalTime);
			coinsBlock.transform.position = coinsPos;
			
			if(enteringCoinsTime >= totalTime)
			{
				enteringCoins = false;
				counting = true;
				
				s_ScrapCount.Play();
			}
		}
	}
	
	//slide on new icons and text.
	public virtual void enterStore()
	{
		if(enteringStore)
		{
			// Items enter in mirrored pairs, each pair 0.1 s after the one before and each taking
			// 0.8 s: shelves first, then gloves 5 and 6, 4 and 7, 3 and 8, 2 and 9, and finally 1
			// and 10 with the multiplier text, so the last pair lands at 1.3 s, when enterButtons
			// clears the flag. One item of each pair comes from 1000 units left of its rest x, the
			// other from 1000 units right.
			enteringStoreTime += Time.deltaTime;
			
			float totalTime = 0.8f;
			float timeGap = 0.1f;
			
			if(enteringStoreTime > timeGap*0 && enteringStoreTime < totalTime+timeGap*0)
			{
				shelf1.active = true;
				shelf2.active = true;
				
				Vector3 shelf1Pos = shelf1.transform.position;
				shelf1Pos.x = 384-(1000.0f-Ease.outCubic(enteringStoreTime-timeGap*0,0,1000,totalTime));
				shelf1.transform.position = shelf1Pos;
				
				Vector3 shelf2Pos = shelf2.transform.position;
				shelf2Pos.x = 384+(1000.0f-Ease.outCubic(enteringStoreTime-timeGap*0,0,1000,totalTime));
				shelf2.transform.position = shelf2Pos;
			}
			
			if(enteringStoreTime > timeGap*1 && enteringStoreTime < totalTime+timeGap*1)
			{
				glove5.active = true;
				glove6.active = true;
				
				Vector3 glove5Pos = glove5.transform.position;
				glove5Pos.x = 616-(1000.0f-Ease.outCubic(enteringStoreTime-timeGap*1,0,1000,totalTime));
				glove5.transform.position = glove5Pos;
				
				Vector3 glove6Pos = glove6.transform.position;
				glove6Pos.x = 146+(1000.0f-Ease.outCubic(enteringStoreTime-timeGap*1,0,1000,totalTime));
				glove6.transform.position = glove6Pos;
			}
			
			if(enteringStoreTime > timeGap*2 && enteringStoreTime < totalTime+timeGap*2)
			{
				glove4.active = true;
				glove7.active = true;
				
				Vector3 glove4Pos = glove4.transform.position;
				glove4Pos.x = 494-(1000.0f-Ease.outCubic(enteringStoreTime-timeGap*2,0,1000,totalTime));
				glove4.transform.position = glove4Pos;
				
				Vector3 glove7Pos = glove7.transform.position;
				glove7Pos.x = 265+(1000.0f-Ease.outCubic(enteringStoreTime-timeGap*2,0,1000,totalTime));
				glove7.transform.position = glove7Pos;
			}
			
			if(enteringStoreTime > timeGap*3 && enteringStoreTime < totalTime+timeGap*3)
			{
				glove3.active = true;
				glove8.active = true;
				
				Vector3 glove3Pos = glove3.transform.position;
				glove3Pos.x = 384-(1000.0f-Ease.outCubic(enteringStoreTime-timeGap*3,0,1000,totalTime));
				glove3.transform.position = glove3Pos;
				
				Vector3 glove8Pos = glove8.transform.position;
				glove8Pos.x = 384+(1000.0f-Ease.outCubic(enteringStoreTime-timeGap*3,0,1000,totalTime));
				glove8.transform.position = glove8Pos;
			}
			
			if(enteringStoreTime > timeGap*4 && enteringStoreTime < totalTime+timeGap*4)
			{
				glove2.active = true;
				glove9.active = true;
				
				Vector3 glove2Pos = glove2.transform.position;
				glove2Pos.x = 265-(1000.0f-Ease.outCubic(enteringStoreTime-timeGap*4,0,1000,totalTime));
				glove2.transform.position = glove2Pos;
				
				Vector3 glove9Pos = glove9.transform.position;
				glove9Pos.x = 493+(1000.0f-Ease.outCubic(enteringStoreTime-timeGap*4,0,1000,totalTime));
				glove9.transform.position = glove9Pos;
			}
			
			if(enteringStoreTime > timeGap*5 && enteringStoreTime < totalTime+timeGap*5)
			{
				glove1.active = true;
				glove10.active = true;
				multText.active = true;
				
				Vector3 glove1Pos = glove1.transform.position;
				glove1Pos.x = 146-(1000.0f-Ease.outCubic(enteringStoreTime-timeGap*5,0,1000,totalTime));
				glove1.transform.position = glove1Pos;
				
				Vector3 glove10Pos = glove10.transform.position;
				glove10Pos.x = 616+(1000.0f-Ease.outCubic(enteringStoreTime-timeGap*5,0,1000,totalTime));
				glove10.transform.position = glove10Pos;
				
				Vector3 multTextPos = multText.transform.position;
				multTextPos.x = 675+(1000.0f-Ease.outCubic(enteringStoreTime-timeGap*5,0,1000,totalTime));
				multText.transform.position = multTextPos;
				
				// Perk icons are shown here, and the perk strip slides in with the last pair only
				// when the first perk was earned.
				activePerksBottom();
				
				if(Prefs.GetPerk1() == 1)
				{
					Vector3 perksPartPos = perksPart.transform.position;
					perksPartPos.x = 3-(1000.0f-Ease.outCubic(enteringStoreTime-timeGap*5,0,1000,totalTime));
					perksPart.transform.position = perksPartPos;
				}
			}
		}
	}
	
	public virtual void activePerksBottom()
	{
		// Shows each bottom perk icon whose stored flag is 1, and the strip itself only with the
		// first perk; icons are never hidden here.
		if(Prefs.GetPerk1() == 1) {perksPart.active = true;perk1Icon.active = true;}
		if(Prefs.GetPerk2() == 1) perk2Icon.active = true;
		if(Prefs.GetPerk3() == 1) perk3Icon.active = true;
		if(Prefs.GetPerk4() == 1) perk4Icon.active = true;
		if(Prefs.GetPerk5() == 1) perk5Icon.active = true;
	}
	
	public virtual void enterButtons()
	{
		// Runs alongside enterStore on the same flag but with its own 1.3 s timer; the back button
		// slides in from the left to x 208 while the store button is only shown.
		if(enteringStore)
		{
			enteringButtonsTime += Time.deltaTime;
			
			float totalTime = 1.3f;
		
			back.active = true;
			store.active = true;
		
			Vector3 backPos = back.transform.position;
			backPos.x = 208-(1000.0f-Ease.outCubic(enteringButtonsTime,0,1000,totalTime));
			back.transform.position = backPos;
			
			// Clearing the flag here ends the store animation for both methods, since enterStore
			// never clears it.
			if(enteringButtonsTime >= totalTime)
			{
				enteringStore = false;
				
				UniRate.Instance.LogEvent(true);
			}
		}
	}
}

/*
 * Maps each piece of saved game state to a PlayerPrefs key through a static getter and setter
 * pair, with no caching, so every call reads or writes the store directly. A getter returns 0 or
 * 0f when its key was never written, except GetSound, which returns 1. The fist purchase flags are
 * stored as ints but read back as bools. The coin total is kept elsewhere: it goes through
 * Unibiller's "parts" currency, and Unibiller stores that in PlayerPrefs under its own key prefix.
 */
using UnityEngine;

/// <summary>
/// Prefs keeps the player's saved progress, settings and statistics in PlayerPrefs,
/// each value under its own key. Setters only set the key: PlayerPrefs writes its
/// file when the game saves or quits.
/// </summary>
public static class Prefs
{
	/* progress, coins and heights (heights in internal units) */
	public static int GetLevel() { return PlayerPrefs.GetInt("Level", 0); }
	/// <summary>
	/// Each key string appears twice, once in the getter and once in the setter, and the two must
	/// change together. If one is renamed, the getter reads the default 0 on the next load while
	/// the old saved value stays under the old name.
	/// </summary>
	public static void SetLevel(int v) { PlayerPrefs.SetInt("Level", v); }
	public static int GetAccumScrap() { return PlayerPrefs.GetInt("AccumScrap", 0); }
	/// <summary>
	/// The setters overwrite rather than add, so a running total has to be read first. With 120
	/// stored, SetAccumScrap(GetAccumScrap() + 30) leaves 150.
	/// </summary>
	public static void SetAccumScrap(int v) { PlayerPrefs.SetInt("AccumScrap", v); }
	public static int GetLastScrap() { return PlayerPrefs.GetInt("LastScrap", 0); }
	public static void SetLastScrap(int v) { PlayerPrefs.SetInt("LastScrap", v); }
	/* the coin wallet is Unibill's virtual currency "parts" */
	public static int GetTotalScrap() { return (int)Unibiller.GetCurrencyBalance("parts"); }
	/// <summary>
	/// Unibiller.CreditBalance reads the current balance, adds v and stores the sum as an int, so
	/// with 40 coins AddTotalScrap(25) leaves 65. A negative v lowers the balance with no floor at
	/// zero, unlike Unibiller.DebitBalance, which returns false and changes nothing when the amount
	/// is larger than the balance.
	/// </summary>
	public static void AddTotalScrap(int v) { Unibiller.CreditBalance("parts", v); }
	/// <summary>
	/// Heights are floats, so this key goes through SetFloat and GetFloat, as LastHeight and
	/// TimeInFrenzy do. A key's int or float accessor pair has to stay matched to the type it was
	/// saved with.
	/// </summary>
	public static float GetBestHeight() { return PlayerPrefs.GetFloat("BestHeight", 0); }
	public static void SetBestHeight(float v) { PlayerPrefs.SetFloat("BestHeight", v); }
	public static float GetLastHeight() { return PlayerPrefs.GetFloat("LastHeight", 0); }
	public static void SetLastHeight(float v) { PlayerPrefs.SetFloat("LastHeight", v); }
	public static void SetPlayedOnce(int v) { PlayerPrefs.SetInt("PlayedOnce", v); }

	/* fists and the store's coin doubler */
	public static int GetActiveFist() { return PlayerPrefs.GetInt("ActiveFist", 0); }
	/// <summary>
	/// On a fresh store GetActiveFist returns 0, so index 0 is the active fist until SetActiveFist
	/// stores another value.
	/// </summary>
	public static void SetActiveFist(int v) { PlayerPrefs.SetInt("ActiveFist", v); }
	/// <summary>
	/// The flag reads true only when the stored int is exactly 1. SetDiyFistPurchased(1) makes it
	/// true, while 0, a key never written, or any other number such as 2 reads false.
	/// </summary>
	public static bool GetDiyFistPurchased() { return PlayerPrefs.GetInt("DiyFistPurchased", 0) == 1; }
	public static void SetDiyFistPurchased(int v) { PlayerPrefs.SetInt("DiyFistPurchased", v); }
	public static bool GetBearFistPurchased() { return PlayerPrefs.GetInt("BearFistPurchased", 0) == 1; }
	public static void SetBearFistPurchased(int v) { PlayerPrefs.SetInt("BearFistPurchased", v); }
	public static bool GetAstroFistPurchased() { return PlayerPrefs.GetInt("AstroFistPurchased", 0) == 1; }
	public static void SetAstroFistPurchased(int v) { PlayerPrefs.SetInt("AstroFistPurchased", v); }
	public static bool GetZombieFistPurchased() { return PlayerPrefs.GetInt("ZombieFistPurchased", 0) == 1; }
	public static void SetZombieFistPurchased(int v) { PlayerPrefs.SetInt("ZombieFistPurchased", v); }
	/// <summary>
	/// The numbered fists follow the same pattern, and their keys are the method names without Get
	/// or Set, such as "6FistPurchased".
	/// </summary>
	public static bool Get6FistPurchased() { return PlayerPrefs.GetInt("6FistPurchased", 0) == 1; }
	public static void Set6FistPurchased(int v) { PlayerPrefs.SetInt("6FistPurchased", v); }
	public static bool Get7FistPurchased() { return PlayerPrefs.GetInt("7FistPurchased", 0) == 1; }
	public static void Set7FistPurchased(int v) { PlayerPrefs.SetInt("7FistPurchased", v); }
	public static bool Get8FistPurchased() { return PlayerPrefs.GetInt("8FistPurchased", 0) == 1; }
	public static void Set8FistPurchased(int v) { PlayerPrefs.SetInt("8FistPurchased", v); }
	public static bool Get9FistPurchased() { return PlayerPrefs.GetInt("9FistPurchased", 0) == 1; }
	public static void Set9FistPurchased(int v) { PlayerPrefs.SetInt("9FistPurchased", v); }
	public static bool Get10FistPurchased() { return PlayerPrefs.GetInt("10FistPurchased", 0) == 1; }
	public static void Set10FistPurchased(int v) { PlayerPrefs.SetInt("10FistPurchased", v); }
	public static int GetCD() { return PlayerPrefs.GetInt("CD", 0); }
	public static void SetCD(int v) { PlayerPrefs.SetInt("CD", v); }

	/* perks, earned by the last run and used by the next; impact milestones */
	public static int GetPerk1() { return PlayerPrefs.GetInt("Perk1", 0); }
	public static void SetPerk1(int v) { PlayerPrefs.SetInt("Perk1", v); }
	public static int GetPerk2() { return PlayerPrefs.GetInt("Perk2", 0); }
	public static void SetPerk2(int v) { PlayerPrefs.SetInt("Perk2", v); }
	public static int GetPerk3() { return PlayerPrefs.GetInt("Perk3", 0); }
	public static void SetPerk3(int v) { PlayerPrefs.SetInt("Perk3", v); }
	public static int GetPerk4() { return PlayerPrefs.GetInt("Perk4", 0); }
	public static void SetPerk4(int v) { PlayerPrefs.SetInt("Perk4", v); }
	public static int GetPerk5() { return PlayerPrefs.GetInt("Perk5", 0); }
	public static void SetPerk5(int v) { PlayerPrefs.SetInt("Perk5", v); }
	/// <summary>
	/// Each milestone is its own int key that defaults to 0, and nothing here links them, so
	/// setting ReachedTier4 leaves ReachedTier3 as it was.
	/// </summary>
	public static int GetReachedTier3() { return PlayerPrefs.GetInt("ReachedTier3", 0); }
	public static void SetReachedTier3(int v) { PlayerPrefs.SetInt("ReachedTier3", v); }
	public static int GetReachedTier4() { return PlayerPrefs.GetInt("ReachedTier4", 0); }
	public static void SetReachedTier4(int v) { PlayerPrefs.SetInt("ReachedTier4", v); }
	public static int GetReachedTier5() { return PlayerPrefs.GetInt("ReachedTier5", 0); }
	public static void SetReachedTier5(int v) { PlayerPrefs.SetInt("ReachedTier5", v); }
	public static int GetReachedTens() { return PlayerPrefs.GetInt("ReachedTens", 0); }
	public static void SetReachedTens(int v) { PlayerPrefs.SetInt("ReachedTens", v); }

	/* statistics and flags of the achievements */
	public static int GetPerfectLaunches() { return PlayerPrefs.GetInt("PerfectLaunches", 0); }
	/// <summary>
	/// PerfectLaunches and PerfectSeqLaunches are separate counters. Writing one leaves the other
	/// unchanged, so a caller that counts both must write both.
	/// </summary>
	public static void SetPerfectLaunches(int v) { PlayerPrefs.SetInt("PerfectLaunches", v); }
	public static int GetPerfectSeqLaunches() { return PlayerPrefs.GetInt("PerfectSeqLaunches", 0); }
	public static void SetPerfectSeqLaunches(int v) { PlayerPrefs.SetInt("PerfectSeqLaunches", v); }
	public static int GetRobotsSmashed() { return PlayerPrefs.GetInt("RobotsSmashed", 0); }
	public static void SetRobotsSmashed(int v) { PlayerPrefs.SetInt("RobotsSmashed", v); }
	/// <summary>
	/// This is a float accumulator that is read, added to and written back: 12.5 stored plus 0.5
	/// stores 13.
	/// </summary>
	public static float GetTimeInFrenzy() { return PlayerPrefs.GetFloat("TimeInFrenzy", 0); }
	public static void SetTimeInFrenzy(float v) { PlayerPrefs.SetFloat("TimeInFrenzy", v); }
	public static int GetClimbedTotal() { return PlayerPrefs.GetInt("ClimbedTotal", 0); }
	public static void SetClimbedTotal(int v) { PlayerPrefs.SetInt("ClimbedTotal", v); }
	public static int GetGamesNum() { return PlayerPrefs.GetInt("GamesNum", 0); }
	public static void SetGamesNum(int v) { PlayerPrefs.SetInt("GamesNum", v); }
	public static int GetReached60000() { return PlayerPrefs.GetInt("Reached60000", 0); }
	public static void SetReached60000(int v) { PlayerPrefs.SetInt("Reached60000", v); }
	/// <summary>
	/// Each of the 16 achievements has two independent keys, "AchievementN" and "AchievementNSent".
	/// A setter for one never touches the other, so both must be written wherever both should
	/// change.
	/// </summary>
	public static int GetAchievement1() { return PlayerPrefs.GetInt("Achievement1", 0); }
	public static void SetAchievement1(int v) { PlayerPrefs.SetInt("Achievement1", v); }
	public static int GetAchievement2() { return PlayerPrefs.GetInt("Achievement2", 0); }
	public static void SetAchievement2(int v) { PlayerPrefs.SetInt("Achievement2", v); }
	public static int GetAchievement3() { return PlayerPrefs.GetInt("Achievement3", 0); }
	public static void SetAchievement3(int v) { PlayerPrefs.SetInt("Achievement3", v); }
	public static int GetAchievement4() { return PlayerPrefs.GetInt("Achievement4", 0); }
	public static void SetAchievement4(int v) { PlayerPrefs.SetInt("Achievement4", v); }
	public static int GetAchievement5() { return PlayerPrefs.GetInt("Achievement5", 0); }
	public static void SetAchievement5(int v) { PlayerPrefs.SetInt("Achievement5", v); }
	public static int GetAchievement6() { return PlayerPrefs.GetInt("Achievement6", 0); }
	public static void SetAchievement6(int v) { PlayerPrefs.SetInt("Achievement6", v); }
	public static int GetAchievement7() { return PlayerPrefs.GetInt("Achievement7", 0); }
	public static void SetAchievement7(int v) { PlayerPrefs.SetInt("Achievement7", v); }
	public static int GetAchievement8() { return PlayerPrefs.GetInt("Achievement8", 0); }
	public static void SetAchievement8(int v) { PlayerPrefs.SetInt("Achievement8", v); }
	public static int GetAchievement9() { return PlayerPrefs.GetInt("Achievement9", 0); }
	public static void SetAchievement9(int v) { PlayerPrefs.SetInt("Achievement9", v); }
	public static int GetAchievement10() { return PlayerPrefs.GetInt("Achievement10", 0); }
	public static void SetAchievement10(int v) { PlayerPrefs.SetInt("Achievement10", v); }
	public static int GetAchievement11() { return PlayerPrefs.GetInt("Achievement11", 0); }
	public static void SetAchievement11(int v) { PlayerPrefs.SetInt("Achievement11", v); }
	public static int GetAchievement12() { return PlayerPrefs.GetInt("Achievement12", 0); }
	public static void SetAchievement12(int v) { PlayerPrefs.SetInt("Achievement12", v); }
	public static int GetAchievement13() { return PlayerPrefs.GetInt("Achievement13", 0); }
	public static void SetAchievement13(int v) { PlayerPrefs.SetInt("Achievement13", v); }
	public static int GetAchievement14() { return PlayerPrefs.GetInt("Achievement14", 0); }
	public static void SetAchievement14(int v) { PlayerPrefs.SetInt("Achievement14", v); }
	public static int GetAchievement15() { return PlayerPrefs.GetInt("Achievement15", 0); }
	public static void SetAchievement15(int v) { PlayerPrefs.SetInt("Achievement15", v); }
	public static int GetAchievement16() { return PlayerPrefs.GetInt("Achievement16", 0); }
	public static void SetAchievement16(int v) { PlayerPrefs.SetInt("Achievement16", v); }
	/// <summary>
	/// The Sent keys default to 0 like the rest, so on a fresh store AchievementN and
	/// AchievementNSent both read 0 for every N from 1 to 16.
	/// </summary>
	public static int GetAchievement1Sent() { return PlayerPrefs.GetInt("Achievement1Sent", 0); }
	public static void SetAchievement1Sent(int v) { PlayerPrefs.SetInt("Achievement1Sent", v); }
	public static int GetAchievement2Sent() { return PlayerPrefs.GetInt("Achievement2Sent", 0); }
	public static void SetAchievement2Sent(int v) { PlayerPrefs.SetInt("Achievement2Sent", v); }
	public static int GetAchievement3Sent() { return PlayerPrefs.GetInt("Achievement3Sent", 0); }
	public static void SetAchievement3Sent(int v) { PlayerPrefs.SetInt("Achievement3Sent", v); }
	public static int GetAchievement4Sent() { return PlayerPrefs.GetInt("Achievement4Sent", 0); }
	public static void SetAchievement4Sent(int v) { PlayerPrefs.SetInt("Achievement4Sent", v); }
	public static int GetAchievement5Sent() { return PlayerPrefs.GetInt("Achievement5Sent", 0); }
	public static void SetAchievement5Sent(int v) { PlayerPrefs.SetInt("Achievement5Sent", v); }
	public static int GetAchievement6Sent() { return PlayerPrefs.GetInt("Achievement6Sent", 0); }
	public static void SetAchievement6Sent(int v) { PlayerPrefs.SetInt("Achievement6Sent", v); }
	public static int GetAchievement7Sent() { return PlayerPrefs.GetInt("Achievement7Sent", 0); }
	public static void SetAchievement7Sent(int v) { PlayerPrefs.SetInt("Achievement7Sent", v); }
	public static int GetAchievement8Sent() { return PlayerPrefs.GetInt("Achievement8Sent", 0); }
	public static void SetAchievement8Sent(int v) { PlayerPrefs.SetInt("Achievement8Sent", v); }
	public static int GetAchievement9Sent() { return PlayerPrefs.GetInt("Achievement9Sent", 0); }
	public static void SetAchievement9Sent(int v) { PlayerPrefs.SetInt("Achievement9Sent", v); }
	public static int GetAchievement10Sent() { return PlayerPrefs.GetInt("Achievement10Sent", 0); }
	public static void SetAchievement10Sent(int v) { PlayerPrefs.SetInt("Achievement10Sent", v); }
	public static int GetAchievement11Sent() { return PlayerPrefs.GetInt("Achievement11Sent", 0); }
	public static void SetAchievement11Sent(int v) { PlayerPrefs.SetInt("Achievement11Sent", v); }
	public static int GetAchievement12Sent() { return PlayerPrefs.GetInt("Achievement12Sent", 0); }
	public static void SetAchievement12Sent(int v) { PlayerPrefs.SetInt("Achievement12Sent", v); }
	public static int GetAchievement13Sent() { return PlayerPrefs.GetInt("Achievement13Sent", 0); }
	public static void SetAchievement13Sent(int v) { PlayerPrefs.SetInt("Achievement13Sent", v); }
	public static int GetAchievement14Sent() { return PlayerPrefs.GetInt("Achievement14Sent", 0); }
	public static void SetAchievement14Sent(int v) { PlayerPrefs.SetInt("Achievement14Sent", v); }
	public static int GetAchievement15Sent() { return PlayerPrefs.GetInt("Achievement15Sent", 0); }
	public static void SetAchievement15Sent(int v) { PlayerPrefs.SetInt("Achievement15Sent", v); }
	public static int GetAchievement16Sent() { return PlayerPrefs.GetInt("Achievement16Sent", 0); }
	public static void SetAchievement16Sent(int v) { PlayerPrefs.SetInt("Achievement16Sent", v); }

	/* settings and one-shot flags */
	public static int GetSound() { return PlayerPrefs.GetInt("Sound", 1); }
	/// <summary>
	/// Sound is the only key here whose default is 1, so a fresh store, or one whose Sound key was
	/// deleted, reads 1 rather than 0. A caller testing for 0 sees a missing key as 1.
	/// </summary>
	public static void SetSound(int v) { PlayerPrefs.SetInt("Sound", v); }
	/// <summary>
	/// Tutorial, ShowedManual, NewStuff, OpenedOnce and GCOnce all read 0 on a fresh store. Each
	/// stays at 0 until its own setter stores another value.
	/// </summary>
	public static int GetTutorial() { return PlayerPrefs.GetInt("Tutorial", 0); }
	public static void SetTutorial(int v) { PlayerPrefs.SetInt("Tutorial", v); }
	public static int GetShowedManual() { return PlayerPrefs.GetInt("ShowedManual", 0); }
	public static void SetShowedManual(int v) { PlayerPrefs.SetInt("ShowedManual", v); }
	public static int GetNewStuff() { return PlayerPrefs.GetInt("NewStuff", 0); }
	public static void SetNewStuff(int v) { PlayerPrefs.SetInt("NewStuff", v); }
	public static int GetOpenedOnce() { return PlayerPrefs.GetInt("OpenedOnce", 0); }
	public static void SetOpenedOnce(int v) { PlayerPrefs.SetInt("OpenedOnce", v); }
	/// <summary>
	/// GetVersion returns 0 when the key was never written, so a store that never saved a version
	/// reads as version 0.
	/// </summary>
	public static int GetVersion() { return PlayerPrefs.GetInt("Version", 0); }
	public static void SetVersion(int v) { PlayerPrefs.SetInt("Version", v); }
	public static int GetGCOnce() { return PlayerPrefs.GetInt("GCOnce", 0); }
	public static void SetGCOnce(int v) { PlayerPrefs.SetInt("GCOnce", v); }
	/// <summary>
	/// BotSentence is a plain int that defaults to 0, and nothing in this class limits its range.
	/// </summary>
	public static int GetBotSentence() { return PlayerPrefs.GetInt("BotSentence", 0); }
	public static void SetBotSentence(int v) { PlayerPrefs.SetInt("BotSentence", v); }
}

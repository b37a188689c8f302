/*
 * Tracks progress toward sixteen numbered achievements in static state. Start copies the saved
 * counters from Prefs into the static fields, and gameplay code then calls the event methods. Each
 * event method does nothing once its Prefs achievement flag is 1. Otherwise it updates and saves
 * its counter, and on reaching its threshold it sets the flag, marks the matching newAchievements
 * slot and reports 100 percent to the Social API if the local user is authenticated. The
 * SubmittedA callbacks record a successful report in a per-achievement Sent flag, and
 * SubmitAchievements re-reports unlocked achievements whose Sent flag is still 0.
 */
using UnityEngine;
using System;


public static class Achievements
{
    [NonSerialized]
    public static int perfectLaunches;
    [NonSerialized]
    public static int perfectSeqLaunches;
    [NonSerialized]
    public static int robotsSmashed;
    [NonSerialized]
    public static float timeInFrenzy;
    [NonSerialized]
    public static float frenzyStart;
    [NonSerialized]
    public static float frenzyStop;
    [NonSerialized]
    public static int bluesSmashed;
     [NonSerialized]
     public static int totalClimb;
    [NonSerialized]
    public static int games;
    [NonSerialized]
    public static bool wentinFrenzy;

    /// <summary>
    /// Slot n is set to 1 when achievement n unlocks during this session; slots 1 to 16 are used
    /// and nothing in this class clears them.
    /// </summary>
    [NonSerialized]
    public static int[] newAchievements = new int[17];

    /// <summary>
    /// Must run before the event methods, otherwise the counters start from 0 and the first save
    /// overwrites the stored totals with the small in-session value.
    /// </summary>
    public static void Start()
    {
        perfectLaunches = Prefs.GetPerfectLaunches();
        perfectSeqLaunches = Prefs.GetPerfectSeqLaunches();
        robotsSmashed = Prefs.GetRobotsSmashed();
        timeInFrenzy = Prefs.GetTimeInFrenzy();
        totalClimb = Prefs.GetClimbedTotal();
        games = Prefs.GetGamesNum();
    }

    /// <summary>
    /// Each perfect launch advances two counters independently: the total unlocks achievement 1 at
    /// 3, and the unbroken streak unlocks achievement 7 at 5. For example, 4 perfect launches, one
    /// failedLaunch, then 5 more perfect launches unlock 1 on the third launch and 7 only on the
    /// fifth perfect launch after the failure.
    /// </summary>
    public static void perfectLaunch()
    {
        if (Prefs.GetAchievement1() == 0)
        {
            perfectLaunches++;
            Prefs.SetPerfectLaunches(perfectLaunches);
            if (perfectLaunches >= 3)
            {
                Prefs.SetAchievement1(1);
                newAchievements[1] = 1;

                // When the user is not signed in the report is skipped and the Sent flag stays 0,
                // so SubmitAchievements can report it later.
                if (Social.localUser.authenticated)
                    Social.ReportProgress("achievement1", 100.0f, SubmittedA1);
            }
        }
        if (Prefs.GetAchievement7() == 0)
        {
            perfectSeqLaunches++;
            Prefs.SetPerfectSeqLaunches(perfectSeqLaunches);
            if (perfectSeqLaunches >= 5)
            {
                Prefs.SetAchievement7(1);
                newAchievements[7] = 1;

                if (Social.localUser.authenticated)
                    Social.ReportProgress("achievement7", 100.0f, SubmittedA7);
            }
        }
    }

    public static void failedLaunch()
    {
        perfectSeqLaunches = 0;
        Prefs.SetPerfectSeqLaunches(0);
    }

    /// <summary>
    /// Adds num to the saved smash total; achievement 2 unlocks once the total reaches 10101, so a
    /// single large num can jump straight past the threshold.
    /// </summary>
    public static void robotSmashed(int num)
    {
        if (Prefs.GetAchievement2() == 0)
        {
            robotsSmashed += num;
            Prefs.SetRobotsSmashed(robotsSmashed);
            if (robotsSmashed >= 10101)
            {
                Prefs.SetAchievement2(1);
                newAchievements[2] = 1;

                if (Social.localUser.authenticated)
                    Social.ReportProgress("achievement2", 100.0f, SubmittedA2);
            }
        }
    }
    
    /// <summary>
    /// Calling this again before frenzyOut overwrites the start time, so only the latest entry
    /// counts.
    /// </summary>
    public static void frenzyIn()
    {
        frenzyStart = Time.time;
        wentinFrenzy = true;
    }

    /// <summary>
    /// Adds the elapsed frenzy time to the total; for example, entering at 12.0 s and leaving at
    /// 20.5 s adds 8.5 s. Achievement 3 unlocks once the total reaches 180 s. The total keeps
    /// growing in memory after the unlock but is saved only while achievement 3 is still locked.
    /// </summary>
    public static void frenzyOut()
    {
        frenzyStop = Time.time;

        if (wentinFrenzy)
        {
            timeInFrenzy += frenzyStop - frenzyStart;
            wentinFrenzy = false;

            if (Prefs.GetAchievement3() == 0)
            {
                Prefs.SetTimeInFrenzy(timeInFrenzy);
                if (timeInFrenzy >= 180)
                {
                    Prefs.SetAchievement3(1);
                    newAchievements[3] = 1;

                    if (Social.localUser.authenticated)
                        Social.ReportProgress("achievement3", 100.0f, SubmittedA3);
                }
            }
        }
    }

    /// <summary>
    /// Runs three independent checks on one height: a single height of 30000 or more, two
    /// consecutive heights of 60000 or more, and a cumulative total of 2000000.
    /// </summary>
    public static void reachedHeight(int height)
    {
        if (Prefs.GetAchievement4() == 0 && height >= 30000)
        {
            Prefs.SetAchievement4(1);
            newAchievements[4] = 1;

            if (Social.localUser.authenticated)
                Social.ReportProgress("achievement4", 100.0f, SubmittedA4);
        }
        
        // The streak count lives in Prefs so it survives restarts, and any height below 60000
        // resets it to 0. For example, heights 65000, 40000, 61000 and 62000 give counts 1, 0, 1
        // and 2, which unlocks achievement 14 on the last.
        if (Prefs.GetAchievement14() == 0)
        {
            if (height >= 60000)
            {
                Prefs.SetReached60000(Prefs.GetReached60000() + 1);
                if (Prefs.GetReached60000() >= 2)
                {
                    Prefs.SetAchievement14(1);
                    newAchievements[14] = 1;

                    if (Social.localUser.authenticated)
                        Social.ReportProgress("achievement14", 100.0f, SubmittedA14);
                }
            }
            else
                Prefs.SetReached60000(0);
        }

        // Heights are summed as ints, and the sum is saved only while achievement 13 is still
        // locked.
        if (Prefs.GetAchievement13() == 0)
        {
            totalClimb += height;
            Prefs.SetClimbedTotal(totalClimb);
            if (totalClimb >= 2000000)
            {
                Prefs.SetAchievement13(1);
                newAchievements[13] = 1;

                if (Social.localUser.authenticated)
                    Social.ReportProgress("achievement13", 100.0f, SubmittedA13);
            }
        }
    }

    /// <summary>
    /// This and the other one-shot unlocks below take effect on the first call; later calls do
    /// nothing because the flag is checked first.
    /// </summary>
    public static void destroyedRing()
    {
        if (Prefs.GetAchievement5() == 0)
        {
            Prefs.SetAchievement5(1);
            newAchievements[5] = 1;
            if (Social.localUser.authenticated)
                Social.ReportProgress("achievement5", 100.0f, SubmittedA5);
        }
    }

    public static void destroyedPlanet()
    {
        if (Prefs.GetAchievement6() == 0)
        {
            Prefs.SetAchievement6(1);
            newAchievements[6] = 1;

            if (Social.localUser.authenticated)
                Social.ReportProgress("achievement6", 100.0f, SubmittedA6);

        }
    }

    /// <summary>
    /// Adds count to the in-memory run, and smashedNotBlues zeroes it, so achievement 8 needs 12
    /// blue smashes with no reset between them within one session.
    /// </summary>
    public static void smashedBlues(int count)
    {
        if (Prefs.GetAchievement8() == 0)
        {
            bluesSmashed += count;
            if (bluesSmashed >= 12)
            {
                Prefs.SetAchievement8(1);
                newAchievements[8] = 1;

                if (Social.localUser.authenticated)
                    Social.ReportProgress("achievement8", 100.0f, SubmittedA8);
            }
        }
    }

    public static void smashedNotBlues()
    {
        bluesSmashed = 0;
    }

    public static void frenzyLessThan5()
    {
        if (Prefs.GetAchievement9() == 0)
        {
            Prefs.SetAchievement9(1);
            newAchievements[9] = 1;

            if (Social.localUser.authenticated)
                Social.ReportProgress("achievement9", 100.0f, SubmittedA9);

        }
    }

    public static void ownAllFists()
    {
        if (Prefs.GetAchievement10() == 0)
        {
            Prefs.SetAchievement10(1);
            newAchievements[10] = 1;

            if (Social.localUser.authenticated)
                Social.ReportProgress("achievement10", 100.0f, SubmittedA10);

        }
    }

    public static void over75Seconds()
    {
        if (Prefs.GetAchievement11() == 0)
        {
            Prefs.SetAchievement11(1);
            newAchievements[11] = 1;

            if (Social.localUser.authenticated)
                Social.ReportProgress("achievement11", 100.0f, SubmittedA11);

        }
    }

    /// <summary>
    /// num is compared as a single amount, not accumulated: any one call with 2000 or more unlocks
    /// achievement 12.
    /// </summary>
    public static void collectedCoins(int num)
    {
        if (Prefs.GetAchievement12() == 0 && num >= 2000)
        {
            Prefs.SetAchievement12(1);
            newAchievements[12] = 1;

            if (Social.localUser.authenticated)
                Social.ReportProgress("achievement12", 100.0f, SubmittedA12);

        }
    }

    /// <summary>
    /// Counts games in Prefs; the 202nd game counted unlocks achievement 15.
    /// </summary>
    public static void playedAnotherGame()
    {
        if (Prefs.GetAchievement15() == 0)
        {
            games++;
            Prefs.SetGamesNum(games);
            if (games >= 202)
            {
                Prefs.SetAchievement15(1);
                newAchievements[15] = 1;

                if (Social.localUser.authenticated)
                    Social.ReportProgress("achievement15", 100.0f, SubmittedA15);
            }
        }
    }

    public static void reachedLevel20()
    {
        if (Prefs.GetAchievement16() == 0)
        {
            Prefs.SetAchievement16(1);
            newAchievements[16] = 1;

            if (Social.localUser.authenticated)
                Social.ReportProgress("achievement16", 100.0f, SubmittedA16);

        }
    }
    
    /// <summary>
    /// Returns true if any slot holds 1, scanning all 17 slots including slot 0, which this class
    /// never sets.
    /// </summary>
    public static bool areNewAchievements()
    {
        for (int i = 0; i < newAchievements.Length; i++)
            if (newAchievements[i] == 1)
                return true;
        return false;
    }

    /// <summary>
    /// Re-reports every achievement whose flag is 1 but whose Sent flag is 0, which covers unlocks
    /// that happened while signed out or whose report failed, because only a successful callback
    /// sets Sent.
    /// </summary>
    public static void SubmitAchievements()
    {
        if (Social.localUser.authenticated && Prefs.GetAchievement1() == 1 && Prefs.GetAchievement1Sent() == 0)
            Social.ReportProgress("achievement1", 100.0f, SubmittedA1);

        if (Prefs.GetAchievement2() == 1 && Prefs.GetAchievement2Sent() == 0)
            Social.ReportProgress("achievement2", 100.0f, SubmittedA2);

        if (Prefs.GetAchievement3() == 1 && Prefs.GetAchievement3Sent() == 0)
            Social.ReportProgress("achievement3", 100.0f, SubmittedA3);

        if (Prefs.GetAchievement4() == 1 && Prefs.GetAchievement4Sent() == 0)
            Social.ReportProgress("achievement4", 100.0f, SubmittedA4);

        if (Prefs.GetAchievement5() == 1 && Prefs.GetAchievement5Sent() == 0)
            Social.ReportProgress("achievement5", 100.0f, SubmittedA5);

        if (Prefs.GetAchievement6() == 1 && Prefs.GetAchievement6Sent() == 0)
            Social.ReportProgress("achievement6", 100.0f, SubmittedA6);

        if (Prefs.GetAchievement7() == 1 && Prefs.GetAchievement7Sent() == 0)
            Social.ReportProgress("achievement7", 100.0f, SubmittedA7);

        if (Prefs.GetAchievement8() == 1 && Prefs.GetAchievement8Sent() == 0)
            Social.ReportProgress("achievement8", 100.0f, SubmittedA8);

        if (Prefs.GetAchievement9() == 1 && Prefs.GetAchievement9Sent() == 0)
            Social.ReportProgress("achievement9", 100.0f, SubmittedA9);

        if (Prefs.GetAchievement10() == 1 && Prefs.GetAchievement10Sent() == 0)
            Social.ReportProgress("achievement10", 100.0f, SubmittedA10);

        if (Prefs.GetAchievement11() == 1 && Prefs.GetAchievement11Sent() == 0)
            Social.ReportProgress("achievement11", 100.0f, SubmittedA11);

        if (Prefs.GetAchievement12() == 1 && Prefs.GetAchievement12Sent() == 0)
            Social.ReportProgress("achievement12", 100.0f, SubmittedA12);

        if (Prefs.GetAchievement13() == 1 && Prefs.GetAchievement13Sent() == 0)
            Social.ReportProgress("achievement13", 100.0f, SubmittedA13);

        if (Prefs.GetAchievement14() == 1 && Prefs.GetAchievement14Sent() == 0)
            Social.ReportProgress("achievement14", 100.0f, SubmittedA14);

        if (Prefs.GetAchievement15() == 1 && Prefs.GetAchievement15Sent() == 0)
            Social.ReportProgress("achievement15", 100.0f, SubmittedA15);

        if (Prefs.GetAchievement16() == 1 && Prefs.GetAchievement16Sent() == 0)
            Social.ReportProgress("achievement16", 100.0f, SubmittedA16);
    }
    /// <summary>
    /// Each SubmittedA callback sets its Sent flag only on success; a failure leaves the flag at 0,
    /// so the next SubmitAchievements call tries again.
    /// </summary>
    public static void SubmittedA1(bool success)
    {
        if (success) Prefs.SetAchievement1Sent(1);
    }
    public static void SubmittedA2(bool success)
    {
        if (success) Prefs.SetAchievement2Sent(1);
    }
    public static void SubmittedA3(bool success)
    {
        if (success) Prefs.SetAchievement3Sent(1);
    }
    public static void SubmittedA4(bool success)
    {
        if (success) Prefs.SetAchievement4Sent(1);
    }
    public static void SubmittedA5(bool success)
    {
        if (success) Prefs.SetAchievement5Sent(1);
    }
    public static void SubmittedA6(bool success)
    {
        if (success) Prefs.SetAchievement6Sent(1);
    }
    public static void SubmittedA7(bool success)
    {
        if (success) Prefs.SetAchievement7Sent(1);
    }
    public static void SubmittedA8(bool success)
    {
        if (success) Prefs.SetAchievement8Sent(1);
    }
    public static void SubmittedA9(bool success)
    {
        if (success) Prefs.SetAchievement9Sent(1);
    }
    public static void SubmittedA10(bool success)
    {
        if (success) Prefs.SetAchievement10Sent(1);
    }
    public static void SubmittedA11(bool success)
    {
        if (success) Prefs.SetAchievement11Sent(1);
    }
    public static void SubmittedA12(bool success)
    {
        if (success) Prefs.SetAchievement12Sent(1);
    }
    public static void SubmittedA13(bool success)
    {
        if (success) Prefs.SetAchievement13Sent(1);
    }
    public static void SubmittedA14(bool success)
    {
        if (success) Prefs.SetAchievement14Sent(1);
    }
    public static void SubmittedA15(bool success)
    {
        if (success) Prefs.SetAchievement15Sent(1);
    }
    public static void SubmittedA16(bool success)
    {
        if (success) Prefs.SetAchievement16Sent(1);
    }
}

/*
 * Drives scene loading for the menu. Awake loads build scene 1 and the active fist scene
 * additively, applies first-launch and version settings, re-grants achievements implied by saved
 * progress, and starts billing setup. The other methods load or destroy additive scenes for the
 * store, the credits and four credit pictures, finding their root objects by name. Update scrolls
 * the camera down to the credits and fades the theme music.
 */
using UnityEngine;


[System.Serializable]
public class XLoad : MonoBehaviour
{
    private bool gotoCredits;
    private int pic = 0;
    public bool canPurchase;
    private AudioSource mainTheme;
    private AudioSource mainTheme2;
    public bool memoryWarning;
    private GameObject guiscore;

    public void Awake()
    {
        mainTheme = (AudioSource)(GameObject.Find("MainTheme2").GetComponent(typeof(AudioSource)));

        Application.targetFrameRate = 30;
        LoadLevelAndFist();

        // The version is read before it is written below, so GameCenter runs only on a launch
        // where an earlier run had already stored 3, and GCOnce limits it to one such launch.
        if (Prefs.GetGCOnce() == 0 && Prefs.GetVersion() == 3)
        {
          Prefs.SetGCOnce(1);  
          GameCenter();
        }
        Prefs.SetVersion(3);

        // On the first launch only, sound and the tutorial are switched on.
        if (Prefs.GetOpenedOnce() == 0)
        {
            Prefs.SetOpenedOnce(1);
            Prefs.SetSound(1);
            Prefs.SetTutorial(1);
        }

        // Saved progress that meets the condition unlocks these achievements even without the
        // in-game event; each call does nothing when its achievement is already unlocked.
        if (Prefs.GetReachedTier3() == 1 && Prefs.GetLevel() >= Ref.UNLOCK_SPECIAL1)
            Achievements.destroyedRing();
        if (Prefs.GetReachedTier5() == 1 && Prefs.GetLevel() >= Ref.UNLOCK_SPECIAL3)
            Achievements.destroyedPlanet();
        if (Prefs.GetLevel() == 20)
            Achievements.reachedLevel20();

        InitBilling();
    }

    public void Restart()
    {
        // Reruns the whole Awake sequence, which loads scene 1 and the fist scene again, then
        // clears the picture index.
        Awake();
        pic = 0;
    }

    public void GameCenter()
    {
        // When the user is not signed in, this call only starts sign-in; the leaderboard is shown
        // only on a call made while already authenticated.
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate(ProcessAuthentication);
        }
        else
        {
            Social.ShowLeaderboardUI();
        }
    }

    public void ProcessAuthentication(bool status)
    {
    }


    public void Update()
    {
         if (gotoCredits)
         {
             float targetPosition = -1406;
             float smoothMoveTime = 0.4f;
             float toMove = -400;
             float new_pos = Mathf.SmoothDamp(Camera.main.transform.position.y,
                 targetPosition,
                 ref toMove,
                 smoothMoveTime);

             Camera.main.transform.position = new Vector3(Camera.main.transform.position.x,
                                                         new_pos,
                                                         Camera.main.transform.position.z);

             // Volume drops by 0.19 per second, so a volume of 1 reaches 0 after about 5.3 s.
             mainTheme.volume -= Time.deltaTime * 0.19f;

             // The credits GUI appears and the transition stops only when SmoothDamp lands the
             // camera exactly on -1406.
             if (new_pos == -1406)
             {
                 ((GUICredits)(GameObject.Find("CreditsScene").GetComponent(typeof(GUICredits)))).Show(true);
                 gotoCredits = false;
             }
         }
     }

    public void InitBilling()
    {
        // If the biller already exists, its Ready flag decides purchasing at once; otherwise
        // canPurchase stays unchanged until onInitialised runs after Initialise.
        if (Unibiller.biller != null)
        {
            if (Unibiller.biller.Ready)
                canPurchase = true;
            else
                canPurchase = false;
        }
        else
        {
            Unibiller.onBillerReady += onInitialised;
            Unibiller.Initialise();
        }
    }

    public void onInitialised(UnibillState result)
    {
        // SUCCESS_WITH_ERRORS still enables purchases.
        if (result == UnibillState.SUCCESS || result == UnibillState.SUCCESS_WITH_ERRORS)
        {
            canPurchase = true;
        }
        else
        {
            canPurchase = false;
        }
    }

    public void OnSpeedHackDetected()
    {
       Application.Quit();
    }


    public void Store()
    {
        Destroy(GameObject.Find("Felix"));
        Resources.UnloadUnusedAssets();
    }


    public void LoadLevelAndFist()
    {
        Application.LoadLevelAdditive(1);
        LoadFist(Prefs.GetActiveFist());
    }


    /// <summary>
    /// Felix is destroyed before the credits scene loads, and setting gotoCredits makes Update run
    /// the camera move.
    /// </summary>
    public void Credits()
    {
        Destroy(GameObject.Find("Felix"));
        Resources.UnloadUnusedAssets();
        Application.LoadLevelAdditive(2);
        gotoCredits = true;
    }


    public void CloseCredits()
    {
        Destroy(GameObject.Find("CreditsScene"));
        Resources.UnloadUnusedAssets();
        // Loads scene 0 non-additively, which replaces every loaded scene.
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Each PictureN loads its scene additively, hides the credits GUI and records N in pic, so
    /// UnloadPic knows which root object to destroy.
    /// </summary>
    public void Picture1()
    {
        Application.LoadLevelAdditive(3);
        ((GUICredits)(GameObject.Find("CreditsScene").GetComponent(typeof(GUICredits)))).Show(false);
        pic = 1;
    }

    public void ClosePicture1()
    {
        Destroy(GameObject.Find("Pic1Scene"));
    }
    
    public void Picture2()
    {
        Application.LoadLevelAdditive(4);
        ((GUICredits)(GameObject.Find("CreditsScene").GetComponent(typeof(GUICredits)))).Show(false);
        pic = 2;
    }
    
    public void ClosePicture2()
    {
        Destroy(GameObject.Find("Pic2Scene"));
    }

    public void Picture3()
    {
        Application.LoadLevelAdditive(5);
        ((GUICredits)(GameObject.Find("CreditsScene").GetComponent(typeof(GUICredits)))).Show(false);
        pic = 3;
    }

    public void ClosePicture3()
    {
        Destroy(GameObject.Find("Pic3Scene"));
    }


    public void Picture4()
    {
        Application.LoadLevelAdditive(6);
        ((GUICredits)(GameObject.Find("CreditsScene").GetComponent(typeof(GUICredits)))).Show(false);
        pic = 4;
    }

    public void ClosePicture4()
    {
        Destroy(GameObject.Find("Pic4Scene"));
    }

    /// <summary>
    /// Destroys the picture scene recorded in pic, or none if pic is 0, then shows the credits
    /// again.
    /// </summary>
    public void UnloadPic()
    {
        if (pic == 1)
            ClosePicture1();
        else if (pic == 2)
            ClosePicture2();
        else if (pic == 3)
            ClosePicture3();
        else if (pic == 4)
            ClosePicture4();
        
        pic = 0;
        ((GUICredits)(GameObject.Find("CreditsScene").GetComponent(typeof(GUICredits)))).Show(true);
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Destroys any loaded fist before loading the scene for ind. The fist constants map to build
    /// scenes 7 to 11 and 13 to 17, and an index that matches none of them loads nothing.
    /// </summary>
    public void LoadFist(int ind)
    {
        if (GameObject.Find("Fist") != null)
            Destroy(GameObject.Find("Fist"));

        if (ind == Ref.FISTBASE)
            Application.LoadLevelAdditive(7);
        else if (ind == Ref.FISTDIY)
            Application.LoadLevelAdditive(8);
        else if (ind == Ref.FISTBEAR)
            Application.LoadLevelAdditive(9);
        else if (ind == Ref.FISTASTRO)
            Application.LoadLevelAdditive(10);
        else if (ind == Ref.FISTZOMBIE)
            Application.LoadLevelAdditive(11);
        else if (ind == Ref.FIST6)
            Application.LoadLevelAdditive(13);
        else if (ind == Ref.FIST7)
            Application.LoadLevelAdditive(14);
        else if (ind == Ref.FIST8)
            Application.LoadLevelAdditive(15);
        else if (ind == Ref.FIST9)
            Application.LoadLevelAdditive(16);
        else if (ind == Ref.FIST10)
            Application.LoadLevelAdditive(17);

        Resources.UnloadUnusedAssets();
    }

    public void LoadStore()
    {
        if(GameObject.Find("Felix") != null)
        {
            Destroy(GameObject.Find("Felix"));
            Resources.UnloadUnusedAssets();
        }

        Application.LoadLevelAdditive(12);
        guiscore = GameObject.Find("GUISCORE");
        // guiscore is cached here because GameObject.Find does not find inactive objects, so
        // UnloadStore can reactivate it only if LoadStore has run first.
        guiscore.active = false;
    }

    public void UnloadStore()
    {
        if (GameObject.Find("Store") != null)
            Destroy(GameObject.Find("Store"));
        
        ((GUIScore)(GameObject.Find("GUI").GetComponent(typeof(GUIScore)))).enabled = true;
        ((GUIScore)(GameObject.Find("GUI").GetComponent(typeof(GUIScore)))).UpdateMoney();

        guiscore.active = true;
    }

    /// <summary>
    /// Always returns true, whether or not a Felix object existed.
    /// </summary>
    public bool UnloadFelix()
    {
        if (GameObject.Find("Felix") != null)
        {
            Destroy(GameObject.Find("Felix"));
            Resources.UnloadUnusedAssets();
        }

        return true;
    }
}

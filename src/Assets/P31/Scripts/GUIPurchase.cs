/*
 * Drives an in-game store screen. Each OnGUI pass reads the XLoad component's canPurchase flag and
 * a set of purchase-state booleans to decide whether the coin-doubler and restore buttons are
 * shown, then draws a centred status label and a restart button. Start finds scene objects by name
 * and wires the tk2d buttons to PurchaseDoubler and PressRestore, which call Unibiller after
 * InitBilling subscribes the callback methods. Those callbacks change the state flags that later
 * OnGUI passes read. Update refreshes the screen scale factors and the animation timers that the
 * drawing methods use.
 */
using UnityEngine;
using System;
[System.Serializable]
public class GUIPurchase : MonoBehaviour
{
    public GUIStyle priceStyle;
    public Texture storeIcon1;
    public Texture storeIcon2;
    public Texture storeIcon3;
    public Texture heli1;
    public Texture heli2;
    Texture heliOn;
    public Texture heliGold;
    public Texture restartIcon;
    /// <summary>
    /// Vertical positions in a 1000-unit reference height, turned into pixels by multiplying by
    /// heightF; for example, 500 on a 2000-pixel-tall screen gives heightF 2 and a y of 1000
    /// pixels.
    /// </summary>
    public float iconAnchor = 500f;
    public float heliAnchor = 500f;
    public float priceSize;
    [System.NonSerialized]
    public static float HEIGHT = 1000;
    [System.NonSerialized]
    public static float WIDTH = 700;
    /// <summary>
    /// These initial values use Screen when the component is constructed; Update recomputes both
    /// every frame so layout follows resolution changes.
    /// </summary>
    float heightF = Screen.height / HEIGHT;
    float widthF = Screen.width / WIDTH;
    void Start()
    {
        // Start needs objects named XLoad, CoinDoubler, doublerPrice, Restore and NoAds in the
        // scene; GameObject.Find returns null for a missing name and the following member access
        // then throws.
        xload = (XLoad)GameObject.Find("XLoad").GetComponent(typeof(XLoad));
        heliOn = heli1;
        doublerIcon = (tk2dUIItem)GameObject.Find("CoinDoubler").GetComponent(typeof(tk2dUIItem));
        doublerIcon.OnUp += PurchaseDoubler;
        doublerPrice = (TextMesh)GameObject.Find("doublerPrice").GetComponent(typeof(TextMesh));
        // Both buttons start hidden; OnGUI decides on each pass whether to show them.
        doublerIcon.gameObject.active = false;
        restore = (tk2dUIItem)GameObject.Find("Restore").GetComponent(typeof(tk2dUIItem));
        restore.OnUp += PressRestore;
        restore.gameObject.active = false;
        GameObject.Find("NoAds").active = false;
    }
    void Update()
    {
        heightF = Screen.height / HEIGHT;
        widthF = Screen.width / WIDTH;
        // Bobbing offset of up to ±10 reference units, completing one cycle every 2π seconds.
        offsetHeli = Mathf.Sin(Time.time) * 10;
        heliTime += Time.deltaTime;
        // Swaps between the two helicopter frames every 0.1 seconds, so one full two-frame cycle
        // takes 0.2 seconds.
        if (heliTime >= 0.1f)
        {
            heliImg = !heliImg;
            heliTime = 0;
            if (heliImg)
                heliOn = heli1;
            else
                heliOn = heli2;
        }
    }
    float offsetHeli;
    bool heliImg;
    float heliTime;
    public float anchorRestart = 900f;
    XLoad xload;
    void OnGUI()
    {
        // Until XLoad reports that purchasing is possible, both buttons stay hidden and the
        // "Requesting Purchases" label is drawn instead.
        if (xload.canPurchase)
        {
            // While a purchase, restore or result message is active, the buttons are hidden so no
            // second request can be started underneath the message.
            if (!purchasing && !showCancelled && !showComplete && !showFailed && !restoring)
            {
                ActivateDoubler();
                ActivateRestore();
            }
            else
            {
                doublerIcon.gameObject.active = false;
                restore.gameObject.active = false;
            }
        }
        else
        {
            doublerIcon.gameObject.active = false;
            restore.gameObject.active = false;
            onWait();
        }
        // The restart button is drawn in every state except an active purchase.
        if (!purchasing) onRestart();
        onMessage();
    }
    public int GetPurchaseCount(string id)
    {
        // A missing biller is reported as zero purchases, so callers treat the doubler as not
        // owned.
        if (null == Unibiller.biller)
            return 0;
        return Unibiller.biller.getPurchaseHistory(id);
    }

    public virtual void ActivateDoubler()
    {
        // Index 3 of AllPurchasableItems is the doubler, so the list must hold at least four
        // items. The label shows the localized price until a purchase is recorded, then "BOUGHT!",
        // and Prefs.SetCD is written 0 or 1 to match.
        if (GetPurchaseCount(Unibiller.AllPurchasableItems[3].Id) == 0)
        {
            doublerPrice.text = Unibiller.AllPurchasableItems[3].localizedPriceString;
            Prefs.SetCD(0);
        }
        else
        {
            doublerPrice.text = "BOUGHT!";
            Prefs.SetCD(1);
        }
        // This runs on every idle OnGUI event, so the label and the Prefs value are rewritten
        // repeatedly rather than once.
        doublerIcon.gameObject.active = true;
    }
    bool restoring;
    public virtual void ActivateRestore()
    {
        // The restore button is shown only while the doubler has no purchase record; otherwise its
        // active state is left as OnGUI or Start last set it.
        if (GetPurchaseCount(Unibiller.AllPurchasableItems[3].Id) == 0)
        {
            restore.gameObject.active = true;
            Prefs.SetCD(0);
        }
    }
    public virtual void PressRestore()
    {
        // Handlers are subscribed before restoreTransactions so that onTransactionsRestored can
        // receive the result; restoring hides the buttons and shows "Restoring..." until that
        // callback clears it.
        InitBilling();
        restoring = true;
        Unibiller.restoreTransactions();
    }

    public virtual void PurchaseDoubler()
    {
        // A doubler that is already in the purchase history is not bought again; the press is
        // ignored.
        if (GetPurchaseCount(Unibiller.AllPurchasableItems[3].Id) == 0)
        {
            purchasing = true;
            InitBilling();
            Unibiller.initiatePurchase(Unibiller.AllPurchasableItems[3].Id);
        }
    }
    bool purchasing;
    bool showComplete;
    bool showFailed;
    bool showCancelled;
    tk2dUIItem doublerIcon;
    TextMesh doublerPrice;
    tk2dUIItem restore;
    public virtual void onMessage()
    {
        Vector2 size;
        // Only the first true flag, in the order complete, failed, purchasing and restoring, gets
        // a label. Each label is centred by subtracting half its CalcSize width and height from
        // the screen centre.
        if (showComplete)
        {
            priceStyle.fontSize = (int)(priceSize * heightF);
            size = priceStyle.CalcSize(new GUIContent("Success!"));
            GUI.Label(new Rect(Screen.width / 2 - size.x / 2, Screen.height / 2 - size.y / 2, 100, 100), "Success!", priceStyle);
        }
        else if (showFailed)
        {
            priceStyle.fontSize = (int)(priceSize * heightF);
            size = priceStyle.CalcSize(new GUIContent("Failed..."));
            GUI.Label(new Rect(Screen.width / 2 - size.x / 2, Screen.height / 2 - size.y / 2, 100, 100), "Failed...", priceStyle);
        }
        else if (showFailed)
        {
            priceStyle.fontSize = (int)(priceSize * heightF);
            size = priceStyle.CalcSize(new GUIContent("Purchase Cancelled"));
            GUI.Label(new Rect(Screen.width / 2 - size.x / 2, Screen.height / 2 - size.y / 2, 100, 100), "Purchase Cancelled", priceStyle);
        }
        else if (purchasing)
        {
            priceStyle.fontSize = (int)(priceSize * heightF);
            size = priceStyle.CalcSize(new GUIContent("Purchasing..."));
            GUI.Label(new Rect(Screen.width / 2 - size.x / 2, Screen.height / 2 - size.y / 2, 100, 100), "Purchasing...", priceStyle);
        }
        else if (restoring)
        {
            priceStyle.fontSize = (int)(priceSize * heightF);
            size = priceStyle.CalcSize(new GUIContent("Restoring..."));
            GUI.Label(new Rect(Screen.width / 2 - size.x / 2, Screen.height / 2 - size.y / 2, 100, 100), "Restoring...", priceStyle);
        }
    }
    /// <summary>
    /// Draws three store icons centred at 1/6, 1/2 and 5/6 of the screen width, each covered by an
    /// invisible button that buys item 0, 1 or 2. Coin amounts are drawn over each icon and
    /// localized prices are drawn below it.
    /// </summary>
    public virtual void onButtons()
    {
        var b1width = 170f;
        var b1height = 230f;
        // Both icon dimensions scale by widthF, which keeps the 170:230 aspect ratio; at widthF 2
        // each icon is 340 by 460 pixels.
        GUI.DrawTexture(new Rect(Screen.width / 6 - b1width * widthF / 2, iconAnchor * heightF - b1height * widthF / 2, b1width * widthF, b1height * widthF), storeIcon1, ScaleMode.StretchToFill);
        if (GUI.Button(new Rect(Screen.width / 6 - b1width * widthF / 2, iconAnchor * heightF - b1height * widthF / 2, b1width * widthF, b1height * widthF), "", priceStyle)){
            InitBilling();
            Unibiller.initiatePurchase(Unibiller.AllPurchasableItems[0].Id);
        }
        GUI.DrawTexture(new Rect(Screen.width / 2 - b1width * widthF / 2, iconAnchor * heightF - b1height * widthF / 2, b1width * widthF, b1height * widthF), storeIcon2, ScaleMode.StretchToFill);
        if (GUI.Button(new Rect(Screen.width / 2 - b1width * widthF / 2, iconAnchor * heightF - b1height * widthF / 2, b1width * widthF, b1height * widthF), "", priceStyle)){
            InitBilling();
            Unibiller.initiatePurchase(Unibiller.AllPurchasableItems[1].Id);
        }
        GUI.DrawTexture(new Rect(5 * Screen.width / 6 - b1width * widthF / 2, iconAnchor * heightF - b1height * widthF / 2, b1width * widthF, b1height * widthF), storeIcon3, ScaleMode.StretchToFill);
        if (GUI.Button(new Rect(5 * Screen.width / 6 - b1width * widthF / 2, iconAnchor * heightF - b1height * widthF / 2, b1width * widthF, b1height * widthF), "", priceStyle)){
            InitBilling();
            Unibiller.initiatePurchase(Unibiller.AllPurchasableItems[2].Id);
        }
        priceStyle.fontSize = (int)(priceSize * widthF);
        Vector2 size2 = priceStyle.CalcSize(new GUIContent("75000"));
        GUI.Label(new Rect(Screen.width / 6 - size2.x / 2 + 20 * widthF, iconAnchor * heightF - size2.y / 2 + 15 * widthF, 100, 100), "75000", priceStyle);
        size2 = priceStyle.CalcSize(new GUIContent("120000"));
        GUI.Label(new Rect(Screen.width / 2 - size2.x / 2 + 20 * widthF, iconAnchor * heightF - size2.y / 2 + 15 * widthF, 100, 100), "120000", priceStyle);
        size2 = priceStyle.CalcSize(new GUIContent("230000"));
        GUI.Label(new Rect(5 * Screen.width / 6 - size2.x / 2 + 20 * widthF, iconAnchor * heightF - size2.y / 2 + 15 * widthF, 100, 100), "230000", priceStyle);
        size2 = priceStyle.CalcSize(new GUIContent(Unibiller.AllPurchasableItems[0].localizedPriceString));
        GUI.Label(new Rect(Screen.width / 6 - size2.x / 2, iconAnchor * heightF + size2.y + 15 * widthF, 100, 100), Unibiller.AllPurchasableItems[0].localizedPriceString, priceStyle);
        size2 = priceStyle.CalcSize(new GUIContent(Unibiller.AllPurchasableItems[1].localizedPriceString));
        GUI.Label(new Rect(Screen.width / 2 - size2.x / 2, iconAnchor * heightF + size2.y + 15 * widthF, 100, 100), Unibiller.AllPurchasableItems[1].localizedPriceString, priceStyle);
        size2 = priceStyle.CalcSize(new GUIContent(Unibiller.AllPurchasableItems[2].localizedPriceString));
        GUI.Label(new Rect(5 * Screen.width / 6 - size2.x / 2, iconAnchor * heightF + size2.y + 15 * widthF, 100, 100), Unibiller.AllPurchasableItems[2].localizedPriceString, priceStyle);
    }
    
    public virtual void onHeli()
    {
        var hwidth = 180f;
        // With these values the helicopter is 180 by 72 reference units and the gold image is 100
        // by 150; both scale by heightF and move with offsetHeli.
        var hheight = hwidth * 0.4f;
        var gwidth = 100f;
        var gheight = gwidth * 1.5f;
        GUI.DrawTexture(new Rect(5 * Screen.width / 6 - 3 * hwidth * (heightF) / 5, heliAnchor * heightF - hheight * heightF + offsetHeli * heightF, hwidth * (heightF), hheight * heightF), heliOn, ScaleMode.StretchToFill);
        GUI.DrawTexture(new Rect(5 * Screen.width / 6 - gwidth * (heightF) / 2, heliAnchor * heightF + offsetHeli * heightF, gwidth * (heightF), gheight * heightF), heliGold, ScaleMode.StretchToFill);
    }
    public virtual void onWait()
    {
        priceStyle.fontSize = (int)(priceSize * heightF);
        Vector2 size = priceStyle.CalcSize(new GUIContent("Requesting Purchases"));
        GUI.Label(new Rect(Screen.width / 2 - size.x / 2, Screen.height / 2 - size.y / 2, 100, 100), "Requesting Purchases", priceStyle);
    }
    public virtual void onRestart()
    {
        // The restart button is 200 by 120 reference units scaled by widthF, with its bottom edge
        // 25 height units above anchorRestart.
        float widthRS = 200 * widthF;
        var heightRS = 120 * widthF;
        GUI.DrawTexture(new Rect(Screen.width / 2 - widthRS / 2, anchorRestart * heightF - heightRS - 25 * heightF, widthRS, heightRS), restartIcon, ScaleMode.StretchToFill);
        if (GUI.Button(new Rect(Screen.width / 2 - widthRS / 2, anchorRestart * heightF - heightRS - 25 * heightF, widthRS, heightRS), "", priceStyle))
        {
            // Disabling this component stops Update and OnGUI, so the store GUI disappears after
            // XLoad unloads the store.
            xload.UnloadStore();
            enabled = false;
        }

    }
    public virtual void InitBilling()
    {
		Unibiller.onTransactionsRestored += onTransactionsRestored;
		// The anonymous wrappers discard the PurchasableItem argument, so every item's result
		// updates the same flags.
		Unibiller.onPurchaseCancelled += delegate(PurchasableItem item) { onCancelled(); };
		Unibiller.onPurchaseComplete += delegate(PurchasableItem item) { onComplete(); };
		Unibiller.onPurchaseFailed += delegate(PurchasableItem item) { onFailed(); };
    }
    public virtual void onCancelled()
    {
        // Clearing purchasing lets the buttons and the restart button return on the next OnGUI
        // pass.
        purchasing = false;
    }
    public virtual void onComplete(){
        // showComplete keeps the buttons hidden behind "Success!", and ActivateDoubler refreshes
        // the label to "BOUGHT!" once the purchase history counts the item.
        showComplete = true;
        purchasing = false;
        ActivateDoubler();
    }
    public virtual void onFailed()
    {
        showFailed = true;
        purchasing = false;
    }
    public virtual void onTransactionsRestored(bool success)
    {
        // The success argument is not inspected; restoring is cleared and the doubler state
        // re-read whether or not the restore succeeded.
        restoring = false;
        ActivateDoubler();
    }
}

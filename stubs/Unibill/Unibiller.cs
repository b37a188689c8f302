// Stand-in for the Unibill billing plug-in: not the vendor's code; written from the game's calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

// A store item from the inventory file.
public class PurchasableItem
{
	public string Id { get; private set; }
	public string localizedPriceString { get; private set; }
	public PurchasableItem(string id, string price) { Id = id; localizedPriceString = price; }
}

// The biller behind Unibiller.biller.
public class Biller
{
	public bool Ready { get; internal set; }

	// Number of purchases of that item: nothing is ever bought here.
	public int getPurchaseHistory(string id) { return 0; }
}

public static class Unibiller
{
	const string CurrencyKey = "unibill.currency.";
	static PurchasableItem[] items;

	// null until Initialise().
	public static Biller biller { get; private set; }

	public static event Action<UnibillState> onBillerReady;
#pragma warning disable 67 // never raised: no purchase is ever completed or cancelled here
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseComplete;
#pragma warning restore 67
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<bool> onTransactionsRestored;

	// Items of unibillInventory.json (next to the assemblies), in file order.
	public static PurchasableItem[] AllPurchasableItems
	{
		get
		{
			if (items == null)
			{
				var list = new List<PurchasableItem>();
				using (var doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "unibillInventory.json"))))
					foreach (var e in doc.RootElement.GetProperty("items").EnumerateArray())
						list.Add(new PurchasableItem(e.GetProperty("id").GetString(), e.GetProperty("price").GetString()));
				items = list.ToArray();
			}
			return items;
		}
	}

	public static void Initialise()
	{
		if (biller == null) biller = new Biller();
		biller.Ready = true;
		onBillerReady?.Invoke(UnibillState.SUCCESS);
	}

	// No store here: every purchase ends unpaid.
	public static void initiatePurchase(string id)
	{
		onPurchaseFailed?.Invoke(System.Array.Find(AllPurchasableItems, i => i.Id == id));
	}

	// Nothing was ever bought, so nothing is restored.
	public static void restoreTransactions() { onTransactionsRestored?.Invoke(true); }

	// Virtual currencies, kept in PlayerPrefs (saved with them).
	public static decimal GetCurrencyBalance(string currency) { return PlayerPrefs.GetInt(CurrencyKey + currency, 0); }

	public static void CreditBalance(string currency, decimal amount)
	{
		PlayerPrefs.SetInt(CurrencyKey + currency, (int)(GetCurrencyBalance(currency) + amount));
	}

	public static bool DebitBalance(string currency, decimal amount)
	{
		decimal balance = GetCurrencyBalance(currency);
		if (balance < amount) return false;
		PlayerPrefs.SetInt(CurrencyKey + currency, (int)(balance - amount));
		return true;
	}
}

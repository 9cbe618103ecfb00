// Stand-in for the Unibill billing plug-in: answers unpaid. Products come from the Resources text asset
// "unibillInventory" ({ "items": [ { "id", "name", "type" } ] }). A purchase always fails and a
// restore succeeds with nothing restored; only a test's own RecordPurchaseForTest call records a purchase
// (kept in memory only, so no start, setting or file can grant one).
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public enum PurchaseType
{
	Consumable,
	NonConsumable
}

public class PurchasableItem
{
	public string Id { get; private set; }
	public string name { get; private set; }
	public PurchaseType PurchaseType { get; private set; }
	public string receipt { get; internal set; }

	public PurchasableItem(string id, string name, PurchaseType type)
	{
		Id = id;
		this.name = name;
		PurchaseType = type;
		receipt = string.Empty;
	}
}

public static class Unibiller
{
	public static event Action onPurchaseCompleteEvent;
	public static event Action<bool> onTransactionsRestoredEvent;

	static PurchasableItem[] items;
	static readonly Dictionary<string, int> purchaseCounts = new Dictionary<string, int>();

	public static bool Initialised { get; private set; }

	/// <summary>
	/// Here initialising only reads the inventory resource and is finished when the call returns;
	/// the real plug-in sets up a platform store first.
	/// </summary>
	public static void Initialise()
	{
		LoadInventory();
		Initialised = true;
		Debug.Log("Unibill stand-in initialised with " + items.Length + " items");
	}

	public static PurchasableItem[] AllPurchasableItems
	{
		get { return LoadInventory(); }
	}

	public static PurchasableItem GetPurchasableItemById(string id)
	{
		return Array.Find(LoadInventory(), i => i.Id == id);
	}

	public static int GetPurchaseCount(PurchasableItem item)
	{
		int count;
		return item != null && purchaseCounts.TryGetValue(item.Id, out count) ? count : 0;
	}

	public static void initiatePurchase(string id, string developerPayload)
	{
		PurchasableItem item = GetPurchasableItemById(id);
		if (item == null)
		{
			Debug.LogError("Unibill stand-in: unknown purchasable item " + id);
		}
		else
		{
			Debug.Log("Unibill stand-in: purchase of " + id + " failed (no payment in the stand-in)");
		}
	}

	/// <summary>
	/// This answers at once: onTransactionsRestoredEvent(true) fires before the call returns, where
	/// a real store replies later, after asking the platform.
	/// </summary>
	public static void restoreTransactions()
	{
		Debug.Log("Unibill stand-in: restore finished, nothing to restore");
		if (onTransactionsRestoredEvent != null)
		{
			onTransactionsRestoredEvent(true);
		}
	}

	public static void RecordPurchaseForTest(string id)
	{
		PurchasableItem item = GetPurchasableItemById(id);
		if (item == null)
		{
			throw new ArgumentException("Unknown purchasable item " + id);
		}
		purchaseCounts[id] = GetPurchaseCount(item) + 1;
		item.receipt = "test-receipt-" + id;
		if (onPurchaseCompleteEvent != null)
		{
			onPurchaseCompleteEvent();
		}
	}

	static PurchasableItem[] LoadInventory()
	{
		if (items != null)
		{
			return items;
		}
		List<PurchasableItem> list = new List<PurchasableItem>();
		TextAsset inventory = Resources.Load<TextAsset>("unibillInventory");
		if (inventory == null)
		{
			Debug.LogError("Unibill stand-in: no unibillInventory resource");
		}
		else
		{
			using (JsonDocument doc = JsonDocument.Parse(inventory.text))
			{
				foreach (JsonElement e in doc.RootElement.GetProperty("items").EnumerateArray())
				{
					list.Add(new PurchasableItem(e.GetProperty("id").GetString(), e.GetProperty("name").GetString(),
						(PurchaseType)Enum.Parse(typeof(PurchaseType), e.GetProperty("type").GetString())));
				}
			}
		}
		items = list.ToArray();
		return items;
	}
}

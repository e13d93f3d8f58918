// Stand-in for the Unibill billing plug-in: the store is ready at once, knows every product id and never takes payment.
using System;

public enum UnibillState
{
	SUCCESS
}

public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchasableItem> onPurchaseComplete;
	public static event Action<bool> onTransactionsRestored;

	public static void Initialise(object runtimeProducts)
	{
		if (onBillerReady != null)
			onBillerReady(UnibillState.SUCCESS);
	}

	public static PurchasableItem GetPurchasableItemById(string id) => new PurchasableItem(id);

	/// <summary>The purchase is never paid, so it never completes.</summary>
	public static void initiatePurchase(string productId)
	{
	}

	/// <summary>Nothing was ever bought, so the restore succeeds with no purchases.</summary>
	public static void restoreTransactions()
	{
		if (onTransactionsRestored != null)
			onTransactionsRestored(true);
	}

	/// <summary>Test only: completes a paid purchase of the product.</summary>
	public static void CompletePurchaseForTest(string productId)
	{
		if (onPurchaseComplete != null)
			onPurchaseComplete(GetPurchasableItemById(productId));
	}
}

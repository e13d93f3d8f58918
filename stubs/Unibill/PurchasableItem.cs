// Stand-in for the Unibill billing plug-in: a store product, titled from the last segment of its id.
using System.Globalization;

public class PurchasableItem
{
	public readonly string name;
	public readonly string localizedTitle;
	public readonly string localizedPriceString = "$0.99";

	internal PurchasableItem(string id)
	{
		name = id;
		string words = id.Substring(id.LastIndexOf('.') + 1).Replace('_', ' ');
		localizedTitle = CultureInfo.InvariantCulture.TextInfo.ToTitleCase(words);
	}
}

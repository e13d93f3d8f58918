// Stand-in for the Google Analytics v4 plug-in: the hit builders.
using System;
using System.Collections.Generic;
using System.Globalization;

public abstract class HitBuilder<T> where T : HitBuilder<T>
{
	internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();

	protected HitBuilder(string hit)
	{
		fields["hit"] = hit;
	}

	protected T set(string name, object value)
	{
		// Every value is kept here as an invariant-culture string, so SetEventValue(5) stores "5";
		// the plug-in's builders keep each field typed, such as the event value as a long.
		fields[name] = Convert.ToString(value, CultureInfo.InvariantCulture);
		return (T)this;
	}

	public T SetCustomDimension(int index, string value) => set("cd" + index, value);
}

public class EventHitBuilder : HitBuilder<EventHitBuilder>
{
	public EventHitBuilder() : base("event") { }

	public EventHitBuilder SetEventCategory(string category) => set("category", category);

	public EventHitBuilder SetEventAction(string action) => set("action", action);

	public EventHitBuilder SetEventLabel(string label) => set("label", label);

	public EventHitBuilder SetEventValue(long value) => set("value", value);
}

public class TransactionHitBuilder : HitBuilder<TransactionHitBuilder>
{
	public TransactionHitBuilder() : base("transaction") { }

	public TransactionHitBuilder SetTransactionID(string id) => set("id", id);

	public TransactionHitBuilder SetAffiliation(string affiliation) => set("affiliation", affiliation);

	public TransactionHitBuilder SetRevenue(double revenue) => set("revenue", revenue);

	public TransactionHitBuilder SetTax(double tax) => set("tax", tax);

	public TransactionHitBuilder SetShipping(double shipping) => set("shipping", shipping);

	public TransactionHitBuilder SetCurrencyCode(string code) => set("currency", code);
}

public class AppViewHitBuilder : HitBuilder<AppViewHitBuilder>
{
	public AppViewHitBuilder() : base("screen") { }

	public AppViewHitBuilder SetScreenName(string name) => set("screen", name);
}

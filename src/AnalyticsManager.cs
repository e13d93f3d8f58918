/*
 * Wraps a GoogleAnalyticsV4 component behind one persistent static instance and turns game calls
 * into event, transaction and screen hits. Every hit carries the device identifier as a custom
 * dimension, so reports can be grouped per device. Awake keeps the first instance alive across
 * scene loads and deactivates any later copy, so a duplicate never reaches Start. Start opens the
 * session; the Register methods send individual hits and forceSendData asks the plugin to dispatch
 * them at once.
 */
using UnityEngine;
public class AnalyticsManager : MonoBehaviour
{
    private enum CustomDimensions {
        /// <summary>
        /// The numeric value is the dimension index passed to SetCustomDimension, so it must match
        /// the index configured for the analytics property.
        /// </summary>
        UserID = 2,
    }
	public bool debug = false;
	public GoogleAnalyticsV4 googleAnalytics;
	public static AnalyticsManager instance = null;
	
	// Do an awake instead of start to make sure the google object is alive before firing events
	void Awake()
	{
        if (instance == null)
        {
    		instance = this;
			DontDestroyOnLoad(gameObject);
			return;
        }
		gameObject.SetActive(false);
	}

	void Start()
	{		
		googleAnalytics.StartSession();
	}


	public void RegisterEvent(string category, string action, string label)
	{
		googleAnalytics.LogEvent (
			new EventHitBuilder()
			.SetEventCategory(category)
			.SetEventAction(action)
			.SetEventLabel(label)
            .SetCustomDimension((int)CustomDimensions.UserID, SystemInfo.deviceUniqueIdentifier)
		);

		if(debug) Debug.Log ("GoogleAnalytics Registered Event " + label);
	}

    /// <summary>
    /// Same as the three-argument overload but also attaches an integer event value, for example a
    /// count or an amount tied to the label.
    /// </summary>
    public void RegisterEvent(string category, string action, string label, int labelValue)
    {
        googleAnalytics.LogEvent(
            new EventHitBuilder()
            .SetEventCategory(category)
            .SetEventAction(action)
            .SetEventLabel(label)
            .SetEventValue(labelValue)
            .SetCustomDimension((int)CustomDimensions.UserID, SystemInfo.deviceUniqueIdentifier)
        );

        if (debug) Debug.Log("GoogleAnalytics Registered Event " + label + " with Value " + labelValue);
    }
	
	/// <summary>
	/// Tax and shipping are always sent as zero, so the reported revenue is the only amount; iso is
	/// passed through as the currency code.
	/// </summary>
	public void RegisterTransaction(string transactionID, string affiliation, double revenue, string iso)
	{
		googleAnalytics.LogTransaction(
			new TransactionHitBuilder()
			.SetTransactionID(transactionID)
			.SetAffiliation(affiliation)
			.SetRevenue(revenue)
			.SetTax(0)
			.SetShipping(0)
			.SetCurrencyCode(iso)
            .SetCustomDimension((int)CustomDimensions.UserID, SystemInfo.deviceUniqueIdentifier));
	}

	public void RegisterScreen(string menu)
	{
		
		googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName(menu)
            .SetCustomDimension((int)CustomDimensions.UserID, SystemInfo.deviceUniqueIdentifier));

		if(debug) Debug.Log ("GoogleAnalytics Registered Screen " + menu);
	}

	public void forceSendData()
	{
		googleAnalytics.DispatchHits();

		if(debug) Debug.Log ("GoogleAnalytics Dispatch Hits");
	}

}

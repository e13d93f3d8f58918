// Stand-in for the Google Analytics v4 plug-in: keeps the hits it is given.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	/// <summary>Each hit's fields by name; "hit" is event, transaction or screen.</summary>
	public readonly List<Dictionary<string, string>> hits = new List<Dictionary<string, string>>();
	public bool sessionStarted;

	public void StartSession() => sessionStarted = true;

	public void LogEvent(EventHitBuilder builder) => hits.Add(builder.fields);

	public void LogTransaction(TransactionHitBuilder builder) => hits.Add(builder.fields);

	public void LogScreen(AppViewHitBuilder builder) => hits.Add(builder.fields);

	public void DispatchHits()
	{
	}
}

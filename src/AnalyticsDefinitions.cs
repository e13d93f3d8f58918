/*
 * Defines the string constants used as analytics event categories and actions, matching the
 * category and action parameters of AnalyticsManager.RegisterEvent.
 */
using UnityEngine;

public class AnalyticsDefinitions {

    public const string Category_Flow = "Flow";
    public const string Category_Ingame = "Ingame";
    public const string Category_Iaps = "IAPs";
    public const string Category_Engagement = "Engagement";
    /// <summary>
    /// Nothing here ties an action to a particular category, so callers pick the pairing at each
    /// call.
    /// </summary>
    public const string Action_Press_Menu_Button = "Press Menu Button";
    public const string Action_Press_Options_Button = "Press Options Button";
    public const string Action_Press_Shop_Button = "Press Shop Button";
    public const string Action_Transaction = "Transaction";
    public const string Action_Visit_Area = "Visit Area";
    public const string Action_Ride_Animal = "Ride Animal";
    public const string Action_Use_Utility = "Use Utility";
    public const string Action_Social_Interaction = "Social Interaction";
}

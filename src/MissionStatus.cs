/// <summary>
/// Saved as an int, and the cloud merge keeps the higher value, so the order runs from not active
/// to finished.
/// </summary>
public enum MissionStatus
{
	NotActive,
	NotResolved,
	Finnished
}

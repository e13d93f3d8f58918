/// <summary>
/// Cloud state as stored in ProfileData.cloudEnabled: 0 unset, 1 off, 2 on (same values as ProfileManager.Configuration).
/// </summary>
public enum ProfileStatus
{
	unknown = 0,
	enabled = 1,
	completed = 2
}

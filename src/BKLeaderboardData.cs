/// <summary>
/// One leaderboard entry as the service returned it.
/// </summary>
public class BKLeaderboardData
{
	public string leaderboardID;
	public long score;
	public string name;
}

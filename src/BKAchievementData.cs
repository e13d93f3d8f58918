/// <summary>
/// Holds one achievement's id, type and step counts. The progress accessors read and write
/// completedSteps as a raw count, neither scaled by numberOfSteps nor clamped.
/// </summary>
public class BKAchievementData
{
    public string id;
    public double completedSteps;
    public double numberOfSteps;
    public BKAchievementType type;

    public BKAchievementData()
    {
        this.id = null;
        this.completedSteps = 0;
        // A new instance starts with zero of 100 steps and no id.
        this.numberOfSteps = 100;
        this.type = BKAchievementType.UNLOCKABLE;
    }

    public double getProgress()
    {
        return this.completedSteps;
    }

    public void setProgress(double value)
    {
        this.completedSteps = value;
    }
}

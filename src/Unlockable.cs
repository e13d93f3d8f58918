/// <summary>
/// A contract of two calls: one unlocks, one asks whether still locked.
/// </summary>
public interface Unlockable
{
	void unlock();
	bool isLocked();
}

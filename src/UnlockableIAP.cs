/// <summary>
/// Gives an in-app purchase a private lock flag, set by unlock and read by isLocked.
/// </summary>
public abstract class UnlockableIAP : IAP, Unlockable
{
	private bool locked {
		get;
		set;
	}

	public void unlock() {
		locked = true;
	}

	public bool isLocked() {
		return locked;
	}
}

using UnityEngine;

/// <summary>
/// Base of the game's managers: one instance per scene, reached through Instance. Instance is set in
/// Awake, or found among the scene's objects when it is read before that Awake has run.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (T)FindObjectOfType(typeof(T));
			}
			return _instance;
		}
	}

	private void Awake()
	{
		_instance = this as T;
		onAwake();
	}

	protected virtual void onAwake()
	{
	}
}

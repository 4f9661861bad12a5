/*
 * Lazily creates one hidden host object that survives scene loads, so code that is not a
 * MonoBehaviour can start coroutines, and offers a wait measured in unscaled real time.
 */
using System.Collections;
using UnityEngine;

public class CoroutineHelper : MonoBehaviour
{
	private static CoroutineHelper _instance;
	public static CoroutineHelper Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject container = new GameObject();
				_instance = container.AddComponent<CoroutineHelper>();
				container.name = "CoroutineHelper";
				DontDestroyOnLoad(container);
			}
			return _instance;
		}
	}

	public static IEnumerator WaitForRealSeconds(float time)
	{
		float start = Time.realtimeSinceStartup;
		// A zero or negative time ends the wait without yielding at all.
		while (Time.realtimeSinceStartup < start + time)
		{
			yield return null;
		}
	}
}

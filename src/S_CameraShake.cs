using UnityEngine;

/// <summary>
/// Shakes the race camera round its rest position; the camera's parent does the following.
/// </summary>
public class S_CameraShake : MonoBehaviour
{
	public static S_CameraShake _instance;
	Vector3 Restposition;
	float Shaketime;
	float Shakestrength;

	void Awake()
	{
		_instance = this;
		Restposition = transform.localPosition;
	}

	/// <summary>
	/// Shakes for time seconds by up to strength on each axis; a new call replaces the running one.
	/// </summary>
	public void Shake(float time, float strength)
	{
		Shaketime = time;
		Shakestrength = strength;
	}

	void LateUpdate()
	{
		if (Shaketime <= 0)
		{
			return;
		}
		Shaketime -= Time.deltaTime;
		if (Shaketime > 0)
		{
			transform.localPosition = Restposition + new Vector3(Random.Range(-Shakestrength, Shakestrength), Random.Range(-Shakestrength, Shakestrength), 0f);
		}
		else
		{
			transform.localPosition = Restposition;
		}
	}
}

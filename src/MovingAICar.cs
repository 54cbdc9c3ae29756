using UnityEngine;

/// <summary>
/// A traffic vehicle: drives along the road, is pushed aside on a crash, and goes back to the
/// vehicle pool once the rider has left it behind.
/// </summary>
public class MovingAICar : MonoBehaviour
{
	public GameObject Bodyobj;
	public float speed = 20f;
	public float Crashpushspeed = 10f;
	public float Pooldistance = 50f;
	public int Crashdirection;
	public bool IsCrashed;
	/// <summary>
	/// Set for the left lanes in two-way traffic: the car drives toward the rider.
	/// </summary>
	public bool Istwoway;
	Rigidbody _Carrigidbody;
	int Bodylayer;

	void Awake()
	{
		_Carrigidbody = GetComponent<Rigidbody> ();
		Bodylayer = Bodyobj.layer;
	}

	void FixedUpdate()
	{
		if (Gamecontrol.Gamestopnow)
		{
			return;
		}
		if (IsCrashed)
		{
			_Carrigidbody.velocity = Vector3.right * Crashdirection * Crashpushspeed;
		}
		else
		{
			_Carrigidbody.velocity = Vector3.forward * (Istwoway ? -speed : speed);
		}
		if (transform.position.z < Gamecontrol.Obj.transform.position.z - Pooldistance)
		{
			Backtopool ();
		}
	}

	void Backtopool()
	{
		IsCrashed = false;
		Istwoway = false;
		Bodyobj.layer = Bodylayer;
		Bodyobj.SetActive (true);
		AIvehilcecontrol.Obj.Poolvehicles.Add (gameObject);
		gameObject.SetActive (false);
	}

	public void Resetrigidbody()
	{
		_Carrigidbody.velocity = Vector3.zero;
	}

	public void Makecrashfalse()
	{
		IsCrashed = false;
	}
}

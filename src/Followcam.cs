using UnityEngine;

public class Followcam : MonoBehaviour
{
	public float Distance;
	public float Height;
	public GameObject Playeobj;

	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		Vector3 pos = Playeobj.transform.position;
		pos.z -= Distance;
		pos.y += Height;
		transform.position = pos;
	}
}

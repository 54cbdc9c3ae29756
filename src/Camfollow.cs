/*
 * Places a chase camera behind the player bike every frame and switches between three views: a
 * close follow, a higher and wider follow, and a first-person view attached to the player's view
 * object. Start gets the player and its Gamecontrol from the static Gamecontrol.Obj, which
 * Createplayer assigns in Awake. Checkcamveiew moves the view index forward and applies the
 * matching setup, and LateUpdate reads that index to place the camera. A forward raycast from the
 * camera also extends the track when it hits an object tagged Attachtrack.
 */
using UnityEngine;

public class Camfollow : MonoBehaviour
{
	public GameObject Player;
	public float Height = 2f;
	public float Distance = 5f;
	public Animator Cameranim;
	public static Camfollow Obj;
	public Camera _Camobj;
    private Gamecontrol Gamecontrolref;
    public GameObject Boostereffect;
	/// <summary>
	/// 1 is the close follow, 2 the high follow and 3 first-person. LateUpdate and Checkcamveiew
	/// depend on this range.
	/// </summary>
	public int Camviewvalue = 1;
    private Vector3 pos;
    private float xrot;
    private int Fieldofview;
    private Vector3 rot;
    private RaycastHit hit;

    private void Awake()
    {
        Obj = this;
    }
    void Start()
	{
            if (Gamecontrol.Obj)
            {
                Player = Gamecontrol.Obj.gameObject;
                Gamecontrolref = Gamecontrol.Obj;
            }
            // Camview1 dereferences Gamecontrolref, so Gamecontrol.Obj must have been found above.
            Camviewvalue = 1;
            Camview1();
            Boostereffect.SetActive(false);
    }
	void LateUpdate()
	{
        pos = Player.transform.position;
        pos.y += Height;
        pos.z -= Distance;
        // View 1 follows the player's x, while view 2 stays centred at x 0. For example, a player
        // at (3, 0, 100) with view 2's Height 5 and Distance 12.5 gives a camera at (0, 5, 87.5).
        if (Camviewvalue != 1)
        {
            pos.x = 0f;
        }
        else
        {
            pos.x = Player.transform.position.x;
        }
        // In view 3 the camera is parented to the first-person object and moves with it, so no
        // world position is written.
        if (Camviewvalue != 3)
        {
            transform.position = pos;
        }
        // The ray reaches 50 units along world +z. A hit on an Attachtrack marker asks Loopcontrol
        // for more track and then hides the marker, so it fires only once while it stays inactive.
        if (Physics.Raycast(transform.position, Vector3.forward, out hit, 50))
        {
            if (hit.transform.tag == "Attachtrack")
            {
                Loopcontrol.Obj.Addtracknow();
                hit.transform.gameObject.SetActive(false);
            }
        }
    }

	void Camview1()
	{
        xrot = 3f;
        Height = 1.5f;
        Distance = 5.5f;
        Fieldofview = 50;
        _Camobj.fieldOfView = Fieldofview;

        // Zeroing the angles first leaves a pure downward pitch of xrot degrees, with no yaw or
        // roll carried over from view 3.
        transform.eulerAngles = Vector3.zero;
        rot = transform.eulerAngles;
        rot.x = xrot;
        transform.eulerAngles = rot;

        Gamecontrolref.Playeranim.gameObject.SetActive(true);
        Gamecontrolref.Playerhands.gameObject.SetActive(false);
        if(Gamecontrolref.Showhandle)
        {
            Gamecontrolref.Bikemainbody.SetActive(true);
            Gamecontrolref.Bikehandleobj.SetActive(false);
        }
        Gamecontrolref.Bikebodyobj.transform.localPosition = Vector3.zero;
        // Unparenting reverses Camview3, so the world position set in LateUpdate takes effect
        // again.
        transform.parent = null;
    }
	void Camview2()
	{
        xrot = 9f;
        Height = 5f;
        Distance = 12.5f;
        Fieldofview = 40;
        _Camobj.fieldOfView = Fieldofview;


        transform.eulerAngles = Vector3.zero;
        rot = transform.eulerAngles;
        rot.x = xrot;
        transform.eulerAngles = rot;

        Gamecontrolref.Playeranim.gameObject.SetActive(true);
        Gamecontrolref.Playerhands.gameObject.SetActive(false);
        if (Gamecontrolref.Showhandle)
        {
            Gamecontrolref.Bikemainbody.SetActive(true);
            Gamecontrolref.Bikehandleobj.SetActive(false);
        }
        Gamecontrolref.Bikebodyobj.transform.localPosition = Vector3.zero;
        transform.parent = null;
    }
	public void Checkcamveiew()
	{
		// The view cycles 1, 2, 3 and then back to 1.
		if (Camviewvalue < 3)
		{
			Camviewvalue += 1;
        }
        else 	{ Camviewvalue = 1; }
		
		if (Camviewvalue == 1){ Camview1(); }
		else if (Camviewvalue == 2) { Camview2(); }
		else {Camview3();}
    }
    void Camview3()
	{
        xrot = 4.5f;
        Fieldofview = 40;
        _Camobj.fieldOfView = Fieldofview;
        // rot still holds the y and z stored by the previous setup, but the local angles set below
        // replace the rotation once the camera is parented.
        rot.x = xrot;
        transform.eulerAngles = rot;
        transform.parent = Gamecontrolref.Fpsviewobj.transform;
        Gamecontrolref.Playeranim.gameObject.SetActive(false);
        Gamecontrolref.Playerhands.gameObject.SetActive(true);
        if (Gamecontrolref.Showhandle)
        {
            Gamecontrolref.Bikemainbody.SetActive(false);
            Gamecontrolref.Bikehandleobj.SetActive(true);
        }

        Gamecontrolref.Bikebodyobj.transform.localPosition = Gamecontrolref.Fpsviewpos;
        // A zero local offset and zero local rotation put the camera exactly on the first-person
        // object.
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;
        // Entering first-person closes the camera help panel and records the Camhelp key in
        // PlayerPrefs if it is not there yet.
        if (UIcontrol.Obj.Camerahelpobj.activeSelf)
        {
            UIcontrol.Obj.Camerahelpobj.SetActive(false);
			if (!PlayerPrefs.HasKey("Camhelp")){PlayerPrefs.SetString("Camhelp", "true");}
        }   
    }
}

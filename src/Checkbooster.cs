/*
 * Keeps a booster pickup ahead of the player and recycles it. Each enable starts a check that runs
 * after 1 second and then every 2 seconds. Once the booster is more than 50 units ahead, it is
 * driven along +z at 25 units per second. Once it falls 50 units behind, it deactivates itself and
 * stops checking. While Gamecontrol.Gamestopnow is set, the body is held kinematic.
 */
using UnityEngine;


public class Checkbooster : MonoBehaviour
{
    public Rigidbody _Currentboosterrigidbody;
    private bool Movenow;
    private GameObject Playerobj;
    private Vector3 currentpos;
    private Vector3 Playerpos;

    void Start()
    {
        if(Gamecontrol.Obj)
        {
            Playerobj = Gamecontrol.Obj.gameObject;
        }
    }
    private void OnEnable()
    {
        Movenow = false;
        InvokeRepeating("CheckPlayerDistance", 1f, 2f);
    }
    void LateUpdate()
    {
        if (Gamecontrol.Gamestopnow)
        {
            _Currentboosterrigidbody.isKinematic = true;
            return;
        }
        else
        {
            _Currentboosterrigidbody.isKinematic = false;
        }

        if (Movenow)
        {
            // The velocity is set again every frame so the booster keeps a steady speed.
            _Currentboosterrigidbody.velocity = Vector3.forward * 25;
        }
    }
    void CheckPlayerDistance()
    {
        currentpos = transform.position;
        Playerpos = Playerobj.transform.position;
        if (currentpos.z<Playerpos.z-50) 
        {
            CancelInvoke("CheckPlayerDistance");
            this.gameObject.SetActive(false);
        }
        if (currentpos.z>Playerpos.z+50)
        {
            Movenow = true;
        }
    }

}

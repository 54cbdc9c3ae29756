/*
 * Shows a random subset of coins each time the set is enabled and keeps the set drifting ahead of
 * the player. Resetelements, called from OnEnable, hides every coin, reveals and restarts the
 * first few, and starts a periodic distance check. That check moves the set along +z at 25 units
 * per second while it is more than 100 units ahead. Once the set is within 50 units, the check
 * stops and Disableanimators freezes it. Gamecontrol.Gamestopnow also freezes the rigidbody.
 */
using UnityEngine;

public class Coinset : MonoBehaviour
{
    public GameObject[] Allcoins;
    public Animator[] Allanimators;
    private GameObject Playerobj;
    public Rigidbody _Coinsetrigidbody;
    private bool Movenow;
    private Vector3 currentpos;
    private Vector3 Playerpos;
    public float Scalefactor = 1;

    // Use this for initialization
    void Start()
    {
        if (Gamecontrol.Obj)
        {
            Playerobj = Gamecontrol.Obj.gameObject;
        }

    }
    void LateUpdate()
    {
        if (Gamecontrol.Gamestopnow)
        {
            _Coinsetrigidbody.isKinematic = true;
            return;
        }
        else
        {
            _Coinsetrigidbody.isKinematic = false;
        }

        if (Movenow)
        {
            _Coinsetrigidbody.velocity = Vector3.forward * 25;
        }
    }
    private void OnEnable()
    {
        Resetelements();
    }
    public void Resetelements()
    {
        for (int j = 0; j < Allcoins.Length; j++)
        {
            // A zero scale hides a coin while its object stays active.
            Allcoins[j].transform.localScale = Vector3.zero;
        }
        // Random.Range is evaluated again at each loop test. Its integer upper bound is exclusive,
        // so each test compares i with a fresh value from 2 to Length minus 1. Allanimators needs
        // entries for every index used here.
        for (int i = 0; i < Random.Range(2, Allcoins.Length); i++)
        {
           
            Allcoins[i].transform.localScale = Vector3.one*Scalefactor;
            Allanimators[i].enabled = true;
            Allanimators[i].Rebind();
        }
        Movenow = false;
        _Coinsetrigidbody.isKinematic = false;
        // OnEnable comes back here after each reuse, which restarts the check that the distance
        // test cancelled.
        InvokeRepeating("CheckPlayerDistance", 1f, 2f);
    }
    public void Disableanimators()
    {
        for (int i = 0; i < Allanimators.Length; i++)
        {
            Allanimators[i].enabled = false;
        }
        _Coinsetrigidbody.isKinematic = true;
        Movenow = false;
    }
    void CheckPlayerDistance()
    {
        currentpos = transform.position;
        Playerpos = Playerobj.transform.position;
        // Between 50 and 100 units ahead, neither branch runs, so Movenow keeps its previous
        // value.
        if (currentpos.z < Playerpos.z +50)
        {
            CancelInvoke("CheckPlayerDistance");
            Disableanimators();
        }
        if (currentpos.z > Playerpos.z + 100)
        {
            Movenow = true;
        }
    }

}

/*
 * Loads the selected player bike at this position in Awake (Bikeindexvalue 0 loads
 * Sportbike1_New), strips any AIcontrol and registers its Gamecontrol as Gamecontrol.Obj.
 */
using UnityEngine;

public class Createplayer : MonoBehaviour
{
	void Awake()
	{
        GameObject Clone = Instantiate(Resources.Load("Sportbike" + (Upgradepage.Bikeindexvalue + 1) + "_New") as GameObject,transform.position ,Quaternion.identity);
        Clone.name ="Player";
        if (Clone.GetComponent<AIcontrol>()) Destroy(Clone.GetComponent<AIcontrol>());
        if (Clone.GetComponent<Gamecontrol>()) Gamecontrol.Obj = Clone.GetComponent<Gamecontrol>();
    }
}

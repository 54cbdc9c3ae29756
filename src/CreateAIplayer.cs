/*
 * Spawns an AI rival bike at this object's position in multiplayer or mission mode. The first
 * mission (level 0, not multiplayer) loads Sportbike1_AI. In every other case a prefab from
 * Sportbike1_AI to Sportbike6_AI is picked at random. Any Gamecontrol on the clone is destroyed so
 * the clone is not taken for the player, and its AIcontrol is published through AIcontrol.Obj.
 */
using UnityEngine;

public class CreateAIplayer : MonoBehaviour
{
    public static CreateAIplayer instance;
    public GameObject Aiplayerobj;
    public int i;
    public int randNum;
    // Use this for initialization
    void Start()
    {
        instance = this;
        if (Menupage.IsMultiplayer || Menupage.Missionmode)
        {
            if (Missionselectionpage.currentLvlNum == 0 && !Menupage.IsMultiplayer)
            {
                GameObject Clone = Instantiate(Resources.Load("Sportbike1_AI") as GameObject, transform.position, Quaternion.identity);
                Clone.name = "AIPlayer1";
                if (Clone.GetComponent<Gamecontrol>()) Destroy(Clone.GetComponent<Gamecontrol>());
                if (Clone.GetComponent<AIcontrol>()) AIcontrol.Obj = Clone.GetComponent<AIcontrol>();
                Aiplayerobj = Clone;
            }
            else
            {
                // The integer upper bound is exclusive, so randNum is between 1 and 6.
                randNum = Random.Range(1, 7);
                GameObject Clone2 = Instantiate(Resources.Load("Sportbike" + randNum + "_AI") as GameObject, transform.position, Quaternion.identity);
                // i is not changed here, so the name uses its serialized value.
                Clone2.name = "AIPlayer" + i;
                if (Clone2.GetComponent<Gamecontrol>()) Destroy(Clone2.GetComponent<Gamecontrol>());
                if (Clone2.GetComponent<AIcontrol>()) AIcontrol.Obj = Clone2.GetComponent<AIcontrol>();
                Aiplayerobj = Clone2;
            }
        }
        
    }

    public void InstantiateAIVehicle()
    {
        // Range(1, 11) gives 1 to 10, so this loads a prefab from Sportbike1_AI to Sportbike10_AI.
        // The clone is not registered anywhere.
        GameObject Clone = Instantiate(Resources.Load("Sportbike" + Random.Range(1, 11) + "_AI") as GameObject, transform.position, Quaternion.identity);
        Clone.name = "AIPlayer" + i;
    }

}

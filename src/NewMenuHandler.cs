using UnityEngine;

/// <summary>
/// Holds references to the menu page objects for other scripts via _instance.
/// </summary>
public class NewMenuHandler : MonoBehaviour {
	public static NewMenuHandler _instance;
	public GameObject MenuPage, modeSelectionPage, MultiPlayerPage, singlePlayer;

	void Awake()
	{
		_instance = this;
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}

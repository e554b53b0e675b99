using UnityEngine;

public class GameManager : MonoBehaviour {
	
	//private 
	private GameObject 					pf_Player;

	// Use this for initialization
	void Start () {
	}
	
	void Awake () {
		// Set in Awake so the cap is in place before any Start runs.
		Application.targetFrameRate = 60;
	}
	
	// Update is called once per frame
	void Update () {

	}
}

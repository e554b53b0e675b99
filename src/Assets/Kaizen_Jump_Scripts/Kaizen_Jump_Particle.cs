using UnityEngine;

/// <summary>
/// Start and Update are both empty, so this component adds no behaviour of its own.
/// </summary>
public class Kaizen_Jump_Particle : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

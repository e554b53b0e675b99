using UnityEngine;

public class Landscape : MonoBehaviour {

	//Landscape
	public AudioClip	m_Landing;
	public AudioClip	m_Walking;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void PlayLanding() {
		// Both methods swap the clip on one AudioSource, so each call cuts off the other sound.
		audio.clip = m_Landing;
		audio.Play();
	}

	public void PlayWalking() {
		audio.clip = m_Walking;
		audio.Play();
	}

}

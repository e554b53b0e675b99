/*
 * Plays a short dispersal burst. Every 2 frames it moves the strip offset to age/2 cells, and once
 * age reaches 8 it destroys itself; SetRotation turns the display child with the same formula as
 * the jump projectile.
 */
using UnityEngine;

public class Particle_Kaizen_Jump_Dispurse : MonoBehaviour {

	private const int c_iAnimationRate = 2;

	public GameObject pF_DisplayTexture;

	private int m_iBirthFrame = 0;
	private int m_iCurrentFrame = 0;

	private int m_iPrevAnimFrame = 0;

	// Use this for initialization
	void Start () {
		m_iBirthFrame = Time.frameCount;
		m_iPrevAnimFrame = 0;
	}
	
	// Update is called once per frame
	void Update () {

		m_iCurrentFrame = Time.frameCount - m_iBirthFrame;
		
		if (m_iCurrentFrame >= m_iPrevAnimFrame + c_iAnimationRate)
		{
			if (m_iCurrentFrame >= 8)
			{
				Destroy(gameObject);
			}
			else
			{
				// Ages 2, 4 and 6 show cells 1, 2 and 3, at offsets 0.25, 0.5 and 0.75; before age
				// 2 the material keeps its initial offset.
				pF_DisplayTexture.renderer.material.mainTextureOffset = new Vector2(0.25f * (m_iCurrentFrame / c_iAnimationRate), 0);
				
				m_iPrevAnimFrame += c_iAnimationRate;
			}
		}
	}

	public void SetRotation(float a_Rotation)
	{
		pF_DisplayTexture.transform.RotateAround(transform.position, new Vector3(0,0,1), (Mathf.PI * 2 - a_Rotation) * Mathf.Rad2Deg);
	}
}

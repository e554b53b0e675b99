/*
 * Plays the Stand projectile's dispersal burst. SetFacingDirection sets the strip scale, the first
 * cell and a 0.125 sideways shift of the display child toward the facing side. Update then
 * advances the cell every 2 frames and destroys the object once its age reaches 8.
 */
using UnityEngine;

public class Particle_Kaizen_Stand_Dispurse : MonoBehaviour {

	private const int c_iAnimationRate = 2;
	
	public GameObject pF_DisplayTexture;
	
	private int m_iBirthFrame = 0;
	private int m_iCurrentFrame = 0;

	private int m_iPrevAnimFrame = 0;

	private bool m_bMovingRight = true;
	
	// Use this for initialization
	void Start () 
	{
		m_iBirthFrame = Time.frameCount;
		m_iPrevAnimFrame = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		m_iCurrentFrame = Time.frameCount - m_iBirthFrame;
		
		if (m_iCurrentFrame >= m_iPrevAnimFrame + c_iAnimationRate)
		{
			if (m_iCurrentFrame >= 8)
			{
				Destroy(gameObject);
			}
			else
			{
				if (m_bMovingRight)
				{
					// At the step ages 2, 4 and 6, age/2.0f gives 1, 2 and 3, which means offsets
					// of 0.25, 0.5 and 0.75.
					pF_DisplayTexture.renderer.material.mainTextureOffset = new Vector2(0.25f * (m_iCurrentFrame / 2.0f), 0);
				}
				else
				{
					// The extra 0.25, together with the negative scale, reads the same cell
					// mirrored. Example: at age 4 the offset is 0.75, which reads u from 0.75 back
					// to 0.5.
					pF_DisplayTexture.renderer.material.mainTextureOffset =
						new Vector2(0.25f * (m_iCurrentFrame / 2.0f) + 0.25f, 0);
				}
				
				m_iPrevAnimFrame += c_iAnimationRate;
			}
		}
	}

	public void SetFacingDirection(bool a_bFaceRight)
	{
		m_bMovingRight = a_bFaceRight;

		if (a_bFaceRight)
		{
			// The starting offset of 0 shows cell 0 until the first step at age 2.
			pF_DisplayTexture.renderer.material.mainTextureScale = new Vector2(0.25f, 1);
			pF_DisplayTexture.renderer.material.mainTextureOffset = new Vector2(0,0);
			pF_DisplayTexture.transform.localPosition = new Vector3(0.125f, 0, 0);
		}
		else
		{
			pF_DisplayTexture.renderer.material.mainTextureScale = new Vector2(-0.25f, 1);
			// With the negative scale, an offset of 0.25 shows cell 0 mirrored as the starting
			// cell.
			pF_DisplayTexture.renderer.material.mainTextureOffset = new Vector2(0.25f,0);
			pF_DisplayTexture.transform.localPosition = new Vector3(-0.125f, 0, 0);
		}
	}
}

/*
 * Runs a 12-frame sprite pair that grows from a quarter of its set scale toward full scale over
 * its first 9 frames, jitters around the spot where Start found it, and steps both textures
 * through a four-cell vertical strip every 2 frames before destroying itself. Initialize supplies
 * the full scale and a starting cell offset, so several copies can play out of step.
 */
using UnityEngine;

public class Particle_Kaizen_Up : MonoBehaviour {

	private const int c_iMaxFrameLife = 12;
	private const int c_iAnimationRate = 2;

	private const int c_iMaxFrames = 4;

	/// <summary>
	/// Amplitude of the jitter; the y jitter uses half of it.
	/// </summary>
	private const float c_fCirclingPosAdjust = 0.05f;

	private const float c_fGrowthStopPoint = 0.75f;
	
	public GameObject pF_Front_Texture;
	public GameObject pF_Back_Texture;
	
	private int m_iBirthFrame;
	private int m_iCurrentFrame;
	
	private int m_iPrevAnimFrame;
	private int m_iCurrentDisplayFrame;
	private int m_iFrameOffset;

	private float m_fScale = 1.0f;

	private Vector2 m_v2StartPos;

	// Use this for initialization
	void Start () {
		m_iBirthFrame = Time.frameCount;
		
		m_iCurrentFrame = 0;
		
		m_iPrevAnimFrame = m_iCurrentFrame;
		
		m_iCurrentDisplayFrame = 0;

		m_v2StartPos = new Vector2(gameObject.transform.position.x,gameObject.transform.position.y);
	}
	
	// Update is called once per frame
	void Update ()
	{
		m_iCurrentFrame = Time.frameCount - m_iBirthFrame;
		
		if (m_iCurrentFrame >= c_iMaxFrameLife)
		{
			Destroy(gameObject);
		}
		else
		{		
			if (m_iCurrentFrame >= m_iPrevAnimFrame + c_iAnimationRate)
			{
				// Example: with a frame offset of 1 at age 4, the cell is (2+1)%4 = 3, which gives
				// a v offset of 0.75.
				m_iCurrentDisplayFrame = ((m_iCurrentFrame / c_iAnimationRate) + m_iFrameOffset) % c_iMaxFrames;
				
				pF_Front_Texture.renderer.material.mainTextureOffset = new Vector2(0, 0.25f * m_iCurrentDisplayFrame);
				pF_Back_Texture.renderer.material.mainTextureOffset = new Vector2(0, 0.25f * m_iCurrentDisplayFrame);
				
				m_iPrevAnimFrame += c_iAnimationRate;
			}

			// Because the age is an integer, Cos(age*PI) alternates between 1 and -1, so y flips
			// 0.025 above and below the start each frame. Sin(time + age*PI) is ±Sin(time), so x
			// swings with level time and changes sign every frame.
			gameObject.transform.position = new Vector3(m_v2StartPos.x + Mathf.Sin(Time.timeSinceLevelLoad + m_iCurrentFrame * Mathf.PI) *
				                                            c_fCirclingPosAdjust,
			                                            m_v2StartPos.y - Mathf.Cos(m_iCurrentFrame * Mathf.PI) *
				                                            c_fCirclingPosAdjust * 0.5f,
			                                            gameObject.transform.position.z);

			if (m_iCurrentFrame < 9)
			{
				// Example: at age 8 the scale is 0.25*s + (8/12)*s, about 0.917*s; from age 9 on
				// it is exactly s.
				float l_fScalePercent = m_iCurrentFrame / 12.0f;
				float l_fScale = m_fScale * 0.25f + l_fScalePercent * m_fScale;

				gameObject.transform.localScale = new Vector3(l_fScale,l_fScale,l_fScale);
			}
			else
			{
				gameObject.transform.localScale = new Vector3(m_fScale,m_fScale,m_fScale);
			}

			// Both renderers are set on every live frame, including the first.
			pF_Back_Texture.renderer.enabled = true;
			pF_Front_Texture.renderer.enabled = true;
		}
	}

	/// <summary>
	/// Applies the full scale at once, so the object has that size until the first Update replaces
	/// it with the growth value.
	/// </summary>
	public void Initialize(float a_fTransformScale, int a_FrameOffset)
	{
		m_fScale = a_fTransformScale;
		m_iFrameOffset = a_FrameOffset;

		gameObject.transform.localScale = new Vector3(m_fScale,m_fScale,m_fScale);
	}
}

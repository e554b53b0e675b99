/*
 * Plays a three-layer sprite effect that scales up while rising into place over its first 16
 * frames, holds, then flattens and sinks upward between frames 80 and 96, and destroys itself at
 * frame 96. Age is counted in rendered frames from Start, not in seconds. While alive, the three
 * child objects sway sideways at a speed picked at random in Initialize, and their materials step
 * through a four-cell horizontal strip: every 3 frames for the funnel and every 4 frames for both
 * current layers. Initialize sets the facing and the texture scale that the offset stepping
 * depends on.
 */
using UnityEngine;

public class Particle_Kaizen_Down : MonoBehaviour {

	/// <summary>
	/// Lifetime in frames; the dying phase, 80 to 96, lasts 16 frames, the same as the birth phase.
	/// </summary>
	private const int c_iMaxFrameLife					= 96;
	private const int c_iAnimationRateFunnel			= 3;
	private const int c_iAnimationRateCurrents			= 4;

	private const int c_iMaxFramesFunnel				= 4;
	private const int c_iMaxFramesCurrents				= 4;

	/// <summary>
	/// Sideways sway amplitude, used for all three child layers.
	/// </summary>
	private const float c_fMaxFunnelOffsetRange			= 0.125f;
	/// <summary>
	/// Width of one cell in the four-cell strip; it is used both as the texture scale and as the
	/// step between cell offsets.
	/// </summary>
	private const float c_fMaxCurrentOffsetRange		= 0.25f;

	/// <summary>
	/// Bounds for the random sway speed, which multiplies level time inside Sin and Cos.
	/// </summary>
	private const float c_fMinOffsetSpeed				= 100.0f;
	private const float c_fMaxOffsetSpeed				= 256.0f;

	private const int c_iBirthingEndFrame				= 16;
	
	private const int c_iDyingStartFrame				= 80;

	/// <summary>
	/// At age 0 the effect sits this far below its anchor and rises to the anchor by the end of
	/// birth.
	/// </summary>
	private const float c_fGrowthHeight					= 1.5f;

	public GameObject pF_FunnelTexture;
	public GameObject pF_CurrentBackgroundTexture;
	public GameObject pF_CurrentForegroundTexture;

	private int m_iBirthFrame;
	private int m_iCurrentFrame;
	private int m_iOwnerID;

	private int m_iPrevFunnelAnimFrame;
	private int m_iCurrentDisplayFrameFunnel;

	private int m_iPrevCurrentsAnimFrame;
	private int m_iCurrentDisplayFrameCurents;

	private bool m_bFaceRight = true;

	private float m_fOffsetRandomizer;

	private Vector3 m_v3StartingPos = Vector3.zero;

	// Use this for initialization
	void Start () {
		m_iBirthFrame = Time.frameCount;
		m_iCurrentFrame = 0;

		m_iPrevFunnelAnimFrame = 0;
		m_iCurrentDisplayFrameFunnel = 0;

		m_iPrevCurrentsAnimFrame = 0;
		m_iCurrentDisplayFrameCurents = 0;

		// The anchor is read in Start, so any position set before Start becomes the base for every
		// grow and sink step.
		m_v3StartingPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Age is a frame difference, so the timing depends on frame rate.
		m_iCurrentFrame = Time.frameCount - m_iBirthFrame;

		// Check if it should be killed
		if (m_iCurrentFrame >= c_iMaxFrameLife) 
		{
			Destroy(gameObject);
		}
		else
		{
			// Check if it is growing
			if (m_iCurrentFrame <= c_iBirthingEndFrame)
			{
				// Start blitting
				if (m_iCurrentFrame > 1)
				{
					pF_FunnelTexture.renderer.enabled = true;
					pF_CurrentBackgroundTexture.renderer.enabled = true;
					pF_CurrentForegroundTexture.renderer.enabled = true;
				}

				if (m_iCurrentFrame == c_iBirthingEndFrame)
				{
					// The last birth frame snaps to exact full scale and to the anchor instead of
					// using the computed fraction.
					transform.localScale = new Vector3(1,1,1);

					transform.position = m_v3StartingPos;
				}
				else
				{
					// Example: at age 8 the fraction is 0.5, so the scale is 0.5 and y is the
					// anchor minus 1.5 plus 0.75, which is 0.75 below the anchor.
					float l_fGrowthPercent = m_iCurrentFrame/((float)c_iBirthingEndFrame);
					
					transform.localScale = new Vector3(l_fGrowthPercent,l_fGrowthPercent,l_fGrowthPercent);

					transform.position = new Vector3(m_v3StartingPos.x,
						m_v3StartingPos.y - c_fGrowthHeight + c_fGrowthHeight * l_fGrowthPercent,
						m_v3StartingPos.z);
				}
			}
			// See if it is dying
			else if (m_iCurrentFrame >= c_iDyingStartFrame)
			{
				if (m_iCurrentFrame >= c_iMaxFrameLife)
				{
					pF_FunnelTexture.renderer.enabled = false;
					pF_CurrentBackgroundTexture.renderer.enabled = false;
					pF_CurrentForegroundTexture.renderer.enabled = false;
				}
				else
				{
					// Only the y scale shrinks; x and z stay at the 1 set at age 16. Example: at
					// age 88 the fraction is 1 - 8/16 = 0.5, so the y scale is 0.5 and y is 0.75
					// above the anchor.
					float l_fGrowthPercent = 1 - ((m_iCurrentFrame - c_iDyingStartFrame)/
						((float)c_iMaxFrameLife - c_iDyingStartFrame));
					
					transform.localScale = new Vector3(transform.localScale.x,l_fGrowthPercent,transform.localScale.z);
					
					transform.position = new Vector3(m_v3StartingPos.x,
						m_v3StartingPos.y + c_fGrowthHeight - c_fGrowthHeight * l_fGrowthPercent,
						m_v3StartingPos.z);
				}
			}
			
			// The background and foreground both use Cos and move together, a quarter-cycle out of
			// step with the funnel. Their z values of -0.1 and 0.1 put one on each side of the
			// funnel.
			pF_FunnelTexture.transform.localPosition = new Vector3(
				(Mathf.Sin(Time.timeSinceLevelLoad * m_fOffsetRandomizer) * c_fMaxFunnelOffsetRange),
				0,
				0);
			
			pF_CurrentBackgroundTexture.transform.localPosition = new Vector3(
				(Mathf.Cos(Time.timeSinceLevelLoad * m_fOffsetRandomizer) * c_fMaxFunnelOffsetRange),
				0,
				-0.1f);
			
			pF_CurrentForegroundTexture.transform.localPosition = new Vector3(
				(Mathf.Cos(Time.timeSinceLevelLoad * m_fOffsetRandomizer) * c_fMaxFunnelOffsetRange),
				0,
				0.1f);
			
			// The previous-step marker moves on by exactly one interval, so there is one cell
			// change per 3 frames. Example: at age 9 the cell is (9/3)%4 = 3, which gives offset
			// 0.75.
			if (m_iCurrentFrame >= m_iPrevFunnelAnimFrame + c_iAnimationRateFunnel)
			{
				m_iCurrentDisplayFrameFunnel = ((m_iCurrentFrame/c_iAnimationRateFunnel) % c_iMaxFramesFunnel);
				
				if (m_bFaceRight)
				{
					pF_FunnelTexture.renderer.material.mainTextureOffset = new Vector2(
						c_fMaxCurrentOffsetRange * m_iCurrentDisplayFrameFunnel,0);
				}
				else
				{
					// When facing left, the texture scale is negative, so adding one cell width
					// samples the same cell mirrored. Example: for cell 2 the offset is 0.75,
					// which reads u from 0.75 back to 0.5.
					pF_FunnelTexture.renderer.material.mainTextureOffset = new Vector2(
						c_fMaxCurrentOffsetRange * m_iCurrentDisplayFrameFunnel + c_fMaxCurrentOffsetRange,0);
				}
				
				m_iPrevFunnelAnimFrame += c_iAnimationRateFunnel;
			}
			
			if (m_iCurrentFrame >= m_iPrevCurrentsAnimFrame + c_iAnimationRateCurrents)
			{
				// Same stepping as the funnel, but every 4 frames. Example: at age 20 the cell is
				// (20/4)%4 = 1.
				m_iCurrentDisplayFrameCurents = ((m_iCurrentFrame/c_iAnimationRateCurrents) % c_iMaxFramesCurrents);
				
				if (m_bFaceRight)
				{
					pF_CurrentBackgroundTexture.renderer.material.mainTextureOffset = new Vector2(
						c_fMaxCurrentOffsetRange * m_iCurrentDisplayFrameCurents,0);
					
					pF_CurrentForegroundTexture.renderer.material.mainTextureOffset = new Vector2(
						c_fMaxCurrentOffsetRange * m_iCurrentDisplayFrameCurents,0);
				}
				else
				{
					pF_CurrentBackgroundTexture.renderer.material.mainTextureOffset = new Vector2(
						c_fMaxCurrentOffsetRange * m_iCurrentDisplayFrameCurents + c_fMaxCurrentOffsetRange,0);
					
					pF_CurrentForegroundTexture.renderer.material.mainTextureOffset = new Vector2(
						c_fMaxCurrentOffsetRange * m_iCurrentDisplayFrameCurents + c_fMaxCurrentOffsetRange,0);
				}
				
				m_iPrevCurrentsAnimFrame += c_iAnimationRateCurrents;
			}
		}
	}

	/// <summary>
	/// Picks the sway speed and facing, then sets every layer's texture scale to one cell wide,
	/// negative when facing left so the strip is drawn mirrored. Until this runs the sway speed is
	/// 0, so the current layers sit fixed at x = 0.125.
	/// </summary>
	public void Initialize(int a_iOwnerID, bool a_bFaceRight)
	{
		m_iOwnerID = a_iOwnerID;

		m_fOffsetRandomizer = Random.Range(c_fMinOffsetSpeed, c_fMaxOffsetSpeed);

		m_bFaceRight = a_bFaceRight;

		if (a_bFaceRight)
		{
			pF_FunnelTexture.renderer.material.mainTextureScale = new Vector2(c_fMaxCurrentOffsetRange, 1);
			pF_CurrentBackgroundTexture.renderer.material.mainTextureScale = new Vector2(c_fMaxCurrentOffsetRange, 1);
			pF_CurrentForegroundTexture.renderer.material.mainTextureScale = new Vector2(c_fMaxCurrentOffsetRange, 1);

		}
		else
		{
			pF_FunnelTexture.renderer.material.mainTextureScale = new Vector2(-c_fMaxCurrentOffsetRange, 1);
			pF_CurrentBackgroundTexture.renderer.material.mainTextureScale = new Vector2(-c_fMaxCurrentOffsetRange, 1);
			pF_CurrentForegroundTexture.renderer.material.mainTextureScale = new Vector2(-c_fMaxCurrentOffsetRange, 1);
		}
	}
}

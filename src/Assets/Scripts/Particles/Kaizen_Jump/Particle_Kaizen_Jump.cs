/*
 * Flies a projectile along a caller-given angle, speeding up from 1 toward 65 units per second,
 * and animates a four-cell horizontal strip every 3 frames. Update runs animation, movement and
 * lifetime checks in that order each frame. Position is kept in m_v3Position and written to the
 * transform each frame, so outside moves are overwritten. It dies after 120 frames, or on touching
 * a Character, Projectile, Platform or Landscape tag, when it first spawns a dispersal prefab
 * turned to the same angle.
 */
using UnityEngine;

namespace ERCharacter.Player_Particle.Kaizen_Jump
{
	public class Particle_Kaizen_Jump : MonoBehaviour 
	{
		private const int c_iAnimationRate = 3;
		private const int c_iNumAnimFrames = 4;

		/// <summary>
		/// Speeds are in units per second because they are scaled by deltaTime; at 10 per second
		/// squared the cap of 65 is reached after 6.4 seconds.
		/// </summary>
		private const float c_fStartingSpeed = 1.0f;
		private const float c_fAccelSpeed = 10f;
		private const float c_fMaxSpeed = 65f;

		/// <summary>
		/// Compared against the integer age with a strict greater-than, so destruction happens at
		/// age 121.
		/// </summary>
		private const float c_fMaxLifeFrames = 120.0f;

		public GameObject pF_DisplayTexture;
		public GameObject pF_ProjectileDispurse;

		private int m_iBirthFrame = 0;
		private int m_iCurrentFrame = 0;
		private int m_iCurrentAnimFrame = 0;
		private int m_iPrevAnimFrame = 0;

		private int m_iOwnerID = 0;

		private float m_fCurrentSpeed = 1.0f;
		/// <summary>
		/// With the default angle of PI, Cos is -1 and Sin is about 0, so the projectile moves
		/// toward +x.
		/// </summary>
		private float m_fRotationInRad = Mathf.PI;

		private Vector3 m_v3Position = Vector3.zero;

		// Use this for initialization
		void Start () 
		{
			m_iBirthFrame = Time.frameCount;
			m_iCurrentFrame = 0;
			m_iPrevAnimFrame = 0;

			m_fCurrentSpeed = c_fStartingSpeed;

			m_iCurrentAnimFrame = 0;
			
			m_v3Position = transform.position;
		}
		
		// Update is called once per frame
		void Update () 
		{
			m_iCurrentFrame = Time.frameCount - m_iBirthFrame;

			AnimationManager();
			MovementManager();
			NaturalDecayManager();
		}

		void AnimationManager()
		{
			if (m_iCurrentFrame >= m_iPrevAnimFrame + c_iAnimationRate)
			{
				// (age % 12) / 3 gives the same cell as (age/3)%4. Example: at age 7 the cell is
				// 2, which gives offset 0.5.
				m_iCurrentAnimFrame = (m_iCurrentFrame % (c_iNumAnimFrames * c_iAnimationRate)) / c_iAnimationRate;
				
				pF_DisplayTexture.renderer.material.mainTextureOffset = new Vector2(0.25f * m_iCurrentAnimFrame, 0);
				
				m_iPrevAnimFrame += c_iAnimationRate;
			}
		}

		void MovementManager()
		{
			m_fCurrentSpeed = m_fCurrentSpeed + c_fAccelSpeed * Time.deltaTime;

			if (m_fCurrentSpeed > c_fMaxSpeed)
				m_fCurrentSpeed = c_fMaxSpeed;

			// X subtracts Cos and y adds Sin, so angle 0 heads toward -x and PI/2 heads toward +y.
			m_v3Position = new Vector3(m_v3Position.x - Mathf.Cos(m_fRotationInRad) * m_fCurrentSpeed * Time.deltaTime,
			                           m_v3Position.y + Mathf.Sin(m_fRotationInRad) * m_fCurrentSpeed * Time.deltaTime,
			                           m_v3Position.z);

			transform.position = m_v3Position;
		}

		void NaturalDecayManager()
		{
			if (m_iCurrentFrame > c_fMaxLifeFrames)
			{
				Destroy(gameObject);
			}
		}

		public void Initialization(int a_iOwnerID, float a_RotationRad)
		{
			m_iOwnerID = a_iOwnerID;
			m_fRotationInRad = a_RotationRad;

			// Turns only the display child about the object's centre by 2π minus the angle,
			// converted to degrees. Example: PI/2 gives 270 degrees.
			pF_DisplayTexture.transform.RotateAround(transform.position, new Vector3(0,0,1), (Mathf.PI * 2 - a_RotationRad) * Mathf.Rad2Deg); 
		}

		/// <summary>
		/// Four tags destroy the projectile and spawn the dispersal; an Item or any other tag only
		/// logs, and the projectile flies on.
		/// </summary>
		public void OnCollisionEnter(Collision a_CollidedObject)
		{
			string l_stObjectTag = a_CollidedObject.gameObject.tag;
			
			switch (l_stObjectTag)
			{
			case "Character"	:
				Debug.Log("Collision with player.  Bring on the pain.");

				DestroyThisOnCollision(a_CollidedObject);
				break;

			case "Projectile"	:
				Debug.Log("Collision with another projectile.");
				
				DestroyThisOnCollision(a_CollidedObject);
				break;

			case "Platform"		:
				Debug.Log("Collision with a platform.");
				
				DestroyThisOnCollision(a_CollidedObject);
				break;

			case "Landscape"	:
				Debug.Log("Collision with the landscape");

				DestroyThisOnCollision(a_CollidedObject);
				break;

			case "Item"			:
				Debug.Log("Collision with an item.  May move item?  May ignore item all together?");
				break;

			default				:
				Debug.Log("Unknown or unnamed tag of collision");
				break;
			}
		}

		/// <summary>
		/// The dispersal prefab must carry Particle_Kaizen_Jump_Dispurse, or GetComponent returns
		/// null and the call that follows throws before this object is destroyed.
		/// </summary>
		void DestroyThisOnCollision(Collision a_CollidedObject)
		{
			GameObject projectile = 
				Instantiate(pF_ProjectileDispurse, transform.position, transform.rotation) as GameObject;
			
			projectile.GetComponent<Particle_Kaizen_Jump_Dispurse>().SetRotation(m_fRotationInRad);

			DestroyObject(gameObject);
		}

		/// <summary>
		/// Trigger contacts use the same tag rules as collisions.
		/// </summary>
		public void OnTriggerEnter(Collider a_CollidedObject)
		{
			string l_stObjectTag = a_CollidedObject.gameObject.tag;
			
			switch (l_stObjectTag)
			{
			case "Character"	:
				Debug.Log("Trigger entry with player.  Bring on the pain.");
				
				DestroyThisOnTriggerEntry(a_CollidedObject);
				break;
				
			case "Projectile"	:
				Debug.Log("Trigger entry with another projectile.");
				
				DestroyThisOnTriggerEntry(a_CollidedObject);
				break;
				
			case "Platform"		:
				Debug.Log("Trigger entry with a platform.");
				
				DestroyThisOnTriggerEntry(a_CollidedObject);
				break;
				
			case "Landscape"	:
				Debug.Log("Trigger entry with the landscape");
				
				DestroyThisOnTriggerEntry(a_CollidedObject);
				break;
				
			case "Item"			:
				Debug.Log("Trigger entry with an item.  May move item?  May ignore item all together?");
				break;
				
			default				:
				Debug.Log("Unknown or unnamed tag of collision");
				break;
			}
		}
		
		/// <summary>
		/// Same spawn-then-destroy order as the collision path.
		/// </summary>
		void DestroyThisOnTriggerEntry(Collider a_CollidedObject)
		{
			GameObject projectile = 
				Instantiate(pF_ProjectileDispurse, transform.position, transform.rotation) as GameObject;
			
			projectile.GetComponent<Particle_Kaizen_Jump_Dispurse>().SetRotation(m_fRotationInRad);
			
			
			DestroyObject(gameObject);
		}
	}

}

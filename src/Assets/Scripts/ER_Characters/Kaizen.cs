using UnityEngine;
using ERCharacter.Player_Particle.Kaizen_Stand;
using ERCharacter.Player_Particle.Kaizen_Jump;

namespace ERCharacter{
	// Kaizen, Resonance's 2nd character, class type is instant.
	/*
	// Stats:
	- Velocity - 0.45 Tiles per 0.25 Second
	- Jump - 3.125 Tiles Per 0.33333 Second
	- Jump Speed - 5.5 Tiles/Second
	- INST Falling Speed - 6 Tiles/Second
	*/
	
	// Character Data:
	// Name - Kaizen 
	// Class - INST
	// Strength - Poor, but good speed and control.
	
	// Action Name, Input, Cancel Option, Cancel Frame
	// Standing Attack - X, 0, 0
	// Standing Special - L, 0, 0
	// Ducking Attack - Down + X, 0, 0
	// Ducking Special - Down + L, 0, 0
	// Jumping Attack - (Air) X, 0, 0
	// Jumping Special - (Air) L, 0, 0
	// Launcher(Up Attack) - Up + X, 0, 0
	// Counter(Up Special) - Up + L, 0, 0
	// Guard(Block) - Away, 0, 0
	
	public class Kaizen : Player {
		/// <summary>
		/// Up-special tuning, all counted in Update frames: sprite toggle period, delay before the
		/// first smoke puff, gap between later puffs, and smoke height as a fraction of the
		/// character's scale height.
		/// </summary>
		private const float c_fUpSpecialFrameRotateRate = 3.0f;
		private const float c_fUpSpecialParticleStartFrame = 8.0f;
		private const float c_fUpSpecialParticleFrameInstanceIncrement = 2.0f;
		private const float c_fUpSpecialHeightUpwardAdjust = (1.0f / 3.0f);
		public GameObject pF_Stand_Special;
		public GameObject pF_Down_Special;
		public GameObject pF_Up_Special;
		public GameObject pF_Jump_Special;
		/// <summary>
		/// Frame of the last up-special smoke puff. It is reset on every state change, so each up
		/// special starts its own puff schedule.
		/// </summary>
		private float m_fPrevParticleFrame;
		
		/// <summary>
		/// Repeats the base Player setup and adds FrameDataSetup, so Kaizen's frame counts replace
		/// the base defaults before any state is processed.
		/// </summary>
		void Start(){
			Instance = this;
			
			// Set the player movement vector
			m_v3MoveVector = Vector3.zero;
			
			// Initialize the character controller component.
			if(Instance.GetComponent<CharacterController>() == null){
				Debug.Log ("Could not find Character Controller component.");
			}
			else{
				m_ControllerComponent = Instance.GetComponent<CharacterController>();
			}
			
			// Setup input
			m_InputStyle = ePlayerInputStyle.ePSStandard;
			
			// Set the player state
			m_PlayState = ePlayerState.ePSIdle;
			
			// Set the current frame
			m_fCurrentFrame = 0.0f;
			m_fPrevStateFrame = 0.0f;
			
			gO_PlayerTexture.transform.localScale = new Vector3(0.125f, 0.125f, 0.125f);
			
			// Set the frame data.
			FrameDataSetup ();
			
			SetPlayerState(ePlayerState.ePSIdle);
		}
		
		// This function processes the character state.
		protected override void SetPlayerState(ePlayerState a_State){
			// Replaces the base state table without calling it, so Kaizen's bounding boxes and
			// sprite rows are edited here, not in Player. Setting the state it is already in does
			// nothing, which keeps an ongoing state's frame timers intact.
			if(m_PlayState != a_State){
				// Assign a new state.
				m_PlayState = a_State;
				m_fPrevStateFrame = m_fCurrentFrame;
				m_fPrevAnimFrame = m_fCurrentFrame;
				m_bAttackEnabled = false;
				// Kept in this override because the base class has no particle timer. The entry
				// frame is always below the up special's active start, and the smoke logic relies
				// on that.
				m_fPrevParticleFrame = m_fCurrentFrame;
				
				// Modify the player's state
				switch(m_PlayState){
					// Player is standing and not moving
					case ePlayerState.ePSIdle:
						ChangeBoundingBox(Vector3.zero, 1.0f, 0.1875f);
						if(m_bFaceRight){
							// Sprite rows step down by 1/16 per state. Facing right uses column 0
							// and facing left column 0.5, because left-facing sprites are read
							// with a negative horizontal texture scale.
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.0f, 0.9375f);
						}
						else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.9375f);
						}
				
						TurnOffHitDetection();
						break;
					
					// First part of walking cycle
					case ePlayerState.ePSWalk1:
						ChangeBoundingBox(Vector3.zero, 1.0f, 0.25f);
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.0f, 0.875f);
						}
						else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.875f);
						}
				
						TurnOffHitDetection();
						break;
					
					// Player has crouched slightly and is ready to guard.
					case ePlayerState.ePSGuard:
						ChangeBoundingBox(new Vector3(-0.0625f, 0.0f, 0.0f), 1.0f, 0.25f);
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.0f, 0.8125f);
						}
						else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.8125f);
						}
				
						TurnOffHitDetection();
						break;
					
					// Player is crouching.
					case ePlayerState.ePSDuck:
						ChangeBoundingBox(new Vector3(-0.0625f, -0.125f, 0.0f), 0.8125f, 0.275f);
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.0f, 0.75f);
						}
						else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.75f);
						}
				
						TurnOffHitDetection();
						break;
					
					// Player is preparing to jump
					case ePlayerState.ePSJumpPrep:
						ChangeBoundingBox(new Vector3(-0.0625f, -0.0625f, 0.0f), 0.875f, 0.325f);
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.0f, 0.6875f);
						}
						else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.6875f);
						}
				
						TurnOffHitDetection();
						break;
					
					// Player is in the jump and falling state(s).
					case ePlayerState.ePSJump:
						ChangeBoundingBox(Vector3.zero, 1.125f, 0.175f);
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.0f, 0.625f);
						}
						else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.625f);
						}
				
						TurnOffHitDetection();
						break;
					
					case ePlayerState.ePSInjured:
						ChangeBoundingBox(Vector3.zero, 1.0f, 0.3f);
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.0f, 0.5625f);
						}
						else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.5625f);
						}
				
						TurnOffHitDetection();
						break;
					
					// Player attacks standing
					case ePlayerState.ePSStandAttack:
						ChangeBoundingBox(new Vector3(-0.03125f, 0.0f, 0.0f), 1.0f, 0.25f);
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.0f, 0.5f);
						}
						else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.5f);
						}
				
						TurnOffHitDetection();
						break;
					
					// Player attacks while ducking
					case ePlayerState.ePSDuckAttack:
						ChangeBoundingBox(new Vector3(-0.0625f, -0.125f, 0.0f), 0.8125f, 0.275f);
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.0f, 0.4375f);
						}
						else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.4375f);
						}
				
						TurnOffHitDetection();
						break;
					
					// Player attacks the air.
					case ePlayerState.ePSUpAttack:
						ChangeBoundingBox(new Vector3(0.0f, -0.0625f, 0.0f), 0.875f, 0.375f);
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.0f, 0.375f);
						}
						else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.375f);
						}
				
						TurnOffHitDetection();
						break;
					
					// Player attacks while jumping
					case ePlayerState.ePSJumpAttack:
						ChangeBoundingBox(Vector3.zero, 1.0f, 0.2f);
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.0f, 0.3125f);
						}
						else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.3125f);
						}
				
						TurnOffHitDetection();
						break;
					
					// Player uses standing special attack.
					case ePlayerState.ePSStandSpecial:
						ChangeBoundingBox(Vector3.zero, 1.0f, 0.1875f);
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.0f, 0.25f);
						}
						else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.25f);
						}
				
						TurnOffHitDetection();
						break;
					
					// Player uses ducking special attack
					case ePlayerState.ePSDuckSpecial:
						ChangeBoundingBox(new Vector3(-0.0625f, -0.125f, 0.0f), 0.8125f, 0.25f);
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.0f, 0.1875f);
						}
						else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.1875f);
						}
				
						TurnOffHitDetection();
						break;
					
					// Player uses up special attack
					case ePlayerState.ePSUpSpecial:
						ChangeBoundingBox(Vector3.zero, 1.125f, 0.225f);
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.0f, 0.125f);
						}
						else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.125f);
						}
						
						// Setup the hit detection box early.
						gO_HitDetectionBox.GetComponent<Collider>().enabled = true;
						// Unlike every other state, the up special leaves its hit box enabled from
						// entry, 0.5 wide here. ProcessUpSpecialState widens it to 0.625 when the
						// active phase starts, and it stays live until the next state change turns
						// it off.
						gO_HitDetectionBox.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
						gO_HitDetectionBox.transform.localScale = new Vector3(0.5f, 1.125f, 1.0f);
						break;
					
					// Player uses special attack while jumping
					case ePlayerState.ePSJumpSpecial:
						ChangeBoundingBox(Vector3.zero, 1.125f, 0.225f);
						if(m_bFaceRight){
							// c_fTileHeightSpacingPerTile is 1/16, the second row from the bottom,
							// in line with the explicit fractions of the other rows.
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.0f, c_fTileHeightSpacingPerTile);
						}
						else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, c_fTileHeightSpacingPerTile);
						}
				
						TurnOffHitDetection();
						break;
					
					// Player is recovering from being hit. Can't do anything.
					case ePlayerState.ePSFaint:
						ChangeBoundingBox(Vector3.zero, 1.0f, 0.1875f);
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.0f, 0.0f);
						}
						else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.0f);
						}
				
						TurnOffHitDetection();
						break;
					
					// Player is landing from a jump.
					case ePlayerState.ePSLanding:
						ChangeBoundingBox(new Vector3(0.0f, -0.0625f, 0.0f), 0.8125f, 0.275f);
						if(m_bFaceRight){
							// Landing reuses the duck sprite row.
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.0f, 0.75f);
						}
						else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.75f);
						}
				
						TurnOffHitDetection();
						break;
					
					// Player is falling after jumping.
					case ePlayerState.ePSFalling:
						ChangeBoundingBox(Vector3.zero, 1.125f, 0.175f);
						if(m_bFaceRight){
							// Falling reuses the jump sprite row and bounding box.
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.0f, 0.625f);
						}
						else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.625f);
						}
				
						TurnOffHitDetection();
						break;
				}
				// Code that should execute every time a new character state is set... We can put here.
				Debug.Log ("Kaizen State - " + m_PlayState.ToString());
			}
		}
		
		// Process the standing special
		// Effect - Kaizen rushes forward in a straight line with 1 hit. Doesn't cover a lot of ground, but makes it a good fast approach.
		// Starts On: F3 Of State
		// Active  : F3 - F13
		// Recovery: F13 - F19
		protected override void ProcessStandSpecialState(){
			// With Kaizen's counts (start-up 3, active 10, recovery 6) and entry at frame 100, the
			// projectile spawns at 103, recovery starts at 114 and the state exits at 120.
			if(m_ControllerComponent.isGrounded){
				if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountStandSpecialStartUp)){
					// Attack is ending. Recovering
					if(m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountStandSpecialStartUp + m_fFrameCountStandSpecialActive)){
						// Attack has fully ended
						if(m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountStandSpecialStartUp + m_fFrameCountStandSpecialActive + m_fFrameCountStandSpecialRecovery)){
							if(CheckDirectionFacing()){
								SetPlayerState(ePlayerState.ePSWalk1);
							}
							else{
								SetPlayerState(ePlayerState.ePSIdle);
							}
							// Runs after the Walk/Idle switch, so an attack or special pressed on
							// the exit frame overrides it in the same frame.
							ReadGroundedAttackingInput();
						}
					}
					// Spawn Stand Attack
					else{
						// m_bAttackEnabled is cleared on every state change, so exactly one
						// projectile spawns per use.
						if(!m_bAttackEnabled){
							m_bAttackEnabled = true;
							// Spawn stand special.
							// If player is facing right
							if(m_bFaceRight){
								// Facing right spawns on the negative-x side, the same sign
								// convention as the hit box offsets in Player. The projectile
								// receives the owner's input ID and facing.
								GameObject Stand_Special = Instantiate(pF_Stand_Special, new Vector3(Instance.transform.position.x - 0.5f, Instance.transform.position.y, 0.0f), Instance.transform.rotation) as GameObject;
								Stand_Special.GetComponent<ERCharacter.Player_Particle.Kaizen_Stand.Particle_Kaizen_Stand>().Initialize(m_iInputID, m_bFaceRight);
							}
							// If player is facing left
							else{
								GameObject Stand_Special = Instantiate(pF_Stand_Special, new Vector3(Instance.transform.position.x + 0.5f, Instance.transform.position.y, 0.0f), Instance.transform.rotation) as GameObject;
								Stand_Special.GetComponent<ERCharacter.Player_Particle.Kaizen_Stand.Particle_Kaizen_Stand>().Initialize(m_iInputID, m_bFaceRight);
							}
						}
					}
				}
			
				YieldXAxisMovement();
			}
			else{
				BeginFalling();
			}
		}
		
		// Process the down special
		// Effect - Self-Damaging Boomerang Attack, 2 Hits, does high damage.
		// Starts On: F10 Of State
		// Active  : F10 - F36
		// Recovery: F36 - F39
		protected override void ProcessDuckSpecialState(){
			if(m_ControllerComponent.isGrounded){
				if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountDuckSpecialStartUp)){
					// Attack is ending. Recovering
					if(m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountDuckSpecialStartUp + m_fFrameCountDuckSpecialActive)){
						// Attack has fully ended
						if(m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountDuckSpecialStartUp + m_fFrameCountDuckSpecialActive + m_fFrameCountDuckSpecialRecovery)){
							if(CheckDirectionFacing()){
								SetPlayerState(ePlayerState.ePSWalk1);
							}
							else{
								SetPlayerState(ePlayerState.ePSIdle);
							}
							ReadGroundedAttackingInput();
						}
					}
					// Spawn Down Attack
					else{
						if(!m_bAttackEnabled){
							m_bAttackEnabled = true;
							// Spawn down special.
							// If player is facing right
							if(m_bFaceRight){
								// Spawned 0.6875 to the side and one unit above the character's
								// position.
								GameObject Down_Special = Instantiate(pF_Down_Special, new Vector3(Instance.transform.position.x - 0.6875f, Instance.transform.position.y + 1.0f, 0.0f), Instance.transform.rotation) as GameObject;
								Down_Special.GetComponent<Particle_Kaizen_Down>().Initialize(m_iInputID, m_bFaceRight);
							}
							// If player is facing left
							else{
								GameObject Down_Special = Instantiate(pF_Down_Special, new Vector3(Instance.transform.position.x + 0.6875f, Instance.transform.position.y + 1.0f, 0.0f), Instance.transform.rotation) as GameObject;
								Down_Special.GetComponent<Particle_Kaizen_Down>().Initialize(m_iInputID, m_bFaceRight);
							}
						}
					}
				}
			
				YieldXAxisMovement();
			}
			else{
				BeginFalling();
			}
		}
		
		// Process the up special
		// Effect - Can go through eagle to kill them. Rises up high into the air.
		// Starts On: F8 Of State
		// Active  : F8 - F56
		// Recovery: F56 - F62
		protected override void ProcessUpSpecialState(){
			// There is no grounded check and no BeginFalling call here, so the upward speed added
			// in the active phase is never zeroed by a fall. Each active frame adds 19.5 ×
			// deltaTime before ProcessMotion subtracts 9.8 × deltaTime, a net 9.7 units/s per
			// second. 48 frames at 60 fps add about 7.8 units/s.
			if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp)){
				// Attack is ending. Recovering
				if(m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp + m_fFrameCountUpSpecialActive)){
					// Attack has fully ended
					if(m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp + m_fFrameCountUpSpecialActive + m_fFrameCountUpSpecialRecovery)){
						// Switching to Walk or Idle while still airborne is allowed. Those states
						// call BeginFalling on their next update when not grounded.
						if(CheckDirectionFacing()){
							SetPlayerState(ePlayerState.ePSWalk1);
						}
						else{
							SetPlayerState(ePlayerState.ePSIdle);
						}
						ReadGroundedAttackingInput();
					}
				}
				// Rise with the attack
				else{
					// Turn on hit detection
					if(!m_bAttackEnabled){
						m_bAttackEnabled = true;
						
						// Widens the box set on state entry from 0.5 to 0.625 across.
						gO_HitDetectionBox.GetComponent<Collider>().enabled = true;
						gO_HitDetectionBox.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
						gO_HitDetectionBox.transform.localScale = new Vector3(0.625f, 1.125f, 1.0f);
						// Set attack data for the current frame
						m_fElement -= m_fEleCostStandAttack;
						// Applied once per use. These values stay set until a later
						// TurnOffHitDetection, which resets only power and X force.
						m_fCurrentFrameAtkPower = 11.0f;
						m_fCurrentFrameAtkXForce = 1.0f;
						m_fCurrentFrameAtkYForce = 0.0f;
						m_fCurrentFrameAtkRotationForce = 0.0f;
						m_fCurrentFrameAtkStunForce = 3.0f;
						m_fCurrentFrameAtkBlockStunForce = 2.0f;
						m_fCurrentFrameAtkElement = eElement.eElementWind;
					}
					
					// Move the player up
					m_v3MoveVector = new Vector3(m_v3MoveVector.x,
												 m_v3MoveVector.y + 19.5f * Time.deltaTime,
												 m_v3MoveVector.z);
					
				}
				
				// Spawn smoke.
				if(m_fPrevParticleFrame < (m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp)){
					// Reached only while m_fPrevParticleFrame still holds the state's entry frame,
					// so it places just the first puff. Entered at frame 100 with start-up 8, that
					// puff appears at frame 116.
					if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp + c_fUpSpecialParticleStartFrame)){
						// Spawned above the character's position by a third of its scale height.
						GameObject Up_Special = Instantiate(pF_Up_Special, new Vector3(Instance.transform.position.x, Instance.transform.position.y + gameObject.transform.localScale.y * c_fUpSpecialHeightUpwardAdjust, 0.0f), Instance.transform.rotation) as GameObject;
						Up_Special.GetComponent<Particle_Kaizen_Up>().Initialize(0.5f, Random.Range(0, 4));
						m_fPrevParticleFrame = m_fCurrentFrame;
					}
				}
				else{
					// Later puffs come every 2 frames. This code sits outside the active/recovery
					// split, so puffs keep spawning through recovery until the state changes.
					if(m_fCurrentFrame >= (m_fPrevParticleFrame + c_fUpSpecialParticleFrameInstanceIncrement)){
						GameObject Up_Special = Instantiate(pF_Up_Special, new Vector3(Instance.transform.position.x, Instance.transform.position.y + gameObject.transform.localScale.y * c_fUpSpecialHeightUpwardAdjust, 0.0f), Instance.transform.rotation) as GameObject;
						// The first argument grows from 0.5 by 1/48 per frame past the active
						// start. At frame 118 in the example it is 0.5 + 10/48 ≈ 0.71, and near
						// the end of recovery it passes 1.5. The integer Random.Range gives 0 to
						// 3.
						Up_Special.GetComponent<Particle_Kaizen_Up>().Initialize(0.5f + (m_fCurrentFrame - (m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp)) / m_fFrameCountUpSpecialActive, Random.Range(0, 4));
						m_fPrevParticleFrame = m_fCurrentFrame;
					}
				}
			}
			
			YieldXAxisMovement();
		}
		
		// Process the jump special
		// Effect - 2 Hit Attack.
		protected override void ProcessJumpSpecialState(){
			// If player is grounded.
			if(m_ControllerComponent.isGrounded){
				// Touching the ground ends the jump special at once, in any phase.
				BeginPlayerLanding();
			}
			else{
				if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountJumpSpecialStartUp)){
					// Attack is ending. Recovering
					if(m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountJumpSpecialStartUp + m_fFrameCountJumpSpecialActive)){
						if(gO_HitDetectionBox.GetComponent<Collider>().enabled){
							TurnOffHitDetection();
						}
						// Attack has fully ended
						if(m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountJumpSpecialStartUp + m_fFrameCountJumpSpecialActive + m_fFrameCountJumpSpecialRecovery)){
							// With no button pressed, this returns to the Jump state rather than
							// Falling.
							ReadAiredAttackingInput();
						}
					}
					// Spawn Jump Attack
					else{
						if(!m_bAttackEnabled){
							m_bAttackEnabled = true;
							// Spawn jump special.
							// If player is facing right
							if(m_bFaceRight){
								GameObject Jump_Special = Instantiate(pF_Jump_Special, new Vector3(Instance.transform.position.x - 0.5f, Instance.transform.position.y, 0.0f), Instance.transform.rotation) as GameObject;
								// 330° and 210° are mirror images of each other, both 30° below
								// the horizontal, passed in radians.
								Jump_Special.GetComponent<ERCharacter.Player_Particle.Kaizen_Jump.Particle_Kaizen_Jump>().Initialization(m_iInputID, 330.0f * Mathf.Deg2Rad);
							}
							// If player is facing left
							else{
								GameObject Jump_Special = Instantiate(pF_Jump_Special, new Vector3(Instance.transform.position.x + 0.5f, Instance.transform.position.y, 0.0f), Instance.transform.rotation) as GameObject;
								Jump_Special.GetComponent<ERCharacter.Player_Particle.Kaizen_Jump.Particle_Kaizen_Jump>().Initialization(m_iInputID, 210.0f * Mathf.Deg2Rad);
							}
						}
					}
				}
				
				// Air control stays active for the whole special.
				ProcessXAxisMovement();
			}
		}
		
		// The up special has extended animation frames for updates taking into account frame rate.
		protected override void AnimateUpSpecialState(){
			// Replaces the two-sprite pattern of the other attacks, so the up special's long
			// active phase alternates between two sprites.
			if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp)){
				if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp + m_fFrameCountUpSpecialActive)){
					// Runs once when the active phase ends and restores the first column. Moving
					// m_fPrevAnimFrame past the boundary keeps it from repeating.
					if(m_fPrevAnimFrame < (m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp + m_fFrameCountUpSpecialActive)){
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.0f, 0.125f);
						}
						else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.125f);
						}
						m_fPrevAnimFrame = m_fCurrentFrame;
					}
				}
				else{
					// The first frame of the active phase shows the second column. The left-facing
					// offset is 1.0 instead of 0.5 because of the mirrored texture scale.
					if(m_fPrevAnimFrame < (m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp)){
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.125f);
						}
						else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(1.0f, 0.125f);
						}
						m_fPrevAnimFrame = m_fCurrentFrame;
					}
					else{
						if(m_fCurrentFrame >= (m_fPrevAnimFrame + c_fUpSpecialFrameRotateRate)){
							// k counts frames since the active start. The test holds when
							// floor(k/3) is even: at k = 0 it is 0/2 == 0 (second column), at k =
							// 3 it is 0.5 vs 0 (first column), and at k = 6 it is 1 == 1 again.
							// The sprites therefore alternate every 3 frames.
							if(Mathf.Floor((m_fPrevAnimFrame - m_fFrameCountUpSpecialStartUp - m_fPrevStateFrame) / c_fUpSpecialFrameRotateRate)/2.0f == Mathf.Floor((m_fPrevAnimFrame - m_fFrameCountUpSpecialStartUp - m_fPrevStateFrame) / (c_fUpSpecialFrameRotateRate * 2.0f))){
								if(m_bFaceRight){
									gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.125f);
								}
								else{
									gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(1.0f, 0.125f);
								}
							}
							else{
								if(m_bFaceRight){
									gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.0f, 0.125f);
								}
								else{
									gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.125f);
								}
							}
							// Advances by exactly the rotate rate rather than to the current
							// frame, so k stays a multiple of 3 and the toggle keeps its cadence.
							m_fPrevAnimFrame += c_fUpSpecialFrameRotateRate;
						}
					}
				}
			}
		}
		
		// This function sets up animation frames for the character
		// ANIMATION SETUP IS LOCKED 3-18-14
		protected override void FrameDataSetup(){
			// Walking cycle rate.
			m_fFrameCountWalkCycle = 5.0f;
			
			// Jump prep.
			m_fFrameCountJumpPrep = 3.0f;
			
			// Landing frame count
			m_fFrameCountLanding = 3.0f;
			
			// Guard is uninterruptable and never cancelled
			m_fFrameGuardPrep = 4.0f;
			
			// Basic Attacking
			m_fFrameCountStandAttackStartUp = 4.0f;
			m_fFrameCountStandAttackActive = 5.0f;
			m_fFrameCountStandAttackRecovery = 6.0f;
			
			// Down Attacking
			m_fFrameCountDuckAttackStartUp = 8.0f;
			m_fFrameCountDuckAttackActive = 6.0f;
			m_fFrameCountDuckAttackRecovery = 10.0f;
			
			// Up Attacking
			m_fFrameCountUpAttackStartUp = 4.0f;
			m_fFrameCountUpAttackActive = 18.0f;
			m_fFrameCountUpAttackRecovery = 7.0f;
			
			// Jump Attacking
			m_fFrameCountJumpAttackStartUp = 8.0f;
			m_fFrameCountJumpAttackActive = 3.0f;
			m_fFrameCountJumpAttackRecovery = 12.0f;
			
			// Standing Special Details
			m_fFrameCountStandSpecialStartUp = 3.0f;
			// Kaizen's stand special uses 10 active and 6 recovery frames instead of the base 6
			// and 4, giving the F3–F13–F19 timeline above.
			m_fFrameCountStandSpecialActive = 10.0f;
			m_fFrameCountStandSpecialRecovery = 6.0f;
			
			// Ducking Special Details
			m_fFrameCountDuckSpecialStartUp = 10.0f;
			m_fFrameCountDuckSpecialActive = 26.0f;
			m_fFrameCountDuckSpecialRecovery = 3.0f;
			
			// Up Special Details
			m_fFrameCountUpSpecialStartUp = 8.0f;
			// One frame more start-up and one more recovery than the base defaults: active from F8
			// to F56, out at F62.
			m_fFrameCountUpSpecialActive = 48.0f;
			m_fFrameCountUpSpecialRecovery = 6.0f;
			
			// Air Special Details
			m_fFrameCountJumpSpecialStartUp = 4.0f;
			m_fFrameCountJumpSpecialActive = 7.0f;
			m_fFrameCountJumpSpecialRecovery = 5.0f;
		}
	}

}

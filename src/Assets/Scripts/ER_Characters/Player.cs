/*
 * Runs one fighting-game character as a per-frame state machine built on a Unity
 * CharacterController. Each Update reads this player's axes and buttons into fields, runs the
 * handler for the current state (which may switch state through SetPlayerState), then applies
 * gravity and moves the controller. LateUpdate then runs the matching animation handler, so it
 * always sees the state that frame's logic ended in. Timing is counted in rendered frames from
 * Time.frameCount: m_fPrevStateFrame marks when the current state began and m_fPrevAnimFrame marks
 * the last sprite change. Poses come from shifting the UV offset and scale of one sprite-sheet
 * material, and attacks move, size and enable a separate hit-box collider.
 */
using UnityEngine;

namespace ERCharacter{
	public class Player : MonoBehaviour {

#region FramePositioningConstants
		/// <summary>
		/// The sprite sheet is addressed as 16 rows, each 1/16 tall; a state's row is k/16, so row
		/// 12 gives a y offset of 0.75.
		/// </summary>
		protected const float c_fTileHeightSpacingPerTile = 1f/16f;
		/// <summary>
		/// The sheet has two columns of width 0.5: x offset 0 is the first pose and 0.5 the second.
		/// A negative width of the same size mirrors the image for facing left.
		/// </summary>
		protected const float c_fTileWidthSpacingPerTile = 0.5f;
		protected const float c_fMaxNumTiles = 16f;
#endregion	
		/// <summary>
		/// Axis values whose absolute size is below this count as no input, both for walking and
		/// for up/down choices.
		/// </summary>
		protected const float c_fDirectionInputDeadZone = .25f;
		/// <summary>
		/// Downward speed limit; ApplyGravity stops adding fall speed once y reaches this negative
		/// value.
		/// </summary>
		protected const float c_fTerminalVelocity = 53.9f;
		/// <summary>
		/// Speed lost per second, so at 60 frames per second y drops by about 0.163 each frame.
		/// </summary>
		protected const float c_fGravitationalFallVelocity = 9.8f;
		/// <summary>
		/// Multiplier on deltaTime for ground braking in YieldXAxisMovement.
		/// </summary>
		protected const float c_fFriction = 25f;
		/// <summary>
		/// Scale for the second capsule in ChangeBoundingBox, which places it 1% outside the
		/// controller's capsule.
		/// </summary>
		protected const float c_fTriggerCheckSpacing = 1.01f;

		/// <summary>
		/// A value of 2 selects the "P2" axes and buttons; 1 and any other value read the "P1"
		/// ones.
		/// </summary>
		protected int m_iInputID = 1;
		/// <summary>
		/// ePSNoInput makes Update skip input, state logic and movement entirely.
		/// </summary>
		protected ePlayerInputStyle m_InputStyle;
		protected ePlayerState m_PlayState;

		/// <summary>
		/// Set to this in Start and used there for the component lookup.
		/// </summary>
		protected Player Instance;
		protected CharacterController m_ControllerComponent; 	
		/// <summary>
		/// Velocity in units per second; ProcessMotion multiplies it by deltaTime before moving the
		/// controller.
		/// </summary>
		protected Vector3 m_v3MoveVector;

#region ProprietaryData
		/// <summary>
		/// Cap used by ProcessXAxisMovement; the walking acceleration below is added per frame
		/// until x speed reaches it.
		/// </summary>
		protected float m_fMaxWalkingSpeed = 35f;
		protected float m_fWalkingAcceleration = 5f;
		/// <summary>
		/// Upward speed given at take-off, scaled down by the recorded up tilt when that tilt
		/// passed the dead zone.
		/// </summary>
		protected float m_fMaxJumpingForce = 8.8f;
		
		protected float m_fHealth = 100f;
		protected float m_fMaxElement = 100f;
		protected float m_fElement = 100f;
		
		protected float m_fElementRegenPerSec = 10f;
	
		/// <summary>
		/// Copy of Time.frameCount taken at the start of each Update; every timing check compares
		/// against it.
		/// </summary>
		protected float m_fCurrentFrame;
#endregion		
		
#region Visual
		/// <summary>
		/// Sprite object whose material offset and scale select the cell being shown.
		/// </summary>
		public GameObject gO_PlayerTexture;
		/// <summary>
		/// Object carrying the attack collider, which is moved, sized and toggled for each attack.
		/// </summary>
		public GameObject gO_HitDetectionBox;
		
		/// <summary>
		/// Frame of the last sprite change; animation handlers compare against it so each pose is
		/// applied only once.
		/// </summary>
		protected float m_fPrevAnimFrame;
		/// <summary>
		/// Frame on which the current state was entered, written by SetPlayerState.
		/// </summary>
		protected float m_fPrevStateFrame;

		/// <summary>
		/// Chooses column 0 or 0.5 for offsets and the sign of the texture width.
		/// </summary>
		protected bool m_bFaceRight = true;
#endregion

#region FrameCount
		/// <summary>
		/// Frames per walk pose; a full four-pose cycle lasts four times this.
		/// </summary>
		protected float m_fFrameCountWalkCycle = 5f;
		
		protected float m_fFrameCountJumpPrep = 3f;
		protected float m_fFrameCountLanding = 3f;
		/// <summary>
		/// Frames before the guard sprite switches to its second cell.
		/// </summary>
		protected float m_fFrameGuardPrep = 4f;
		
		/// <summary>
		/// Attack and special timing is split into start-up, active and recovery frames counted
		/// from state entry. The hit box is live only during the active span.
		/// </summary>
		protected float m_fFrameCountStandAttackStartUp = 4f;
		protected float m_fFrameCountStandAttackActive = 5f;
		protected float m_fFrameCountStandAttackRecovery = 6f;
		
		protected float m_fFrameCountDuckAttackStartUp = 8f;
		protected float m_fFrameCountDuckAttackActive = 6f;
		protected float m_fFrameCountDuckAttackRecovery = 10f;
		
		protected float m_fFrameCountUpAttackStartUp = 4f;
		protected float m_fFrameCountUpAttackActive = 18f;
		protected float m_fFrameCountUpAttackRecovery = 7f;
		
		protected float m_fFrameCountJumpAttackStartUp = 8f;
		protected float m_fFrameCountJumpAttackActive = 3f;
		protected float m_fFrameCountJumpAttackRecovery = 12f;

		protected float m_fFrameCountStandSpecialStartUp = 3f;
		protected float m_fFrameCountStandSpecialActive = 6f;
		protected float m_fFrameCountStandSpecialRecovery = 4f;
		
		protected float m_fFrameCountDuckSpecialStartUp = 10f;
		protected float m_fFrameCountDuckSpecialActive = 26f;
		protected float m_fFrameCountDuckSpecialRecovery = 3f;
		
		protected float m_fFrameCountUpSpecialStartUp = 7f;
		protected float m_fFrameCountUpSpecialActive = 48f;
		protected float m_fFrameCountUpSpecialRecovery = 5f;
		
		protected float m_fFrameCountJumpSpecialStartUp = 4f;
		protected float m_fFrameCountJumpSpecialActive = 7f;
		protected float m_fFrameCountJumpSpecialRecovery = 5f;
#endregion

#region Input
		/// <summary>
		/// Press flags are true only on the frame the button went down, so ReadPlayerInput clears
		/// and re-reads them every Update.
		/// </summary>
		bool m_bAttackInput = false;
		bool m_bSpecialInput = false;
		bool m_bJumpInput = false;
#endregion		
		protected bool m_bGuard = false;
		/// <summary>
		/// Set once an active window has opened, so the hit box is configured a single time per
		/// attack; SetPlayerState clears it on every state change.
		/// </summary>
		protected bool m_bAttackEnabled = false;
		
		/// <summary>
		/// Last raw axis readings, from -1 to 1.
		/// </summary>
		protected float m_fXAxisInput = 0;
		protected float m_fYAxisInput = 0;
		
		/// <summary>
		/// Largest up tilt seen while preparing a jump (0.25 to 1), or 0 when none was seen; it
		/// scales the take-off speed.
		/// </summary>
		protected float m_fYMaxJumpRatePreJump = 0;
	 
		/// <summary>
		/// Properties of the current hit, filled when an attack's active window opens.
		/// TurnOffHitDetection zeroes only power and x force.
		/// </summary>
		protected float m_fCurrentFrameAtkPower =0;
		protected float m_fCurrentFrameAtkXForce =0;
		protected float m_fCurrentFrameAtkYForce =0;
		protected float m_fCurrentFrameAtkRotationForce =0;
		protected float m_fCurrentFrameAtkStunForce =0;
		protected float m_fCurrentFrameAtkBlockStunForce = 0;
		protected eElement m_fCurrentFrameAtkElement;
		
		
		/// <summary>
		/// Element taken from m_fElement when each normal attack's hit box is enabled.
		/// </summary>
		protected float m_fEleCostStandAttack = 0f;
		protected float m_fEleCostDuckAttack = 0f;
		protected float m_fEleCostUpAttack = 0f;
		protected float m_fEleCostJumpAttack = 0f;
		
		protected float m_fEleCostStandSpecial = 10f;
		protected float m_fEleCostDuckSpecial = 10f;
		protected float m_fEleCostUpSpecial = 10f;
		protected float m_fEleCostJumpSpecial = 10f;
		
		/// <summary>
		/// Caches the CharacterController, starts in standard input with the idle state and both
		/// frame markers at 0, and scales the sprite object. If no controller is found it only
		/// logs, and m_ControllerComponent stays unset.
		/// </summary>
		void Start () {
			Instance = this;

			m_v3MoveVector = Vector3.zero;

			if(Instance.GetComponent<CharacterController>() == null){
				Debug.Log("Could not find Character Controller component.");
			}else{
				m_ControllerComponent = Instance.GetComponent<CharacterController>();
			}
			
			m_InputStyle = ePlayerInputStyle.ePSStandard;
			m_PlayState = ePlayerState.ePSIdle;
			m_fCurrentFrame = 0f;
			m_fPrevStateFrame = 0f;
			
			// The sprite object is drawn at one eighth size on every axis.
			gO_PlayerTexture.transform.localScale = new Vector3(0.125f, 0.125f, 0.125f);
			
			SetPlayerState(ePlayerState.ePSIdle);
		}
		
		/// <summary>
		/// The order matters: input must be fresh before the state handler reads it, and motion
		/// runs last so it uses the velocity the handler just set.
		/// </summary>
		void Update () {
			m_fCurrentFrame = Time.frameCount;
			
			switch(m_InputStyle){
			case ePlayerInputStyle.ePSStandard:
				ReadPlayerInput();	
				StateUpdate();
				ProcessMotion();
				break;
			case ePlayerInputStyle.ePSNoInput:
				break;
			}
		}
		
		/// <summary>
		/// Dispatches to the animation handler of the state left by this frame's Update; states
		/// with no per-frame visuals have empty handlers.
		/// </summary>
		void LateUpdate () {
			switch(m_PlayState){
			case ePlayerState.ePSIdle:
				AnimateIdleState();
				break;
			case ePlayerState.ePSWalk1:
				AnimateWalkState();
				break;
			case ePlayerState.ePSGuard:
				AnimateGuardState();
				break;
			case ePlayerState.ePSDuck:
				AnimateDuckState();
				break;
			case ePlayerState.ePSJumpPrep:
				AnimateJumpPrepState();
				break;
			case ePlayerState.ePSJump:
				AnimateJumpState();
				break;
			case ePlayerState.ePSInjured:
				AnimateInjuredState();
				break;
			case ePlayerState.ePSStandAttack:
				AnimateStandAttackState();
				break;
			case ePlayerState.ePSDuckAttack:
				AnimateDuckAttackState();
				break;
			case ePlayerState.ePSUpAttack:
				AnimateUpAttackState();
				break;
			case ePlayerState.ePSJumpAttack:
				AnimateJumpAttackState();
				break;
			case ePlayerState.ePSStandSpecial:
				AnimateStandSpecialState();
				break;
			case ePlayerState.ePSDuckSpecial:
				AnimateDuckSpecialState();
				break;
			case ePlayerState.ePSUpSpecial:
				AnimateUpSpecialState();
				break;
			case ePlayerState.ePSJumpSpecial:
				AnimateJumpSpecialState();
				break;
			case ePlayerState.ePSFaint:
				AnimateFaintedState();
				break;
			case ePlayerState.ePSLanding:
				AnimateLandingState();
				break;
			case ePlayerState.ePSFalling:
				AnimateFallingState();
				break;
			}
		}
		
		public void setPlayerInputID(int a_ID){
			m_iInputID = a_ID;
		}

#region Input Reading
		/// <summary>
		/// Raw axes are read with no smoothing. Attack, special and jump use GetButtonDown, so
		/// holding them does not repeat the action, while guard uses GetButton and stays true for
		/// as long as it is held.
		/// </summary>
		void ReadPlayerInput(){
			//reset the input of the frame to be backi nto a clean state.
			m_bAttackInput = false;
			m_bSpecialInput = false;
			m_bJumpInput = false;
			m_bGuard = false;
			
			
			// Input ID 2 reads the P2 bindings; every other ID falls through to the P1 bindings.
			switch(m_iInputID){
			case 1:
				m_fXAxisInput = Input.GetAxisRaw("P1 Horizontal");
				m_fYAxisInput = Input.GetAxisRaw("P1 Vertical");
				
				m_bAttackInput = Input.GetButtonDown("P1 Attack");
				m_bSpecialInput = Input.GetButtonDown("P1 Special");
				m_bJumpInput = Input.GetButtonDown("P1 Jump");
				
				m_bGuard = Input.GetButton("P1 Guard"); //this is executed per frame to continue changes.
				break;
			case 2:
				m_fXAxisInput = Input.GetAxisRaw("P2 Horizontal");
				m_fYAxisInput = Input.GetAxisRaw("P2 Vertical");
				
				m_bAttackInput = Input.GetButtonDown("P2 Attack");
				m_bSpecialInput = Input.GetButtonDown("P2 Special");
				m_bJumpInput = Input.GetButtonDown("P2 Jump");
				
				m_bGuard = Input.GetButton("P2 Guard"); //this is executed per frame to continue changes.
				break;
			default:
				m_fXAxisInput = Input.GetAxisRaw("P1 Horizontal");
				m_fYAxisInput = Input.GetAxisRaw("P1 Vertical");
				
				m_bAttackInput = Input.GetButtonDown("P1 Attack");
				m_bSpecialInput = Input.GetButtonDown("P1 Special");
				m_bJumpInput = Input.GetButtonDown("P1 Jump");
				
				m_bGuard = Input.GetButton("P1 Guard"); //this is executed per frame to continue changes.
				break;
			}
		}
#endregion		

#region Frame State Function
		void StateUpdate(){
			if(Input.GetKey(KeyCode.I)){
				SetPlayerState(ePlayerState.ePSInjured);
			}
			
			
			// A handler may call SetPlayerState; the new state's handler only runs on the next
			// Update.
			switch(m_PlayState){
			case ePlayerState.ePSIdle:
				ProcessIdleState();
				break;
			case ePlayerState.ePSWalk1:
				ProcessWalkingState();
				break;
			case ePlayerState.ePSGuard:
				ProcessGuardState();
				break;
			case ePlayerState.ePSDuck:
				ProcessDuckingState();
				break;
			case ePlayerState.ePSJumpPrep:
				ProcessJumpingPrepState();
				break;
			case ePlayerState.ePSJump:
				ProcessJumpingState();
				break;
			case ePlayerState.ePSInjured:
				ProcessInjuredState();
				break;
			case ePlayerState.ePSStandAttack:
				ProcessStandAttackState();
				break;
			case ePlayerState.ePSDuckAttack:
				ProcessDuckAttackState();
				break;
			case ePlayerState.ePSUpAttack:
				ProcessUpAttackState();
				break;
			case ePlayerState.ePSJumpAttack:
				ProcessJumpAttackState();
				break;
			case ePlayerState.ePSStandSpecial:
				ProcessStandSpecialState();
				break;
			case ePlayerState.ePSDuckSpecial:
				ProcessDuckSpecialState();
				break;
			case ePlayerState.ePSUpSpecial:
				ProcessUpSpecialState();
				break;
			case ePlayerState.ePSJumpSpecial:
				ProcessJumpSpecialState();
				break;
			case ePlayerState.ePSFaint:
				ProcessFaintedState();
				break;
			case ePlayerState.ePSLanding:
				ProcessLandingState();
				break;
			case ePlayerState.ePSFalling:
				ProcessFallingState();
				break;
			}
		}
		
		
		/// <summary>
		/// Does nothing when asked for the current state, so repeated calls never restart its
		/// timers. On a real change it stamps both frame markers with the current frame and clears
		/// m_bAttackEnabled. It then resizes the collision capsule for the pose and shows that
		/// state's first sprite cell. Rows run from 15/16 for idle down to 0 for faint; landing
		/// reuses the duck row and falling reuses the jump row.
		/// </summary>
		protected virtual void SetPlayerState(ePlayerState a_State){
			if(m_PlayState != a_State){
				m_PlayState = a_State;
				m_fPrevStateFrame = m_fCurrentFrame;
				m_fPrevAnimFrame = m_fCurrentFrame;
				m_bAttackEnabled = false;
				
				// Every branch except up special disables the hit box. Up special enables it at
				// the body centre, 0.5 wide and 1.125 tall, and it stays on until the next state
				// change turns it off.
				switch(m_PlayState){
				case ePlayerState.ePSIdle:
					ChangeBoundingBox(Vector3.zero, 1f, 0.1875f);
					if(m_bFaceRight){
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 15f/16f);
					}else{
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 15f/16f);
					}
					TurnOffHitDetection();
					break;
				case ePlayerState.ePSWalk1:
					ChangeBoundingBox(Vector3.zero, 1f, 0.25f);
					if(m_bFaceRight){
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 14f/16f);
					}else{
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 14f/16f);
					}
					TurnOffHitDetection();
					break;
				case ePlayerState.ePSGuard:
					ChangeBoundingBox(new Vector3(-0.0625f, 0f, 0f), 1f, 0.25f);
					if(m_bFaceRight){
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 13f/16f);
					}else{
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 13f/16f);
					}
					TurnOffHitDetection();
					break;
				case ePlayerState.ePSDuck:
					ChangeBoundingBox(new Vector3(-0.0625f, -0.125f, 0f), .8125f, .275f);
					if(m_bFaceRight){
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 12f/16f);
					}else{
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 12f/16f);
					}
					TurnOffHitDetection();
					break;
				case ePlayerState.ePSJumpPrep:
					ChangeBoundingBox(new Vector3(-0.0625f, -0.0625f, 0f), 0.875f, 0.325f);
					if(m_bFaceRight){
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 11f/16f);
					}else{
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 11f/16f);
					}
					TurnOffHitDetection();
					break;
				case ePlayerState.ePSJump:
					ChangeBoundingBox(new Vector3(-0.03125f, 0f, 0f), 1.125f, .175f);
					if(m_bFaceRight){
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 10f/16f);
					}else{
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 10f/16f);
					}
					TurnOffHitDetection();
					break;
				case ePlayerState.ePSInjured:
					ChangeBoundingBox(Vector3.zero, 1f, 0.3f);
					if(m_bFaceRight){
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 9f/16f);
					}else{
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 9f/16f);
					}
					TurnOffHitDetection();
					break;
				case ePlayerState.ePSStandAttack:
					ChangeBoundingBox(new Vector3(-0.03125f, 0f, 0f), 1f, 0.25f);
					if(m_bFaceRight){
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 8f/16f);
					}else{
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 8f/16f);
					}
					TurnOffHitDetection();
					break;
				case ePlayerState.ePSDuckAttack:
					ChangeBoundingBox(new Vector3(-0.0625f, -0.125f, 0f), 0.8125f, .275f);
					if(m_bFaceRight){
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 7f/16f);
					}else{
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 7f/16f);
					}
					TurnOffHitDetection();
					break;
				case ePlayerState.ePSUpAttack:
					ChangeBoundingBox(new Vector3(0f, -0.0625f, 0f), 0.875f, 0.375f);
					if(m_bFaceRight){
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 6f/16f);
					}else{
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 6f/16f);
					}
					TurnOffHitDetection();
					break;
				case ePlayerState.ePSJumpAttack:
					ChangeBoundingBox(Vector3.zero, 1f, .2f);
					if(m_bFaceRight){
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 5f/16f);
					}else{
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 5f/16f);
					}
					TurnOffHitDetection();
					break;
				case ePlayerState.ePSStandSpecial:
					ChangeBoundingBox(Vector3.zero, 1f, 0.1875f);
					if(m_bFaceRight){
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 4f/16f);
					}else{
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 4f/16f);
					}
					TurnOffHitDetection();
					break;
				case ePlayerState.ePSDuckSpecial:
					ChangeBoundingBox(new Vector3(-0.0625f, -0.125f, 0f), 0.8125f, 0.25f);
					if(m_bFaceRight){
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 3f/16f);
					}else{
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 3f/16f);
					}
					TurnOffHitDetection();
					break;
				case ePlayerState.ePSUpSpecial:
					ChangeBoundingBox(Vector3.zero, 1.125f, 0.225f);
					if(m_bFaceRight){
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 2f/16f);
					}else{
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 2f/16f);
					}
					
					gO_HitDetectionBox.GetComponent<Collider>().enabled = true;
					gO_HitDetectionBox.transform.localPosition = new Vector3(0f, 0f, 0f);
					gO_HitDetectionBox.transform.localScale = new Vector3(0.5f, 1.125f, 1f);
					break;
				case ePlayerState.ePSJumpSpecial:
					ChangeBoundingBox(Vector3.zero, 1.125f, 0.225f);
					if(m_bFaceRight){
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 1f/16f);
					}else{
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 1f/16f);
					}
					TurnOffHitDetection();
					break;
				case ePlayerState.ePSFaint:
					ChangeBoundingBox(Vector3.zero, 1f, 0.1875f);
					if(m_bFaceRight){
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 0f/16f);
					}else{
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 0f/16f);
					}
					TurnOffHitDetection();
					break;
				case ePlayerState.ePSLanding:
					ChangeBoundingBox(new Vector3(-0.0625f, -0.125f, 0f), .8125f, .275f);
					if(m_bFaceRight){
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 12f/16f);
					}else{
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 12f/16f);
					}
					TurnOffHitDetection();
					break;
				case ePlayerState.ePSFalling:
					ChangeBoundingBox(new Vector3(-0.03125f, 0f, 0f), 1.125f, .175f);
					if(m_bFaceRight){
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 10f/16f);
					}else{
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 10f/16f);
					}
					TurnOffHitDetection();
					break;
				}
				
				// Logs the name of each new state.
				Debug.Log("State - " + m_PlayState.ToString());
			}
		}
		
		
		/// <summary>
		/// Disables the hit-box collider, recentres it and shrinks it to 0.1 on each axis, then
		/// zeroes power and x force. Y force, rotation, stun, block stun and element keep their
		/// last values.
		/// </summary>
		protected void TurnOffHitDetection(){			
			gO_HitDetectionBox.GetComponent<Collider>().enabled = false;
			gO_HitDetectionBox.transform.localPosition = new Vector3(0f, 0f, 0f);
			gO_HitDetectionBox.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			m_fCurrentFrameAtkPower = 0f;
			m_fCurrentFrameAtkXForce = 0f;
		}
		
		void CheckNewFrameHitDetection(){
		}
		
		/// <summary>
		/// Gravity is added before moving so this frame's fall speed is included; Move receives a
		/// displacement, hence the deltaTime factor.
		/// </summary>
		protected void ProcessMotion(){
			ApplyGravity();
			m_ControllerComponent.Move(m_v3MoveVector*Time.deltaTime);
		}
		
		void ApplyGravity(){
			//apply constant gravity to the player or enemy.
			if(m_v3MoveVector.y > -c_fTerminalVelocity){
				m_v3MoveVector = new Vector3(m_v3MoveVector.x, m_v3MoveVector.y - c_fGravitationalFallVelocity*Time.deltaTime, m_v3MoveVector.z);
			}
			//Small collision jitter if to above velocity value, no actual collision recorded so negative down velocity jitters between add and subtract and gravity
			if(m_ControllerComponent.isGrounded == true && m_v3MoveVector.y < -1.5f){
				m_v3MoveVector = new Vector3(m_v3MoveVector.x, -1.5f, m_v3MoveVector.z);
			}
		}
		
		/// <summary>
		/// On the ground, inputs are checked in the order jump, guard, direction, then attacks, and
		/// only the first that applies acts; braking is applied in every case. Leaving the ground
		/// hands off to BeginFalling, which keeps idle if floor is still close below.
		/// </summary>
		protected virtual void ProcessIdleState(){
			if(m_ControllerComponent.isGrounded == true){
				//six states. 1 = jump, 2 = guard, 3 = walk, 4= attack, 5 = special, 6 = idle (default)
				if(m_bJumpInput){
					BeginJumpPreparations();
				}else if(m_bGuard){
					SetPlayerState(ePlayerState.ePSGuard);
				}else if(CheckDirectionFacing()){
					SetPlayerState(ePlayerState.ePSWalk1);
				}else{
					ReadGroundedAttackingInput();
				}
				YieldXAxisMovement();
			}else{
				BeginFalling();
			}
		}
		
		/// <summary>
		/// Walking continues only while horizontal input passes the dead zone; without it the
		/// player goes idle and brakes.
		/// </summary>
		protected virtual void ProcessWalkingState(){
			if(m_ControllerComponent.isGrounded == true){
				//six states. 1 = jump, 2 = guard, 3 = idle , 4 = attack, 5 = special, 6 = walk (default)
				if(CheckDirectionFacing()){
					// Acceleration is applied before jump or guard are checked, so a jump keeps
					// this frame's horizontal speed.
					ProcessXAxisMovement();
					if(m_bJumpInput){
						BeginJumpPreparations();
					}else if(m_bGuard){
						SetPlayerState(ePlayerState.ePSGuard);
					}else{
						ReadGroundedAttackingInput();
					}
				}else{
					SetPlayerState(ePlayerState.ePSIdle);
					YieldXAxisMovement();
				}
			}else{
				BeginFalling();
			}
		}
		
		/// <summary>
		/// While guard is held nothing changes, and horizontal speed is neither steered nor braked
		/// here. On release, jump wins; otherwise the player returns to walk or idle, and the same
		/// frame's attack input may start an attack.
		/// </summary>
		protected virtual void ProcessGuardState(){
			if(m_ControllerComponent.isGrounded == true){
				//six states. 1 = guard, 2 = jump, 3 = idle , 4 = attack, 5 = special, 6 = walk (default)
				if(m_bGuard){
					//do nothing.
				}else if(m_bJumpInput){
					BeginJumpPreparations();
				}else{
					if(CheckDirectionFacing()){
						SetPlayerState(ePlayerState.ePSWalk1);
					}else{
						SetPlayerState(ePlayerState.ePSIdle);
					}
					ReadGroundedAttackingInput();
				}
			}else{
				BeginFalling();
			}
		}
		
		/// <summary>
		/// Holding down past the dead zone keeps the duck and lets attack or special start a duck
		/// attack or duck special. Releasing down returns to walk or idle. Guard and jump take
		/// precedence over both.
		/// </summary>
		protected virtual void ProcessDuckingState(){
			if(m_ControllerComponent.isGrounded == true){
				//six states. 1 = guard, 2 = jump, 3 = duck , 4 = attack, 5 = special, 6 = idle (default)
				CheckDirectionFacing();
				
				if(m_bGuard){
					SetPlayerState(ePlayerState.ePSGuard);
				}else if(m_bJumpInput){
					BeginJumpPreparations();
				}else if(m_fYAxisInput < -c_fDirectionInputDeadZone){
					CheckDirectionFacing();
					ReadGroundedAttackingInput();
				}else{
					if(CheckDirectionFacing()){
						SetPlayerState(ePlayerState.ePSWalk1);
					}else{
						SetPlayerState(ePlayerState.ePSIdle);
					}
					ReadGroundedAttackingInput();
				}
				YieldXAxisMovement();
			}else{
				BeginFalling();
			}
		}
		
		/// <summary>
		/// Waits m_fFrameCountJumpPrep frames on the ground while tracking the strongest up tilt,
		/// then launches. Example: entered at frame 200 with 3 prep frames, launch happens at frame
		/// 203. If the largest tilt was 0.5, take-off speed is 8.8 × 0.5 = 4.4; with no tilt
		/// recorded it is the full 8.8.
		/// </summary>
		protected virtual void ProcessJumpingPrepState(){
			if(m_ControllerComponent.isGrounded == true){
				CheckDirectionFacing();
				if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountJumpPrep)){
					if(m_fYMaxJumpRatePreJump >= c_fDirectionInputDeadZone){
						// Velocity is set before the state switch so the next ProcessMotion moves
						// upward, and the tilt record is cleared for the next jump.
						m_v3MoveVector = new Vector3(m_v3MoveVector.x, m_fMaxJumpingForce*m_fYMaxJumpRatePreJump, m_v3MoveVector.z);
						m_fYMaxJumpRatePreJump = 0f;
						SetPlayerState(ePlayerState.ePSJump);
					}else{
						m_v3MoveVector = new Vector3(m_v3MoveVector.x, m_fMaxJumpingForce, m_v3MoveVector.z);
						m_fYMaxJumpRatePreJump = 0f;
						SetPlayerState(ePlayerState.ePSJump);
					}
				}else{
					// Only tilts at or past the dead zone that exceed the stored value are kept.
					if(m_fYAxisInput >= c_fDirectionInputDeadZone && m_fYAxisInput > m_fYMaxJumpRatePreJump){
						m_fYMaxJumpRatePreJump = m_fYAxisInput;
					}
				}
			}else{
				BeginFalling();
			}
		}
		
		/// <summary>
		/// Touching ground starts the landing. In the air, facing follows input and attack and
		/// special each switch state. If both are pressed on the same frame, special wins because
		/// its call comes second. Air steering uses the same acceleration as walking.
		/// </summary>
		protected virtual void ProcessJumpingState(){			
			if(m_ControllerComponent.isGrounded == true){
				BeginPlayerLanding();
			}else{
				CheckDirectionFacing();
				
				if(m_bAttackInput){
					SetPlayerState(ePlayerState.ePSJumpAttack);
				}
				if(m_bSpecialInput){
					SetPlayerState(ePlayerState.ePSJumpSpecial);
				}
				ProcessXAxisMovement();
			}
		}
		
		/// <summary>
		/// Only brakes; this handler makes no transition.
		/// </summary>
		protected virtual void ProcessInjuredState(){
			YieldXAxisMovement();
		}
		
		/// <summary>
		/// Timeline from entry frame E with 4 start-up, 5 active and 6 recovery frames. The hit box
		/// opens at E+4, stays on through E+9 and is turned off at E+10. After E+15 (first at E+16)
		/// the player returns to walk or idle, and the same frame may start a new attack.
		/// </summary>
		protected virtual void ProcessStandAttackState(){
				//six states. 1 = guard, 2 = jump, 3 = idle , 4 = attack, 5 = special, 6 = walk (default)
			if(m_ControllerComponent.isGrounded == true){
				if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountStandAttackStartUp)){
					if(m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountStandAttackStartUp + m_fFrameCountStandAttackActive)){
						if(gO_HitDetectionBox.GetComponent<Collider>().enabled == true){
							TurnOffHitDetection();
						}
						if(m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountStandAttackStartUp + m_fFrameCountStandAttackActive + m_fFrameCountStandAttackRecovery)){
							if(CheckDirectionFacing()){
								SetPlayerState(ePlayerState.ePSWalk1);
							}else{
								SetPlayerState(ePlayerState.ePSIdle);
							}
							ReadGroundedAttackingInput();
						}
					}else if(m_bAttackEnabled == false){
						gO_HitDetectionBox.GetComponent<Collider>().enabled = true;
						m_bAttackEnabled = true;
						if(m_bFaceRight){
							// The box sits at x -0.35 when facing right and +0.35 when facing
							// left, in the player's local space; its size is 0.5 by 0.1425 (0.5 ×
							// 0.285).
							gO_HitDetectionBox.transform.localPosition = new Vector3(-0.35f, 0f, 0f);
						}else{
							gO_HitDetectionBox.transform.localPosition = new Vector3(0.35f, 0f, 0f);
						}
						gO_HitDetectionBox.transform.localScale = new Vector3(0.5f, 0.5f*0.285f, 1f);
						m_fElement -= m_fEleCostStandAttack;	
						
						// Hit data for the active window.
						m_fCurrentFrameAtkPower = 11f;
						m_fCurrentFrameAtkXForce = 1f;
						m_fCurrentFrameAtkYForce = 0f;
						m_fCurrentFrameAtkRotationForce = 0f;
						m_fCurrentFrameAtkStunForce = 3f;
						m_fCurrentFrameAtkBlockStunForce = 2f;
						m_fCurrentFrameAtkElement = eElement.eElementNA;
					}
				}
				YieldXAxisMovement();
			}else{
				BeginFalling();
			}
		}
		
		/// <summary>
		/// Uses the same start-up, active, recovery pattern with 8, 6 and 10 frames. It has no
		/// ground check, so it runs to completion even when airborne and never calls BeginFalling;
		/// braking still applies each frame.
		/// </summary>
		protected virtual void ProcessDuckAttackState(){
				//six states. 1 = guard, 2 = jump, 3 = duck , 4 = attack, 5 = special, 6 = idle (default)
			if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountDuckAttackStartUp)){
				if(m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountDuckAttackStartUp + m_fFrameCountDuckAttackActive)){
					if(gO_HitDetectionBox.GetComponent<Collider>().enabled == true){
						TurnOffHitDetection();
					}
					if(m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountDuckAttackStartUp + m_fFrameCountDuckAttackActive + m_fFrameCountDuckAttackRecovery)){
						if(CheckDirectionFacing()){
							SetPlayerState(ePlayerState.ePSWalk1);
						}else{
							SetPlayerState(ePlayerState.ePSIdle);
						}
						ReadGroundedAttackingInput();
					}
				}else if(m_bAttackEnabled == false){
					gO_HitDetectionBox.GetComponent<Collider>().enabled = true;
					m_bAttackEnabled = true;
					if(m_bFaceRight){
						gO_HitDetectionBox.transform.localPosition = new Vector3(-0.5f, -0.4375f, 0f);
					}else{
						gO_HitDetectionBox.transform.localPosition = new Vector3(0.5f, -0.4375f, 0f);
					}
					// A box 0.25 wide and 0.1425 tall, placed low in front at y -0.4375.
					gO_HitDetectionBox.transform.localScale = new Vector3(0.25f, 0.5f*0.285f, 1f);
					m_fElement -= m_fEleCostDuckAttack;
					gO_HitDetectionBox.GetComponent<Collider>().enabled = true;
					
					m_fCurrentFrameAtkPower = 11f;
					m_fCurrentFrameAtkXForce = 1f;
					m_fCurrentFrameAtkYForce = 0f;
					m_fCurrentFrameAtkRotationForce = 0f;
					m_fCurrentFrameAtkStunForce = 3f;
					m_fCurrentFrameAtkBlockStunForce = 2f;
					m_fCurrentFrameAtkElement = eElement.eElementNA;
				}
			}
			YieldXAxisMovement();
		}
		
		/// <summary>
		/// Uses 4 start-up, 18 active and 7 recovery frames. The tall, narrow box (0.225 by 0.875)
		/// covers the space beside the body.
		/// </summary>
		protected virtual void ProcessUpAttackState(){
			if(m_ControllerComponent.isGrounded == true){
				//six states. 1 = guard, 2 = jump, 3 = idle , 4 = attack, 5 = special, 7 = grounded , 6 = up (default)
				if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountUpAttackStartUp)){
					if(m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountUpAttackStartUp + m_fFrameCountUpAttackActive)){
						if(gO_HitDetectionBox.GetComponent<Collider>().enabled == true){
							TurnOffHitDetection();
						}
						if(m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountUpAttackStartUp + m_fFrameCountUpAttackActive + m_fFrameCountUpAttackRecovery)){
							if(CheckDirectionFacing()){
								SetPlayerState(ePlayerState.ePSWalk1);
							}else{
								SetPlayerState(ePlayerState.ePSIdle);
							}
							ReadGroundedAttackingInput();
						}
					}else if(m_bAttackEnabled == false){
						gO_HitDetectionBox.GetComponent<Collider>().enabled = true;
						m_bAttackEnabled = true;
						if(m_bFaceRight){
							gO_HitDetectionBox.transform.localPosition = new Vector3(-0.375f, 0f, 0f);
						}else{
							gO_HitDetectionBox.transform.localPosition = new Vector3(0.375f, 0f, 0f);
						}
						gO_HitDetectionBox.transform.localScale = new Vector3(0.225f, .875f, 1f);
						m_fElement -= m_fEleCostUpAttack;
						gO_HitDetectionBox.GetComponent<Collider>().enabled = true;
						
						m_fCurrentFrameAtkPower = 11f;
						m_fCurrentFrameAtkXForce = 1f;
						m_fCurrentFrameAtkYForce = 0f;
						m_fCurrentFrameAtkRotationForce = 0f;
						m_fCurrentFrameAtkStunForce = 3f;
						m_fCurrentFrameAtkBlockStunForce = 2f;
						m_fCurrentFrameAtkElement = eElement.eElementNA;
					}
				}
				YieldXAxisMovement();
			}else{
				BeginFalling();
			}
		}
		
		/// <summary>
		/// Landing cancels the attack at any point through BeginPlayerLanding. After 8 start-up, 3
		/// active and 12 recovery frames, ReadAiredAttackingInput chooses another air attack, an
		/// air special or the plain jump. Steering stays active throughout.
		/// </summary>
		protected virtual void ProcessJumpAttackState(){
				//6 states. 1 = guard , 2 = jump , 3 = idle , 4 = attack , 5 = special , 6 = jump attack
			if(m_ControllerComponent.isGrounded == true){
				BeginPlayerLanding();
			}else{
				if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountJumpAttackStartUp)){
					if(m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountJumpAttackStartUp + m_fFrameCountJumpAttackActive)){
						if(gO_HitDetectionBox.GetComponent<Collider>().enabled == true){
							TurnOffHitDetection();
						}
						// From E+24 on, this runs every frame and always changes state, falling
						// back to jump when nothing is pressed.
						if(m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountJumpAttackStartUp + m_fFrameCountJumpAttackActive + m_fFrameCountJumpAttackRecovery)){
							ReadAiredAttackingInput();
						}
					}else if(m_bAttackEnabled == false){
						gO_HitDetectionBox.GetComponent<Collider>().enabled = true;
						m_bAttackEnabled = true;
						if(m_bFaceRight){
							gO_HitDetectionBox.transform.localPosition = new Vector3(-0.125f, -0.325f, 0f);
						}else{
							gO_HitDetectionBox.transform.localPosition = new Vector3(0.125f, -0.325f, 0f);
						}
						gO_HitDetectionBox.transform.localScale = new Vector3(0.2125f, 0.25f, 1f);
						m_fElement -= m_fEleCostJumpAttack;
						gO_HitDetectionBox.GetComponent<Collider>().enabled = true;
						
						m_fCurrentFrameAtkPower = 11f;
						m_fCurrentFrameAtkXForce = 1f;
						m_fCurrentFrameAtkYForce = 0f;
						m_fCurrentFrameAtkRotationForce = 0f;
						m_fCurrentFrameAtkStunForce = 3f;
						m_fCurrentFrameAtkBlockStunForce = 2f;
						m_fCurrentFrameAtkElement = eElement.eElementNA;

					}
				}
				ProcessXAxisMovement();
			}
		}
		
		/// <summary>
		/// Runs the special's frame timeline with no hit box of its own: the active window only
		/// sets m_bAttackEnabled, and after recovery control returns to walk or idle.
		/// </summary>
		protected virtual void ProcessStandSpecialState(){
				//six states. 1 = guard, 2 = jump, 3 = idle , 4 = attack, 5 = special, 6 = walk (default)
			if(m_ControllerComponent.isGrounded == true){
				if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountStandSpecialStartUp)){
					if(m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountStandSpecialStartUp + m_fFrameCountStandSpecialActive)){
						if(m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountStandSpecialStartUp + m_fFrameCountStandSpecialActive + m_fFrameCountStandSpecialRecovery)){
							if(CheckDirectionFacing()){
								SetPlayerState(ePlayerState.ePSWalk1);
							}else{
								SetPlayerState(ePlayerState.ePSIdle);
							}
							ReadGroundedAttackingInput();
						}
					}else if(m_bAttackEnabled == false){
						m_bAttackEnabled = true;
					}
				}
				YieldXAxisMovement();
			}else{
				BeginFalling();
			}
		}
		
		/// <summary>
		/// Uses 10 start-up, 26 active and 3 recovery frames. Unlike the duck attack, it checks for
		/// ground and drops into falling.
		/// </summary>
		protected virtual void ProcessDuckSpecialState(){
				//six states. 1 = guard, 2 = jump, 3 = duck , 4 = attack, 5 = special, 6 = idle (default)
			if(m_ControllerComponent.isGrounded == true){
				if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountDuckSpecialStartUp)){
					if(m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountDuckSpecialStartUp + m_fFrameCountDuckSpecialActive)){
						if(m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountDuckSpecialStartUp + m_fFrameCountDuckSpecialActive + m_fFrameCountDuckSpecialRecovery)){
							if(CheckDirectionFacing()){
								SetPlayerState(ePlayerState.ePSWalk1);
							}else{
								SetPlayerState(ePlayerState.ePSIdle);
							}
							ReadGroundedAttackingInput();
						}
					}else if(m_bAttackEnabled == false){
						m_bAttackEnabled = true;
					}
				}
				YieldXAxisMovement();
			}else{
				BeginFalling();
			}
		}
		
		/// <summary>
		/// The hit box was enabled by SetPlayerState on entry rather than at the active window, so
		/// it is live from the first frame until the exit to walk or idle turns it off. With 7, 48
		/// and 5 frames entered at E, that exit happens at E+61.
		/// </summary>
		protected virtual void ProcessUpSpecialState(){
			if(m_ControllerComponent.isGrounded == true){
				//six states. 1 = guard, 2 = jump, 3 = idle , 4 = attack, 5 = special, 7 = grounded , 6 = up (default)
				if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp)){
					if(m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp + m_fFrameCountUpSpecialActive)){
						if(m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp + m_fFrameCountUpSpecialActive + m_fFrameCountUpSpecialRecovery)){
							if(CheckDirectionFacing()){
								SetPlayerState(ePlayerState.ePSWalk1);
							}else{
								SetPlayerState(ePlayerState.ePSIdle);
							}
							ReadGroundedAttackingInput();
						}
					}else if(m_bAttackEnabled == false){
						m_bAttackEnabled = true;
					}
				}
				YieldXAxisMovement();
			}else{
				BeginFalling();
			}
		}
		
		/// <summary>
		/// Air version with 4, 7 and 5 frames. It turns the hit box off after the active span if it
		/// is on, and like the jump attack it ends on landing or by choosing the next air state.
		/// </summary>
		protected virtual void ProcessJumpSpecialState(){
				//6 states. 1 = guard , 2 = jump , 3 = idle , 4 = attack , 5 = special , 6 = jump attack
			if(m_ControllerComponent.isGrounded == true){
				BeginPlayerLanding();
			}else{
				
				if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountJumpSpecialStartUp)){
					if(m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountJumpSpecialStartUp + m_fFrameCountJumpSpecialActive)){
						if(gO_HitDetectionBox.GetComponent<Collider>().enabled == true){
							TurnOffHitDetection();
						}
						if(m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountJumpSpecialStartUp + m_fFrameCountJumpSpecialActive + m_fFrameCountJumpSpecialRecovery)){
							ReadAiredAttackingInput();
						}
					}else if(m_bAttackEnabled == false){
						m_bAttackEnabled = true;
					}
				}
				ProcessXAxisMovement();
			}
		}
		
		/// <summary>
		/// Only brakes; this handler makes no transition.
		/// </summary>
		protected virtual void ProcessFaintedState(){
			YieldXAxisMovement();
		}
		
		/// <summary>
		/// Holds for m_fFrameCountLanding frames (3). Then a jump press starts a new jump
		/// preparation; otherwise the player goes to walk or idle with a chance to attack on the
		/// same frame. This handler checks neither ground contact nor braking.
		/// </summary>
		protected virtual void ProcessLandingState(){
			CheckDirectionFacing();
			
			if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountLanding)){
				if(m_bJumpInput){
					BeginJumpPreparations();
				}else{
					if(CheckDirectionFacing()){
						SetPlayerState(ePlayerState.ePSWalk1);
					}else{
						SetPlayerState(ePlayerState.ePSIdle);
					}
					ReadGroundedAttackingInput();
				}
			}
		}
		
		/// <summary>
		/// Same logic as the jumping handler: ground contact starts the landing, otherwise facing,
		/// air attack, air special and steering are processed.
		/// </summary>
		protected virtual void ProcessFallingState(){
			if(m_ControllerComponent.isGrounded == true){
				BeginPlayerLanding();
			}else{
				CheckDirectionFacing();
				
				if(m_bAttackInput){
					SetPlayerState(ePlayerState.ePSJumpAttack);
				}
				if(m_bSpecialInput){
					SetPlayerState(ePlayerState.ePSJumpSpecial);
				}
				ProcessXAxisMovement();
			}
		}
#endregion		
		
#region Animation	
		/// <summary>
		/// Idle has no per-frame animation; its cell is set once on entry.
		/// </summary>
		protected virtual void AnimateIdleState(){
			}
		
		/// <summary>
		/// Advances one pose every m_fFrameCountWalkCycle frames. The pose index is floor((current
		/// − state start) / 5) mod 4; for example, 12 frames into the walk gives 2.4, so pose 2.
		/// m_fPrevAnimFrame moves forward by exactly 5 each time, so the cadence stays tied to
		/// state entry.
		/// </summary>
		protected virtual void AnimateWalkState(){
			if(m_fCurrentFrame >= (m_fPrevAnimFrame + m_fFrameCountWalkCycle)){
				int walkFrame = (int)(((m_fCurrentFrame - m_fPrevStateFrame)/(m_fFrameCountWalkCycle*4f))*4) % 4;
				RaycastHit hit;
				GameObject hitObj;
				// Poses 0 and 2 use the second column of rows 15 and 14. Poses 1 and 3 use the
				// first column of row 14 and also cast a ray 8 units down to play a footstep.
				// Left-facing cells add 0.5 to x to suit the mirrored texture width.
				switch (walkFrame){
				//AnimationFrame
				case 0:
					if(m_bFaceRight){
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 15f/16f);
					}else{
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(1f, 15f/16f);
					}
					break;
				case 1:
					if(m_bFaceRight){
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 14f/16f);
					}else{
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 14f/16f);
					}
					// The ray can hit any collider; only objects tagged Landscape react, and they
					// must carry a Landscape component.
					if(Physics.Raycast(transform.position, -transform.up, out hit, 8f)){
						hitObj = hit.collider.gameObject;
						
						switch (hitObj.tag){
							case "Landscape":
						
								hitObj.GetComponent<Landscape>().PlayWalking();
								
								break;
							case "Platform":
								break;
							}
					}
					break;
				case 2:
					if(m_bFaceRight){
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 14f/16f);
					}else{
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(1f, 14f/16f);
					}
					break;
				case 3:
					if(m_bFaceRight){
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 14f/16f);
					}else{
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 14f/16f);
					}
					if(Physics.Raycast(transform.position, -transform.up, out hit, 8f)){
						hitObj = hit.collider.gameObject;
						
						switch (hitObj.tag){
							case "Landscape":
						
								hitObj.GetComponent<Landscape>().PlayWalking();
								
								break;
							case "Platform":
								break;
							}
					}
					break;
				default:
					if(m_bFaceRight){
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 14f/16f);
					}else{
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 14f/16f);
					}
					
					if(Physics.Raycast(transform.position, -transform.up, out hit, 8f)){
						hitObj = hit.collider.gameObject;
						
						switch (hitObj.tag){
							case "Landscape":
						
								hitObj.GetComponent<Landscape>().PlayWalking();
								
								break;
							case "Platform":
								break;
							}
					}
					break;
				}
				m_fPrevAnimFrame += m_fFrameCountWalkCycle;
			}
		}
		
		/// <summary>
		/// Once m_fFrameGuardPrep frames have passed since entry, switches a single time to the
		/// second guard cell. Stamping m_fPrevAnimFrame makes the first condition false afterward.
		/// </summary>
		protected virtual void AnimateGuardState(){
			if(m_fPrevAnimFrame < (m_fPrevStateFrame + m_fFrameGuardPrep) && (m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameGuardPrep))){
				if(m_bFaceRight){
					gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 13f/16f);
				}else{
					gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(1f, 13f/16f);
				}
				m_fPrevAnimFrame = m_fCurrentFrame;
			}
		}
		
		protected virtual void AnimateDuckState(){
			
		}
		
		protected virtual void AnimateJumpPrepState(){
			
		}
		
		protected virtual void AnimateJumpState(){
			
		}
		
		protected virtual void AnimateInjuredState(){
			
		}
		
		/// <summary>
		/// At the end of start-up it shows the second column, the strike cell, and when the active
		/// span ends it returns to the first column. Each switch happens once because
		/// m_fPrevAnimFrame is stamped past the threshold. With entry at frame 100, the strike cell
		/// appears at 104 and the first cell returns at 109.
		/// </summary>
		protected virtual void AnimateStandAttackState(){
			if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountStandAttackStartUp)){
				if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountStandAttackStartUp + m_fFrameCountStandAttackActive)){
					if(m_fPrevAnimFrame < (m_fPrevStateFrame + m_fFrameCountStandAttackStartUp + m_fFrameCountStandAttackActive)){							
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 8f/16f);
						}else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 8f/16f);
						}
						m_fPrevAnimFrame = m_fCurrentFrame;
					}
				}else{
					if(m_fPrevAnimFrame < (m_fPrevStateFrame + m_fFrameCountStandAttackStartUp)){
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 8f/16f);
						}else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(1f, 8f/16f);
						}
						m_fPrevAnimFrame = m_fCurrentFrame;
					}
				}
			}
		}
		
		/// <summary>
		/// Same two-step switch on row 7, using 8 start-up and 6 active frames.
		/// </summary>
		protected virtual void AnimateDuckAttackState(){
			
				//six states. 1 = guard, 2 = jump, 3 = duck , 4 = attack, 5 = special, 6 = idle (default)
			if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountDuckAttackStartUp)){
				if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountDuckAttackStartUp + m_fFrameCountDuckAttackActive)){
					if(m_fPrevAnimFrame < (m_fPrevStateFrame + m_fFrameCountDuckAttackStartUp + m_fFrameCountDuckAttackActive)){
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 7f/16f);
						}else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 7f/16f);
						}
						m_fPrevAnimFrame = m_fCurrentFrame;
					}
				}else{
					if(m_fPrevAnimFrame < (m_fPrevStateFrame + m_fFrameCountDuckAttackStartUp)){
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 7f/16f);
						}else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(1f, 7f/16f);
						}
						m_fPrevAnimFrame = m_fCurrentFrame;
					}
				}
			}
		}
		
		/// <summary>
		/// Same two-step switch on row 6, using 4 start-up and 18 active frames.
		/// </summary>
		protected virtual void AnimateUpAttackState(){
			if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountUpAttackStartUp)){
				if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountUpAttackStartUp + m_fFrameCountUpAttackActive)){
					if(m_fPrevAnimFrame < (m_fPrevStateFrame + m_fFrameCountUpAttackStartUp + m_fFrameCountUpAttackActive)){							
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 6f/16f);
						}else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 6f/16f);
						}
						m_fPrevAnimFrame = m_fCurrentFrame;
					}
				}else{
					if(m_fPrevAnimFrame < (m_fPrevStateFrame + m_fFrameCountUpAttackStartUp)){
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 6f/16f);
						}else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(1f, 6f/16f);
						}
						m_fPrevAnimFrame = m_fCurrentFrame;
					}
				}
			}
		}
		
		/// <summary>
		/// Same two-step switch on row 5, using 8 start-up and 3 active frames.
		/// </summary>
		protected virtual void AnimateJumpAttackState(){
			if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountJumpAttackStartUp)){
				if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountJumpAttackStartUp + m_fFrameCountJumpAttackActive)){
					if(m_fPrevAnimFrame < (m_fPrevStateFrame + m_fFrameCountJumpAttackStartUp + m_fFrameCountJumpAttackActive)){
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 5f/16f);
						}else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 5f/16f);
						}
						m_fPrevAnimFrame = m_fCurrentFrame;
					}
				}else{
					if(m_fPrevAnimFrame < (m_fPrevStateFrame + m_fFrameCountJumpAttackStartUp)){
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 5f/16f);
						}else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(1f, 5f/16f);
						}
						m_fPrevAnimFrame = m_fCurrentFrame;
					}
				}
			}
		}
		
		/// <summary>
		/// Same two-step switch on row 4, using 3 start-up and 6 active frames.
		/// </summary>
		protected virtual void AnimateStandSpecialState(){
			if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountStandSpecialStartUp)){
				if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountStandSpecialStartUp + m_fFrameCountStandSpecialActive)){
					if(m_fPrevAnimFrame < (m_fPrevStateFrame + m_fFrameCountStandSpecialStartUp + m_fFrameCountStandSpecialActive)){							
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 4f/16f);
						}else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 4f/16f);
						}
						m_fPrevAnimFrame = m_fCurrentFrame;
					}
				}else{
					if(m_fPrevAnimFrame < (m_fPrevStateFrame + m_fFrameCountStandSpecialStartUp)){
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 4f/16f);
						}else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(1f, 4f/16f);
						}
						m_fPrevAnimFrame = m_fCurrentFrame;
					}
				}
			}	
		}
		
		/// <summary>
		/// Same two-step switch on row 3, using 10 start-up and 26 active frames.
		/// </summary>
		protected virtual void AnimateDuckSpecialState(){
				
				//six states. 1 = guard, 2 = jump, 3 = duck , 4 = attack, 5 = special, 6 = idle (default)
			if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountDuckSpecialStartUp)){
				if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountDuckSpecialStartUp + m_fFrameCountDuckSpecialActive)){
					if(m_fPrevAnimFrame < (m_fPrevStateFrame + m_fFrameCountDuckSpecialStartUp + m_fFrameCountDuckSpecialActive)){
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 3f/16f);
						}else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 3f/16f);
						}
						m_fPrevAnimFrame = m_fCurrentFrame;
					}
				}else{
					if(m_fPrevAnimFrame < (m_fPrevStateFrame + m_fFrameCountDuckSpecialStartUp)){
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 3f/16f);
						}else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(1f, 3f/16f);
						}
						m_fPrevAnimFrame = m_fCurrentFrame;
					}
				}
			}
		}
		
		/// <summary>
		/// Same two-step switch on row 2, using 7 start-up and 48 active frames.
		/// </summary>
		protected virtual void AnimateUpSpecialState(){
			if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp)){
				if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp + m_fFrameCountUpSpecialActive)){
					if(m_fPrevAnimFrame < (m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp + m_fFrameCountUpSpecialActive)){							
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 2f/16f);
						}else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 2f/16f);
						}
						m_fPrevAnimFrame = m_fCurrentFrame;
					}
				}else{
					if(m_fPrevAnimFrame < (m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp)){
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 2f/16f);
						}else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(1f, 2f/16f);
						}
						m_fPrevAnimFrame = m_fCurrentFrame;
					}
				}
			}
		}
		
		/// <summary>
		/// Same two-step switch on row 1, using 4 start-up and 7 active frames.
		/// </summary>
		protected virtual void AnimateJumpSpecialState(){
			
				//6 states. 1 = guard , 2 = jump , 3 = idle , 4 = attack , 5 = special , 6 = jump attack
			if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountJumpSpecialStartUp)){
				if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountJumpSpecialStartUp + m_fFrameCountJumpSpecialActive)){
					if(m_fPrevAnimFrame < (m_fPrevStateFrame + m_fFrameCountJumpSpecialStartUp + m_fFrameCountJumpSpecialActive)){
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 1f/16f);
						}else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 1f/16f);
						}
						m_fPrevAnimFrame = m_fCurrentFrame;
					}
				}else{
					if(m_fPrevAnimFrame < (m_fPrevStateFrame + m_fFrameCountJumpSpecialStartUp)){
						if(m_bFaceRight){
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 1f/16f);
						}else{
							gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(1f, 1f/16f);
						}
						m_fPrevAnimFrame = m_fCurrentFrame;
					}
				}
			}
		}
		
		protected virtual void AnimateFaintedState(){
		}
		
		protected virtual void AnimateLandingState(){
			
		}
		
		protected virtual void AnimateFallingState(){
			
		}
#endregion
		
#region Physics-Enforced Frame Input State Support Functions
		/// <summary>
		/// Resizes the CharacterController capsule for the new pose and copies the same shape,
		/// scaled by c_fTriggerCheckSpacing, to the object's CapsuleCollider. Height 1 and radius
		/// 0.25 become 1.01 and 0.2525 on the second capsule, and a centre of (-0.0625, 0, 0)
		/// becomes (-0.063125, 0, 0). The object must carry a CapsuleCollider alongside the
		/// controller.
		/// </summary>
		protected void ChangeBoundingBox(Vector3 a_v3Pos, float a_fHeight, float a_fRadius){
			m_ControllerComponent.center = a_v3Pos;
			m_ControllerComponent.height = a_fHeight;
			m_ControllerComponent.radius = a_fRadius;
			GetComponent<CapsuleCollider>().center = a_v3Pos*c_fTriggerCheckSpacing;
			GetComponent<CapsuleCollider>().height = a_fHeight*c_fTriggerCheckSpacing;
			GetComponent<CapsuleCollider>().radius = a_fRadius*c_fTriggerCheckSpacing;
		}
		
		/// <summary>
		/// Called when the controller reports no ground. A downward ray of 1.25 times the capsule
		/// height against layer mask 8 decides what happens. If it hits, the current state is kept;
		/// if not, upward speed is cleared, the jump tilt record is reset and the state becomes
		/// falling. With height 1, the probe reaches 1.25 units below the origin.
		/// </summary>
		protected void BeginFalling(){
			RaycastHit hit;
			if(Physics.Raycast(transform.position, -transform.up, out hit, m_ControllerComponent.height*1.25f, 8)){
			}else{
				Physics.Raycast(transform.position, -transform.up, out hit, 8f);
				// Only upward speed is removed; existing downward speed is kept so the fall
				// continues without a jolt.
				if(m_v3MoveVector.y > 0f){
					m_v3MoveVector = new Vector3(m_v3MoveVector.x, 0, m_v3MoveVector.z);
				}
				m_fYMaxJumpRatePreJump = 0;
				SetPlayerState(ePlayerState.ePSFalling);
			}
		}
		
		/// <summary>
		/// Input beyond the dead zone moves a target away from the current x velocity by
		/// acceleration × input: negative input raises the target and positive input lowers it.
		/// Each direction stops adding once speed reaches 35 that way and then targets exactly that
		/// cap. Velocity then moves toward the target by a deltaTime fraction; from 0 with input -1
		/// the target is 5, and at 1/60 s the new x velocity is about 0.083.
		/// </summary>
		protected void ProcessXAxisMovement(){
			float targetXMove = 0f;
			if(Mathf.Abs(m_fXAxisInput) >= c_fDirectionInputDeadZone){
				targetXMove = m_v3MoveVector.x;
				if(m_fXAxisInput < 0f){
					if(targetXMove < m_fMaxWalkingSpeed){
						targetXMove = (targetXMove + ( -m_fWalkingAcceleration*m_fXAxisInput ) );
					}else{
						targetXMove = m_fMaxWalkingSpeed;
					}
				}else{
					if(targetXMove > -m_fMaxWalkingSpeed){
						targetXMove = (targetXMove - ( m_fWalkingAcceleration*m_fXAxisInput ) );
					}else{
						targetXMove = -m_fMaxWalkingSpeed;
					}
				}
			}
			
			// With input inside the dead zone the target stays 0, so this step eases speed toward
			// zero much more gently than YieldXAxisMovement.
			targetXMove = Mathf.Lerp(m_v3MoveVector.x, targetXMove, Time.deltaTime);
			m_v3MoveVector = new Vector3(targetXMove, m_v3MoveVector.y, m_v3MoveVector.z);
		}
		
		/// <summary>
		/// Brakes x velocity toward 0 by a fraction of deltaTime × 25 per frame, which removes
		/// about 42% each frame at 1/60 s. Mathf.Lerp clamps the fraction to 1, so frames of 0.04 s
		/// or longer stop the player at once.
		/// </summary>
		protected void YieldXAxisMovement(){
			m_v3MoveVector = new Vector3(Mathf.Lerp(m_v3MoveVector.x, 0f, Time.deltaTime*c_fFriction), m_v3MoveVector.y, m_v3MoveVector.z);
		}
		
		/// <summary>
		/// Switches state first so the prep timer starts on this frame, then seeds the up-tilt
		/// record from the current input if it passes the dead zone. ProcessJumpingPrepState may
		/// raise that record later.
		/// </summary>
		protected void BeginJumpPreparations(){
			SetPlayerState(ePlayerState.ePSJumpPrep);			
			if(m_fYAxisInput > c_fDirectionInputDeadZone){
				m_fYMaxJumpRatePreJump = m_fYAxisInput;
			}else{
				m_fYMaxJumpRatePreJump = 0;
			}
		}
		
		/// <summary>
		/// Returns true when horizontal input is at least the dead zone. It faces right for
		/// positive input and left for negative, restarting the animation timer only when the side
		/// actually changes, and sets the texture width positive or negative to mirror the sheet.
		/// Duck and jump also get their offset set here because their animation handlers never
		/// refresh it.
		/// </summary>
		protected bool CheckDirectionFacing(){
			if(Mathf.Abs(m_fXAxisInput) >= c_fDirectionInputDeadZone){
				if(m_fXAxisInput > 0f){
					if(m_bFaceRight == false){
						m_fPrevAnimFrame = m_fCurrentFrame;
					}
					m_bFaceRight = true;
					
					//without changing animation frames, the code alone doesnt know to change the player image itself.
					switch(m_PlayState){
					case ePlayerState.ePSDuck:
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 12f/16f);
						gO_PlayerTexture.renderer.material.mainTextureScale = new Vector2(c_fTileWidthSpacingPerTile, c_fTileHeightSpacingPerTile);
						break;
					case ePlayerState.ePSJump:
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0f, 10f/16f);
						gO_PlayerTexture.renderer.material.mainTextureScale = new Vector2(c_fTileWidthSpacingPerTile, c_fTileHeightSpacingPerTile);
						break;
					default:
						gO_PlayerTexture.renderer.material.mainTextureScale = new Vector2(c_fTileWidthSpacingPerTile, c_fTileHeightSpacingPerTile);
						break;
					}
				}else{
					if(m_bFaceRight){
						m_fPrevAnimFrame = m_fCurrentFrame;
						}
					m_bFaceRight = false;
					
					//without changing animation frames, the code alone doesnt know to change the player image itself.
					switch(m_PlayState){
					case ePlayerState.ePSDuck:
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 12f/16f);
						gO_PlayerTexture.renderer.material.mainTextureScale = new Vector2(-c_fTileWidthSpacingPerTile, c_fTileHeightSpacingPerTile);
						break;
					case ePlayerState.ePSJump:
						gO_PlayerTexture.renderer.material.mainTextureOffset = new Vector2(0.5f, 10f/16f);
						gO_PlayerTexture.renderer.material.mainTextureScale = new Vector2(-c_fTileWidthSpacingPerTile, c_fTileHeightSpacingPerTile);
						break;
					default:
						gO_PlayerTexture.renderer.material.mainTextureScale = new Vector2(-c_fTileWidthSpacingPerTile, c_fTileHeightSpacingPerTile);
						break;
					}
				}
				// True whenever a direction is held, even if facing did not change; callers use it
				// as "direction held".
				return true;
			}else{
				return false;
			}
		}
		
		/// <summary>
		/// Chooses a grounded move from vertical input and this frame's presses, with attack taking
		/// priority over special. Down past the dead zone gives duck attack, duck special or plain
		/// duck. Up gives up attack or up special, and otherwise leaves the state unchanged.
		/// Neutral gives stand attack or stand special.
		/// </summary>
		protected void ReadGroundedAttackingInput(){
			
			if(Mathf.Abs(m_fYAxisInput) > c_fDirectionInputDeadZone){	
				if(m_fYAxisInput < -c_fDirectionInputDeadZone){
					if(m_bAttackInput){
						SetPlayerState(ePlayerState.ePSDuckAttack);
					}else if(m_bSpecialInput){
						SetPlayerState(ePlayerState.ePSDuckSpecial);
					}else{
						SetPlayerState(ePlayerState.ePSDuck);
					}
				}else{
					if(m_bAttackInput){
						SetPlayerState(ePlayerState.ePSUpAttack);
					}else if(m_bSpecialInput){
						SetPlayerState(ePlayerState.ePSUpSpecial);
					}
				}
			}else{
				if(m_bAttackInput){
					SetPlayerState(ePlayerState.ePSStandAttack);
				}else if(m_bSpecialInput){
					SetPlayerState(ePlayerState.ePSStandSpecial);
				}
			}
		}
		
		/// <summary>
		/// Ends an air move: a press chains another air attack or special, otherwise the player
		/// returns to the plain jump state.
		/// </summary>
		protected void ReadAiredAttackingInput(){
			if(m_bAttackInput){
				SetPlayerState(ePlayerState.ePSJumpAttack);
			}else if(m_bSpecialInput){
				SetPlayerState(ePlayerState.ePSJumpSpecial);
			}else{
				SetPlayerState(ePlayerState.ePSJump);
			}
		}
		
		/// <summary>
		/// Acts only while grounded. It plays a landing effect on Landscape-tagged ground under the
		/// player, sets y velocity to -1 so the controller keeps contact, and then enters the
		/// landing state.
		/// </summary>
		protected void BeginPlayerLanding(){
			if(m_ControllerComponent.isGrounded == true){
				RaycastHit hit;
				if(Physics.Raycast(transform.position, -transform.up, out hit, 8f)){
					GameObject hitObj = hit.collider.gameObject;
					switch (hitObj.tag){
					case "Landscape":
						hitObj.GetComponent<Landscape>().PlayLanding();
						break;
					}
				}
			m_v3MoveVector = new Vector3(m_v3MoveVector.x, -1f, m_v3MoveVector.z);
			SetPlayerState(ePlayerState.ePSLanding);
			}
		}
#endregion
		
#region Virtual Setup Functions
		/// <summary>
		/// Empty here; subclasses can override it to set their own frame data.
		/// </summary>
		protected virtual void FrameDataSetup(){
			
		}
#endregion

	}
}

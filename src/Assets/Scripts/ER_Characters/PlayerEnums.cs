/*
 * Declares three enums for a character's element, the player's current action state and the active
 * input mode, each member with an explicit integer value.
 */
using UnityEngine;

namespace ERCharacter {
	/// <summary>
	/// Casting a member to int gives its listed number, for example eElementFire gives 3; values
	/// run 0 to 9 without gaps.
	/// </summary>
	public enum eElement {
		eElementNULL     = 0,
		eElementNA       = 1,
		eElementWind     = 2,
		eElementFire     = 3,
		eElementWater    = 4,
		eElementEarth    = 5,
		eElementExistence= 6,
		eElementPsychic  = 7,
		eElementElectric = 8,
		eElementVoid     = 9,
	};

	/// <summary>
	/// Values run 0 to 17 without gaps.
	/// </summary>
	public enum ePlayerState {
		ePSIdle       =  0,
		ePSWalk1      =  1,
        ePSGuard      =  2,
		ePSDuck       =  3,
		ePSJumpPrep   =  4,
		ePSJump       =  5,
        ePSInjured    =  6,
        ePSStandAttack=  7,
		ePSDuckAttack =  8,
		ePSUpAttack   =  9,
		ePSJumpAttack = 10,
        ePSStandSpecial = 11,
		ePSDuckSpecial  = 12,
		ePSUpSpecial    = 13,
		ePSJumpSpecial  = 14,
		ePSFaint        = 15,
        ePSLanding      = 16,
        ePSFalling      = 17
    };

    public enum ePlayerInputStyle {
		ePSNoInput   = 0,
        ePSStandard  = 1,
		ePSSpecial   = 2,
        ePSPause     = 3
    };
    

}

using System;
using System.IO;
using UnityEngine;
using ERCharacter;
using ERCharacter.Player_Particle.Kaizen_Stand;
using ERCharacter.Player_Particle.Kaizen_Jump;
using Xunit;

// One short test for each job, as the example joins the scripts.
public class JobTests : Game {

	[Fact]
	public void GameManagerSetsTheFrameRate(){
		Assert.Equal(60, Application.targetFrameRate);
	}

	[Fact]
	public void CharacterManagerSpawnsPlayerOneOnceAtASpawnPoint(){
		Run(1);
		Vector3 spawn = Kaizen.transform.position;
		// Only x and y are compared, against the six spawn points. The spawn is chosen from these,
		// so any one of them passes.
		Assert.Contains(new Vector2(spawn.x, spawn.y), new[] { new Vector2(0f, 6f), new Vector2(-4f, 1.25f), new Vector2(4f, 1.25f),
			new Vector2(-2f, 3f), new Vector2(2f, 3f), new Vector2(0f, 2.5f) });
		Settle();
		Input.SetButton("P1 Guard", true);
		Run(1);
		Assert.Equal("ePSGuard", State);
		// Guard reaching player one shows that the character answers P1 controls. Exactly one root
		// tagged Character shows that only one was spawned.
		Assert.Single(PlayerLoop.Roots(), obj => obj.tag == "Character");
	}

	[Fact]
	public void TheHudDrawsPlayerOnesPortraitsOnly(){
		Run(1);
		Assert.Equal(2, GUI.draws.Count);
		Assert.Equal("LargeCharGUI", GUI.draws[0].image.name);
		Assert.Equal(new Rect(128f, 48f, 64f, 64f), GUI.draws[0].position);
		Assert.Equal("SmallCharGUI", GUI.draws[1].image.name);
		Assert.Equal(new Rect(120f, 36f, 16f, 16f), GUI.draws[1].position);
		// Both portraits use the same quarter-wide, half-high cell of their texture, from (0,
		// 0.5).
		Assert.All(GUI.draws, draw => Assert.Equal(new Rect(0f, 0.5f, 0.25f, 0.5f), draw.texCoords));
	}

	[Fact]
	public void KaizenFallsLandsForThreeFramesAndStands(){
		Run(1);
		Assert.Equal(2, Until(() => Log.Contains("Kaizen State - ePSFalling"), 1));
		int landing = Until(() => State == "ePSLanding");
		Assert.Contains("Ground plays Landing", Log);
		// Landing lasts exactly three frames before idle. The character then rests at y = 0.5.
		Assert.Equal(landing + 3, Until(() => State == "ePSIdle"));
		Assert.Equal(0.5f, Kaizen.transform.position.y, 3);
	}

	[Fact]
	public void WalkingRightGoesTowardMinusXAndLeftTurnsRound(){
		Settle();
		float x = Kaizen.transform.position.x;
		Material texture = KaizenScript.gO_PlayerTexture.renderer.material;
		Input.SetAxis("P1 Horizontal", 1f);
		Run(1);
		Assert.Equal("ePSWalk1", State);
		// Cells are half the texture wide and 1/16 high. The walk starts at column 0, moves to
		// column 0.5 after ten frames, and moves down a row to 0.9375 after twenty.
		Assert.Equal(new Vector2(0f, 0.875f), texture.mainTextureOffset);
		Run(10);
		Assert.Equal(new Vector2(0.5f, 0.875f), texture.mainTextureOffset);
		Assert.Contains("Ground plays Walking", Log);
		Run(10);
		Assert.Equal(new Vector2(0.5f, 0.9375f), texture.mainTextureOffset);
		Assert.True(Kaizen.transform.position.x < x);

		x = Kaizen.transform.position.x;
		Input.SetAxis("P1 Horizontal", -1f);
		Run(60);
		// A negative x scale mirrors the half-wide cell so the sprite faces the other way.
		Assert.Equal(-0.5f, texture.mainTextureScale.x);
		Assert.True(Kaizen.transform.position.x > x);

		// Held on, the speed levels off at the maximum walking speed, either way.
		foreach(float direction in new[] { -1f, 1f }){
			Input.SetAxis("P1 Horizontal", direction);
			Run(900);
			x = Kaizen.transform.position.x;
			Run(60);
			// Sixty frames at 60 fps are one second, so the top speed is 35 units per second.
			// Right input moves toward minus X.
			Assert.Equal(-35f*direction, Kaizen.transform.position.x - x, 1);
		}
	}

	[Fact]
	public void GuardHeldShowsTheGuardFrameAfterFourFramesAndStays(){
		Settle();
		Material texture = KaizenScript.gO_PlayerTexture.renderer.material;
		Input.SetButton("P1 Guard", true);
		Run(1);
		Assert.Equal("ePSGuard", State);
		Run(3);
		// The guard frame is still the first cell three frames after guard starts. It changes on
		// the fifth frame.
		Assert.Equal(new Vector2(0f, 0.8125f), texture.mainTextureOffset);
		Run(1);
		Assert.Equal(new Vector2(0.5f, 0.8125f), texture.mainTextureOffset);
		Run(30);
		Assert.Equal("ePSGuard", State);
	}

	[Fact]
	public void HoldingDownDucks(){
		Settle();
		Input.SetAxis("P1 Vertical", -1f);
		Run(1);
		Assert.Equal("ePSDuck", State);
	}

	[Fact]
	public void JumpPreparesForThreeFramesRisesAndLands(){
		Settle();
		float y = Kaizen.transform.position.y;
		int prep = Press("P1 Jump");
		Assert.Equal("ePSJumpPrep", State);
		// Jump preparation lasts three frames.
		Assert.Equal(prep + 3, Until(() => State == "ePSJump"));
		Run(10);
		Assert.True(Kaizen.transform.position.y > y + 1f);
		Until(() => State == "ePSLanding");
		Until(() => State == "ePSIdle");
		Assert.Equal(y, Kaizen.transform.position.y, 3);
	}

	[Theory]
	[InlineData(false, 0f, 4, 5, 6, -0.35f, 0f, 0.5f, 0.5f * 0.285f, "ePSIdle")]
	[InlineData(false, -1f, 8, 6, 10, -0.5f, -0.4375f, 0.25f, 0.5f * 0.285f, "ePSIdle")]
	[InlineData(false, 1f, 4, 18, 7, -0.375f, 0f, 0.225f, 0.875f, "ePSIdle")]
	[InlineData(true, 0f, 8, 3, 12, -0.125f, -0.325f, 0.2125f, 0.25f, "ePSJump")]
	public void AttacksHitInFrontForTheirActiveFramesThenRecover(bool a_bInAir, float a_fVertical, int a_StartUp, int a_Active, int a_Recovery,
			float a_fX, float a_fY, float a_fWidth, float a_fHeight, string a_EndState){
		Settle();
		if(a_bInAir){
			Jump();
		}
		Input.SetAxis("P1 Vertical", a_fVertical);
		Press("P1 Attack");
		// Vertical is released right after the press, so the attack kind depends only on the input
		// at the press.
		Input.SetAxis("P1 Vertical", 0f);
		string attack = State;
		Run(a_StartUp - 1);
		Assert.False(HitBox.enabled);
		Run(1);
		Assert.True(HitBox.enabled);
		Assert.Equal(new Vector3(a_fX, a_fY, 0f), HitBox.transform.localPosition);
		Assert.Equal(new Vector3(a_fWidth, a_fHeight, 1f), HitBox.transform.localScale);
		Run(a_Active);
		Assert.True(HitBox.enabled);
		Run(1);
		Assert.False(HitBox.enabled);
		Run(a_Recovery - 1);
		Assert.Equal(attack, State);
		Run(1);
		Assert.Equal(a_EndState, State);
	}

	[Fact]
	public void StandingSpecialFiresAProjectileThatBurstsOnAPlatform(){
		Settle();
		float x = Kaizen.transform.position.x;
		int start = Press("P1 Special");
		Run(2);
		Assert.Empty(Clones("Particle_Kaizen_Stand"));
		Run(1);
		Transform shot = Assert.Single(Clones("Particle_Kaizen_Stand")).transform;
		Assert.Equal(x - 0.5f, shot.position.x, 3);
		float first = shot.position.x;
		Run(1);
		float second = shot.position.x;
		Run(1);
		// The shot moves toward minus X, and each frame it covers less ground than the frame
		// before.
		Assert.True(shot.position.x - second < second - first && second < first);
		Assert.Equal(4, Offsets(shot.GetComponent<Particle_Kaizen_Stand>().pF_DisplayTexture, 12).Count);

		// The standing special lasts 20 frames from the press, whatever the shot does.
		Assert.Equal(start + 20, Until(() => State == "ePSIdle"));
		Until(() => Clones("Particle_Kaizen_Stand_Dispurse").Count == 1, 60);
		Assert.Contains("Trigger with a platform.", Log);
		Assert.Empty(Clones("Particle_Kaizen_Stand"));
		// The burst exists for eight frames and is gone on the ninth.
		Run(8);
		Assert.Single(Clones("Particle_Kaizen_Stand_Dispurse"));
		Run(1);
		Assert.Empty(Clones("Particle_Kaizen_Stand_Dispurse"));
	}

	[Fact]
	public void DuckingSpecialGrowsAFunnelThatShrinksAndGoes(){
		Settle();
		Input.SetAxis("P1 Vertical", -1f);
		Press("P1 Special");
		Input.SetAxis("P1 Vertical", 0f);
		Run(9);
		Assert.Empty(Clones("Particle_Kaizen_Down"));
		Run(1);
		GameObject funnel = Assert.Single(Clones("Particle_Kaizen_Down"));
		Vector3 kaizen = Kaizen.transform.position;
		// The funnel appears on the tenth frame, 0.6875 in front. It is half grown nine frames
		// later and at full size after eight more. It then sits 1 above the character.
		Assert.Equal(kaizen.x - 0.6875f, funnel.transform.position.x, 3);
		Run(9);
		Assert.Equal(0.5f, funnel.transform.localScale.x, 3);
		Assert.True(funnel.GetComponent<Particle_Kaizen_Down>().pF_FunnelTexture.renderer.enabled);
		Run(8);
		Assert.Equal(new Vector3(1f, 1f, 1f), funnel.transform.localScale);
		Assert.Equal(kaizen.y + 1f, funnel.transform.position.y, 3);
		Run(72);
		Assert.Equal(0.5f, funnel.transform.localScale.y, 3);
		// The funnel is destroyed 97 frames after it appears.
		Run(7);
		Assert.Single(Clones("Particle_Kaizen_Down"));
		Run(1);
		Assert.Empty(Clones("Particle_Kaizen_Down"));
	}

	[Fact]
	public void UpSpecialRisesWithTheHitBoxOnAndPuffsSmoke(){
		Settle();
		float y = Kaizen.transform.position.y;
		Input.SetAxis("P1 Vertical", 1f);
		Press("P1 Special");
		Input.SetAxis("P1 Vertical", 0f);
		Assert.Equal("ePSUpSpecial", State);
		// Unlike normal attacks, the up special has its hit box on from the first frame.
		Assert.True(HitBox.enabled);
		Run(15);
		Assert.Empty(Clones("Particle_Kaizen_Up"));
		Run(1);
		GameObject first = Assert.Single(Clones("Particle_Kaizen_Up"));
		Run(1);
		Assert.Single(Clones("Particle_Kaizen_Up"));
		Run(1);
		// Smoke puffs start on frame 16 and follow every two frames. Each puff lasts twelve
		// frames, so the first is gone by frame 29.
		Assert.Equal(2, Clones("Particle_Kaizen_Up").Count);
		Run(10);
		Assert.Contains(first, PlayerLoop.Roots());
		Run(1);
		Assert.DoesNotContain(first, PlayerLoop.Roots());
		Run(27);
		Assert.True(HitBox.enabled);
		Assert.True(Kaizen.transform.position.y > y + 1f);
	}

	[Fact]
	public void JumpingSpecialFliesDownAt330DegreesAndBurstsOnTheGround(){
		Settle();
		Jump();
		float x = Kaizen.transform.position.x;
		Press("P1 Special");
		Run(3);
		Assert.Empty(Clones("Particle_Kaizen_Jump"));
		Run(1);
		Transform shot = Assert.Single(Clones("Particle_Kaizen_Jump")).transform;
		Assert.Equal(x - 0.5f, shot.position.x, 2);
		Run(1);
		Vector3 from = shot.position;
		Run(2);
		Assert.True(shot.position.x < from.x);
		// Flying down and to minus X, the slope is tan 30° ≈ 0.577.
		Assert.Equal(Math.Tan(30.0 * Math.PI / 180.0), (shot.position.y - from.y) / (shot.position.x - from.x), 3);
		Assert.Equal(4, Offsets(shot.GetComponent<Particle_Kaizen_Jump>().pF_DisplayTexture, 12).Count);
		Until(() => Clones("Particle_Kaizen_Jump_Dispurse").Count == 1);
		Assert.Contains("Collision with the landscape", Log);
		Assert.Empty(Clones("Particle_Kaizen_Jump"));
		GameObject burst = Clones("Particle_Kaizen_Jump_Dispurse")[0];
		Assert.Equal(4, Offsets(burst.GetComponent<Particle_Kaizen_Jump_Dispurse>().pF_DisplayTexture, 7).Count);
	}

	[Fact]
	public void TheIKeyInjuresKaizen(){
		Settle();
		Input.SetKey(KeyCode.I, true);
		Run(1);
		Assert.Equal("ePSInjured", State);
	}

	[Fact]
	public void ACharacterWithInputIdTwoAnswersPlayerTwosControls(){
		Settle();
		Transform one = Kaizen.transform;
		Transform two = UnityEngine.Object.Instantiate(KaizenPrefab, new Vector3(6f, 1f, 0f), Quaternion.identity).transform;
		two.GetComponent<Kaizen>().setPlayerInputID(2);
		Run(60);
		float x = two.position.x;
		Input.SetAxis("P1 Horizontal", 1f);
		Run(10);
		Assert.Equal(x, two.position.x);
		Assert.True(one.position.x < x - 2f);
		Input.SetAxis("P1 Horizontal", 0f);
		Input.SetAxis("P2 Horizontal", 1f);
		Run(10);
		Assert.True(two.position.x < x);
	}

	[Fact]
	public void TheExampleRunsTypedLinesAndReportsUnknownControls(){
		PlayerLoop.NewLevel();
		// A bare number runs that many frames. A control name runs one frame. A count before a
		// control repeats it. An unknown control is reported and runs no frames, so the log ends
		// at frame 93.
		Console.SetIn(new StringReader("90\nright\nfly 3\n2 special\n"));
		Program.Main();
		Assert.Contains("Kaizen State - ePSFalling", Log);
		Assert.Contains("Kaizen State - ePSWalk1", Log);
		Assert.Contains("frame 90: Kaizen(Clone) at (", Log);
		Assert.Contains("frame 91: ", Log);
		Assert.Contains("frame 93: ", Log);
		Assert.DoesNotContain("frame 94: ", Log);
		Assert.Contains("Unknown control 'fly'", m_Errors.ToString());
		Assert.Contains("HUD LargeCharGUI at (128, 48, 64, 64) tile (0, 0.5, 0.25, 0.5)", Log);
		Assert.Contains("HUD SmallCharGUI at (120, 36, 16, 16) tile (0, 0.5, 0.25, 0.5)", Log);
	}
}

using System;
using System.Collections.Generic;
using UnityEngine;
using ERCharacter;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests : Game {

	/// <summary>
	/// 2 particles × trigger or solid × 6 tags gives 24 cases. Every tag except Item and Untagged
	/// should burst.
	/// </summary>
	public static IEnumerable<object[]> Contacts(){
		foreach(string particle in new[] { "Stand", "Jump" }){
			foreach(bool trigger in new[] { true, false }){
				foreach(string tag in new[] { "Character", "Projectile", "Platform", "Landscape", "Item", "Untagged" }){
					yield return new object[] { particle, trigger, tag, tag != "Item" && tag != "Untagged" };
				}
			}
		}
	}

	// A trigger contact reaches OnTriggerEnter, a solid one OnCollisionEnter.
	[Theory]
	[MemberData(nameof(Contacts))]
	public void ProjectilesBurstOnlyOnCharactersProjectilesPlatformsAndLandscape(string a_Particle, bool a_bTrigger, string a_Tag, bool a_bBursts){
		Kaizen kaizen = KaizenPrefab.GetComponent<Kaizen>();
		GameObject shot = UnityEngine.Object.Instantiate(a_Particle == "Stand" ? kaizen.pF_Stand_Special : kaizen.pF_Jump_Special,
			new Vector3(20f, 5f, 0f), Quaternion.identity);
		shot.GetComponent<Collider>().isTrigger = a_bTrigger;
		GameObject other = new GameObject("Other");
		other.tag = a_Tag;
		// Both sit at the same point, so they touch on the first frame.
		other.transform.localPosition = new Vector3(20f, 5f, 0f);
		other.AddComponent<Collider>();
		Run(1);
		Assert.Equal(a_bBursts ? 1 : 0, Clones("Particle_Kaizen_" + a_Particle + "_Dispurse").Count);
		Assert.Equal(a_bBursts ? 0 : 1, Clones("Particle_Kaizen_" + a_Particle).Count);
	}

	[Fact]
	public void PlayerStartSaysWhenThereIsNoCharacterController(){
		// No CharacterController is added. The texture and hit box are set, so only the controller
		// is absent.
		Player player = new GameObject("Player").AddComponent<Player>();
		player.gO_PlayerTexture = new GameObject("Texture");
		player.gO_HitDetectionBox = new GameObject("HitBox");
		Run(1);
		Assert.Contains("Could not find Character Controller component.", Log);
	}

	[Fact]
	public void APartialUpInputJumpsWithThatShareOfTheForce(){
		Settle();
		Input.SetAxis("P1 Vertical", 0.5f);
		Jump();
		float y = Kaizen.transform.position.y;
		Run(1);
		// Half of the 8.8 jump force is 4.4. Less 2 × 9.8 / 60 ≈ 0.327 of gravity, that is 4.073
		// per second, or about 0.0679 units in one 1/60 s frame.
		Assert.Equal((8.8f * 0.5f - 2f * 9.8f / 60f) / 60f, Kaizen.transform.position.y - y, 4);
	}

	[Fact]
	public void FacingLeftTheSpecialsGoToThePlusXSide(){
		Settle();
		Face(-1f);
		// Facing minus X, the cell is mirrored and the specials spawn and travel toward plus X.
		Assert.Equal(-0.5f, KaizenScript.gO_PlayerTexture.renderer.material.mainTextureScale.x);
		float x = Kaizen.transform.position.x;
		Press("P1 Special");
		Run(3);
		Transform stand = Assert.Single(Clones("Particle_Kaizen_Stand")).transform;
		Assert.Equal(x + 0.5f, stand.position.x, 3);
		Run(1);
		Assert.True(stand.position.x > x + 0.5f);

		Until(() => State == "ePSIdle");
		Jump();
		x = Kaizen.transform.position.x;
		Press("P1 Special");
		Run(4);
		Transform jump = Assert.Single(Clones("Particle_Kaizen_Jump")).transform;
		Assert.Equal(x + 0.5f, jump.position.x, 2);
		Run(1);
		Vector3 from = jump.position;
		Run(2);
		Assert.True(jump.position.x > from.x);
		// Mirrored, the slope becomes −tan 30° ≈ −0.577.
		Assert.Equal(-Math.Tan(30.0 * Math.PI / 180.0), (jump.position.y - from.y) / (jump.position.x - from.x), 3);

		Until(() => State == "ePSIdle");
		x = Kaizen.transform.position.x;
		Input.SetAxis("P1 Vertical", -1f);
		Press("P1 Special");
		Run(10);
		Assert.Equal(x + 0.6875f, Assert.Single(Clones("Particle_Kaizen_Down")).transform.position.x, 3);
	}
}

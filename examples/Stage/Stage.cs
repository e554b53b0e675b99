/*
 * Builds in code the scene the game starts from: a game manager, a ground slab, two side
 * platforms, and a character manager given the Kaizen prefab and two HUD textures. Each prefab
 * builder makes a root through Prefab, adds a script and fills its fields with child displays and
 * further prefabs, using Solid, Child and Display as the shared pieces.
 */
using UnityEngine;
using ERCharacter;
using ERCharacter.Player_Particle.Kaizen_Stand;
using ERCharacter.Player_Particle.Kaizen_Jump;

// The scene and the prefabs that Unity's editor would hold, built in code.
public static class Stage {

	public static void Build(){
		new GameObject("GameManager").AddComponent<GameManager>();

		// Ground: its top at y = 0, from x = -10 to 10.
		GameObject ground = Solid("Ground", "Landscape", new Vector3(0.0f, -0.5f, 0.0f), new Vector3(20.0f, 1.0f, 1.0f));
		// Added before Landscape because AddComponent runs Awake at once, so a lookup of the
		// source from that Awake already finds it.
		ground.AddComponent<AudioSource>();
		Landscape landscape = ground.AddComponent<Landscape>();
		landscape.m_Landing = new AudioClip { name = "Landing" };
		landscape.m_Walking = new AudioClip { name = "Walking" };

		// Each platform's box is 0.5 wide and 2 tall. The left one covers x -9.5 to -9 and y 0 to
		// 2, standing on the ground's top near its end.
		Solid("Platform", "Platform", new Vector3(-9.25f, 1.0f, 0.0f), new Vector3(0.5f, 2.0f, 1.0f));
		Solid("Platform", "Platform", new Vector3(9.25f, 1.0f, 0.0f), new Vector3(0.5f, 2.0f, 1.0f));

		CharacterManager manager = new GameObject("CharacterManager").AddComponent<CharacterManager>();
		manager.pF_Kaizen = KaizenPrefab();
		manager.tx_LargeCharGUI = new Texture { name = "LargeCharGUI" };
		manager.tx_SmallCharGUI = new Texture { name = "SmallCharGUI" };
	}

	static GameObject KaizenPrefab(){
		GameObject root = Prefab("Kaizen", "Character", 1.0f);
		CharacterController controller = root.AddComponent<CharacterController>();
		controller.height = 1.0f;
		controller.radius = 0.1875f;
		// This box has half height 0.505 against the controller's 0.5, and boxes count as touching
		// only when they overlap strictly. When Move rests the controller's bottom exactly on a
		// top, this slightly lower box still overlaps that solid, so a trigger contact is sent.
		CapsuleCollider triggerCheck = root.AddComponent<CapsuleCollider>();
		triggerCheck.isTrigger = true;
		triggerCheck.height = 1.01f;
		triggerCheck.radius = 0.19f;

		Kaizen kaizen = root.AddComponent<Kaizen>();
		kaizen.gO_PlayerTexture = Child(root, "PlayerTexture");
		kaizen.gO_PlayerTexture.AddComponent<Renderer>();
		kaizen.gO_HitDetectionBox = Child(root, "HitDetectionBox");
		Collider hitBox = kaizen.gO_HitDetectionBox.AddComponent<Collider>();
		hitBox.isTrigger = true;
		// Disabled colliders are left out of contacts and raycasts, so the hit box takes part only
		// once a script enables it.
		hitBox.enabled = false;

		kaizen.pF_Stand_Special = StandSpecialPrefab();
		kaizen.pF_Down_Special = DownSpecialPrefab();
		kaizen.pF_Up_Special = UpSpecialPrefab();
		kaizen.pF_Jump_Special = JumpSpecialPrefab();
		return root;
	}

	static GameObject StandSpecialPrefab(){
		GameObject root = Prefab("Particle_Kaizen_Stand", "Projectile", 0.25f);
		root.AddComponent<Collider>().isTrigger = true;
		Particle_Kaizen_Stand particle = root.AddComponent<Particle_Kaizen_Stand>();
		particle.pF_DisplayTexture = Display(root, "DisplayTexture");

		// A separate prefab, not a child. Instantiate remaps only fields that point into the
		// copied tree, so every clone keeps pointing at this one prefab, while its display field
		// points at the clone's own child.
		particle.pF_ProjectileDispurse = Prefab("Particle_Kaizen_Stand_Dispurse", "Untagged", 0.25f);
		particle.pF_ProjectileDispurse.AddComponent<Particle_Kaizen_Stand_Dispurse>().pF_DisplayTexture = Display(particle.pF_ProjectileDispurse, "DisplayTexture");
		return root;
	}

	static GameObject JumpSpecialPrefab(){
		GameObject root = Prefab("Particle_Kaizen_Jump", "Projectile", 0.25f);
		// Not a trigger, so its contacts with other solid colliders send OnCollisionEnter, where
		// the stand particle's contacts send OnTriggerEnter.
		root.AddComponent<Collider>();
		Particle_Kaizen_Jump particle = root.AddComponent<Particle_Kaizen_Jump>();
		particle.pF_DisplayTexture = Display(root, "DisplayTexture");

		particle.pF_ProjectileDispurse = Prefab("Particle_Kaizen_Jump_Dispurse", "Untagged", 0.25f);
		particle.pF_ProjectileDispurse.AddComponent<Particle_Kaizen_Jump_Dispurse>().pF_DisplayTexture = Display(particle.pF_ProjectileDispurse, "DisplayTexture");
		return root;
	}

	static GameObject DownSpecialPrefab(){
		// No collider here or in the up special, so neither takes part in contacts.
		GameObject root = Prefab("Particle_Kaizen_Down", "Untagged", 1.0f);
		Particle_Kaizen_Down particle = root.AddComponent<Particle_Kaizen_Down>();
		particle.pF_FunnelTexture = Display(root, "FunnelTexture");
		particle.pF_CurrentBackgroundTexture = Display(root, "CurrentBackgroundTexture");
		particle.pF_CurrentForegroundTexture = Display(root, "CurrentForegroundTexture");
		return root;
	}

	static GameObject UpSpecialPrefab(){
		GameObject root = Prefab("Particle_Kaizen_Up", "Untagged", 1.0f);
		Particle_Kaizen_Up particle = root.AddComponent<Particle_Kaizen_Up>();
		particle.pF_Front_Texture = Display(root, "FrontTexture");
		particle.pF_Back_Texture = Display(root, "BackTexture");
		return root;
	}

	// An object with a solid box collider over position, sized by scale.
	static GameObject Solid(string a_Name, string a_Tag, Vector3 a_v3Position, Vector3 a_v3Scale){
		GameObject solid = new GameObject(a_Name);
		solid.tag = a_Tag;
		solid.transform.localPosition = a_v3Position;
		solid.transform.localScale = a_v3Scale;
		solid.AddComponent<Collider>();
		return solid;
	}

	static GameObject Prefab(string a_Name, string a_Tag, float a_fScale){
		GameObject prefab = new GameObject(a_Name);
		PlayerLoop.MakePrefab(prefab);
		prefab.tag = a_Tag;
		prefab.transform.localScale = new Vector3(a_fScale, a_fScale, a_fScale);
		return prefab;
	}

	static GameObject Child(GameObject a_Parent, string a_Name){
		GameObject child = new GameObject(a_Name);
		// The parent setter also lists the child under the parent, and that is the list
		// Instantiate walks, so children are cloned with their prefab.
		child.transform.parent = a_Parent.transform;
		return child;
	}

	// A child with a renderer that starts hidden: the scripts switch it on.
	static GameObject Display(GameObject a_Parent, string a_Name){
		GameObject display = Child(a_Parent, a_Name);
		display.AddComponent<Renderer>().enabled = false;
		return display;
	}
}

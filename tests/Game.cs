using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using ERCharacter;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a new level with the example's stage, runs the frames, and reads what a player would see.
public abstract class Game : IDisposable {
	readonly TextWriter m_Out = Console.Out;
	readonly TextWriter m_Error = Console.Error;
	protected readonly StringWriter m_Log = new StringWriter();
	protected readonly StringWriter m_Errors = new StringWriter();

	protected Game(){
		Console.SetOut(m_Log);
		Console.SetError(m_Errors);
		Application.targetFrameRate = -1;
		PlayerLoop.NewLevel();
		Stage.Build();
	}

	public void Dispose(){
		Console.SetOut(m_Out);
		Console.SetError(m_Error);
	}

	protected string Log { get { return m_Log.ToString(); } }

	// The state Kaizen logged last.
	protected string State {
		get { return Log.Split('\n').Last(line => line.StartsWith("Kaizen State - ")).Substring(15).Trim(); }
	}

	protected static GameObject Kaizen { get { return PlayerLoop.Roots().Single(obj => obj.tag == "Character"); } }
	protected static Kaizen KaizenScript { get { return Kaizen.GetComponent<Kaizen>(); } }
	protected static Collider HitBox { get { return KaizenScript.gO_HitDetectionBox.GetComponent<Collider>(); } }

	protected static GameObject KaizenPrefab {
		get { return PlayerLoop.Roots().Single(obj => obj.name == "CharacterManager").GetComponent<CharacterManager>().pF_Kaizen; }
	}

	// The clones of a prefab now in the scene.
	protected static List<GameObject> Clones(string a_Name){
		return PlayerLoop.Roots().Where(obj => obj.name == a_Name + "(Clone)").ToList();
	}

	protected static void Run(int a_Frames){
		for(int ii = 0; ii < a_Frames; ii++){
			PlayerLoop.RunFrame();
		}
	}

	// Runs frames until the condition holds; the frame it first held in.
	protected static int Until(Func<bool> a_Condition, int a_MaxFrames = 200){
		for(int ii = 0; ii < a_MaxFrames; ii++){
			PlayerLoop.RunFrame();
			if(a_Condition()){
				return Time.frameCount;
			}
		}
		throw new Xunit.Sdk.XunitException("Not reached in " + a_MaxFrames + " frames.");
	}

	// The texture offsets along x that a display texture shows over the next frames.
	protected static HashSet<float> Offsets(GameObject a_Texture, int a_Frames){
		HashSet<float> offsets = new HashSet<float>();
		for(int ii = 0; ii < a_Frames; ii++){
			Run(1);
			offsets.Add(a_Texture.renderer.material.mainTextureOffset.x);
		}
		return offsets;
	}

	// Holds the button for one frame; that frame.
	protected static int Press(string a_Button){
		Input.SetButton(a_Button, true);
		Run(1);
		Input.SetButton(a_Button, false);
		return Time.frameCount;
	}

	// Lets the spawned Kaizen land and stand idle.
	protected void Settle(){
		Until(() => Log.Contains("ePSLanding") && State == "ePSIdle");
	}

	// Holds the direction for a frame, then lets Kaizen stand idle facing that way.
	protected void Face(float a_fDirection){
		Input.SetAxis("P1 Horizontal", a_fDirection);
		Run(1);
		Input.SetAxis("P1 Horizontal", 0f);
		Until(() => State == "ePSIdle");
	}

	protected void Jump(){
		Press("P1 Jump");
		Until(() => State == "ePSJump");
	}
}

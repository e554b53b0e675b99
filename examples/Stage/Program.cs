/*
 * Builds the scene once, then reads standard input line by line until it ends. A line has an
 * optional leading frame count, then control words. Every earlier control is released, and the
 * line's controls are held for each of those frames. A line with an unknown word runs no frames;
 * any other line prints one status line. When input ends, every HUD draw still in the list is
 * printed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// Plays the stage from typed lines: an optional frame count, then the controls held for those frames.
public static class Program {

	public static void Main(){
		Stage.Build();
		string line;
		while((line = Console.ReadLine()) != null){
			// Splits on spaces only, so a blank line holds nothing yet still runs one frame, and a
			// tab stays inside a word and makes that word unknown.
			List<string> words = new List<string>(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			int frames = 1;
			// TryParse leaves 0 when the first word is not a number, hence the reset to 1: "jump"
			// runs 1 frame holding jump, "3 left jump" runs 3 frames holding both, and "0 jump"
			// runs none but still prints its status.
			if(words.Count > 0 && int.TryParse(words[0], out frames)){
				words.RemoveAt(0);
			}else{
				frames = 1;
			}

			Input.ReleaseAll();
			string unknown = words.Find(word => !Hold(word));
			if(unknown != null){
				Console.Error.WriteLine("Unknown control '" + unknown + "': line skipped.");
				continue;
			}

			for(int ii = 0; ii < frames; ii++){
				PlayerLoop.RunFrame();
			}
			Console.WriteLine(Status());
		}

		foreach((Rect position, Texture image, Rect texCoords) draw in GUI.draws){
			Console.WriteLine("HUD " + draw.image.name + " at " + Format(draw.position) + " tile " + Format(draw.texCoords));
		}
	}

	// Holds one control on the stand-in's input: false for a word that is not a control.
	static bool Hold(string a_Word){
		switch(a_Word){
		// Axis words overwrite one another, so "left right" on one line holds right.
		case "left":	Input.SetAxis("P1 Horizontal", -1.0f); break;
		case "right":	Input.SetAxis("P1 Horizontal", 1.0f); break;
		case "up":		Input.SetAxis("P1 Vertical", 1.0f); break;
		case "down":	Input.SetAxis("P1 Vertical", -1.0f); break;
		case "attack":	Input.SetButton("P1 Attack", true); break;
		case "special":	Input.SetButton("P1 Special", true); break;
		case "jump":	Input.SetButton("P1 Jump", true); break;
		case "guard":	Input.SetButton("P1 Guard", true); break;
		case "i":		Input.SetKey(KeyCode.I, true); break;
		default:		return false;
		}
		return true;
	}

	// The frame, where each character is, and the objects in the scene.
	static string Status(){
		List<string> characters = new List<string>();
		List<string> names = new List<string>();
		foreach(GameObject obj in PlayerLoop.Roots()){
			names.Add(obj.name);
			if(obj.tag == "Character"){
				Vector3 position = obj.transform.position;
				characters.Add(obj.name + " at (" + position.x.ToString("0.00", CultureInfo.InvariantCulture) + ", " + position.y.ToString("0.00", CultureInfo.InvariantCulture) + ")");
			}
		}
		return "frame " + Time.frameCount + ": " + string.Join(", ", characters) + " | scene: " + string.Join(" ", names);
	}

	static string Format(Rect a_Rect){
		return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2}, {3})", a_Rect.x, a_Rect.y, a_Rect.width, a_Rect.height);
	}
}

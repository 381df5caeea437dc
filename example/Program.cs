// The start: loads the scene "Splash", then reads commands, one a line, until the input ends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Drives the engine imitation from text. Run hands the engine its log and scene builder, then runs
/// each input line as a command, skipping blank lines and lines that start with '#'. An exception's
/// message is printed without stopping the loop. Object commands act through engine messages and
/// frames.
/// </summary>
public static class Program {
	static void Main () {
		Run(Console.In, Console.Out);
	}

	public static void Run (TextReader input, TextWriter output) {
		Engine.log = output;
		Engine.sceneBuilder = Scenes.Build;
		// LoadLevel only records the name, and Load then builds Splash at once, so the first
		// command already finds its objects.
		Application.LoadLevel("Splash");
		Engine.Load();
		string line;
		while ((line = input.ReadLine()) != null) {
			// Empty entries are dropped, so extra spaces between words do no harm.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
				continue;
			try {
				Command(words, output);
			}
			catch (Exception e) {
				output.WriteLine("error: " + e.Message);
			}
		}
	}

	static void Command (string[] w, TextWriter o) {
		if (w[0] == "wait") {
			// With the fixed 0.02 s step, wait 1 runs Math.Round(1 / 0.02) = 50 frames.
			Frames(Number(w[1]));
			return;
		}
		if (w[0] == "prefs") {
			foreach (KeyValuePair<string, string> p in PlayerPrefs.All())
				o.WriteLine(p.Key + "=" + p.Value);
			return;
		}
		GameObject g = Engine.Named(w[1]);
		if (g == null) {
			o.WriteLine("no object " + w[1]);
			return;
		}
		switch (w[0]) {
		case "tap":
		case "hold":
			//only an active object with an enabled collider can be touched
			if (!g.activeInHierarchy || g.collider == null || !g.collider.enabled) {
				o.WriteLine("nothing to tap at " + w[1]);
				return;
			}
			// Buttons act on OnMouseUpAsButton, which only tap sends, so a hold ends with
			// OnMouseUp alone.
			Engine.Send(g, "OnMouseDown", null);
			if (w[0] == "hold") {
				// hold 0.5 sends 25 drags, one per frame.
				for (int i = 0; i < Math.Round(Number(w[2]) / Time.deltaTime); i++) {
					Engine.Send(g, "OnMouseDrag", null);
					Engine.Frame();
				}
			}
			Engine.Send(g, "OnMouseUp", null);
			if (w[0] == "tap") {
				Engine.Send(g, "OnMouseUpAsButton", null);
				Engine.Frame();
			}
			break;
		case "stick":
			g.GetComponent<Joystick>().position = new Vector2(Number(w[2]), Number(w[3]));
			break;
		case "send":
			if (w.Length > 3)
				g.SendMessage(w[2], int.Parse(w[3]));
			else
				g.SendMessage(w[2]);
			break;
		case "show":
			Show(g.transform, "", o);
			break;
		case "number":
			string digits = "";
			// Children are read in order and each active child's texture name, "0" to "9" in
			// Scenes, is appended, so a row showing 4 then 2 prints 42.
			for (int i = 0; i < g.transform.childCount; i++) {
				GameObject d = g.transform.GetChild(i).gameObject;
				if (d.activeSelf)
					digits += d.renderer.material.mainTexture.name;
			}
			o.WriteLine(w[1] + " " + digits);
			break;
		default:
			o.WriteLine("unknown command " + w[0]);
			break;
		}
	}

	static void Frames (float seconds) {
		for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
			Engine.Frame();
	}

	static void Show (Transform t, string indent, TextWriter o) {
		GameObject g = t.gameObject;
		string line = indent + g.name + (g.activeInHierarchy ? " active" : " inactive")
			+ " pos=" + Text(t.position, false) + " rot=" + Text(t.eulerAngles, true);
		if (g.renderer != null) {
			Texture tex = g.renderer.material.mainTexture;
			line += " tex=" + (tex == null ? "none" : tex.name) + " alpha=" + Text(g.renderer.material.color.a);
		}
		o.WriteLine(line);
		for (int i = 0; i < t.childCount; i++)
			Show(t.GetChild(i), indent + "  ", o);
	}

	static string Text (Vector3 v, bool angles) {
		return "(" + Text(v.x, angles) + ", " + Text(v.y, angles) + ", " + Text(v.z, angles) + ")";
	}

	//two decimals, no -0.00, and an angle of 360 shows as 0
	static string Text (float f, bool angle = false) {
		// -0.004 rounds to a negative zero, which compares equal to 0 and is replaced so it prints
		// 0.00. An angle of 359.998 rounds to 360 and also prints 0.00.
		double r = Math.Round(f, 2);
		if (r == 0 || (angle && r == 360))
			r = 0;
		return r.ToString("0.00", CultureInfo.InvariantCulture);
	}

	static float Number (string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}
}

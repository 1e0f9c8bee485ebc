// The host's part: plays the scene from typed input, one step a line (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Reads one line per step: an optional leading count gives the number of frames the line plays,
// and the other words set the input. Afterwards it prints the running frame total and the labels
// drawn in OnGUI. fingers carries the previous line's touch positions, and each touch's phase and
// delta come from comparing with them.
Scene.Build(args.Contains("--touch"));
List<Vector2> fingers = new List<Vector2>();
int frame = 0;
for (string line; (line = Console.ReadLine()) != null; )
{
	List<string> words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
	int count = 1;
	if (words.Count > 0 && int.TryParse(words[0], out int n))
	{
		count = n;
		words.RemoveAt(0);
	}
	// Input is rebuilt from each line, so a button stays held only while consecutive lines keep
	// naming it.
	Input.buttons.Clear();
	Input.axes.Clear();
	Input.mouseButton = words.Remove("click");
	bool show = words.Remove("show");
	List<Vector2> now = new List<Vector2>();
	foreach (string word in words)
	{
		string[] pair = word.Split('=');
		float[] xy = pair.Length > 1 ? pair[1].Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray() : null;
		if (pair[0] == "MouseX")
			Input.axes["Mouse X"] = xy[0];
		else if (pair[0] == "mouse")
			Input.mousePosition = new Vector3(xy[0], xy[1], 0f);
		else if (pair[0] == "touch")
			now.Add(new Vector2(xy[0], xy[1]));
		else
			Input.buttons.Add(word);
	}
	// When touches drop, one extra frame ends the surplus ones first. For example, after two
	// touches, a one-touch line first plays touch 0 as Stationary and touch 1 as Ended.
	if (fingers.Count > now.Count)
	{
		Input.touches = fingers.Select((f, i) => new Touch { position = f, phase = i < now.Count ? TouchPhase.Stationary : TouchPhase.Ended }).ToArray();
		Engine.Frame();
		frame++;
		fingers = fingers.Take(now.Count).ToList();
	}
	for (int i = 0; i < count; i++)
	{
		// Only the first of the repeated frames can report Moved, because fingers then equals now.
		// For example, (10,10) to (13,10) with count 3 gives Moved with delta (3,0), then two
		// Stationary frames.
		Input.touches = now.Select((p, f) => f >= fingers.Count ? new Touch { position = p, phase = TouchPhase.Began }
			: new Touch { position = p, deltaPosition = new Vector2(p.x - fingers[f].x, p.y - fingers[f].y), phase = p.x == fingers[f].x && p.y == fingers[f].y ? TouchPhase.Stationary : TouchPhase.Moved }).ToArray();
		Engine.Frame();
		frame++;
		fingers = now;
	}
	Console.WriteLine("-- frame {0}", frame);
	foreach (string label in Engine.labels)
		Console.WriteLine("   " + label);
	if (show)
	{
		foreach (GameObject g in Engine.scene)
		{
			GUIText text = g.GetComponent<GUIText>();
			Console.WriteLine("   [{0}] {1}{2}", g.name, g.transform.position, text ? string.Format(" \"{0}\" {1}", text.text, text.color) : "");
		}
	}
}

// The Unity player's part for the scripts in src/Assets: loads the scene's objects, runs the frames,
// and hands on the user's keys and mouse, read from standard input one action a line (see README.md).
using System;
using UnityEngine;

public class Player
{
	public GameObject wire, bead;
	bool pressed, held;

	// loads the scene as the Unity scene holds it
	public Player()
	{
		// Emptied first because GameObject.scene is static, so each new Player, one per test,
		// would otherwise also drive the previous one's objects.
		GameObject.scene.Clear();
		var camera = new GameObject { tag = "MainCamera" };
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>().orthographicSize = 1.5f;
		new GameObject { tag = "gui" }.AddComponent<CustomGUI>();
		wire = new GameObject();
		wire.AddComponent<CircleGenerator>();
		bead = new GameObject { tag = "sphere" };
		bead.transform.position = new Vector3(1, 0, 0);
		bead.AddComponent<SphereCollider>();
		bead.AddComponent<UserInteraction>();
		bead.AddComponent<PhysicsEngine>();
		// Start reaches the objects only once all exist, so a script may look up another by tag
		// there.
		sendToScene("Start");
	}

	// one line of the user's input, then a frame (run N: N frames) of fixedSteps fixed steps; returns the bead's position
	public string handle(string line, int fixedSteps = 1)
	{
		// Split into at most three words, so a typed text keeps its spaces. An unknown or empty
		// first word only runs a frame.
		string[] word = line.Split(' ', 3);
		switch (word[0])
		{
			case "type": GUI.typedField = int.Parse(word[1]); GUI.typedText = word[2]; break;
			case "space": Input.buttonDown = "Jump"; break;
			case "mouse": Input.mousePosition = new Vector3(float.Parse(word[1]), float.Parse(word[2]), 0); break;
			case "down": pressed = true; break;
			case "up":
				if (held)
					bead.SendMessage("OnMouseUp");
				held = false;
				break;
		}
		// Every line runs one frame, "run N" runs N frames, and N of zero or less runs none.
		for (int n = word[0] == "run" ? int.Parse(word[1]) : 1; n > 0; n--)
			frame(fixedSteps);
		return "bead at " + bead.transform.position;
	}

	void frame(int fixedSteps)
	{
		for (int n = 0; n < fixedSteps; n++)
			sendToScene("FixedUpdate");
		// Example: mouse (160, 400) with orthographicSize 1.5 on 480 pixels gives 0.00625 units a
		// pixel, so world (-1, 1).
		Vector3 fromBead = Camera.main.ScreenToWorldPoint(Input.mousePosition) - bead.transform.position;
		fromBead.z = 0; // the camera looks along z
		// Only a press inside the bead's radius, in the x-y plane, grabs it; a press beside it is
		// dropped.
		if (pressed && fromBead.magnitude <= bead.GetComponent<SphereCollider>().radius)
		{
			held = true;
			bead.SendMessage("OnMouseDown");
		}
		pressed = false;
		if (held)
			bead.SendMessage("OnMouseDrag");
		sendToScene("Update");
		// Cleared after Update, so a button counts in one frame only, however many fixed steps it
		// ran.
		Input.buttonDown = null;
		// TextField numbers fields from here, so each OnGUI numbers them from 0.
		GUI.field = 0;
		sendToScene("OnGUI");
	}

	// the application quits: each object is destroyed
	public void quit()
	{
		sendToScene("OnDestroy");
	}

	static void sendToScene(string message)
	{
		foreach (var o in GameObject.scene)
			o.SendMessage(message);
	}

	static void Main()
	{
		var player = new Player();
		var line = player.wire.GetComponent<LineRenderer>();
		Console.Write("wire ");
		for (int i = 0; i < line.positionCount; i++)
			Console.Write(line.GetPosition(i) + " ");
		Console.WriteLine();
		string input;
		while ((input = Console.ReadLine()) != null)
			Console.WriteLine(player.handle(input));
		player.quit();
	}
}

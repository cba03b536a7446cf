// The start: does the engine host's part. It builds the levels out of the game's classes and runs the
// frame loop, driven by commands typed on standard input.
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

System.Console.Write(Host.Start());
string line;
while((line = System.Console.ReadLine()) != null)
	System.Console.Write(Host.Run(line));

public static class Host {
	// Registers the levels, loads the title and shows it.
	public static string Start() {
		Application.RegisterLevel("title", () => { MainCamera(); new GameObject("Title").AddComponent<TitleScreen>(); });
		Application.RegisterLevel("help", () => { MainCamera(); new GameObject("Help").AddComponent<HelpScreen>(); });
		Application.RegisterLevel("main", () => MainCamera());
		Application.LoadLevel("title");
		Application.Step();
		return Screen();
	}

	// "click NAME" releases the mouse on a button or a scene object, "wait SECONDS" lets game time pass.
	public static string Run(string command) {
		string[] words = command.Trim().Split(' ', 2);
		string argument = words.Length > 1 ? words[1] : "";
		if(words[0] == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
			for(int frame = (int)(seconds * 60); frame > 0; frame--) Application.Step();
		}
		else if(words[0] != "click") {
			return "Commands: click NAME, wait SECONDS\n";
		}
		else if(!Click(argument)) {
			return "No button or object named " + argument + "\n";
		}
		return Screen();
	}

	// The mouse is released for one frame; one more frame shows what it did.
	static bool Click(string name) {
		var button = GUI.drawn.FirstOrDefault(d => d.kind == "button" && d.text == name);
		GameObject target = GameObject.Find(name);
		if(button.text != null) {
			Input.ReleaseMouse(button.rect.x + button.rect.width / 2, Camera.main.pixelHeight - button.rect.y - button.rect.height / 2);
		}
		else if(target != null) {
			Vector3 point = Camera.main.WorldToScreenPoint(target.transform.position);
			Input.ReleaseMouse(point.x, point.y);
		}
		else {
			return false;
		}
		Application.Step();
		Application.Step();
		return true;
	}

	// What the last frame drew, then each object with a renderer and its colour.
	public static string Screen() {
		StringBuilder screen = new StringBuilder();
		foreach(var d in GUI.drawn)
			screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} {1:0.#},{2:0.#} {3:0.#}x{4:0.#} {5}", d.kind, d.rect.x, d.rect.y, d.rect.width, d.rect.height, d.text).TrimEnd());
		foreach(Renderer r in Object.FindObjectsOfType<Renderer>()) {
			Transform parent = r.transform.parent;
			screen.AppendLine(r.gameObject.name + " on " + (parent == null ? "-" : parent.gameObject.name) + ": " + ((Texture2D)r.material.mainTexture).GetPixel(0, 0));
		}
		return screen.AppendLine("--").ToString();
	}

	static void MainCamera() {
		GameObject camera = new GameObject("Main Camera");
		camera.transform.position = new Vector3(0, 10, 0);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
	}
}

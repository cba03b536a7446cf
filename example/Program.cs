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
		Application.RegisterLevel("main", Ward);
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

	// The ward seen from above: beds along the top, the grey box and the ink boxes along the bottom.
	static void Ward() {
		MainCamera();
		new GameObject("Player").AddComponent<PlayerScript>().moveSpeed = 0.2f;
		HealthBarsScript bars = new GameObject("HealthBars").AddComponent<HealthBarsScript>();
		bars.progressBarEmpty = new Texture2D(1, 1);
		bars.progressBarFull = new Texture2D(1, 1);

		GameObject patient = Painted("Patient");
		PatientScript patientScript = patient.AddComponent<PatientScript>();
		patientScript.deathSound = Sound("death");
		patientScript.healedSound = Sound("healed");
		patientScript.injuredSound = Sound("injured");
		patient.AddComponent<BoxCollider>();
		GameObject flask = Painted("Flask");
		flask.AddComponent<FlaskScript>();

		for(int i = 1; i <= 3; i++) {
			GameObject bed = Interactive("Bed" + i, i * 5 - 10, 2);
			bed.tag = "Bed";
			bed.AddComponent<BedScript>().PatientPrefab = patient;
			bed.GetComponent<BoxCollider>().size = new Vector3(2, 1, 3);
		}
		ItemDispenser items = Interactive("ItemDispenser", -6, -4).AddComponent<ItemDispenser>();
		items.DispensedItem = flask;
		items.interactSound = Sound("flask");
		string[] inks = { "Cyan", "Magenta", "Yellow" };
		Color[] colours = { Color.cyan, Color.magenta, new Color(1, 1, 0) };
		for(int i = 0; i < 3; i++) {
			PotionDispenser ink = Interactive(inks[i] + "Dispenser", i * 3 - 3, -4).AddComponent<PotionDispenser>();
			ink.colour = colours[i];
			ink.interactSound = Sound("ink");
		}
	}

	// A prefab, kept out of the scene, with a small white texture.
	static GameObject Painted(string name) {
		GameObject prefab = new GameObject(name, false);
		prefab.AddComponent<Renderer>().material = new Material { mainTexture = new Texture2D(2, 2) };
		return prefab;
	}

	static GameObject Interactive(string name, float x, float z) {
		GameObject thing = new GameObject(name);
		thing.transform.position = new Vector3(x, 0, z);
		thing.AddComponent<InteractiveThing>();
		thing.AddComponent<BoxCollider>();
		return thing;
	}

	static AudioClip Sound(string name) { return new AudioClip { name = name }; }

	static void MainCamera() {
		GameObject camera = new GameObject("Main Camera");
		camera.transform.position = new Vector3(0, 10, 0);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
	}
}

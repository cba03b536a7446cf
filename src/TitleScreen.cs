/*
 * Draws the title screen on each GUI pass: title and subtitle labels, then Play and Instructions
 * buttons that load the main and help scenes.
 */
using UnityEngine;

public class TitleScreen : MonoBehaviour {
	public GUIStyle PlayButtonStyle;
	public GUIStyle TitleStyle;
	public GUIStyle SubtitleStyle;
	
	void Start () {
	}
	
	void Update () {
	}
	
	void OnGUI() {
		Rect labelRect = new Rect(50, 50, Camera.main.pixelWidth - 100, 150);
		GUI.Label(labelRect, "Solo Adventurers' Hospital", TitleStyle);
		
		labelRect = new Rect(0, 200, Camera.main.pixelWidth, 50);
		GUI.Label(labelRect, "Because it's dangerous to go alone", SubtitleStyle);
		
		// Both buttons start at a quarter of the width and span half of it, so they are centred
		// and stacked 75 pixels apart.
		labelRect = new Rect(Camera.main.pixelWidth / 4, Camera.main.pixelHeight - 150, Camera.main.pixelWidth / 2, 50);
		if(GUI.Button(labelRect, "Play", PlayButtonStyle)) {
			Application.LoadLevel("main");
		}
		
		labelRect = new Rect(Camera.main.pixelWidth / 4, Camera.main.pixelHeight - 75, Camera.main.pixelWidth / 2, 50);
		if(GUI.Button(labelRect, "Instructions", PlayButtonStyle)) {
			Application.LoadLevel("help");
		}
	}
}

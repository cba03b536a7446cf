/*
 * Shows the instructions screen: Start fills in the text once, and OnGUI draws it on each GUI pass
 * with a Play button that loads the main scene.
 */
using UnityEngine;

public class HelpScreen : MonoBehaviour {
	public GUIStyle PlayButtonStyle;
	public GUIStyle InstructionsStyle;
	
	private string instructions;
	
	void Start () {
		instructions =
		"\"It was dangerous to go alone! Here, take this potion.\"\n\n" +
		"You are a nurse in a hospital for Adventurers who went out into the dangerous wilds alone, and got poisoned. Now they're sick, and you have to cure them!\n\n" +
		"To cure a YELLOW patient, use a YELLOW potion. Use RED potions on RED patients, etc.\n\n" +
		"To make a potion, first click the GREY BOX to get a FLASK. Fill the flask with potion by clicking a YELLOW, CYAN, or MAGENTA box.\n\n" +
		"For other colours, visit several boxes! For example, make RED potions with YELLOW + MAGENTA. Orange is YELLOW + YELLOW + MAGENTA, and so on.\n\n" +
		"Refer to the colour chart for more. To darken, add black (CYAN + YELLOW + MAGENTA) to the mix. Inexact potions may still help - but completely different potions are harmful!\n\n" +
		"Once you have the right potion, click a patient (the egg-shaped things) to make them drink it.\n\n" +
		"Patients die when their SICKNESS BAR fills with red. The game ends when three of your patients die."
		;
	}
	
	void Update () {
	}
	
	void OnGUI() {
		// The text box keeps a 50-pixel margin at both sides and leaves room below it for the
		// button.
		Rect labelRect = new Rect(50, 25, Camera.main.pixelWidth - 100, Camera.main.pixelHeight - 100);
		GUI.Label(labelRect, instructions, InstructionsStyle);
		
		// Starting at three eighths of the width with a quarter-width span centres the button, and
		// it sits 66 pixels above the bottom, leaving 16 below its 50-pixel height.
		labelRect = new Rect(Camera.main.pixelWidth * 3 / 8, Camera.main.pixelHeight - 66, Camera.main.pixelWidth / 4, 50);
		if(GUI.Button(labelRect, "Play", PlayButtonStyle)) {
			Application.LoadLevel("main");
		}
	}
}

using UnityEngine;

/// <summary>
/// Draws a sickness bar over every occupied bed; it stops drawing once the game is over.
/// </summary>
public class HealthBarsScript : MonoBehaviour {
	public Texture2D progressBarEmpty;
	public Texture2D progressBarFull;

	private GameObject player;
	private PlayerScript playerScript;
	
	void Start () {
		player = GameObject.Find("Player");
		playerScript = player.GetComponent<PlayerScript>();
	}

	// Draw :)
	void OnGUI() {
		if(playerScript.lives < 0) {
			return;
		}
		
        // Get all beds
        GameObject[] Beds = GameObject.FindGameObjectsWithTag("Bed");

        // Loop through all beds
        foreach (GameObject Bed in Beds) {
            // Get the controller
            BedScript bedController = Bed.GetComponent<BedScript>();

            // Check if an assigned patient is present
            if (bedController != null && bedController.Patient != null) {
                // Get the patient
                PatientScript patientController = bedController.Patient.GetComponent<PatientScript>();

                // Get element position
                Vector2 elementPos = Camera.main.WorldToScreenPoint(Bed.transform.position);

                // Flip the element position
                elementPos.y = Camera.main.pixelHeight - elementPos.y;

                // Set up the draw
                Vector2 elementSize = new Vector2(60, 20);

                // Begin the group (add the coordinates for the placement of the progress bar)
                GUI.BeginGroup(new Rect(elementPos.x, elementPos.y, elementSize.x, elementSize.y));

                    // Progess bar (Empty)
                GUI.Box(new Rect(0, 0, elementSize.x, elementSize.y), progressBarEmpty);

                    // Now begin nesting group
                    // This is what actually draw the progress
                GUI.BeginGroup(new Rect(0, 0, elementSize.x * patientController.sickness * 0.01f, elementSize.y));
                
                    // Progress bar (Full)
                    GUI.Box(new Rect(0, 0, elementSize.x, elementSize.y), progressBarFull);

                // Groups must be closed in reverse order of opening, inner group first.
                GUI.EndGroup();

                // End the group
                GUI.EndGroup();
            }
        }
	}
}

/*
 * Keeps a patient on this bed: a coroutine polls at random intervals of up to three seconds and,
 * once the bed is empty and the game is not over, spawns one as the bed's child.
 */
using UnityEngine;
using System.Collections;

public class BedScript : MonoBehaviour {
	public GameObject PatientPrefab;

	public GameObject Patient;

	private GameObject player;
	private PlayerScript playerScript;
	
	void Start () {
		player = GameObject.Find("Player");
		playerScript = player.GetComponent<PlayerScript>();
		StartCoroutine(SpawnPatients());
	}
	
	void Update () {
	
	}
	
	private IEnumerator SpawnPatients() {
		// Infinite loop while the game is running
		while(true) {
			// wait a random amount for the next thing to come in
			yield return new WaitForSeconds(Random.value * 3f);
			
			// A destroyed patient compares equal to null, so a cure or a death frees the bed.
			if(Patient == null) {
				yield return new WaitForSeconds(2f);
				if(playerScript.lives < 0) {
					yield break;
				}
				
				Patient = (GameObject)Instantiate(PatientPrefab);
				Patient.transform.parent = transform;
				Patient.transform.localPosition = new Vector3(-0.1620607f, 1f, 0.01306575f);
			}
		}
	}
	
	void Interact() {
		if(Patient != null) {
			Patient.SendMessage("Interact");
		}
	}
}

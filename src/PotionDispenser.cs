/*
 * Adds this dispenser's colour to the carried flask's mix when interacted with, playing a sound;
 * with empty hands nothing happens.
 */
using UnityEngine;

public class PotionDispenser : MonoBehaviour {
	public AudioClip interactSound;
	public Color colour;

	private GameObject player;
	private PlayerScript playerScript;
	
	void Start () {
		player = GameObject.Find("Player");
		playerScript = player.GetComponent<PlayerScript>();
	}
	
	void Update () {
	
	}
	
	public void Interact() {
		if(playerScript.carriedObject != null) {
			AudioSource.PlayClipAtPoint(interactSound, transform.position);
			FlaskScript fs = playerScript.carriedObject.GetComponent<FlaskScript>();
			fs.MixColour(colour);
		}
	}
}

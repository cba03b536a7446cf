/*
 * Hands the player a fresh item: Interact destroys the carried object, then instantiates
 * DispensedItem as a child of the player one unit along its local x axis and plays a sound.
 */
using UnityEngine;

public class ItemDispenser : MonoBehaviour {
	public AudioClip interactSound;
	
	public GameObject DispensedItem;

	private GameObject player;
	private PlayerScript playerScript;
	
	void Start () {
		player = GameObject.Find("Player");
		playerScript = player.GetComponent<PlayerScript>();
	}
	
	void Update () {
	
	}
	
	public void Interact() {
		Destroy(playerScript.carriedObject);
		playerScript.carriedObject = (GameObject)Instantiate(DispensedItem);
		playerScript.carriedObject.transform.parent = player.transform;
		playerScript.carriedObject.transform.localPosition = new Vector3(1, 0, 0);
		AudioSource.PlayClipAtPoint(interactSound, transform.position);
	}
}

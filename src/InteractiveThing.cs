using UnityEngine;

/// <summary>
/// Attached to anything the player can interact with using the mouse!
/// </summary>
public class InteractiveThing : MonoBehaviour {
	/// <summary>
	/// Optional point the player walks to; when it is not set, the player uses a fixed offset from
	/// the object.
	/// </summary>
	public GameObject InteractionPoint;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}

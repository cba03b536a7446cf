/*
 * Drives the player: a mouse click on an object with InteractiveThing, or on a child of one, makes
 * it the sole walk target, and Update steps toward its interaction point and sends it Interact on
 * arrival. It also holds the carried object, score and lives that the other scripts read and
 * change, and draws either the HUD or the game-over screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerScript : MonoBehaviour {
	/// <summary>
	/// Lives count down past zero. A value below zero means game over, so three deaths from 2 end
	/// the game.
	/// </summary>
	public int lives = 2;
	private List<InteractiveThing> moveTargets;
	public float moveSpeed;
	public int score;
	public GUIStyle GUIInfoStyle;
	public GUIStyle GameOverStyle;
	public GUIStyle GameOverButtonStyle;
	
	public GameObject carriedObject;
	
	void Start () {
		moveTargets = new List<InteractiveThing>();
	}
	
	void Update () {
		if(lives < 0) {
			return;
		}
		
		if(Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1)) {
			
			RaycastHit hitInfo = new RaycastHit();
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			// Rays reach 100 units, and a hit on a child collider falls back to its parent's
			// InteractiveThing.
			if(Physics.Raycast(ray, out hitInfo, 100)) {
				if(hitInfo.collider.GetComponent<InteractiveThing>() != null) {
					AppendMoveTarget(hitInfo.collider.GetComponent<InteractiveThing>());
				}
				else {
					Transform parent = hitInfo.collider.transform.parent;
					if(parent != null) {
						if(parent.GetComponent<InteractiveThing>() != null) {
							AppendMoveTarget(parent.GetComponent<InteractiveThing>());
						}
					}
				}
			}
		}
		
		if(moveTargets.Count > 0) {
			InteractiveThing target = moveTargets[0];
			// Without an InteractionPoint, the stand spot is a fixed offset from the target.
			Vector3 interactionPoint = (target.InteractionPoint == null) ? (target.transform.position + new Vector3(-0.5f, 0, 3.1f)) : target.InteractionPoint.transform.position;
			
			Vector3 delta = interactionPoint - transform.position;
			delta.y = 0;
			// Movement stays on the ground plane, moveSpeed per frame; once within one step, the
			// player snaps to the spot so it cannot overshoot, interacts once and drops the
			// target.
			if(delta.sqrMagnitude > moveSpeed * moveSpeed) {
				delta.Normalize();
				transform.Translate(delta * moveSpeed);
			}
			else {
				transform.position = new Vector3(interactionPoint.x, transform.position.y, interactionPoint.z);
				target.SendMessage("Interact");
				moveTargets.RemoveAt(0);
			}
		}
	}
	
	public void AppendMoveTarget(InteractiveThing _moveTarget) {
		// No queues here
		moveTargets.Clear();
		moveTargets.Add(_moveTarget);
	}

	void OnGUI() {
		if(lives >= 0) {
			Rect labelRect = new Rect(0, 0, Camera.main.pixelWidth, 30);
			GUI.Label(labelRect, "Adventurers saved: " + score +"        Lives remaining: " + lives, GUIInfoStyle);
		}
		else {
			Rect labelRect = new Rect(50, 50, Camera.main.pixelWidth - 100, Camera.main.pixelHeight - 100);
			GUI.Label(labelRect, "You saved the lives of " + score + " adventurers!", GameOverStyle);

			labelRect = new Rect(Camera.main.pixelWidth / 4, Camera.main.pixelHeight * 3 / 4, Camera.main.pixelWidth / 2, 50);
			if(GUI.Button(labelRect, "Play again?", GameOverButtonStyle)) {
				Application.LoadLevel("main");
			}
		}
	}
	
	public void PatientDied() {
		lives--;
	}
}

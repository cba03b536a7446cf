/*
 * Runs one patient. Start picks a required colour from one to five random cyan, magenta or yellow
 * doses, with more doses the longer the level has run, and paints it on the patient's own texture
 * copy. Update raises sickness each frame until it passes 100 and the patient dies. Interact, sent
 * through the bed, compares the player's flask with the required colour, then heals, harms, cures
 * or kills and consumes the flask.
 */
using UnityEngine;
using System.Collections.Generic;

public class PatientScript : MonoBehaviour {
	public AudioClip deathSound;
	public AudioClip healedSound;
	public AudioClip injuredSound;
	
	public float sickness = 50;
	private Color requiredColour = Color.white;
	
	private GameObject player;
	private PlayerScript playerScript;

	void Start () {
		player = GameObject.Find("Player");
		playerScript = player.GetComponent<PlayerScript>();
		
		// make there be a *copy* of the texture so I can make it unique
		renderer.material.mainTexture = (Texture)Instantiate(renderer.material.mainTexture);
		
		List<Color> colours = new List<Color>();
		int ncols = 0;
		// Five doses after 60 seconds, then one fewer for each 15 seconds earlier, down to one
		// dose in the first 15 seconds.
		if(Time.timeSinceLevelLoad > 60)
			ncols = 5;
		else if(Time.timeSinceLevelLoad > 45)
			ncols = 4;
			else if(Time.timeSinceLevelLoad > 30)
				ncols = 3;
			else if(Time.timeSinceLevelLoad > 15)
				ncols = 2;
			else
				ncols = 1;
		
		Color[] allowedcols = new Color [] {
			Color.cyan, Color.magenta, new Color(1, 1, 0)
		};
		
		for(int i = 0; i < ncols; i++) {
			colours.Add(allowedcols[Random.Range(0, allowedcols.Length)]);
		}
		
		UpdateColour(colours);
	}
	
	void OnDestroy() {
		// The copies made in Start belong to this patient alone.
		Destroy(renderer.material.mainTexture);
		Destroy(renderer.material);
	}
	
	void Update () {
		if(playerScript.lives < 0) {
			return;
		}
		
		// Sickness grows 0.01 per frame, plus 0.005 for each full 30 seconds after the 90-second
		// mark; at 150 seconds periods is 2 and the step is 0.02.
		float sd = 0.01f;
		int periods = (int)((Time.timeSinceLevelLoad - 90) / 30);
		if(periods > 0) {
			sd += 0.005f * periods;
		}
		sickness += sd;
		if(sickness > 100) {
			Die();
		}
	}
	
	private void UpdateColour(List<Color> colours) {
		float tc = 0, tm = 0, ty = 0;
		foreach(Color c in colours) {
			tc += 1 - c.r;
			tm += 1 - c.g;
			ty += 1 - c.b;
		}
		
		// Each dose has one component of 0, so with at least one dose the largest total is at
		// least 1 and the division never enlarges a value.
		float td = System.Math.Max(tc, System.Math.Max(tm, ty));
		
		tc /= td;
		tm /= td;
		ty /= td;
		
		string str = string.Empty;
		foreach(Color c in colours) {
			str += ", " + c.ToString();
		}
		
		print("Patient colour is: C=" + tc + ", M=" + tm + ", Y=" + ty + " from " + str);
		
		requiredColour = new Color(1 - tc, 1 - tm, 1 - ty);
		Texture2D tex2d = (Texture2D) renderer.material.mainTexture;
		Color [] pixels = new Color [renderer.material.mainTexture.width * renderer.material.mainTexture.height];
		for(int i = pixels.Length - 1; i >= 0; i--)
			pixels[i] = requiredColour;
		
		tex2d.SetPixels(pixels);
		tex2d.Apply(true);
	}
	
	void Interact() {
		GameObject player = GameObject.Find("Player");
		PlayerScript ps = player.GetComponent<PlayerScript>();
		// A patient that died earlier in this frame takes no potion.
		if(ps != null && enabled) {
			if(ps.carriedObject != null) {
				FlaskScript carriedFlask = ps.carriedObject.GetComponent<FlaskScript>();
				// Distance is the summed channel difference, from 0 to 3. The change is (dist*4/3
				// - 1)*100 truncated: an exact match subtracts 100, a distance of 0.75 changes
				// nothing, and a full mismatch of 3 adds 300.
				float dist = System.Math.Abs(carriedFlask.potionColour.r - requiredColour.r) + System.Math.Abs(carriedFlask.potionColour.g - requiredColour.g) + System.Math.Abs(carriedFlask.potionColour.b - requiredColour.b);
				float oldSickness = sickness;
				sickness += (int)((dist * 4f / 3f - 1) * 100);
				if(sickness > 100) {
					Die();
				}
				else if(sickness <= 0) {
					AudioSource.PlayClipAtPoint(healedSound, transform.position);
					print("Patient is cured!");
					ps.score++;
					Destroy(gameObject);
				}
				else {
					if(oldSickness < sickness) {
						AudioSource.PlayClipAtPoint(injuredSound, transform.position);
					} else {
						AudioSource.PlayClipAtPoint(healedSound, transform.position);
					}
					
					print("Patient sickness is now " + sickness);
				}
				Destroy(ps.carriedObject);
				ps.carriedObject = null;
			}
		}
	}
	
	private void Die() {
		GameObject player = GameObject.Find("Player");
		PlayerScript ps = player.GetComponent<PlayerScript>();
		
		ps.PatientDied();
		// Destroy waits for the end of the frame, so the patient stops updating now and cannot die twice.
		enabled = false;
		
		AudioSource.PlayClipAtPoint(deathSound, transform.position);
		
		print("Patient DIED");
		Destroy(gameObject);
	}
}

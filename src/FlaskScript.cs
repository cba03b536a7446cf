/*
 * Holds the potion mixed in a flask: each dispensed colour is added to a list, and the mix is
 * recomputed and painted over the flask's own texture copy.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlaskScript : MonoBehaviour {
	public Color potionColour = Color.white;
	private List<Color> colours;
	
	void Start () {
		// make there be a *copy* of the texture so I can make it unique
		renderer.material.mainTexture = (Texture)Instantiate(renderer.material.mainTexture);
		
		colours = new List<Color>();
		UpdateColour();
	}
	
	void OnDestroy() {
		// The copies made in Start belong to this flask alone.
		Destroy(renderer.material.mainTexture);
		Destroy(renderer.material);
	}
	
	void Update() {
		
	}
	
	public void MixColour(Color newColour) {
		colours.Add(newColour);
		UpdateColour();
	}
	
	private void UpdateColour() {
		float tc = 0, tm = 0, ty = 0;
		foreach(Color c in colours) {
			tc += 1 - c.r;
			tm += 1 - c.g;
			ty += 1 - c.b;
		}
		
		// Scales the summed cyan, magenta and yellow so the largest is 1, and the floor of 1 keeps
		// an empty flask white. Example: yellow plus magenta gives C=0, M=1, Y=1, which becomes
		// red (1, 0, 0).
		float td = System.Math.Max(tc, System.Math.Max(tm, ty));
		if(td < 1) td = 1;
		
		tc /= td;
		tm /= td;
		ty /= td;
		
		print("Flask colour is: C=" + tc + ", M=" + tm + ", Y=" + ty);
		
		potionColour = new Color(1 - tc, 1 - tm, 1 - ty);
		Texture2D tex2d = (Texture2D) renderer.material.mainTexture;
		Color [] pixels = new Color [renderer.material.mainTexture.width * renderer.material.mainTexture.height];
		for(int i = pixels.Length - 1; i >= 0; i--)
			pixels[i] = potionColour;
		
		tex2d.SetPixels(pixels);
		tex2d.Apply(true);
	}
}

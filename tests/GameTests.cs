/*
 * Plays the game through Host and the engine stubs, starting each test from the title screen that
 * the constructor loads. Tests drive play with Host.Run clicks and waits or with bare
 * Application.Step calls. They read results back by finding objects by name (Player, Bed1 to Bed3)
 * and by the colour of a renderer's texture. Engine state is static and shared between tests. A
 * fresh start relies on the title load's first step clearing the scene, the coroutines and the
 * frame count.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Every test plays the levels as the start builds them, from the title screen.
public class GameTests {
	public GameTests() { Host.Start(); }

	static PlayerScript Player { get { return GameObject.Find("Player").GetComponent<PlayerScript>(); } }

	static PatientScript Patient(int bed) {
		GameObject patient = GameObject.Find("Bed" + bed).GetComponent<BedScript>().Patient;
		// A patient object destroyed and removed compares equal to null through the stub's ==
		// operator, so this gives null.
		return patient == null ? null : patient.GetComponent<PatientScript>();
	}

	/// <summary>
	/// Reads the top-left pixel, the same one Host.Screen prints for each renderer.
	/// </summary>
	static Color Colour(Component thing) { return ((Texture2D)thing.renderer.material.mainTexture).GetPixel(0, 0); }

	// Clicks each name in turn and gives the player time to walk there.
	static string Visit(params string[] names) {
		string screen = "";
		foreach(string name in names) {
			Host.Run("click " + name);
			// Two seconds is 120 frames, or 24 units at the player's 0.2 a frame, more than the
			// longest walk in the ward: Bed3 at (5, 2) to the grey box at (-6, -4) is about 12.5.
			screen = Host.Run("wait 2");
		}
		return screen;
	}

	// Sickness past 100 kills the patient in its next Update.
	static string Kill(int bed) {
		Patient(bed).sickness = 100;
		// One Update is enough, and Host.Screen then shows what OnGUI drew in that same frame.
		Application.Step();
		return Host.Screen();
	}

	[Fact]
	public void TitleAndHelpButtonsLoadTheirLevels() {
		Assert.Contains("take this potion", Host.Run("click Instructions"));
		Assert.Contains("Adventurers saved: 0", Host.Run("click Play"));
		// The restart brings back the title, so Play is checked from there as well as from the
		// help screen.
		Host.Start();
		Assert.Contains("Adventurers saved: 0", Host.Run("click Play"));
	}

	[Fact]
	public void ClickOnAThingWalksThereAndInteracts() {
		Host.Run("click Play");
		Transform player = GameObject.Find("Player").transform;
		// Screen point (100, 300) maps to the ground at x (100 - 400) / 50 = -6, z 0, where no box
		// lies, so the player stays put.
		Input.ReleaseMouse(100, 300);
		Application.Step();
		Assert.Equal(0, player.position.sqrMagnitude);
		Host.Run("click ItemDispenser");
		// The click steps two frames at 0.2 units each.
		Assert.Equal(0.4, System.Math.Sqrt(player.position.sqrMagnitude), 4);
		Assert.Null(Player.carriedObject);
		Host.Run("wait 2");
		Assert.NotNull(Player.carriedObject);
	}

	[Fact]
	public void GreyBoxGivesANewWhiteFlaskAndThrowsTheOldAway() {
		Host.Run("click Play");
		Visit("ItemDispenser", "YellowDispenser", "ItemDispenser");
		Assert.Single(Object.FindObjectsOfType<FlaskScript>());
		Assert.Equal(Color.white, Colour(Player.carriedObject.GetComponent<FlaskScript>()));
	}

	[Fact]
	public void InkBoxesMixIntoTheCarriedFlask() {
		Host.Run("click Play");
		Visit("YellowDispenser");
		Assert.Null(Player.carriedObject);
		// Host.Screen names the flask copy's parent, so "on Player" means the flask is being
		// carried.
		Assert.Contains("Flask(Clone) on Player: RGBA(1.000, 0.500, 0.000, 1.000)", Visit("ItemDispenser", "YellowDispenser", "YellowDispenser", "MagentaDispenser"));
		Assert.Contains("Flask(Clone) on Player: RGBA(0.000, 0.000, 0.000, 1.000)", Visit("ItemDispenser", "CyanDispenser", "MagentaDispenser", "YellowDispenser"));
	}

	[Fact]
	public void EmptyBedsGetPatientsOfOneInkWhoGrowSicker() {
		Host.Run("click Play");
		Host.Run("wait 5.5");
		for(int bed = 1; bed <= 3; bed++)
			Assert.Contains(Colour(Patient(bed)), new[] { Color.cyan, Color.magenta, new Color(1, 1, 0) });
		float sickness = Patient(1).sickness;
		Application.Step();
		Assert.True(Patient(1).sickness > sickness);
	}

	[Fact]
	public void TheRightPotionCuresAndAFarOneHarms() {
		Host.Run("click Play");
		Host.Run("wait 5.5");
		PatientScript patient = Patient(1), other = Patient(2);
		Visit("Bed1");
		Assert.Same(patient, Patient(1));
		Color need = Colour(patient);
		// Cyan has no red and magenta no green; yellow has both, so it falls to the last choice.
		string ink = need.r < 0.5f ? "CyanDispenser" : need.g < 0.5f ? "MagentaDispenser" : "YellowDispenser";
		Assert.Contains("Adventurers saved: 1", Visit("ItemDispenser", ink, "Bed1"));
		Assert.Null(Patient(1));
		Assert.Null(Player.carriedObject);
		Visit("ItemDispenser");
		float sickness = other.sickness;
		Visit("Bed2");
		// The range leaves room for what the patient also gains each frame during the visit.
		Assert.InRange(other.sickness - sickness, 33, 35);
		Assert.Null(Player.carriedObject);
		// A potion that kills costs one life, though the patient leaves only when the frame ends.
		Visit("ItemDispenser");
		// About 34 more from a white flask takes 90 past 100.
		other.sickness = 90;
		Assert.Contains("Lives remaining: 1", Visit("Bed2"));
		Host.Run("wait 5");
		Assert.NotNull(Patient(1));
	}

	[Fact]
	public void EachOccupiedBedShowsABarAsWideAsItsSickness() {
		Assert.DoesNotContain("box", Host.Run("click Play"));
		Host.Run("wait 5.5");
		var boxes = GUI.drawn.Where(d => d.kind == "box").ToList();
		Assert.Equal(6, boxes.Count);
		for(int bed = 1; bed <= 3; bed++) {
			// Each occupied bed draws two boxes, the 60-wide empty bar then the full bar at 0.6 a
			// point, so sickness 50 gives 30.
			Assert.Equal(60, boxes[bed * 2 - 2].rect.width);
			Assert.Equal(0.6 * Patient(bed).sickness, boxes[bed * 2 - 1].rect.width, 3);
		}
	}

	[Fact]
	public void TheThirdDeathEndsTheGameAndPlayAgainStartsAfresh() {
		Host.Run("click Play");
		Host.Run("wait 5.5");
		Assert.Contains("Lives remaining: 1", Kill(1));
		Assert.Contains("Lives remaining: 0", Kill(2));
		string screen = Kill(3);
		Assert.Contains("You saved the lives of 0 adventurers!", screen);
		Assert.DoesNotContain("Adventurers saved", screen);
		Host.Run("wait 10");
		Assert.DoesNotContain("box", Host.Screen());
		Assert.Null(Patient(1));
		Assert.Contains("Adventurers saved: 0        Lives remaining: 2", Host.Run("click Play again?"));
		// Play again reloads the level, so only the click's two frames have passed, under the 6
		// that make 0.1 s.
		Assert.True(Time.timeSinceLevelLoad < 0.1f);
	}

	// Patients are kept from dying, so the game runs on to 150 seconds.
	static float GrowthAt(float seconds) {
		while(Time.timeSinceLevelLoad < seconds) {
			// Zeroing every patient before each step keeps all three alive, so Patient(1) still
			// exists for the measurement.
			foreach(PatientScript patient in Object.FindObjectsOfType<PatientScript>()) patient.sickness = 0;
			Application.Step();
		}
		float sickness = Patient(1).sickness;
		Application.Step();
		return Patient(1).sickness - sickness;
	}

	[Fact]
	public void SicknessGrowsFasterOnlyFrom120Seconds() {
		Host.Run("click Play");
		// One frame's growth is 0.01 at 100 seconds and doubles to 0.02 by 150.
		Assert.Equal(0.01, GrowthAt(100), 4);
		Assert.Equal(0.02, GrowthAt(150), 4);
	}
}

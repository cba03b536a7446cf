using UnityEngine;
using Xunit;

// Every test plays the levels as the start builds them, from the title screen.
public class GameTests {
	public GameTests() { Host.Start(); }

	[Fact]
	public void TitleAndHelpButtonsLoadTheirLevels() {
		Assert.Contains("take this potion", Host.Run("click Instructions"));
		Host.Run("click Play");
		Assert.Null(GameObject.Find("Help"));
		Assert.NotNull(GameObject.Find("Main Camera"));
		Host.Start();
		Host.Run("click Play");
		Assert.Null(GameObject.Find("Title"));
		Assert.NotNull(GameObject.Find("Main Camera"));
	}
}

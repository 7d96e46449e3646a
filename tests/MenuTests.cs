using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void FirstLaunchWritesTheDefaultsOnce() {
		World.Start(0);
		Game.Run(0.2f);
		for (int i = 1; i <= 12; i++) {
			Assert.Equal(i == 1 ? 1 : 0, PlayerPrefs.GetInt("Lev" + i + "_unlock"));
			Assert.Equal(1, PlayerPrefs.GetInt("Lev" + i + "_showhelp"));
			Assert.Equal(-1, PlayerPrefs.GetInt("Lev" + i + "_bestscore"));
		}
		Assert.Equal((1, 0, 0, 1), (PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("CanMakePayments"),
			PlayerPrefs.GetInt("chapter23"), PlayerPrefs.GetInt("GameAlreadySetup")));
		PlayerPrefs.SetInt("Lev2_unlock", 1);
		PlayerPrefs.SetInt("Sound", 0);
		Application.LoadLevel(0);
		Game.Run(0.2f);
		Assert.Equal((1, 0), (PlayerPrefs.GetInt("Lev2_unlock"), PlayerPrefs.GetInt("Sound")));
	}
}

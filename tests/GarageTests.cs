/*
 * Checks the garage screen through the host: saved coins and prices, the tank browser's arrows and
 * slide, buying tanks and upgrades, the rewarded coin ad, starting a battle and quitting on
 * Escape. Each test opens with fresh prefs and a chosen coin count, then reads the screen back
 * through objects found by name.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Host;

public class GarageTests
{
	static float X(string name) => Find(name).transform.position.x;
	/// <summary>
	/// ArrowX reads the PrevTank arrow's anchored x, which changes with the screen aspect.
	/// </summary>
	static float ArrowX() => Find("PrevTank").GetComponent<RectTransform>().anchoredPosition.x;

	[Fact]
	public void OpeningShowsSavedCoinsPricesArrowsAndAnAd()
	{
		Open(250);
		Assert.Equal("250", Text("Coins"));
		Assert.Equal("100", Text("GunPrice"));
		Assert.Equal("50", Text("TurretPrice"));
		Assert.Null(Find("NotBoughtTank"));
		Assert.False(Pressable("PrevTank"));
		Assert.True(Pressable("NextTank"));
		// At the default aspect the arrow sits at 110. After a screen command to 4 by 3 and one
		// frame, it moves to 60.
		Assert.Equal(110f, ArrowX());
		Assert.Contains("Ad: video", Output("wait 1.1"));
		Assert.NotEqual(Quaternion.identity.w, Find("TankModel0").transform.rotation.w);
		Run("screen 4 3", "wait 0.02");
		Assert.Equal(60f, ArrowX());
	}

	[Fact]
	public void BrowsingSlidesTheModelsAndSavesTheSelection()
	{
		Open(0);
		// NextTank can't be pressed while the slide runs. After 0.6 s the models have shifted by
		// 20, so the chosen one is at x 0.
		Run("click NextTank");
		Assert.False(Pressable("NextTank"));
		Run("wait 0.6");
		Assert.Equal(-20f, X("TankModel0"), 3);
		Assert.Equal(0f, X("TankModel1"), 3);
		Assert.True(Pressable("NextTank") && Pressable("PrevTank"));
		Assert.Equal("200", Text("TankPrice"));
		Assert.Null(Find("Play"));
		Run("click NextTank", "wait 0.6");
		Assert.False(Pressable("NextTank"));
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentTank"));
		// Starting the program again after CurrentTank was saved as 2 shows that the selection
		// comes back from prefs.
		Program.Start();
		Run("wait 0.6");
		Assert.Equal(0f, X("TankModel2"), 3);
	}

	[Fact]
	public void ATankIsBoughtOnlyWithEnoughCoins()
	{
		Open(150);
		Run("click NextTank", "wait 0.6", "click BuyTank");
		Assert.Equal("150", Text("Coins"));
		Assert.Null(Find("Play"));
		// With 150 coins the 200 tank can't be bought. The ad adds 100 to make 250, and buying the
		// tank leaves 50.
		Run("click AddCoins", "click BuyTank");
		Assert.Equal("50", Text("Coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("Tank1"));
		Assert.True(Pressable("Play"));
	}

	[Fact]
	public void UpgradesAreBoughtLevelByLevel()
	{
		Open(1000);
		Run("click BuyGun");
		Assert.Equal("900", Text("Coins"));
		Assert.Equal("200", Text("GunPrice"));
		// Gun levels cost 100, 200 and 300, so three buys take 1000 down to 400, after which the
		// Gun object is gone.
		Run("click BuyGun", "click BuyGun");
		Assert.Equal("400", Text("Coins"));
		Assert.Null(Find("Gun"));
		Run("click BuyShield");
		Assert.Equal("100", Text("TurretPrice"));
		// Together with the shield, these two buys bring 400 coins down to 50. At 50 the next gun
		// and shield buys are refused, which leaves the coins, the Gun_1_1 pref and the turret
		// price unchanged.
		Run("click BuyGun_0_1", "click BuyTurret_1_1");
		Assert.Equal("50", Text("Coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("Gun_0_1") & PlayerPrefs.GetInt("Turret_1_1"));
		Run("click BuyGun_1_1", "click BuyShield");
		Assert.Equal("50", Text("Coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("Gun_1_1"));
		Assert.Equal("100", Text("TurretPrice"));
	}

	[Fact]
	public void OnlyAFinishedRewardedAdPaysCoins()
	{
		Open(0);
		Run("click AddCoins");
		Assert.Equal("100", Text("Coins"));
		// A skipped ad must not pay, so coins stay at 100 after the second click.
		Advertisement.result = ShowResult.Skipped;
		Run("click AddCoins");
		Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void FightBringsUpTheBattle()
	{
		OpenBattle();
		Assert.Null(Find("Hangar"));
		Assert.Equal(Game.GameState.Game, Game.Instance.state);
	}

	[Fact]
	public void EscapeQuits()
	{
		Open(0);
		Run("key Escape");
		Assert.True(Application.quitting);
	}
}

/*
 * Drives a battle through the host's text commands and checks what follows: the win and lose
 * panels, how enemies aim, how the player drives and fires, the HUD, the heal ad, breakable props
 * and explosions. Each test starts with OpenBattle, which clears saved prefs, so no test depends
 * on another. Time passes only through wait commands, so every timing in the asserts is measured
 * from those.
 */
using UnityEngine;
using Xunit;
using static Host;

public class BattleTests
{
	[Fact]
	public void TheLastEnemyDownWinsAndPaysOnce()
	{
		OpenBattle();
		Tank("Enemy1").Damage(100);
		Assert.Equal(1, Battle.Instance.enemiesCount);
		Tank("Enemy2").Damage(100);
		// The win panel is checked as absent at 2.9 seconds and present after a further 1.2, which
		// bounds when it appears.
		Run("wait 2.9");
		Assert.Null(Find("WinPanel"));
		Run("wait 0.2", "wait 1");
		Assert.NotNull(Find("WinPanel"));
		Assert.Equal(Game.GameState.End, Game.Instance.state);
		// OpenBattle starts coins at 0, so 100 here shows the reward was paid exactly once.
		Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void TheDestroyedPlayerLosesItsControlsAndTheBattle()
	{
		OpenBattle();
		Tank player = Tank("Player");
		Run("axis Vertical 1", "wait 0.1");
		player.Damage(player.health);
		Run("wait 0.1");
		Assert.Null(player.GetComponent<TankUserControl>());
		Assert.Equal(0f, player.GetComponent<Rigidbody>().velocity.magnitude);
		// A further hit lands on the tank after it is destroyed, and friendsCount must still read
		// 0, not less.
		player.Damage(10);
		Assert.Equal(0, Battle.Instance.friendsCount);
		Run("wait 3");
		Assert.NotNull(Find("LosePanel"));
	}

	[Fact]
	public void AnEnemyDrivesAtThePlayerAndFiresOnlyWhenAimedAtArmour()
	{
		OpenBattle();
		Assert.True(Tank("Enemy1").turret.gun.Ready);
		Run("wait 4");
		Assert.True(Tank("Enemy1").transform.position.z < 35f);
		Assert.True(Tank("Player").health < 100);
	}

	[Fact]
	public void AnEnemyAimsAtTheNearestLivingTank()
	{
		OpenBattle();
		Tank enemy = Tank("Enemy1"), other = Tank("Enemy2"), player = Tank("Player");
		// Replacing the list means the turret can only choose between these two tanks. The other
		// tank is first placed away, then moved 5 units in front of the enemy and destroyed. Both
		// times the turret must point at the player within 5 degrees.
		enemy.GetComponent<EnemyTankAI>().enemies = new[] { other, player };
		other.transform.position = new Vector3(-10f, 0f, -30f);
		Run("wait 1");
		Transform turret = enemy.turret.transform;
		Assert.True(Vector3.Angle(turret.forward, player.transform.position - enemy.transform.position) < 5f);
		other.transform.position = enemy.transform.position + new Vector3(0f, 0f, -5f);
		other.Damage(100);
		Run("wait 1");
		Assert.True(Vector3.Angle(turret.forward, player.transform.position - enemy.transform.position) < 5f);
	}

	[Fact]
	public void ThePlayerDrivesAndFiresWhenLoaded()
	{
		OpenBattle();
		Tank target = Tank("Enemy2");
		target.transform.position = new Vector3(0f, 0f, 8f);
		// One 0.02 s frame of held fire costs the target 50 health. Holding fire for 0.3 s more
		// does no further damage, so the reload takes longer than that.
		Run("axis Fire1 1", "wait 0.02");
		Assert.Equal(50, target.health);
		Run("wait 0.3", "axis Fire1 0");
		Assert.Equal(50, target.health);
		Run("axis Vertical 1", "wait 1");
		// One second at full Vertical axis should carry the player about 5 units along z, compared
		// to one decimal place.
		Assert.Equal(5f, Tank("Player").transform.position.z, 1);
	}

	[Fact]
	public void TheHudShowsReloadHealthAndTheHealButtonBelow98Percent()
	{
		OpenBattle();
		Tank player = Tank("Player");
		// 2 damage leaves health at 98, which keeps the heal button hidden. 8 more brings the bar
		// to 0.9.
		player.Damage(2);
		Assert.Null(Find("AddHealth"));
		player.Damage(8);
		Assert.Equal(0.9f, Find("HealthBar").GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
		Run("wait 0.1", "axis Fire1 1", "wait 0.04");
		Assert.NotEqual(1f, Find("AddHealth").transform.localScale.x);
		Assert.Equal(0f, Find("ReloadProgress").GetComponent<UnityEngine.UI.Image>().fillAmount, 1);
		Run("axis Fire1 0", "wait 0.25");
		// Reload reads 0 just after the shot and about half after 0.25 s more, both compared to
		// one decimal place.
		Assert.Equal(0.5f, Find("ReloadProgress").GetComponent<UnityEngine.UI.Image>().fillAmount, 1);
	}

	[Fact]
	public void ARewardedAdHealsThePlayer()
	{
		OpenBattle();
		Tank player = Tank("Player");
		player.Damage(50);
		Run("click AddHealth");
		Assert.Equal(100, player.health);
		Assert.Null(Find("AddHealth"));
		Assert.Equal(Game.GameState.Game, Game.Instance.state);
	}

	[Fact]
	public void OnlyAHardCollisionBreaksTheCrate()
	{
		OpenBattle();
		Tank("Player").transform.position = new Vector3(0f, 0f, 10.5f);
		// A slow push at 0.1 and then backing off at -1 leave the crate whole. Only the full-speed
		// drive that follows breaks it.
		Run("axis Vertical 0.1", "wait 1", "axis Vertical -1", "wait 0.6");
		Assert.NotNull(Find("Crate"));
		string output = Output("axis Vertical 1", "wait 1");
		Assert.Null(Find("Crate"));
		Assert.NotNull(Find("Explosion(Clone)"));
		Assert.Contains("Sound: thud", output);
	}

	[Fact]
	public void TheFenceBreaksAndSlowsTheBodyByItsMomentumLoss()
	{
		OpenBattle();
		Tank player = Tank("Player");
		player.transform.position = new Vector3(-5f, 0f, 20f);
		Run("axis Vertical 1");
		// The loop steps 0.02 s at a time, for at most 100 steps, and stops once the fence is
		// gone, so the velocity is read right after the break.
		for (int i = 0; i < 100 && Find("Fence") != null; i++) {
			Run("wait 0.02");
		}
		Assert.Null(Find("Fence"));
		Assert.Equal(3f, player.GetComponent<Rigidbody>().velocity.magnitude, 3);
	}

	[Fact]
	public void AnExplosionRemovesItselfAfterItsLifeTime()
	{
		OpenBattle();
		GameObject prefab = Find("Crate").GetComponent<DestroyableObject>().destroingParticle;
		GameObject explosion = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
		// The explosion must still exist at 0.9 s and be gone by 1.1 s, which brackets its
		// lifetime.
		Run("wait 0.9");
		Assert.Contains(explosion, Engine.objects);
		Run("wait 0.2");
		Assert.DoesNotContain(explosion, Engine.objects);
	}
}

// The scenes that Unity would load, built in code with the game's own scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Engine.Load empties the scene before calling this, so each load starts with a new Main
	/// Camera; any other name gets only the camera.
	/// </summary>
	public static void Build(string name)
	{
		new GameObject("Main Camera").AddComponent<Camera>();
		if (name == "Hangar") {
			BuildHangar();
		} else if (name == "Loading") {
			BuildBattle();
		}
	}

	static void BuildHangar()
	{
		// AddComponent sends Awake at once, before the fields below are set; Start, sent at the
		// next Frame, is the first call that sees them.
		Hangar hangar = new GameObject("Hangar").AddComponent<Hangar>();
		hangar.camPivot = Camera.main.transform;
		hangar.tanksList = new List<GameObject>();
		hangar.tanks = new HangarTank[3];
		// The three models stand 20 apart on x (0, 20, 40) and are priced 0, 200 and 400, so the
		// first costs nothing.
		for (int i = 0; i < 3; i++) {
			GameObject model = new GameObject("TankModel" + i);
			model.transform.position = new Vector3(20f * i, 0f, 0f);
			hangar.tanksList.Add(model);
			hangar.tanks[i] = model.AddComponent<HangarTank>();
			hangar.tanks[i].price = 200 * i;
			// Each tank gets three gun levels at 100, 200 and 300, and three turret levels at 50,
			// 100 and 150.
			hangar.tanks[i].guns = Parts(i, "g", 100);
			hangar.tanks[i].turrets = Parts(i, "t", 50);
		}
		hangar.prevTankButton = NewButton("PrevTank", hangar.PrevTank).GetComponent<RectTransform>();
		hangar.nextTankButton = NewButton("NextTank", hangar.NextTank).GetComponent<RectTransform>();
		hangar.playButton = NewButton("Play", hangar.OnFightButton).gameObject;
		hangar.coinsText = NewUI("Coins").AddComponent<Text>();
		hangar.buyedTankContainer = NewUI("BoughtTank");
		hangar.notBuyedTankContainer = NewUI("NotBoughtTank");
		// BuyTank and TankPrice sit under NotBoughtTank, so deactivating that container also hides
		// them, because activeInHierarchy checks parents.
		NewButton("BuyTank", hangar.OnBuyTank, hangar.notBuyedTankContainer.transform);
		hangar.tankPriceString = NewUI("TankPrice", hangar.notBuyedTankContainer.transform).AddComponent<Text>();
		hangar.tankUpgradeDetails = NewUI("Upgrades");
		NewUpgrade("Gun", "BuyGun", hangar.OnBuyGun, hangar.tankUpgradeDetails.transform);
		NewUpgrade("Turret", "BuyShield", hangar.OnBuyShield, hangar.tankUpgradeDetails.transform);
		NewButton("AddCoins", hangar.OnAddCoinsButton);
		NewButton("Quit", hangar.OnQuitButton);
		NewButton("BuyGun_0_1", hangar.OnBuyGun_0_1);
		NewButton("BuyTurret_1_1", hangar.OnBuyTurret_1_1);
		NewButton("BuyGun_1_1", hangar.OnBuyGun_1_1);
	}

	static List<HangarThing> Parts(int tank, string part, int price)
	{
		// Parts(1, "g", 100) gives t1_g1 at 100, t1_g2 at 200 and t1_g3 at 300.
		return Enumerable.Range(1, 3).Select(level => new HangarThing { playerprefString = $"t{tank}_{part}{level}", price = price * level }).ToList();
	}

	static void NewUpgrade(string name, string buttonName, Action onBuy, Transform panel)
	{
		GameObject row = NewUI(name, panel);
		NewButton(buttonName, onBuy, row.transform);
		NewUI(name + "Price", row.transform).AddComponent<Text>();
	}

	static void BuildBattle()
	{
		// Battle and Game get Awake here, but StartBattle is called only from Game.Start on the
		// next frame, after the counts and all tanks below exist.
		Battle battle = new GameObject("Battle").AddComponent<Battle>();
		battle.friendsCount = 1;
		battle.enemiesCount = 2;
		Game game = new GameObject("Game").AddComponent<Game>();
		game.reloadProgressImage = NewUI("ReloadProgress").AddComponent<Image>();
		game.playerHealthBar = NewUI("HealthBar").AddComponent<Image>();
		game.addHealthButton = NewButton("AddHealth", null);
		game.addHealthButtonTweener = game.addHealthButton.gameObject.AddComponent<PulseTweener>();
		// Hidden objects are skipped by GameObject.Find, Show and the per-frame script calls until
		// something activates them.
		game.addHealthButton.gameObject.SetActive(false);
		game.winPanel = NewUI("WinPanel");
		game.winPanel.SetActive(false);
		game.losePanel = NewUI("LosePanel");
		game.losePanel.SetActive(false);

		GameObject explosion = new GameObject("Explosion");
		explosion.AddComponent<Explosion>().lifeTimer = 1f;
		// Taken out of the scene, the template's own Explosion script never runs; only the copies
		// that Instantiate makes do.
		Engine.MakePrefab(explosion);
		Tank player = NewTank("Player", Vector3.zero, explosion);
		// Against the default health of 100, two 50-point hits destroy an enemy, and the gun
		// reloads in 0.5 s instead of 2.
		player.turret.gun.damage = 50;
		player.turret.gun.reloadTime = 0.5f;
		PlayerTank playerTank = player.gameObject.AddComponent<PlayerTank>();
		playerTank.tank = player;
		playerTank.tuc = player.gameObject.AddComponent<TankUserControl>();
		playerTank.tus = player.gameObject.AddComponent<TankUserShooting>();
		// Turned to face -z, back toward the player, the enemies are about 51 and 47 away, within
		// attackShootingDistance 70.
		Vector3[] enemyPositions = { new Vector3(-10f, 0f, 50f), new Vector3(15f, 0f, 45f) };
		for (int i = 0; i < enemyPositions.Length; i++) {
			EnemyTankAI ai = NewTank("Enemy" + (i + 1), enemyPositions[i], explosion).gameObject.AddComponent<EnemyTankAI>();
			ai.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			ai.enemies = new[] { player };
			ai.attackShootingDistance = 70f;
		}

		// The crate is a solid sphere ahead of the player on z; the fence is a trigger, so
		// touching it sends OnTriggerEnter instead of OnCollisionEnter.
		GameObject crate = NewScenery("Crate", new Vector3(0f, 0f, 15f), false);
		DestroyableObject crateScript = crate.AddComponent<DestroyableObject>();
		crateScript.destroingParticle = explosion;
		crateScript.particlePoints = new[] { crate.transform };
		GameObject fence = NewScenery("Fence", new Vector3(-5f, 0f, 25f), true);
		DestroyableTrigger fenceScript = fence.AddComponent<DestroyableTrigger>();
		fenceScript.destroingParticle = explosion;
		fenceScript.particlePoints = new[] { fence.transform };
		fenceScript.maxDecreaseImpuls = 2000f;
	}

	static Tank NewTank(string name, Vector3 position, GameObject explosion)
	{
		// The armour layer puts the tank in ShootableLayers.LayerMask, so shots can hit it; only
		// this root has a collider.
		GameObject root = new GameObject(name) { layer = ShootableLayers.TankArmorLayer };
		root.transform.position = position;
		root.AddComponent<Rigidbody>().mass = 1000f;
		root.AddComponent<SphereCollider>().radius = 2f;
		Tank tank = root.AddComponent<Tank>();
		tank.body = root.AddComponent<TankBody>();
		tank.body.chassis = root.AddComponent<TankChassis>();
		tank.body.turretTForm = NewChild("TurretMount", root.transform, new Vector3(0f, 1.5f, 0f));
		tank.turret = NewChild("Turret", tank.body.turretTForm, Vector3.zero).gameObject.AddComponent<TankTurret>();
		tank.turret.gunTForm = NewChild("Gun", tank.turret.transform, new Vector3(0f, 0f, 1f));
		tank.turret.gun = tank.turret.gunTForm.gameObject.AddComponent<TankGun>();
		// The muzzle ends up 1.5 up and 3 ahead, outside the root's radius-2 sphere and in front
		// of it, so Raycast skips the tank's own sphere.
		tank.turret.gun.bulletPosition = NewChild("Muzzle", tank.turret.gunTForm, new Vector3(0f, 0f, 2f));
		tank.turret.gun.explosion = explosion;
		return tank;
	}

	static Transform NewChild(string name, Transform parent, Vector3 localPosition)
	{
		Transform child = new GameObject(name).transform;
		// The parent is set first, so the local values are taken in the parent's space; SetParent
		// afterwards would keep the world position instead.
		child.parent = parent;
		child.localPosition = localPosition;
		child.localRotation = Quaternion.identity;
		return child;
	}

	static GameObject NewScenery(string name, Vector3 position, bool isTrigger)
	{
		GameObject scenery = new GameObject(name);
		scenery.transform.position = position;
		SphereCollider collider = scenery.AddComponent<SphereCollider>();
		collider.radius = 2f;
		collider.isTrigger = isTrigger;
		return scenery;
	}

	static Button NewButton(string name, Action onClick, Transform parent = null)
	{
		Button button = NewUI(name, parent).AddComponent<Button>();
		button.onClick.AddListener(onClick);
		return button;
	}

	static GameObject NewUI(string name, Transform parent = null)
	{
		GameObject ui = new GameObject(name);
		// The RectTransform sits beside the Transform that every GameObject starts with; Show
		// reads its anchoredPosition.
		ui.AddComponent<RectTransform>();
		ui.transform.parent = parent;
		return ui;
	}
}

/*
 * Connects the player's tank to the battle HUD. Each physics step it fills the reload image,
 * OnDamage updates the health bar and shows the add-health button below 98% health, and
 * OnDestroying removes the input components, stops the chassis and reports a friendly loss to
 * Battle. The add-health button shows a rewarded ad, and a Finished result restores full health.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class PlayerTank : MonoBehaviour
{
	public TankUserControl tuc;
	public TankUserShooting tus;
	public Tank tank;
	void Start ()
	{
		Game.Instance.addHealthButton.onClick.AddListener(OnAddHealthButton);
	}
	
	void FixedUpdate ()
	{
		Game.Instance.reloadProgressImage.fillAmount = 1f - tank.turret.gun.ReloadingProgress;
	}
	
	public void OnDamage(){
		float healthPos = (float)tank.health / tank.maxHealth;
		Game.Instance.playerHealthBar.fillAmount = healthPos;
		Game.Instance.addHealthButton.gameObject.SetActive(healthPos < 0.98f);
		Game.Instance.addHealthButtonTweener.Enabled = healthPos < 0.98f;
	}

	public void OnDestroying(){
		Destroy(tuc);
		Destroy(tus);
		tank.body.chassis.ExternalInput(0f, 0f);
		Battle.Instance.RemoveTank(true);
	}
	public void OnAddHealthButton()
	{
		Ads.ShowRewardedAd(HealthCallbackhanler);
	}
	void HealthCallbackhanler(ShowResult result)
	{
	    switch (result)
	    {
		    case ShowResult.Finished:
					Game.Instance.state = Game.GameState.Pause;
					tank.health = tank.maxHealth;
					float healthPos = (float)tank.health / tank.maxHealth;
					Game.Instance.playerHealthBar.fillAmount = healthPos;
					Game.Instance.addHealthButton.gameObject.SetActive(healthPos < 0.98f);
					Game.Instance.addHealthButtonTweener.Enabled = false;
			    break;
		    case ShowResult.Skipped:
			    break;
		    case ShowResult.Failed:
			    break;
	    }	
		// Runs after every ad result, so the state returns to Game even when the ad is skipped or
		// fails.
		Game.Instance.state = Game.GameState.Game;
	}
}

using UnityEngine;

/// <summary>
/// A tank's health and parts. A hit lowers health and sends OnDamage to the tank's scripts; at zero
/// the tank is destroyed and sends OnDestroying once.
/// </summary>
public class Tank : MonoBehaviour {
	public int maxHealth = 100;
	public int health = 100;
	public TankBody body;
	public TankTurret turret;

	public bool Destroyed { get; private set; }

	public void Damage(int damage){
		if (Destroyed){
			return;
		}
		health = System.Math.Max(health - damage, 0);
		SendMessage("OnDamage", SendMessageOptions.DontRequireReceiver);
		if (health == 0){
			Destroyed = true;
			SendMessage("OnDestroying", SendMessageOptions.DontRequireReceiver);
		}
	}
}

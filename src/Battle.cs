/*
 * Counts the living tanks on each side and decides the battle result. StartBattle arms the check,
 * RemoveTank lowers a count, and FixedUpdate, once a count reaches zero, waits the three-second
 * endDelay before calling Game's Win or Lose.
 */
using UnityEngine;

public class Battle : MonoBehaviour{
	public static Battle Instance;
	public int enemiesCount;
	public int friendsCount;

	bool started;
	bool game;
	bool win;
	bool lose;
	bool ended;

	float endDelay;	

	void Awake(){
		Instance = this;
		started = false;
		ended = false;
		game = false;
		win = false;
		lose = false;
		endDelay = 3;
	}
	void FixedUpdate(){
		if (started){
			if (!ended){
				if (game){
					if (enemiesCount <= 0){
						PlayerPrefs.SetInt("Coins", 100 + PlayerPrefs.GetInt("Coins", 0));
						game = false;
						win = true;
					}
					if (friendsCount <= 0){
						game = false;
						lose = true;
					}
				}else{
					if (endDelay > 0){
						endDelay -= Time.fixedDeltaTime;
					}else{
						ended = true;
						// Win takes precedence: if both counts reach zero in the same step, Win is
						// reported.
						if (win){
							Game.Instance.Win();
						}else{
							Game.Instance.Lose();
						}
					}
				}
			}
		}
	}
	public void StartBattle(){
		started = true;
		game = true;
		Game.Instance.state = Game.GameState.Game;
	}
	public void RemoveTank(bool isFriend){
		if (isFriend){
			friendsCount -= 1;
		}else{
			enemiesCount -= 1;
		}
	}
}

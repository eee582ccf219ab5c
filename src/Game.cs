using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The battle screen: starts the battle with the scene, holds the HUD and shows the result.
/// </summary>
public class Game : MonoBehaviour {
	public enum GameState {
		Game, Pause, End
	};
	public static Game Instance;
	public GameState state;
	public Button addHealthButton;
	public PulseTweener addHealthButtonTweener;
	public Image reloadProgressImage;
	public Image playerHealthBar;
	public GameObject winPanel;
	public GameObject losePanel;

	void Awake(){
		Instance = this;
	}

	void Start(){
		Battle.Instance.StartBattle();
	}

	public void Win(){
		winPanel.SetActive(true);
		state = GameState.End;
	}

	public void Lose(){
		losePanel.SetActive(true);
		state = GameState.End;
	}
}

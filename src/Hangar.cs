/*
 * Runs the hangar menu: a row of tank models shifted 20 units per slot, coin purchases of tanks
 * and of gun and turret upgrades, and ad-based coin rewards. Selection, coins and owned items
 * persist in PlayerPrefs under keys such as CurrentTank, Coins, TankN and tN_gK or tN_tK. Start
 * restores the saved tank; then each navigation or purchase writes prefs before SelectTank and
 * ChangeDetailsCost refresh the panels. LeanTween moves and spins the models and re-enables the
 * arrow buttons when a move completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Hangar : MonoBehaviour {
	
	public RectTransform prevTankButton;
	public RectTransform nextTankButton;
	public GameObject tankUpgradeDetails;
	public List<GameObject> tanksList;
	public HangarTank[] tanks;
	public Transform camPivot;
	/// <summary>
	/// Index into both tanks and tanksList; it stays in range because the arrow at each end is
	/// disabled.
	/// </summary>
	private int currentTankNum = 0;
	public GameObject playButton;
	public Text coinsText;
	public GameObject buyedTankContainer;
	public GameObject notBuyedTankContainer;
	public Text tankPriceString;
	/// <summary>
	/// In-memory balance, written back to the Coins key after each change.
	/// </summary>
	public int coinCount;

	private Button nextButton;
	private Button prevButton;
	private Text gunUpdatePrice;
	private Text turretUpdatePrice;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(ShowAdd());
		
		currentTankNum = PlayerPrefs.GetInt("CurrentTank", 0);
		SelectTank(currentTankNum);
		IdleTankAnimetion();
		
		coinCount = PlayerPrefs.GetInt("Coins", 0);
		coinsText.text = coinCount.ToString();

		nextButton = nextTankButton.GetComponent<Button>();
		prevButton = prevTankButton.GetComponent<Button>();
		CheckButtonAccessibility();
		// Each upgrade panel keeps its price Text at child index 1; panel 0 is the gun, panel 1
		// the turret.
		gunUpdatePrice = tankUpgradeDetails.transform.GetChild(0).GetChild(1).GetComponent<Text>();
		turretUpdatePrice = tankUpgradeDetails.transform.GetChild(1).GetChild(1).GetComponent<Text>();
		// Panels must be shown again before ChangeDetailsCost, which hides the one whose upgrades
		// are all bought.
		ResetUpgradeButtonsState();
		ChangeDetailsCost(currentTankNum);
		MoveToCurrentTank();
	}
	
	void MoveToCurrentTank()
	{
		for (int i = 0; i < tanksList.Count; i++) {
			// Offsets the models by 20 units per slot: for saved slot 2, every model moves 40
			// units left, so the chosen tank takes the first one's place.
			LeanTween.moveLocalX(tanksList[i].gameObject, tanksList[i].transform.position.x - 20f * currentTankNum, 0.5f)
					.setOnComplete(CheckButtonAccessibility);
		}
	}

	void ResetUpgradeButtonsState() {
		tankUpgradeDetails.transform.GetChild(0).gameObject.SetActive(true);
		tankUpgradeDetails.transform.GetChild(1).gameObject.SetActive(true);
	}

	/// <summary>
	/// Shows the price of the next unowned level for the current tank: if tN_t1 is unset,
	/// turrets[0]; if only t2 is unset, turrets[1]; and so on; once level 3 is owned, that panel is
	/// hidden. Guns follow the same ladder. Level 0 of both is marked owned on every call.
	/// </summary>
	void ChangeDetailsCost(int currentTankNum) {
		PlayerPrefs.SetInt("t" + currentTankNum + "_t0", 1);// shield ever active
		PlayerPrefs.SetInt("t" + currentTankNum + "_g0", 1);// gun ever active	 
		if (PlayerPrefs.GetInt("t" + currentTankNum + "_t1", 0) == 0) {
			turretUpdatePrice.text = tanks[currentTankNum].turrets[0].price.ToString();
		} else if (PlayerPrefs.GetInt("t" + currentTankNum + "_t2", 0) == 0) {
			turretUpdatePrice.text = tanks[currentTankNum].turrets[1].price.ToString();
		} else if (PlayerPrefs.GetInt("t" + currentTankNum + "_t3", 0) == 0) {
			turretUpdatePrice.text = tanks[currentTankNum].turrets[2].price.ToString();
		} else {
			tankUpgradeDetails.transform.GetChild(1).gameObject.SetActive(false);
		}
		
		if (PlayerPrefs.GetInt("t" + currentTankNum + "_g1", 0) == 0) {
			gunUpdatePrice.text = tanks[currentTankNum].guns[0].price.ToString();
		} else if (PlayerPrefs.GetInt("t" + currentTankNum + "_g2", 0) == 0) {
			gunUpdatePrice.text = tanks[currentTankNum].guns[1].price.ToString();
		} else if (PlayerPrefs.GetInt("t" + currentTankNum + "_g3", 0) == 0) {
			gunUpdatePrice.text = tanks[currentTankNum].guns[2].price.ToString();
		} else {
			tankUpgradeDetails.transform.GetChild(0).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Restores both arrows, then disables prev at index 0 or next at the last index. It also runs
	/// as each slide tween's completion callback, undoing the disable that NextTank or PrevTank
	/// applies, so an arrow cannot be pressed again mid-slide.
	/// </summary>
	void CheckButtonAccessibility()
	{
		prevButton.interactable = true;
        nextButton.interactable = true;
        if (currentTankNum == 0)
        {
            prevButton.interactable = false;
        }
        else if (currentTankNum == tanks.Length-1)
        {
            nextButton.interactable = false;
        }
        
	}

	void OnGUI()
	{	
		// Narrow screens, with aspect below 1.4 such as 4:3 at 1.33, put the arrows 60 units in
		// from the edges; wider ones put them 110 in.
		if(Camera.main.aspect < 1.4f)
        {
            prevTankButton.anchoredPosition = new Vector2(60, prevTankButton.anchoredPosition.y);
            nextTankButton.anchoredPosition = new Vector2(-60, nextTankButton.anchoredPosition.y);
        }
        else
        {
            prevTankButton.anchoredPosition = new Vector2(110, prevTankButton.anchoredPosition.y);
            nextTankButton.anchoredPosition = new Vector2(-110, nextTankButton.anchoredPosition.y);
        }
	}

	public void OnFightButton()
	{
		Debug.Log("Play Button Pushed");
        Application.LoadLevel("Loading");
	}

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
        {
			OnQuitButton();
        }
	}

	public void NextTank()
	{
		ResetUpgradeButtonsState();
		nextButton.interactable = false;
		currentTankNum += 1;
		ChangeDetailsCost(currentTankNum);
		PlayerPrefs.SetInt("CurrentTank", currentTankNum);
		SelectTank(currentTankNum);
		for (int i = 0; i < tanksList.Count; i++) {
			// Shifts every model one slot, 20 units, left so the next tank takes the centre
			// position.
			LeanTween.moveLocalX(tanksList[i].gameObject, tanksList[i].transform.position.x - 20f, 0.5f)
					.setOnComplete(CheckButtonAccessibility);
		}
		UISounds.PlayClick();
	}

	public void PrevTank()
	{
		ResetUpgradeButtonsState();
		prevButton.interactable = false;
		currentTankNum -= 1;
		ChangeDetailsCost(currentTankNum);
		PlayerPrefs.SetInt("CurrentTank", currentTankNum);
		SelectTank(currentTankNum);
		for (int i = 0; i < tanksList.Count; i++) {
			LeanTween.moveLocalX(tanksList[i].gameObject, tanksList[i].transform.position.x + 20f, 0.5f)
					.setOnComplete(CheckButtonAccessibility);
		}
		UISounds.PlayClick();
	}

	void SelectTank(int num)
	{
		// Tank 0 always counts as owned; the others read TankN above 0 to choose the buy or owned
		// panel and whether Play is shown.
		if (num != 0)
		{
			bool buyed = PlayerPrefs.GetInt("Tank" + num.ToString(), 0) > 0;
			notBuyedTankContainer.SetActive(!buyed);
			buyedTankContainer.SetActive(buyed);
			playButton.SetActive(buyed);
			tankPriceString.text = tanks[num].price.ToString();
			
		}
		else
		{

            notBuyedTankContainer.SetActive(false);
            buyedTankContainer.SetActive(true);
            playButton.SetActive(true);
		}
        tankUpgradeDetails.SetActive(true);
	}

	void IdleTankAnimetion()
	{
		// Turns the current model 10 degrees over one second around the vertical axis and
		// re-queues itself on completion. currentTankNum is read at each restart, so the spin
		// moves to a newly selected tank on the next loop.
		LeanTween.rotateAround(tanksList[currentTankNum].gameObject, 
			new Vector3(0, 1, 0), 10f, 1f).setOnComplete(IdleTankAnimetion);
	}

	public void OnBuyTank()
	{
		// Deducts the price, saves TankN and the balance, and refreshes the panels; with too few
		// coins, only the click plays.
		if (coinCount >= tanks[currentTankNum].price)
		{
			PlayerPrefs.SetInt("Tank" + currentTankNum.ToString(), 1);
			coinCount -= tanks[currentTankNum].price;
			PlayerPrefs.SetInt("Coins", coinCount);
			coinsText.text = coinCount.ToString();
			SelectTank(currentTankNum);
		}
		UISounds.PlayClick();
	}
	
	/// <summary>
	/// Charges the current tank's guns[1] price but records the fixed key Gun_0_1, which does not
	/// depend on the tank index.
	/// </summary>
	public void OnBuyGun_0_1()
	{
		if (coinCount >= tanks[currentTankNum].guns[1].price)
		{
			PlayerPrefs.SetInt("Gun_0_1", 1);
			coinCount -= tanks[currentTankNum].guns[1].price;
			PlayerPrefs.SetInt("Coins", coinCount);
			coinsText.text = coinCount.ToString();
			SelectTank(currentTankNum);
		}
		UISounds.PlayClick();
	}
	
	public void OnBuyTurret_1_1()
	{
		if (coinCount >= tanks[currentTankNum].turrets[1].price)
		{
			PlayerPrefs.SetInt("Turret_1_1", 1);
			coinCount -= tanks[currentTankNum].turrets[1].price;
			PlayerPrefs.SetInt("Coins", coinCount);
			coinsText.text = coinCount.ToString();
			SelectTank(currentTankNum);
		}
		UISounds.PlayClick();
	}
	
	public void OnBuyGun_1_1()
	{
		if (coinCount >= tanks[currentTankNum].guns[1].price)
		{
			PlayerPrefs.SetInt("Gun_1_1", 1);
			coinCount -= tanks[currentTankNum].guns[1].price;
			PlayerPrefs.SetInt("Coins", coinCount);
			coinsText.text = coinCount.ToString();
			SelectTank(currentTankNum);
		}
		UISounds.PlayClick();
	}

	public void OnBuyGun()
	{
		Debug.Log("Pressed buy gun");
		// Buys the lowest unowned gun level, checking tN_g1, g2 and g3 in order and charging
		// guns[0], [1] or [2]. The level advances only if that gun's playerprefString equals the
		// matching tN_gK key.
		if (PlayerPrefs.GetInt("t" + currentTankNum + "_g1", 0) == 0) {
			if (coinCount >= tanks[currentTankNum].guns[0].price)
			{
				PlayerPrefs.SetInt(tanks[currentTankNum].guns[0].playerprefString, 1);
				coinCount -= tanks[currentTankNum].guns[0].price;
			}
		} else if (PlayerPrefs.GetInt("t" + currentTankNum + "_g2", 0) == 0) {
			if (coinCount >= tanks[currentTankNum].guns[1].price)
			{
				PlayerPrefs.SetInt(tanks[currentTankNum].guns[1].playerprefString, 1);
				coinCount -= tanks[currentTankNum].guns[1].price;
			}
		} else if (PlayerPrefs.GetInt("t" + currentTankNum + "_g3", 0) == 0) {
			if (coinCount >= tanks[currentTankNum].guns[2].price)
			{
				PlayerPrefs.SetInt(tanks[currentTankNum].guns[2].playerprefString, 1);
				coinCount -= tanks[currentTankNum].guns[2].price;
			}
		}
		// The balance is saved and the panels refreshed even when nothing was bought.
		PlayerPrefs.SetInt("Coins", coinCount);
		coinsText.text = coinCount.ToString();
		SelectTank(currentTankNum);
		ChangeDetailsCost(currentTankNum);
		UISounds.PlayClick();
	}

	public void OnBuyShield()
	{
		Debug.Log("Pressed buy shield");
		// Same ladder as OnBuyGun, over turrets and the tN_t1 to t3 keys.
		if (PlayerPrefs.GetInt("t" + currentTankNum + "_t1", 0) == 0) {
			Debug.Log(PlayerPrefs.GetInt("t" + currentTankNum + "_t1"));
			if (coinCount >= tanks[currentTankNum].turrets[0].price)
			{
				PlayerPrefs.SetInt(tanks[currentTankNum].turrets[0].playerprefString, 1);
				Debug.Log(PlayerPrefs.GetInt(tanks[currentTankNum].turrets[0].playerprefString));
				Debug.Log(PlayerPrefs.GetInt("t" + currentTankNum + "_t1"));
				coinCount -= tanks[currentTankNum].turrets[0].price;
			}
		} else if (PlayerPrefs.GetInt("t" + currentTankNum + "_t2", 0) == 0) {
			Debug.Log(PlayerPrefs.GetInt("t" + currentTankNum + "_t2"));
			if (coinCount >= tanks[currentTankNum].turrets[1].price)
			{
				PlayerPrefs.SetInt(tanks[currentTankNum].turrets[1].playerprefString, 1);
				Debug.Log(PlayerPrefs.GetInt(tanks[currentTankNum].turrets[1].playerprefString));
				Debug.Log(PlayerPrefs.GetInt("t" + currentTankNum + "_t2"));
				coinCount -= tanks[currentTankNum].turrets[1].price;
			}
		} else if (PlayerPrefs.GetInt("t" + currentTankNum + "_t3", 0) == 0) {
			Debug.Log(PlayerPrefs.GetInt("t" + currentTankNum + "_t3"));
			if (coinCount >= tanks[currentTankNum].turrets[2].price)
			{
				PlayerPrefs.SetInt(tanks[currentTankNum].turrets[2].playerprefString, 1);
				Debug.Log(PlayerPrefs.GetInt(tanks[currentTankNum].turrets[2].playerprefString));
				Debug.Log(PlayerPrefs.GetInt("t" + currentTankNum + "_t3"));
				coinCount -= tanks[currentTankNum].turrets[2].price;
			}
		}
		PlayerPrefs.SetInt("Coins", coinCount);
		coinsText.text = coinCount.ToString();
		SelectTank(currentTankNum);
		ChangeDetailsCost(currentTankNum);
		UISounds.PlayClick();
	}

	public void OnQuitButton()
	{
		Application.Quit();
	}

	public void OnAddCoinsButton()
	{
		// Coins are granted only in the callback, and only when the ad reports Finished.
		Ads.ShowRewardedAd(AddCoinsCallbackhanler);
	}
	IEnumerator ShowAdd() {
		yield return new WaitForSeconds(1.0f);
		Ads.ShowAd(null);
	}

	void AddCoinsCallbackhanler(ShowResult result)
	{
	    switch (result)
	    {
		    case ShowResult.Finished:
			    // Adds 100 to the stored balance, then reloads coinCount from it.
			    PlayerPrefs.SetInt("Coins", 100 + PlayerPrefs.GetInt("Coins", 0));
			    coinCount = PlayerPrefs.GetInt("Coins", 0);
			    coinsText.text = coinCount.ToString();
			    break;
		    case ShowResult.Skipped:
			    break;
		    case ShowResult.Failed:
			    break;
	    }
	}
}

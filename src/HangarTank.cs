using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One buyable part: its model, the PlayerPrefs flag set on purchase and its coin price.
/// </summary>
[System.Serializable]
public class HangarThing
{
	public GameObject model;
	public string playerprefString;
	public int price;
}
/// <summary>
/// Per-tank garage data. turrets and guns must each hold at least three entries for the upgrade
/// levels.
/// </summary>
public class HangarTank : MonoBehaviour {
	public int price;
	public List<HangarThing> turrets;
	public List<HangarThing> guns;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Holds inspector-set references and lists for a daily challenge panel, and on Start copies the
 * saved score and coin totals from PlayerPrefs into its public fields.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DailyChalange : MonoBehaviour {
	public int PanelType;
	public GameObject levPref;
	public RectTransform parentPanel;

	public int score;
	public int coin;
	public Text scoreText;
	public Text coinText;

	public List<TextAsset> allWordsText;
	public string[] curWordText;


	public List<int> levelCount;
	public List<int> levelNumber;
	public string levelNumberString;

	public int currentDay;
	public int lastDay;
	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a key that has never been saved, so a first run starts with
	/// zero score and coins.
	/// </summary>
	void Start () {
		score = PlayerPrefs.GetInt ("pscore");
		coin = PlayerPrefs.GetInt ("pcurrentCoin");

	}
	void OnEnable(){
		


	}

	void Update () {

	}
}

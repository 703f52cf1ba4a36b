/*
 * Acts as one daily challenge level button. It looks up its real level number in a saved
 * dash-separated list, unlocks itself based on progress, and when clicked saves the launch
 * settings and loads the level scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using System.Collections.Generic ;

public class dailyChallangeLevel : MonoBehaviour {
	public GameObject levelText;
	public int levNum;
	public int arenaType;
	public int gameType;
	public GameObject dailyParent;
	public Animator LevButtunAnim;

	public int currentLevel;
	public int nextLevel;
	public int levelPlayNum;
	public string levelNumStr;
	public string[] levelCount;
	public List<int> levNumChalange;
	public int dailyChalActive;

	void OnEnable(){

		if (LevButtunAnim) {
			LevButtunAnim.Play (string.Empty, 0, 1.0f);
		}
	}
	void Start () {
		levelNumStr = PlayerPrefs.GetString ("pLevelNumberChalange");
		// Needs at least six dash-separated parts and a levNumChalange list of six or more
		// entries; a part that fails to parse becomes 0. With "12-40-7-3-88-5" and levNum 3,
		// currentLevel becomes 7.
		levelCount = levelNumStr.Split(new char[] {'-'});


		for (int i = 0; i < 6; i++) {
			int num = 0;
			int.TryParse(levelCount[i], out num);
			levNumChalange[i] = num;
		}


		currentLevel = levNumChalange [levNum-1];

		levelText.GetComponent<Text> ().text = levNum.ToString ();

		if (levNum == 1) {
			GetComponent<Button> ().enabled = true;
			GetComponent<Image> ().color = Color.white;
		}
		// Button 1 is always unlocked; any other button needs the saved last unlocked challenge
		// level to be at least levNum.
		if (levNum <= PlayerPrefs.GetInt ("pLastUnlocChallangeLevel")) {
			GetComponent<Button> ().enabled = true;
			GetComponent<Image> ().color = Color.white;

		}
		transform.localScale = new Vector3 (1, 1, 1);

	}
	void Update () {
	
	}

	public void goToLevel(){
		PlayerPrefs.SetInt (" pGameType", 1);
		PlayerPrefs.SetInt ("pCurrentLevel", currentLevel);

		PlayerPrefs.SetInt ("pLevNumChalange", levNum);
		PlayerPrefs.SetInt ("pArenaNum", arenaType);
		SceneManager.LoadScene ("level_01");
	}

	void OnDisable(){
		// When dailyChalActive is 0, the button object is destroyed as soon as it is disabled.
		if (dailyChalActive == 0) {
			Destroy (this.gameObject);
		}
	}

}

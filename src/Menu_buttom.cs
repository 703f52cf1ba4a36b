/*
 * Handles one main-menu button whose buttomType picks the action on mouse release: quit, open a
 * panel, load the LevelManager scene, or show the scoreboard or name input. Hovering enlarges and
 * tilts the button, and leaving restores it. After each release, colliders on the first eight
 * collected buttons are disabled until onColissionButton enables them again. The player name
 * round-trips through the PlayerPrefs key pinputName, read at Start and written every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu_buttom : MonoBehaviour 
{

	public int buttomType ;

	public GameObject helpPanel;
	public GameObject shopPanel ;
	public GameObject freeCoinPanel ;
	public GameObject settingPanel ;
	public List<GameObject> allHoroof;
	public GameObject popUp;

	public Text inputName;
	public GameObject inputField;
	public GameObject scoreCanvas;

	public GameObject Exiter;

	void  Start () 
	{
		inputName.text = PlayerPrefs.GetString("pinputName");


		settingPanel.SetActive (false);
		helpPanel.SetActive (false);
		shopPanel.SetActive (false);
		freeCoinPanel.SetActive (false);
		scoreCanvas.SetActive(false);
		inputField.SetActive(false);
		// Appends tagged buttons after any inspector entries; the collider loops need at least
		// eight items, each with a CircleCollider2D.
		allHoroof.AddRange (GameObject.FindGameObjectsWithTag ("button"));
	}
	
	void OnMouseOver()
	{
		transform.localScale = new Vector3 (0.5f, 0.5f, 0);
		transform.localRotation = Quaternion.Euler (0, 0, -25);
	}
	void  OnMouseExit ()
	{
		transform.localScale = new Vector3 (0.42f, 0.42f, 0);
		transform.localRotation = Quaternion.Euler (0, 0, 0);

	}
	void OnMouseUp()
	{
		if (buttomType == 5)
		{
			print ("quit app!");
			Application.Quit();
		}

		if (buttomType ==   1)//FreeCoin
		{
			freeCoinPanel.SetActive (true);
			popUp.SetActive(false);

		}
		if (buttomType ==   2)
		{//Play
			SceneManager.LoadScene ("LevelManager");
			print ("Go To Level Loader !");
		}
	

		if (buttomType ==   3) //Shop
		{
			shopPanel.SetActive (true);

		}
		if (buttomType ==   4)
		{//Help
			helpPanel.SetActive (true);

		}
		
		if (buttomType ==   6) //Settings
		{
			settingPanel.SetActive (true);


		}
		if (buttomType ==   7)
		{//scoreboard
			// A saved name of four or more characters opens the scoreboard; three or fewer asks
			// for a name instead.
			if(PlayerPrefs.GetString("pinputName").Length>3){scoreCanvas.SetActive(true);}
			else inputField.SetActive(true );

		}
		transform.localScale = new Vector3 (0.42f, 0.42f, 0); 
		transform.localRotation = Quaternion.Euler (0, 0, 0); 
		offColissionButton ();
	}
	void Update () 
	{
		if (Input.GetKey(KeyCode.Escape)) 
		{
			Exiter.SetActive(true);
		} 
		PlayerPrefs.SetString("pinputName",inputName.text);
	}

	public void offColissionButton()
	{
		for (int i = 0; i < 8; i++) 
		{
			allHoroof [i].GetComponent<CircleCollider2D> ().enabled = false;
		}
	}
	public void onColissionButton()
	{
		for (int i = 0; i < 8; i++) 
		{
			allHoroof [i].GetComponent<CircleCollider2D> ().enabled = true;
		}
	}
}

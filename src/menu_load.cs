/*
 * Menu button that grows and tilts while hovered, restores on exit, and loads the menu_01 scene
 * when the mouse is released over it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class menu_load : MonoBehaviour {

	void Start () {
	}
	
	void OnMouseOver(){
		transform.localScale = new Vector3 (0.5f,0.5f, 0);
		transform.localRotation =  Quaternion.Euler(0, 0, 25);

	}
	void  OnMouseExit(){
		transform.localScale = new Vector3 (0.45f,0.45f, 0);
		transform.localRotation =  Quaternion.Euler(0, 0, 0);
		
	}
	void OnMouseUp(){
		SceneManager.LoadScene ("menu_01");
	
	}
	void Update () {

	}
}

/*
 * Only holds the touchselected flag, which starts at 0; Start and Update are empty.
 */
using UnityEngine;

public class videoHelpActive : MonoBehaviour {

public int touchselected = 0;
	void Start () {
	}
	
	void Update () {
	}
}

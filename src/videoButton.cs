using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class videoButton : MonoBehaviour {

public GameObject Apanel;
public int type;
public float timer = 0f;

	void Start () {


	}

	void Awake(){



	}

void OnEnable(){

}
	// Update is called once per frame
	void Update () {

	// A timer of exactly 0 means a reset. The button is grayed and the coroutine starts anew, the
	// one from an earlier reset stopped. The timer then grows, so this runs once per zeroTime call.
	if(timer == 0){
			if (GetComponent<Button> ()) {
				GetComponent<Button> ().enabled = false;
				GetComponent<Image> ().color = Color.gray;
			}
		StopAllCoroutines();
		StartCoroutine(buttonActiv());
	}
timer +=Time.deltaTime;

	}

/// <summary>
/// Re-enables the button every second until the object is disabled. Type 1 also shows Apanel each
/// time.
/// </summary>
IEnumerator buttonActiv() {
		while(true){
			if(type ==1){
				yield return new WaitForSeconds(1f);
				Apanel.SetActive(true);

			}else{
				yield return new WaitForSeconds(1f);
			}
			if (GetComponent<Button> ()) {
				GetComponent<Button> ().enabled = true;
				GetComponent<Image> ().color = Color.white;
			}
		}

}




public void zeroTime(){
	timer = 0;
}
	/// <summary>
	/// Disabling grays the button out, and Unity stops its coroutines.
	/// </summary>
	void OnDisable () {
		if (GetComponent<Button> ()) {
			GetComponent<Button> ().enabled = false;
			GetComponent<Image> ().color = Color.gray;
		}
	}


}

using UnityEngine;
using UnityEngine.UI;
public class videoIcon : MonoBehaviour {

	public GameObject gmanager;
	public int touchSelected = 0;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		// The first click anywhere, not just on this icon, opens the panel once. touchselectedOne
		// re-arms it.
		if(Input.GetMouseButtonDown(0) && touchSelected == 0){
			touchSelected = 1;
			gmanager.SendMessage("videoHelpPanelActive");
		}
	}

	public void touchselectedOne(){
		touchSelected = 0;
	}
}

/*
 * Pulls this object toward the bookIcon object with a lerp factor of timer/5, which reaches 1
 * after 5 seconds and snaps it there. Within minDist the object destroys itself and sends
 * resizeBookIcon to the target.
 */
using UnityEngine;

public class trailMover : MonoBehaviour {

	public float timer;
public GameObject jTarget;

public int type;

public GameObject gmanager;
public float minDist;
	void Start () {

		gmanager = GameObject.Find("GameManager");

		jTarget = GameObject.Find("bookIcon");
	}
	
	// Update is called once per frame
	void Update () {

		timer+=Time.deltaTime;
		float trailTimer = timer/5;
	if(jTarget){
			transform.position = Vector3.Lerp (transform.position,jTarget.transform.position, trailTimer);
		}else{
			return;
		}

float dist = Vector3.Distance (transform.position, jTarget.transform.position);
		if(dist <= minDist){
			Destroy(this.gameObject);
			jTarget.SendMessage("resizeBookIcon");
		}

	}

}

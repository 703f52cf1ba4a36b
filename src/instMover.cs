/*
 * Moves an object toward a target and destroys it on arrival. Type 0 finds sTarget and type 1
 * finds cTarget by name. Types 2 and 3 keep the assigned jTarget and, on arrival, tint it red or
 * activate it.
 */
using UnityEngine;

public class instMover : MonoBehaviour {
     public float timer;
	 public GameObject jTarget ;
     public int type;
     public GameObject gmanager;
	 public float minDist;

	// Use this for initialization
	void Start () {
        gmanager = GameObject.Find("GameManager");
         if(type == 0){ jTarget = GameObject.Find("sTarget");}
         if(type == 1){ jTarget = GameObject.Find("cTarget");}
		
		

	}
	
	// Update is called once per frame
	void Update () {
			timer += Time.deltaTime;
        // The Lerp fraction grows with elapsed time and reaches 1 at 5 seconds, which snaps onto
        // the target so the distance check passes.
        float step = timer / 5.0f;
        if (jTarget)
        {
            transform.position = Vector3.Lerp(transform.position, jTarget.transform.position, step);
        }
        float dist = Vector3.Distance(transform.position, jTarget.transform.position);
        if(dist <= minDist)
        {
        Destroy(gameObject);
        if(type == 2){
            jTarget.GetComponent<SpriteRenderer>().color = Color.red;
        }
        if(type == 3){
            jTarget.SetActive(true);
        }
        }

	}
}

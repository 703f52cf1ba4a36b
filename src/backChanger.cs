using UnityEngine;
using System.Collections.Generic;

public class backChanger : MonoBehaviour {
    public List<Sprite> backSprit;
       public GameObject gManager;

    // Use this for initialization
    void Start () {

        int arenaNum = PlayerPrefs.GetInt("pArenaNum");
        // pArenaNum is treated as 1-based. A missing key reads as 0 and gives index -1, which
        // throws. The value must be between 1 and the number of sprites.
        GetComponent<SpriteRenderer>().sprite = backSprit[arenaNum-1];

    }
	
	// Update is called once per frame
	void Update () {
	
	}
}

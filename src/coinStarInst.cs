/*
 * While start is 1, spawns a star every 0.1 s around its own position and parents each one to
 * itself. From the fifth star on, it sets stat to 1 on the textAnimat of the coin and score
 * labels.
 */
using UnityEngine;

public class coinStarInst : MonoBehaviour
{
	public GameObject starPref;

	public int counter;

	public float fCount;
	public float timer;
	public int start;
	public GameObject coinText;
	public GameObject scoreText;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{

		if (start == 1) {
			
			fCount = 0.1f;

			if (timer > fCount) {
				if (counter > 3) {
					coinText.GetComponent<textAnimat> ().stat = 1;
					scoreText.GetComponent<textAnimat> ().stat = 1;
				}
				for (int i = 0; i < 1; i++) {
				
					GameObject clone = Instantiate (starPref, transform.position + new Vector3 (Random.Range (-0.2f, 0.2f), Random.Range (-0.2f, 0.2f), -1), Quaternion.identity);

					clone.transform.parent = transform;

				}
				// Nothing in this class clears start, so stars keep coming while it stays 1.
				timer = 0.0f;
				counter++;
			}

			timer += Time.deltaTime;


		}
	}

}

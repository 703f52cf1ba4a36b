/*
 * Tracks a saved count of hidden-word finds on a slider and turns each full bar of maxVal finds
 * into coins and score. resizeBookIcon raises and saves the count. Update checks the count every
 * frame and calls rewardHideWord, which pays out, shows popups through RewardPop and keeps only
 * the remainder. The count, coins and score are all kept in PlayerPrefs, and the reward code reads
 * them back before changing them. A separate start flag drives a timed burst of star and coin
 * effects.
 */
using UnityEngine;
using UnityEngine.UI;

public class bookResize : MonoBehaviour
{

	public  int hideCounter;
	public  GameObject bookSlider;
	public  GameObject hideCounterText;

	public int currentCoin;
	public int currentScore;

	public int freeHelpCount;
	public int refreshHelpCount;
	public GameObject coinText;
	public GameObject scoreText;
	public GameObject starPref;
	public GameObject coinPref;
	public int counter;
	public float fCount;
	public float timer;
	public int start;

	public float timer2;
	public int counter2;

	public Transform coinSourc;
	public Transform scoreSourc;
	public GameObject coinTextRew;
	public GameObject scoreTextRew;
	public GameObject fHelpTextRew;
	public GameObject rHelpTextRew;
	public GameObject gManager;

	public AudioClip coinCounterMusic;
	AudioSource CCMusic;

	public GameObject winPopPrefab;
	public GameObject rewPop;
	public GameObject winPopPrefabScore;


	public GameObject coinParentPop;
	public GameObject scoreParentPop;



	/// <summary>
	/// Size of one full bar. Update does nothing while this is zero or below, so the integer
	/// divisions by it never run in that case.
	/// </summary>
	public int maxVal;
	// Use this for initialization
	void Start ()
	{
		// Expects an AudioSource on the same object; the coin-count clip is set once here and
		// replayed on each payout.
		CCMusic = GetComponent<AudioSource> ();
		CCMusic.clip = coinCounterMusic;
		hideCounter = PlayerPrefs.GetInt ("pHideCounters");
		bookSlider.GetComponent<Slider> ().value = hideCounter;
		hideCounterText.GetComponent<Text> ().text = hideCounter.ToString ();
	}
	
	// Update is called once per frame
	void Update ()
	{ 
		if (maxVal > 0) {
			bookSlider.GetComponent<Slider> ().maxValue = maxVal;
			// Integer division, so the label shows 10 per completed bar: a hideCounter of 23 with
			// maxVal 10 gives 2 * 10 = 20, and any count under maxVal shows 0.
			coinTextRew.GetComponent<Text> ().text = ((hideCounter / maxVal) * 10).ToString ();
			scoreTextRew.GetComponent<Text> ().text = ((hideCounter / maxVal) * 10).ToString ();
			// Runs when the counter is at or past maxVal; rewardHideWord pays for every full bar
			// and keeps only the remainder, bringing it back below.
			if (hideCounter >= maxVal) {
			
				GetComponent<Image> ().color = Color.white;
				rewardHideWord ();
			}

			if (start == 1) {
			
				fCount = 0.1f;

				// Spawns one star and coin pair each time more than 0.1 s has built up, then
				// resets the timer. The timer is advanced after this check, so the first pair
				// appears on a later frame.
				if (timer > fCount) {
					for (int i = 0; i < 1; i++) {
				
						GameObject clone = Instantiate (starPref, scoreSourc.position + new Vector3 (Random.Range (-0.2f, 0.2f), Random.Range (-0.2f, 0.2f), -1), Quaternion.identity);
						GameObject clone2 = Instantiate (coinPref, coinSourc.position + new Vector3 (Random.Range (-0.2f, 0.2f), Random.Range (-0.2f, 0.2f), -1), Quaternion.identity);
						clone.transform.parent = transform;
						clone2.transform.parent = transform;
			

					}
					timer = 0.0f;
					counter++;
				}
		
				timer += Time.deltaTime;
		
				// counter is set to 0 on each payout, so a burst that starts from there ends after
				// maxVal + 1 pairs.
				if (counter > maxVal) {
			
					start = 0;
				}
			}
		}
	}



	public void resizeBookIcon ()
	{
		 hideCounter++;

		// Saved on every increment so the bar survives scene changes; Start reads the same key
		// back.
		PlayerPrefs.SetInt ("pHideCounters", hideCounter);

		hideCounterText.GetComponent<Text> ().text = hideCounter.ToString ();
		bookSlider.GetComponent<Slider> ().value = hideCounter;


	}

	public void rewardHideWord ()
	{


		CCMusic.Play ();

		RewardPop ();
		// Resets the effect counter so the next burst runs to its full length.
		counter = 0;
		currentCoin = PlayerPrefs.GetInt ("pcurrentCoin");
		currentScore = PlayerPrefs.GetInt ("pscore");




	
		// Uses the same bar count as the label: 23 with maxVal 10 adds 20 coins and 20 score.
		currentCoin += (hideCounter / maxVal) * 10;
		currentScore += (hideCounter / maxVal) * 10;



		// In gameType 2 a payout also adds 14 to the round time and to its slider maximum, and the
		// score label is not refreshed here. The added score is still saved below.
		if (gManager.GetComponent<gameManager> ().gameType == 2) {
		
			gManager.GetComponent<gameManager> ().maxLTime += 14;
			gManager.GetComponent<gameManager> ().timeSlider.GetComponent<Slider> ().maxValue += 14;
			rewPop.GetComponentInChildren<Text> ().text = "+ 14 s";
		} else
			scoreText.GetComponent<Text> ().text = currentScore.ToString ();
		
		coinText.GetComponent<Text> ().text = currentCoin.ToString ();

		PlayerPrefs.SetInt ("pcurrentCoin", currentCoin);
		PlayerPrefs.SetInt ("pscore", currentScore);
		// Re-read from PlayerPrefs so the paid bars are taken from the last saved count; with 15
		// or 25 and maxVal 10 the bar keeps 5.
		hideCounter = PlayerPrefs.GetInt ("pHideCounters");

		hideCounter %= maxVal;
		PlayerPrefs.SetInt ("pHideCounters", hideCounter);

		bookSlider.GetComponent<Slider> ().value = hideCounter;
		hideCounterText.GetComponent<Text> ().text = hideCounter.ToString ();

	}


	public void RewardPop ()
	{
		if (gManager.GetComponent<gameManager> ().gameType == 2) {
			rewPop.SetActive (true);
		}
		// Both popups use the same scale and local offset and are destroyed after 2.5 s. Each one
		// is placed by localPosition after reparenting, so that value replaces the position passed
		// to Instantiate.
		GameObject clone = Instantiate (winPopPrefab, coinParentPop.transform.position, Quaternion.identity);
		clone.transform.localScale = new Vector3 (0.007f, 0.007f, 0.007f);
		clone.transform.SetParent (coinParentPop.transform);
		clone.transform.localPosition = new Vector3 (0, 0, -1);

		Destroy (clone, 2.5f);

		GameObject clone3 = Instantiate (winPopPrefabScore, coinParentPop.transform.position, Quaternion.identity);
		clone3.transform.localScale = new Vector3 (0.007f, 0.007f, 0.007f);
		clone3.transform.SetParent (scoreParentPop.transform);
		clone3.transform.localPosition = new Vector3 (0, 0, -1);

		Destroy (clone3, 2.5f);

	}




}

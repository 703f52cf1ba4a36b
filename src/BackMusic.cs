/*
 * Plays looping background music according to the saved pSoundStat preference and keeps the screen
 * awake. Start plays the clip when the value is 1 or 3. Update polls it every frame, mirrors on or
 * off into soundStater, and acts once on 1 (play) or 2 (stop) by rewriting them to 3 or 4.
 */
using UnityEngine;

public class BackMusic : MonoBehaviour {
    // audio varible creat
    public AudioClip backMusic;
    AudioSource bMusic;
    public int soundStat;
    public bool soundStater;


    // Use this for initialization
    void Start ()
    {
        //sleeping prevent
        Screen.sleepTimeout = SleepTimeout.NeverSleep;



        bMusic = GetComponent<AudioSource>();
        bMusic.clip = backMusic;


        soundStat = PlayerPrefs.GetInt("pSoundStat");

        if (soundStat == 1 || soundStat == 3)
        {

        
        bMusic.Play();
        bMusic.loop = enabled;

        }

    }
	
	// Update is called once per frame
	void Update ()
    {

        soundStat = PlayerPrefs.GetInt("pSoundStat");

        if (soundStat == 1 || soundStat == 3)
        {
            soundStater = true;


        }

        if (soundStat == 2 || soundStat == 4)
        {
            soundStater = false;
        }


        DontDestroyOnLoad(gameObject);



        // Sound Manager

        if (PlayerPrefs.GetInt("pSoundStat") == 1)
        {
            // Rewriting to 3 keeps Play from restarting the clip on every later frame.
            bMusic.Play();
            PlayerPrefs.SetInt("pSoundStat", 3);

        }
        if (PlayerPrefs.GetInt("pSoundStat") == 2)
        {
            bMusic.Stop();
              PlayerPrefs.SetInt("pSoundStat", 4);
        }





    }


}

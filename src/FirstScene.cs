using UnityEngine;
using UnityEngine.SceneManagement;

public class FirstScene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Both flags are cleared on every launch, before the level manager scene loads.
        PlayerPrefs.SetInt("pLevelGo", 0);
        Debug.Log(PlayerPrefs.GetInt("pLevelGo"));
        PlayerPrefs.SetInt("pSceneFirst", 0);
        SceneManager.LoadScene("LevelManager");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

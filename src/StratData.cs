using UnityEngine;

/// <summary>
/// Its Start and Update bodies are empty, so this component does no work.
/// </summary>
public class StratData : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
       
    }
}

using UnityEngine;

/// <summary>
/// Holds timer values only; no behaviour.
/// </summary>
public class giftTimer : MonoBehaviour
{

    public float timer;
    public float timeCounter;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

/*
 * Spawns trailPrefab as a child at this object's position and plays truSound each time trailInst
 * is called. The AudioSource is cached in Start, so calls must come after Start.
 */
using UnityEngine;

public class hideTrailInst : MonoBehaviour
{

    public GameObject trailPrefab;
    public int counter;
    public float fCount;
    public float timer;
    public int start;
    AudioSource winAudio;
    public AudioClip truSound;

    // Use this for initialization
    void Start()
    {

        winAudio = gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void trailInst()
    {
        GameObject trailInstSource = Instantiate(trailPrefab, transform.position, Quaternion.identity);
        trailInstSource.transform.parent = transform;
        winAudio.PlayOneShot(truSound);
    }

}

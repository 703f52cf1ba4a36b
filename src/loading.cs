/*
 * Spins the object at speed degrees per second regardless of frame rate.
 */
using UnityEngine;
public class loading : MonoBehaviour {
	public float speed = 10.0F;
	void Start () {
	}

	void Update () {
		transform.Rotate (Vector3.back, speed * Time.deltaTime);

	}
}

using UnityEngine;

/// <summary>
/// Has no behaviour; attaching it adds nothing to its object.
/// </summary>
public class OnMainCanvas : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

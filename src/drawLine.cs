/*
 * Draws the trail for a word selection. While gameManager has selected letters and its horoofDist
 * is above threshold, each frame adds gameManager.t at z -1.5; an empty selection clears the line.
 */
using UnityEngine;
using System.Collections.Generic; 

public class drawLine : MonoBehaviour
{
	public List<Vector3> linePoints = new List<Vector3>(); 
	public LineRenderer lineRenderer;
	public float startWidth;
	public float endWidth;
	public float threshold;

	public GameObject gManager;

	// Use this for initialization
	void Start ()
	{
	
		lineRenderer = GetComponent<LineRenderer>();
	}
	
	// Update is called once per frame
	void Update ()
	{ 

		if (gManager.GetComponent<gameManager> ().javabSelect.Count == 0) {
			linePoints.Clear ();
			UpdateLine ();
		}

		if (gManager.GetComponent<gameManager> ().javabSelect.Count > 0 && gManager.GetComponent<gameManager>().horoofDist > threshold) {

			linePoints.Add (new Vector3(gManager.GetComponent<gameManager>().t.x,gManager.GetComponent<gameManager>().t.y,-1.5f));
			UpdateLine();
		}
	
	}

	void UpdateLine(){
		


		// Rewrites every point on each call, and the vertex count always follows the list, so an
		// empty list draws nothing.
		lineRenderer.SetWidth (startWidth, endWidth);
		lineRenderer.SetVertexCount(linePoints.Count);


		for (int i = 0; i < linePoints.Count; i++) {
			lineRenderer.SetPosition (i, linePoints [i]);
		}
	}

}

/*
 * Runs a mouse-drawn line in one of two roles chosen by type. A type 1 object spawns a copy of
 * linePrefab on press, feeds it world points while the button is held, and destroys it on release.
 * A type 2 object owns a LineRenderer and redraws its own linePoints every frame.
 */
using UnityEngine;
using System.Collections.Generic; 
public class drawLineTest : MonoBehaviour {

	public List<Vector3> linePoints = new List<Vector3>(); 
	public GameObject linePrefab;

	public int type;

	public GameObject liner;
	public LineRenderer lineRenderer;
	public float startWidth = 1f;
	public float endWidth = 1f;
	public float threshold= 0.001f;

	Camera thisCamera;

	public int lineCount;



	public Vector3 lastPos;
	public Vector3 prePostPos;
	public float dist;
	public Vector3 mousePos ;
	public Vector3 mouseWorld;
	public int posCount ;

	void OnEnable (){
		if (type == 1) {
			thisCamera = Camera.main;
		}
		if (type == 2) {
		
			thisCamera = Camera.main;
			lineRenderer = GetComponent<LineRenderer> ();
		}

	}
	void Start () {


	}
	void Update () {
		//DrawLineRenderer
		if (type == 1) {
			if(Input.GetMouseButtonDown(0)){ 

				mousePos = Input.mousePosition;

				// ScreenToWorldPoint treats z as the distance from the camera, so the points lie
				// one unit in front of it.
				mousePos.z = 1 ;
				mouseWorld = Camera.main.ScreenToWorldPoint(mousePos);


				liner = Instantiate (linePrefab);
				print ("firstWorked ");



				posCount++;

				if (posCount<1){
					liner.GetComponent<drawLineTest>().linePoints.Clear ();

					liner.GetComponent<drawLineTest>().linePoints.Add (mouseWorld);
					lastPos = mouseWorld;
					prePostPos = mouseWorld;
					print ("firstWorked 2 ");

				}

			}

			if(Input.GetMouseButton(0)) {

				mousePos = Input.mousePosition;

				mousePos.z = 1 ;
				mouseWorld = Camera.main.ScreenToWorldPoint(mousePos);

				print ("SceondWorked ");
				posCount++;
				// From the second held frame on, a point is added only after the mouse has moved
				// more than threshold from the last added point.
				if (posCount > 1) {
					dist = Vector3.Distance (lastPos, mouseWorld);

					if (dist > threshold) {

						posCount++;

						liner.GetComponent<drawLineTest> ().linePoints.Add (mouseWorld);
						lastPos = mouseWorld;

						print ("SceondWorked 2");

					}

				}

			}

			if (Input.GetMouseButtonUp(0)) {

				// Resetting posCount on release lets the next press start a new stroke.
				linePrefab.GetComponent<drawLineTest> ().linePoints.Clear ();
				posCount = 0;
				Destroy (liner);
			}


		}

		if (type == 2) {
			UpdateLine ();
		}
	}

	void UpdateLine(){


		lineRenderer.SetWidth (startWidth, endWidth);
		lineRenderer.SetVertexCount(linePoints.Count);


		// Writes only the points added since the previous call, starting at lineCount, then stores
		// the new length in lineCount.
		for (int i = lineCount; i < linePoints.Count; i++) {
			lineRenderer.SetPosition (i, linePoints [i]);
		}

		lineCount = linePoints.Count;
	}

}

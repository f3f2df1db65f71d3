using UnityEngine;

public class PropsControl : MonoBehaviour {
	public string roateCoordinate = "Y";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns 25 degrees per second about the named axis; any other string leaves it still.
		switch(roateCoordinate){
		case "Y":
			transform.Rotate(new Vector3(0,25f * Time.deltaTime,0));
			break;
		case "X":
			transform.Rotate(new Vector3(25f * Time.deltaTime,0,0));
			break;
		case "Z":
			transform.Rotate(new Vector3(0,0,25f * Time.deltaTime));
			break;
		}
	}
}

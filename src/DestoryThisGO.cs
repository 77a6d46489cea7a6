using UnityEngine;

public class DestoryThisGO : MonoBehaviour {

	public float destroyAfter = 5;

	// Use this for initialization
	void Start () {
		// This removes its own GameObject destroyAfter seconds after Start. A value of 0 removes
		// it at the end of the frame.
		Destroy (gameObject, destroyAfter);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

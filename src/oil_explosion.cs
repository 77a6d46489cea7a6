using UnityEngine;

/// <summary>
/// This class only holds an effect reference. Nothing runs in Start or Update.
/// </summary>
public class oil_explosion : MonoBehaviour {

	public GameObject effect;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

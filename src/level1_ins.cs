using UnityEngine;

public class level1_ins : MonoBehaviour {
	
	public GameObject[] enemies;
	
	// Use this for initialization
	void Start () {
		
		// Currentchild1 is 1-based, so 1 picks enemies[0]; 0 or a value past the array length
		// throws.
		Instantiate(enemies[PlayerPrefs.GetInt("Currentchild1")-1]);
		
	}
	
	// Update is called once per frome
	void Update () {
		
	}
}

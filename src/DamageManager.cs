using UnityEngine;

/// <summary>
/// The health of an enemy. A holder whose hp drops to 0 or below removes its own GameObject, so a
/// killed enemy leaves the scene.
/// </summary>
public class DamageManager : MonoBehaviour {

	public int hp = 100;

	// Update is called once per frame
	void Update () {
		if(hp <= 0)
		{
			Destroy(gameObject);
		}
	}
}

using UnityEngine;

public class DieScript : MonoBehaviour {

	public Transform other;

	bool applayDamage;
	
	// Use this for initialization
	void Start ()
	{
		applayDamage = false;
	}

	void Die()
	{
		applayDamage = true;
	}
	
	void OnTriggerStay( Collider col )
	{
		if( applayDamage && col.GetComponent<DamageManager>() )
		{
			col.GetComponent<DamageManager>().hp = 0;
			// DamageManager removes the holder at the end of the frame, so one death adds one kill
			// and 100 score.
			gplay.count++;
			gplay.add+=100;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}

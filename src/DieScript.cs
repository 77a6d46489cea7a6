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
		if( applayDamage && col.GetComponent<DamageManager>() && col.GetComponent<DamageManager>().hp > 0 )
		{
			col.GetComponent<DamageManager>().hp = 0;
			// Only a living holder is counted, so a death adds one kill and 100 score however many
			// physics steps the body stays in the trigger.
			gplay.count++;
			gplay.add+=100;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}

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
			// Every physics step this collider stays inside the trigger after Die adds another
			// kill and 100 more score, so one death can be counted many times.
			gplay.count++;
			gplay.add+=100;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}

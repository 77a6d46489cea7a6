/*
 * Moves an enemy soldier with a NavMeshAgent between the first two destination targets. While the
 * static attack flag is set, it aims and fires at the "Player" object on arrival and picks a new
 * target every three seconds. The damage of each hit depends on the mode in "parent1" and that
 * mode's current level. Because attack is static and Start clears it, each enemy that starts
 * resets the flag for all enemies.
 */
using UnityEngine;

public class enemyController : MonoBehaviour {
	public GameObject sparkGun;
	private NavMeshAgent agent;
	public GameObject[] agentDesitnationTarget;
	private float currentTime;
	private float enemyCurrentTime;

	public float timer;
	public GameObject bloodEffect; 
	/// <summary>
	/// One value shared by every enemyController, so setting it switches every enemy into or out of
	/// attack mode.
	/// </summary>
	public static bool attack;
	public AudioClip soliderFiring;
	public static int level_check;

	/// <summary>
	/// Seconds between new destination picks while attacking.
	/// </summary>
	float destinationChangeRate = 3f; 

	/// <summary>
	/// Minimum seconds between shots, checked in fireAtPlayer.
	/// </summary>
	private float enemyFireRate = 0.8f; 
	private float enemy_FireRate = 0.8f;


	// Use this for initialization
	void Start () {

		currentTime = Time.time;
		enemyCurrentTime = Time.time;
		agent = GetComponent<NavMeshAgent> ();
		// The integer Random.Range excludes its upper bound, so this picks index 0 or 1. The array
		// needs at least two entries.
		agent.SetDestination (agentDesitnationTarget [Random.Range(0,2)].transform.position);
		attack = false;
	
	}
	
	// Update is called once per frame
    void Update()
    {
        if (attack)
        {
            // A remaining distance of zero is treated as arrival, and only an arrived enemy aims
            // and fires.
            if (agent.remainingDistance == 0)
            {
                // Turns a fraction of the way each frame instead of snapping to face the player.
                // It looks up "Player" by name every frame.
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(GameObject.Find("Player").transform.position - transform.position), Time.deltaTime * 3.0f);
                animation.Play("StandingAimUp");
                sparkGun.SetActive(true);
                fireAtPlayer();

                // While the enemy is parked, it leaves for a new target every three seconds. It
                // resumes firing once it arrives there.
                if (Time.time > currentTime + destinationChangeRate)
                {
                    currentTime = Time.time;

                    agent.SetDestination(agentDesitnationTarget[Random.Range(0, 2)].transform.position);
                }
            }
            else
            {
                // Switches to the run animation only when leaving the aiming pose.
                if (animation.IsPlaying("StandingAimUp"))
                {
                    animation.Play("RunEdit");
                }
                sparkGun.SetActive(false);
            }
        }
        else
        {
            if (agent.remainingDistance == 0)
            {
                animation.Play("Idle");
                sparkGun.SetActive(false);
            }
            else
            {
                sparkGun.SetActive(false);
                animation.Play("Walk");
            }
        }
	}

	void fireAtPlayer()
	{
		// Example: with the last shot at t=10.0, the next shot is allowed only once Time.time
		// exceeds 10.8.
		if(Time.time > enemyCurrentTime + enemyFireRate)
		{
			
			enemyCurrentTime = Time.time; 
			bloodEffect.SetActive(true);
			audio.PlayOneShot(soliderFiring);
			
			RaycastHit hit;
			
			// The ray follows the enemy's facing, so while the slerp is still turning it, shots
			// can miss the player.
			if( Physics.Raycast(transform.position, transform.forward, out hit, Mathf.Infinity) )
			{
				Debug.DrawLine(transform.position, transform.forward, Color.red);

                // A hit counts against the player if the collider is named "Player" or tagged
                // MainCamera.
                if (hit.collider.gameObject.name == "Player" || hit.collider.gameObject.tag.Equals("MainCamera"))
				{
					// Damage per hit by level 1–8 is 2,3,3,4,5,6,6,7 in mode 2 and 2,2,2,2,2,3,4,6
					// in mode 1. Any other level deals no damage.
					if(PlayerPrefs.GetInt("parent1")==2)
					{
						if(PlayerPrefs.GetInt("Currentchild2")==1 )
						{
							gplay.playerHealth -= 2; 
						}
						else if(PlayerPrefs.GetInt("Currentchild2")==2)
						{
							gplay.playerHealth -= 3; 
						}
						else if(PlayerPrefs.GetInt("Currentchild2")==3)
						{
							gplay.playerHealth -= 3; 
						}
						else if(PlayerPrefs.GetInt("Currentchild2")== 4)
						{
							gplay.playerHealth -= 4; 
						}
						else if(PlayerPrefs.GetInt("Currentchild2")== 5)
						{
							gplay.playerHealth -= 5; 
						}
						else if(PlayerPrefs.GetInt("Currentchild2")== 6)
						{
							gplay.playerHealth -= 6; 
						}
						else if(PlayerPrefs.GetInt("Currentchild2")== 7)
						{
							gplay.playerHealth -= 6; 
						}
						else if(PlayerPrefs.GetInt("Currentchild2")== 8)
						{
							gplay.playerHealth -= 7; 
						}
					}
				
					if(PlayerPrefs.GetInt("parent1")==1)
					{
						if(PlayerPrefs.GetInt("Currentchild1")==1 )
						{
							gplay.playerHealth -= 2; 
						}
						else if(PlayerPrefs.GetInt("Currentchild1")==2)
						{
							gplay.playerHealth -= 2; 
						}
						else if(PlayerPrefs.GetInt("Currentchild1")==3)
						{
							gplay.playerHealth -= 2; 
						}
						else if(PlayerPrefs.GetInt("Currentchild1")== 4)
						{
							gplay.playerHealth -= 2; 
						}
						else if(PlayerPrefs.GetInt("Currentchild1")== 5)
						{
							gplay.playerHealth -= 2; 
						}
						else if(PlayerPrefs.GetInt("Currentchild1")== 6)
						{
							gplay.playerHealth -= 3; 
						}
						else if(PlayerPrefs.GetInt("Currentchild1")== 7)
						{
							gplay.playerHealth -= 4; 
						}
						else if(PlayerPrefs.GetInt("Currentchild1")== 8)
						{
							gplay.playerHealth -= 6; 
						}
					}
					
				}
			}
			else
			{
				// The effect is hidden only when the ray hits nothing. After any hit, it stays
				// active until a later miss.
				bloodEffect.SetActive(false);
				
			}
		}
	}
}

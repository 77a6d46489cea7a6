/*
 * Runs one mission of the sniper scene. Start reads the mission group ("parent1") and the mission
 * number ("Currentchild1" or "Currentchild2") from PlayerPrefs to set the countdown, and resets
 * the shared kill count, score and health. Each frame, Update counts the timer down, redraws the
 * labels and the health bar, and checks for timeout, zero health and the group's kill target. Each
 * of these endings stores "Missioncomplete" and starts wait, which loads the game-over scene after
 * three seconds. The pause, resume, restart and menu buttons set Time.timeScale. The gun buttons
 * store the chosen weapon in the "mk11" key and raise a GunHanddle flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class gplay : MonoBehaviour {
	/// <summary>
	/// Static fields belong to the type, so their values outlive scene loads. That is why Start
	/// resets playerHealth, count and add each time the scene opens.
	/// </summary>
	public static int playerHealth;
    /// <summary>
    /// Its width is set straight from playerHealth, one unit of health per unit of width, so at the
    /// starting 375 the bar is 375 wide and at 0 it has no width.
    /// </summary>
    public UISprite healthBar;
	public GameObject gamepause;
	public UILabel kills;
	public UILabel time;
	public static int count;
	public UILabel score;
	public static int add;
	public GameObject blood;
	public int text;
	/// <summary>
	/// Seconds left in the mission. Start sets it from the mission keys, and Update shows it
	/// rounded in the time label.
	/// </summary>
	public float timer;
	public GameObject mk24_img;
	public GameObject mk11_img;
	public GameObject sniper_img;
	
	// Use this for initialization
	void Start ()
	{
        // If parent1 is neither 1 nor 2, or the mission number is outside 1 to 8, no branch
        // matches and timer keeps its Inspector value. Example: parent1 = 1 and Currentchild1 = 4
        // give 50 seconds.
        if(PlayerPrefs.GetInt("parent1") == 1)
        {
            if (PlayerPrefs.GetInt("Currentchild1") == 1)
            {
                timer = 25;
            }
            else if (PlayerPrefs.GetInt("Currentchild1") == 2)
            {
                timer = 30;
            }
            else if (PlayerPrefs.GetInt("Currentchild1") == 3)
            {
                timer = 40;
            }
            else if (PlayerPrefs.GetInt("Currentchild1") == 4)
            {
                timer = 50;
            }
            else if (PlayerPrefs.GetInt("Currentchild1") == 5)
            {
                timer = 55;
            }
            else if (PlayerPrefs.GetInt("Currentchild1") == 6)
            {
                timer = 60;
            }
            else if (PlayerPrefs.GetInt("Currentchild1") == 7)
            {
                timer = 60;
            }
            else if (PlayerPrefs.GetInt("Currentchild1") == 8)
            {
                timer = 60;
            }
        }
	
        // The second group reads its own key and has a slightly different table; for example,
        // Currentchild2 = 3 gives 35 seconds where the first group gives 40.
        if (PlayerPrefs.GetInt("parent1") == 2)
        {
            if (PlayerPrefs.GetInt("Currentchild2") == 1)
            {
                timer = 25;
            }
            else if (PlayerPrefs.GetInt("Currentchild2") == 2)
            {
                timer = 30;
            }
            else if (PlayerPrefs.GetInt("Currentchild2") == 3)
            {
                timer = 35;
            }
            else if (PlayerPrefs.GetInt("Currentchild2") == 4)
            {
                timer = 40;
            }
            else if (PlayerPrefs.GetInt("Currentchild2") == 5)
            {
                timer = 50;
            }
            else if (PlayerPrefs.GetInt("Currentchild2") == 6)
            {
                timer = 60;
            }
            else if (PlayerPrefs.GetInt("Currentchild2") == 7)
            {
                timer = 60;
            }
            else if (PlayerPrefs.GetInt("Currentchild2") == 8)
            {
                timer = 60;
            }
        }
		text = 2;
		count = 0;
		add = 0;
        playerHealth = 375;
        Screen.showCursor = true;
        // Sets the bar to full width at once, before the first Update runs.
        healthBar.width = playerHealth;

    }
	 /// <summary>
	 /// Awake runs before Start and before any button can call GamePause, so the ad service is set
	 /// up before Advertisement.Show is used. The second argument, false, turns test mode off.
	 /// </summary>
	 void Awake() 
	{
		if ( Advertisement.isSupported ) 
		{
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID" , false);
		}	else	{
		Debug.Log ("Platform not supported");
				}
	}
	/// <summary>
	/// Stores 1 in "mk11" and raises GunHanddle.mk11, then hides the mk11 picture and shows the
	/// sniper one. mk24_img is left as it is.
	/// </summary>
	public void gunchange ()
	{
		PlayerPrefs.SetInt("mk11", 1);
		GunHanddle.mk11 = true;

		mk11_img.SetActive(false);
		sniper_img.SetActive(true);
	}
	/// <summary>
	/// Stores 0 in "mk11" and raises GunHanddle.m24. sniper_img is left as it is.
	/// </summary>
	public void gunchange2 ()
	{
		PlayerPrefs.SetInt("mk11", 0);
		GunHanddle.m24 = true;
		mk11_img.SetActive(true);
		mk24_img.SetActive(false);
	}
	/// <summary>
	/// Stores 2 in "mk11" and raises GunHanddle.sniper; of the three handlers, only this one sets
	/// all three pictures.
	/// </summary>
	public void gunchange3 ()
	{
		PlayerPrefs.SetInt("mk11", 2);
		GunHanddle.sniper = true;
		mk11_img.SetActive(false);
		mk24_img.SetActive(true);
		sniper_img.SetActive(false);
	}
	// Update is called once per frame
	void Update ()
	{
		// The guard stops the countdown once the timer first reaches zero or below. Time.deltaTime
		// is scaled, so a paused game (timeScale 0) freezes the countdown.
		if(timer > 0)
		{
			timer -= Time.deltaTime;
		}
		// The loss fires at one second rather than zero, while the rounded label still reads 1. A
		// timer that starts at 0 or below sets it off on the first frame.
		if(timer <= 1)
		{
			StartCoroutine(wait());
			PlayerPrefs.SetInt("Missioncomplete",0);
		}
		// Mathf.Round returns a float with no fraction, so a timer of 24.6 shows as 25.
		time.text = string.Empty + Mathf.Round(timer);
		kills.text = string.Empty + count;
		score.text = string.Empty + add;
        healthBar.width = playerHealth;
        if(playerHealth <= 0)
        {
            StartCoroutine(wait());
            PlayerPrefs.SetInt("Missioncomplete", 0);
        }
        // Kill targets for missions 1..8 are 2, 3, 4, 7, 7, 8, 10 and 15, tested with >=, so two
        // kills in one frame that pass the target still win. These checks come after the timeout
        // and health checks, so a frame that meets both stores 1.
        if (PlayerPrefs.GetInt("parent1") == 1)
        {
            if (count >= 2 && PlayerPrefs.GetInt("Currentchild1") == 1)
            {
                StartCoroutine(wait());
                PlayerPrefs.SetInt("Missioncomplete", 1);
            }
            if (count >= 3 && PlayerPrefs.GetInt("Currentchild1") == 2)
            {
                StartCoroutine(wait());
                PlayerPrefs.SetInt("Missioncomplete", 1);
            }
            if (count >= 4 && PlayerPrefs.GetInt("Currentchild1") == 3)
            {
                PlayerPrefs.SetInt("Missioncomplete", 1);
                StartCoroutine(wait());
            }

            if (count >= 7 && PlayerPrefs.GetInt("Currentchild1") == 4)
            {
                StartCoroutine(wait());
                PlayerPrefs.SetInt("Missioncomplete", 1);
            }
            if (count >= 7 && PlayerPrefs.GetInt("Currentchild1") == 5)
            {
                StartCoroutine(wait());
                PlayerPrefs.SetInt("Missioncomplete", 1);
            }
            if (count >= 8 && PlayerPrefs.GetInt("Currentchild1") == 6)
            {
                StartCoroutine(wait());
                PlayerPrefs.SetInt("Missioncomplete", 1);
            }
            if (count >= 10 && PlayerPrefs.GetInt("Currentchild1") == 7)
            {
                StartCoroutine(wait());
                PlayerPrefs.SetInt("Missioncomplete", 1);
            }
            if (count >= 15 && PlayerPrefs.GetInt("Currentchild1") == 8)
            {
                StartCoroutine(wait());
                PlayerPrefs.SetInt("Missioncomplete", 1);
            }
        }


        if (PlayerPrefs.GetInt("parent1") == 2)
        {
            if (count >= 2 && PlayerPrefs.GetInt("Currentchild2") == 1)
            {
                StartCoroutine(wait());
                PlayerPrefs.SetInt("Missioncomplete", 1);
            }
            if (count >= 3 && PlayerPrefs.GetInt("Currentchild2") == 2)
            {
                StartCoroutine(wait());
                PlayerPrefs.SetInt("Missioncomplete", 1);
            }
            if (count >= 4 && PlayerPrefs.GetInt("Currentchild2") == 3)
            {
                PlayerPrefs.SetInt("Missioncomplete", 1);
                StartCoroutine(wait());
            }

            if (count >= 7 && PlayerPrefs.GetInt("Currentchild2") == 4)
            {
                StartCoroutine(wait());
                PlayerPrefs.SetInt("Missioncomplete", 1);
            }
            if (count >= 7 && PlayerPrefs.GetInt("Currentchild2") == 5)
            {
                StartCoroutine(wait());
                PlayerPrefs.SetInt("Missioncomplete", 1);
            }
            if (count >= 8 && PlayerPrefs.GetInt("Currentchild2") == 6)
            {
                StartCoroutine(wait());
                PlayerPrefs.SetInt("Missioncomplete", 1);
            }
            if (count >= 10 && PlayerPrefs.GetInt("Currentchild2") == 7)
            {
                StartCoroutine(wait());
                PlayerPrefs.SetInt("Missioncomplete", 1);
            }
            if (count >= 15 && PlayerPrefs.GetInt("Currentchild2") == 8)
            {
                StartCoroutine(wait());
                PlayerPrefs.SetInt("Missioncomplete", 1);
            }
        }
    }

	/// <summary>
	/// This stops time. resume, restart_game and menu all set it back to 1 before continuing.
	/// </summary>
	public void GamePause ()
	{
		Time.timeScale = 0;
		gamepause.SetActive(true);
		// The callback only logs the ad result; resuming the game is left to the resume button.
		ShowOptions options = new ShowOptions();
		options.resultCallback = result =>
		{
			Debug.Log(result.ToString());
		};
		// A null placement id asks Unity Ads for its default placement.
		Advertisement.Show(null, options);
	}
	
	public void resume ()
	{
		Time.timeScale=1;
		gamepause.SetActive(false);
	}
	
	public void restart_game ()
	{
		Time.timeScale = 1;
        // parent1 = 2 reloads "Sniper 2". Any other value, including a missing key read as 0,
        // reloads "Sniper". Start then resets the kills, score and health.
        Application.LoadLevel(PlayerPrefs.GetInt("parent1") == 2 ? "Sniper 2" : "Sniper");
	}
	
	public void menu ()
	{
		Time.timeScale =1;
		Application.LoadLevel("Menu");
	}
	
	IEnumerator wait()
	{
		// WaitForSeconds counts scaled time, so pausing during these three seconds delays the
		// scene load.
		yield return new WaitForSeconds(3f);
		
		Application.LoadLevel("gameover");
	}
}

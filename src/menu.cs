/*
 * Drives the main menu. Start fills in PlayerPrefs defaults for sound, the unlock level of each
 * mission group and the high score, then shows the sound icon and the lock icons that match them.
 * Button handlers play a click and switch panels. mission_1 and mission_2 store the group in
 * "parent1". child1 and child2 parse the pressed button's name as a mission number, store it in
 * "Currentchild1" or "Currentchild2" if that mission is unlocked, and load the group's scene,
 * where gplay reads these keys. Update quits on Escape and keeps the high-score label current.
 */
using UnityEngine;

public class menu : MonoBehaviour {


	public GameObject level;
	
	/// <summary>
	/// One lock icon per mission of the first group. Start indexes entries 0 to 7 here and in
	/// childlock2, so each array needs at least eight entries.
	/// </summary>
	public GameObject[] childlock1;

	public GameObject[] childlock2;
	public GameObject loading;
	public GameObject s_on;
	public GameObject s_of;
	public GameObject store_panel;
	public AudioClip click;
	public GameObject mk11;
	public GameObject mk24;
	public GameObject warsniper;
	public UILabel high_score;
	/// <summary>
	/// Copy of the stored high score, refreshed on every frame by Update.
	/// </summary>
	public int highestscore;

	public GameObject eq;
    public GameObject[] weaponlock;
    public GameObject[] locksprite;
    public GameObject storebtn2;
    public GameObject Level1;
    public GameObject Level2;
    public GameObject Levels_bg;

    // Use this for initialization
	void Start () 
	{
		// A missing key means a first run, so sound defaults to 1 and the on icon is shown. A
		// stored 0 shows the off icon and mutes this object's AudioSource. A value other than 0 or
		// 1 shows neither icon.
		if(PlayerPrefs.HasKey("sound"))
		{
			// Writes back the value just read, so the stored value stays the same.
			PlayerPrefs.SetInt("sound",PlayerPrefs.GetInt("sound"));
			if(PlayerPrefs.GetInt("sound")==0)
			{
				s_of.SetActive(true);
				audio.mute = true;
			}	
			if(PlayerPrefs.GetInt("sound")==1)
			{
				s_on.SetActive(true);
			}
		}
		else
		{
			PlayerPrefs.SetInt("sound",1);
			s_on.SetActive(true);
		}
		if(PlayerPrefs.HasKey("childlocked1"))
		{
			PlayerPrefs.SetInt("childlocked1",PlayerPrefs.GetInt("childlocked1"));
		}
		else
		{
			// A missing unlock level starts at 1, and child1 then accepts only button 1.
			PlayerPrefs.SetInt("childlocked1",1);
		}
		if(PlayerPrefs.HasKey("childlocked2"))
		{
			PlayerPrefs.SetInt("childlocked2",PlayerPrefs.GetInt("childlocked2"));
		}
		else
		{
			PlayerPrefs.SetInt("childlocked2",1);
		}
		
		// childlock1[i] is shown while childlocked1 is i+1 or less. For example, a stored 3 hides
		// entries 0 and 1 and shows entries 2 to 7.
		childlock1[0].SetActive(PlayerPrefs.GetInt("childlocked1")>1 ? false : true);
		childlock1[1].SetActive(PlayerPrefs.GetInt("childlocked1")>2 ? false : true);
		childlock1[2].SetActive(PlayerPrefs.GetInt("childlocked1")>3 ? false : true);
		childlock1[3].SetActive(PlayerPrefs.GetInt("childlocked1")>4 ? false : true);
		childlock1[4].SetActive(PlayerPrefs.GetInt("childlocked1")>5 ? false : true);
		childlock1[5].SetActive(PlayerPrefs.GetInt("childlocked1")>6 ? false : true);
		childlock1[6].SetActive(PlayerPrefs.GetInt("childlocked1")>7 ? false : true);
		childlock1[7].SetActive(PlayerPrefs.GetInt("childlocked1")>8 ? false : true);
		
		// The same rule applies to the second group, using childlocked2.
		childlock2[0].SetActive(PlayerPrefs.GetInt("childlocked2")>1 ? false : true);
		childlock2[1].SetActive(PlayerPrefs.GetInt("childlocked2")>2 ? false : true);
		childlock2[2].SetActive(PlayerPrefs.GetInt("childlocked2")>3 ? false : true);
		childlock2[3].SetActive(PlayerPrefs.GetInt("childlocked2")>4 ? false : true);
		childlock2[4].SetActive(PlayerPrefs.GetInt("childlocked2")>5 ? false : true);
		childlock2[5].SetActive(PlayerPrefs.GetInt("childlocked2")>6 ? false : true);
		childlock2[6].SetActive(PlayerPrefs.GetInt("childlocked2")>7 ? false : true);
		childlock2[7].SetActive(PlayerPrefs.GetInt("childlocked2")>8 ? false : true); 

		// Only creates the key; an existing high score is never overwritten here.
		if(!PlayerPrefs.HasKey("highscore"))
		{
			PlayerPrefs.SetInt("highscore", 0);
		}
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// GetKey is true on every frame the key is held. On Android the back button reports as
		// Escape, so it also quits the app.
		if (Input.GetKey (KeyCode.Escape)) {
						Application.Quit ();
				}
		// Read on every frame, so the label always matches the stored value.
		highestscore = PlayerPrefs.GetInt ("highscore");
		high_score.text = string.Empty + highestscore;
	}
	
	public void start()
	{
		audio.PlayOneShot(click);
		level.SetActive(true);
	}
		
	public void more()
	{
		audio.PlayOneShot(click);
		// Opens an external store page; the click is played before the page opens.
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio+Games");
	}
    
    public void rate()
    {
        // Here the click is played after OpenURL, the reverse of the order in more.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.samplestudio.terroristwarriorsniper");
        audio.PlayOneShot(click);
    }
		
	public void back()
	{
		audio.PlayOneShot(click);
		level.SetActive(false);
	}
	
	/// <summary>
	/// Acts only while the stored sound value is 1: it shows the off icon, stores 0 and mutes. The
	/// click is played before mute is set.
	/// </summary>
	public void soundon()
	{
		if(PlayerPrefs.GetInt("sound")==1)
		{
			audio.PlayOneShot(click);
			s_of.SetActive(true);
			s_on.SetActive(false);
			PlayerPrefs.SetInt("sound",0);
			audio.mute = true;
		}
		
	}
	
	/// <summary>
	/// Acts only while the stored value is 0: it shows the on icon, stores 1 and unmutes.
	/// </summary>
	public void soundof()
	{
		if(PlayerPrefs.GetInt("sound")==0)
		{
			audio.PlayOneShot(click);
			
			s_on.SetActive(true);
			s_of.SetActive(false);
			PlayerPrefs.SetInt("sound",1);
			audio.mute = false;
		}
		
	}
	
	public void store()
	{
		audio.PlayOneShot(click);
		store_panel.SetActive(true);
	}
	
	public void store_back()
	{
		audio.PlayOneShot(click);
		store_panel.SetActive(false);
	}
	
	public void storeF()
	{
		audio.PlayOneShot(click);
		mk11.SetActive(true);
		mk24.SetActive(false);
	}
	
	public void storeb()
	{
		audio.PlayOneShot(click);
		mk24.SetActive(true);
		mk11.SetActive(false);
	}
	
	/// <summary>
	/// storef2 and storeb2 swap between the mk11 and warsniper panels. The second store button is
	/// shown and hidden together with warsniper.
	/// </summary>
	public void storef2()
	{
		audio.PlayOneShot(click);
		warsniper.SetActive(true);
		mk11.SetActive(false);
        storebtn2.SetActive(true);
	}
	
	public void storeb2()
	{
		audio.PlayOneShot(click);
		warsniper.SetActive(false);
		mk11.SetActive(true);
        storebtn2.SetActive(false);
	}
	
    /// <summary>
    /// parent1 = 1 makes gplay read Currentchild1 and use its timing table. mission_2 stores 2 for
    /// the second group.
    /// </summary>
    public void mission_1()
    {
        audio.PlayOneShot(click);
        PlayerPrefs.SetInt("parent1", 1);
        Levels_bg.SetActive(false);
        Level1.SetActive(true); 
    }

    public void mission_2()
    {
        audio.PlayOneShot(click);
        PlayerPrefs.SetInt("parent1", 2);
        Levels_bg.SetActive(false);
        Level2.SetActive(true);
    }
    public void back1()
    {
        audio.PlayOneShot(click);
        Levels_bg.SetActive(true);
        Level1.SetActive(false);
    }
    public void back2()
    {
        audio.PlayOneShot(click);
        Levels_bg.SetActive(true); 
        Level2.SetActive(false);
    }
	
	public void child1()
	{
		// The pressed button's name must be a plain integer such as "3". int.Parse throws on any
		// other name, and the handler stops there.
		int childs = int.Parse(UIButton.current.name);
		// A number above the unlock level does nothing. For example, with childlocked1 = 2,
		// buttons 1 and 2 start a mission and button 3 is ignored.
		if(childs <= PlayerPrefs.GetInt("childlocked1"))
		{
			// This is stored before the branches, so a number outside 1 to 8 that passes the
			// unlock check is still saved, even though no scene is loaded.
			PlayerPrefs.SetInt("Currentchild1",childs);
			if(childs==1)
			{
				audio.PlayOneShot(click);
				PlayerPrefs.SetInt("Currentchild1", 1);
				level.SetActive(false);
				loading.SetActive(true);
				Debug.Log(childs);
                    Application.LoadLevel("Sniper");
                
				
				
			}
			if(childs==2)
			{
				audio.PlayOneShot(click);
				PlayerPrefs.SetInt("Currentchild1", 2);
				level.SetActive(false);
				loading.SetActive(true);
				Debug.Log(childs);
                    Application.LoadLevel("Sniper");
                
				
			}
			if(childs==3)
			{
				audio.PlayOneShot(click);
				
				PlayerPrefs.SetInt("Currentchild1", 3);
				level.SetActive(false);
				loading.SetActive(true);
				Debug.Log(childs);

                    Application.LoadLevel("Sniper");
                
				
				
			}
			if(childs==4)
			{ 
				audio.PlayOneShot(click);
				PlayerPrefs.SetInt("Currentchild1", 4);
				level.SetActive(false);
				loading.SetActive(true);

                    // LoadLevel returns to this method, so the Debug.Log after it in this branch
                    // and the branches below still runs.
                    Application.LoadLevel("Sniper");
              
				Debug.Log(childs);
			}
			if(childs==5)
			{ 
				audio.PlayOneShot(click);
				PlayerPrefs.SetInt("Currentchild1", 5);
				level.SetActive(false);
				loading.SetActive(true);

                    Application.LoadLevel("Sniper");
                
				Debug.Log(childs);
			}
			if(childs==6)
			{ 
				audio.PlayOneShot(click);
				PlayerPrefs.SetInt("Currentchild1", 6);
				level.SetActive(false);
				loading.SetActive(true);

                    Application.LoadLevel("Sniper");
               
				Debug.Log(childs);
			}
			if(childs==7)
			{ 
				audio.PlayOneShot(click);
				PlayerPrefs.SetInt("Currentchild1", 7);
				level.SetActive(false);
				loading.SetActive(true);

                    Application.LoadLevel("Sniper");
                
				Debug.Log(childs);
			}
			if(childs==8)
			{ 
				audio.PlayOneShot(click);
				PlayerPrefs.SetInt("Currentchild1", 8);
				level.SetActive(false);
				loading.SetActive(true);

                    Application.LoadLevel("Sniper");
                
				Debug.Log(childs);
			}
			}
	}
	
	public void child2()
	{
		// Same flow for the second group: the number is checked against childlocked2 and the
		// handler loads "Sniper 2".
		int childs = int.Parse(UIButton.current.name);
		if(childs <= PlayerPrefs.GetInt("childlocked2"))
		{
			PlayerPrefs.SetInt("Currentchild2",childs);
			if(childs==1)
			{
				audio.PlayOneShot(click);
				PlayerPrefs.SetInt("Currentchild2", 1);
				level.SetActive(false);
				loading.SetActive(true);
				Debug.Log(childs);
				Application.LoadLevel("Sniper 2");
			}
			if(childs==2)
			{
				audio.PlayOneShot(click);
				PlayerPrefs.SetInt("Currentchild2", 2);
				level.SetActive(false);
				loading.SetActive(true);
				Debug.Log(childs);
				Application.LoadLevel("Sniper 2");
			}
			if(childs==3)
			{
				audio.PlayOneShot(click);
				PlayerPrefs.SetInt("Currentchild2", 3);
				level.SetActive(false);
				loading.SetActive(true);
				Debug.Log(childs);
				Application.LoadLevel("Sniper 2");
			}
			if(childs==4)
			{ 
				audio.PlayOneShot(click);
				PlayerPrefs.SetInt("Currentchild2", 4);
				level.SetActive(false);
				loading.SetActive(true);
				Application.LoadLevel("Sniper 2");
				Debug.Log(childs);
			}
			if(childs==5)
			{ 
				audio.PlayOneShot(click);
				PlayerPrefs.SetInt("Currentchild2", 5);
				level.SetActive(false);
				loading.SetActive(true);
				Application.LoadLevel("Sniper 2");
				Debug.Log(childs);
			}
			if(childs==6)
			{ 
				audio.PlayOneShot(click);
				PlayerPrefs.SetInt("Currentchild2", 6);
				level.SetActive(false);
				loading.SetActive(true);
				Application.LoadLevel("Sniper 2");
				Debug.Log(childs);
			}
			if(childs==7)
			{ 
				audio.PlayOneShot(click);
				PlayerPrefs.SetInt("Currentchild2", 7);
				level.SetActive(false);
				loading.SetActive(true);
				Application.LoadLevel("Sniper 2");
				Debug.Log(childs);
			}
			if(childs==8)
			{ 
				audio.PlayOneShot(click);
				PlayerPrefs.SetInt("Currentchild2", 8);
				level.SetActive(false);
				loading.SetActive(true);
				Application.LoadLevel("Sniper 2");
				Debug.Log(childs);
			}
			}
	}
}

/*
 * Shows the end-of-mission results and sends the player to the menu, a replay or the next level,
 * using values kept in PlayerPrefs and the static counters on gplay. Start copies the kills, score
 * and headshot totals into the labels and raises the stored high score. Update picks the
 * mission-complete or game-over panel from the "Missioncomplete" and "parent1" keys. The button
 * methods read "parent1" (1 or 2) to choose between the "Sniper" and "Sniper 2" scenes.
 */
using UnityEngine;

public class GameoverPanel : MonoBehaviour {
	public GameObject G_Overpanel;
	public GameObject Missioncomplatepanel;
	public UILabel kills;
	public UILabel score;
	public int text=2;
	public UILabel head_shot;
	/// <summary>
	/// Static, so it is shared by every instance; this class reads it only once, in Start.
	/// </summary>
	public static int head_count;

	void Start () {
		
		kills.text = string.Empty + gplay.count;
		score.text = string.Empty + gplay.add;
		head_shot.text = string.Empty + head_count;
		// GetInt returns 0 for a missing key, so on a fresh install any positive score is saved.
		if(gplay.add > PlayerPrefs.GetInt("highscore"))
		{
			PlayerPrefs.SetInt("highscore", gplay.add);
		}
	}

	void Awake()
	{

	}
	
	// Update is called once per frame
	void Update () {

		// These checks run every frame but only activate panels, so a shown panel stays shown. A
		// "parent1" value other than 1 or 2 shows neither panel.
		if(PlayerPrefs.GetInt("Missioncomplete") == 1  && PlayerPrefs.GetInt("parent1")==1)
		{
			Missioncomplatepanel.SetActive(true);
		}
		else if(PlayerPrefs.GetInt("Missioncomplete") == 0 && PlayerPrefs.GetInt("parent1")==1)
		{
			G_Overpanel.SetActive(true);
		}

		if(PlayerPrefs.GetInt("parent1")==2  && PlayerPrefs.GetInt("Missioncomplete") == 1)
		{
			Missioncomplatepanel.SetActive(true);
		}
		else if(PlayerPrefs.GetInt("Missioncomplete") == 0 && PlayerPrefs.GetInt("parent1")==2)
		{
			G_Overpanel.SetActive(true);
		}
	
	}
	public void mainMenuPanel()
	{
		Application.LoadLevel("Menu");
	}

	public void restartPanel()
	{
		if(PlayerPrefs.GetInt("parent1")==1)
		{
			Application.LoadLevel("Sniper");
		}
		else if(PlayerPrefs.GetInt("parent1")==2)
		{
			Application.LoadLevel("Sniper 2");
		}

	}
	public void nextLevelMethod()
	{
		if(PlayerPrefs.GetInt("parent1")==1)
		{
			// Unlocks a new level only when the player finishes the highest unlocked one. For
			// example, with childlocked1=3 and Currentchild1=3, childlocked1 becomes 4. Replaying
			// level 2 leaves it at 3.
			if(PlayerPrefs.GetInt("childlocked1")== PlayerPrefs.GetInt("Currentchild1"))
			{
				PlayerPrefs.SetInt("childlocked1", PlayerPrefs.GetInt("childlocked1")+1);

			}
			else
			{
				PlayerPrefs.SetInt("childlocked1",PlayerPrefs.GetInt("childlocked1"));
			}
			// Advances the current level up to the last, 8; the spawner then indexes its enemies
			// array with this value.
			PlayerPrefs.SetInt("Currentchild1", Mathf.Min(PlayerPrefs.GetInt("Currentchild1")+1, 8) );
			Application.LoadLevel("Sniper");
		}
		else if(PlayerPrefs.GetInt("parent1")== 2)
		{
			if(PlayerPrefs.GetInt("childlocked2")== PlayerPrefs.GetInt("Currentchild2"))
			{
				PlayerPrefs.SetInt("childlocked2", PlayerPrefs.GetInt("childlocked2")+1);
				
			}
			else
			{
				PlayerPrefs.SetInt("childlocked2",PlayerPrefs.GetInt("childlocked2"));
			}
			PlayerPrefs.SetInt("Currentchild2", Mathf.Min(PlayerPrefs.GetInt("Currentchild2")+1, 8) );
			Application.LoadLevel("Sniper 2");
			
		}

	}

	
}

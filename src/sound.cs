using UnityEngine;

public class sound : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// This is polled every frame so the menu's toggle reaches this source. A missing key reads
		// as 0 and mutes it.
		if(PlayerPrefs.GetInt("sound")==0)
		{
			audio.mute= true;
		}
		else
		{
			audio.mute= false;
		}
			
	}
}

using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job the game offers, played through the host's scenes and commands, then the branches they rest on.</summary>
public class JobTests
{
	public JobTests()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Application.hasQuit = false;
	}

	/// <summary>
	/// Each command except a blank, unknown or show line runs at least one frame; a wait of t
	/// seconds runs Round(t × 30) frames in all, so wait 0.1 is 3 frames and wait 2.8 is 84.
	/// </summary>
	static void Play(params string[] lines)
	{
		foreach (string line in lines)
			Host.Command(line);
	}

	/// <summary>Starts the game with mission n of the campaign unlocked, and opens it from the menu.</summary>
	static gplay Mission(int campaign, int n)
	{
		PlayerPrefs.SetInt("childlocked" + campaign, n);
		Host.Start();
		// The third word of the child tap becomes the pressed button's name, which is how mission
		// n is chosen; wait 0.1 lets the scene built at the end of the tap's frame start its
		// scripts.
		Play("tap start", "tap mission_" + campaign, "tap child" + campaign + " " + n, "wait 0.1");
		return Host.All<gplay>()[0];
	}

	static void Reload(string scene)
	{
		// LoadLevel only marks the scene; it is built at the end of the next frame and its scripts
		// start in the frame after, so three frames cover both.
		Application.LoadLevel(scene);
		Play("wait 0.1");
	}

	[Fact]
	public void MenuOpensWithFirstRunDefaultsLocksAndHighScore()
	{
		Host.Start();
		menu m = Host.All<menu>()[0];
		Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { "sound", "childlocked1", "childlocked2", "highscore" }.Select(PlayerPrefs.GetInt));
		Assert.True(m.childlock1[0].activeSelf && m.childlock2[0].activeSelf);
		Assert.Equal("0", m.high_score.text);

		PlayerPrefs.SetInt("childlocked1", 3);
		PlayerPrefs.SetInt("highscore", 700);
		Reload("Menu");
		m = Host.All<menu>()[0];
		// childlocked1 at 3 hides the first two lock images and leaves the third shown, and the
		// first-run default does not overwrite a value already set.
		Assert.Equal(new[] { false, false, true }, m.childlock1.Take(3).Select(l => l.activeSelf));
		Assert.Equal(3, PlayerPrefs.GetInt("childlocked1"));
		Assert.Equal("700", m.high_score.text);

		Play("key Escape");
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void SoundButtonsToggleTheSettingAndEverySourceFollows()
	{
		Host.Start();
		menu m = Host.All<menu>()[0];
		AudioSource music = GameObject.Find("music").GetComponent<AudioSource>();
		// Tapping soundon switches sound off, and the muting reaches the music object's source as
		// well as the menu's own.
		Play("tap soundon");
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.True(m.audio.mute && music.mute && m.s_of.activeSelf && !m.s_on.activeSelf);

		Reload("Menu");
		m = Host.All<menu>()[0];
		Assert.True(m.s_of.activeSelf && !m.s_on.activeSelf && m.audio.mute);

		Play("tap soundof");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.False(m.audio.mute || GameObject.Find("music").GetComponent<AudioSource>().mute || m.s_of.activeSelf);
		Assert.True(m.s_on.activeSelf);
	}

	[Fact]
	public void StorePagesOpenTheDeveloperAndRatingPages()
	{
		Host.Start();
		TextWriter before = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			Play("tap more", "tap rate");
		}
		finally
		{
			Console.SetOut(before);
		}
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=", printed.ToString());
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", printed.ToString());
	}

	[Fact]
	public void MenuPanelsShowAndHide()
	{
		Host.Start();
		menu m = Host.All<menu>()[0];
		Play("tap start");
		Assert.True(m.level.activeSelf);
		Play("tap mission_2");
		Assert.Equal(2, PlayerPrefs.GetInt("parent1"));
		Assert.True(m.Level2.activeSelf && !m.Levels_bg.activeSelf);
		Play("tap back2", "tap mission_1");
		Assert.Equal(1, PlayerPrefs.GetInt("parent1"));
		Assert.True(m.Level1.activeSelf && !m.Level2.activeSelf);
		Play("tap back1", "tap back");
		Assert.True(m.Levels_bg.activeSelf && !m.Level1.activeSelf && !m.level.activeSelf);

		Play("tap store", "tap storeF");
		Assert.True(m.store_panel.activeSelf && m.mk11.activeSelf && !m.mk24.activeSelf);
		Play("tap storef2");
		Assert.True(m.warsniper.activeSelf && m.storebtn2.activeSelf && !m.mk11.activeSelf);
		Play("tap storeb2", "tap storeb");
		Assert.True(m.mk24.activeSelf && !m.mk11.activeSelf && !m.warsniper.activeSelf && !m.storebtn2.activeSelf);
		Play("tap store_back");
		Assert.False(m.store_panel.activeSelf);
	}

	[Fact]
	public void MissionChoiceLoadsAnUnlockedMissionAndIgnoresALockedOne()
	{
		Host.Start();
		Play("tap child1 3");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.False(PlayerPrefs.HasKey("Currentchild1"));
		Play("tap child1 1");
		Assert.Equal("Sniper", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("Currentchild1"));

		Mission(2, 2);
		Assert.Equal("Sniper 2", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("Currentchild2"));
	}

	[Fact]
	public void MissionIsWonAtTheKillTargetAndTheResultsLoadThreeSecondsLater()
	{
		gplay mission = Mission(1, 1);
		Assert.Equal("25", mission.time.text);
		Assert.Equal(375, mission.healthBar.width);
		// Each blast kills the enemy beside the next unexploded barrel: the barrel sits 1 unit
		// behind it, inside the 3 + 0.5 trigger reach, while the two enemies stand 40 units apart,
		// so two blasts make 2 kills and 200 points.
		Play("blast", "blast");
		Assert.Equal(1, PlayerPrefs.GetInt("Missioncomplete"));
		Assert.Equal(new[] { "2", "200" }, new[] { mission.kills.text, mission.score.text });
		// 2.8 seconds after the win is 84 frames and the scene is still Sniper; 0.3 more passes 3
		// seconds and the gameover scene is built.
		Play("wait 2.8");
		Assert.Equal("Sniper", Application.loadedLevelName);
		Play("wait 0.3");
		Assert.Equal("gameover", Application.loadedLevelName);

		// Two kills in one frame can pass the target.
		PlayerPrefs.SetInt("Missioncomplete", 0);
		Mission(1, 1);
		gplay.count = 3;
		Play("wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("Missioncomplete"));
	}

	[Fact]
	public void MissionIsLostWhenTheClockRunsOutOrHealthIsGone()
	{
		Mission(1, 1);
		Play("wait 24.2");
		Assert.Equal(0, PlayerPrefs.GetInt("Missioncomplete"));
		Play("wait 3.1");
		Assert.Equal("gameover", Application.loadedLevelName);
		Assert.True(Host.All<GameoverPanel>()[0].G_Overpanel.activeSelf);

		Mission(1, 1);
		gplay.playerHealth = 0;
		Play("wait 0.1");
		Assert.Equal(0, PlayerPrefs.GetInt("Missioncomplete"));
		Assert.Equal(0, Host.All<gplay>()[0].healthBar.width);
	}

	[Theory]
	[InlineData(1, 3, 40)]
	[InlineData(2, 3, 35)]
	public void ClockDependsOnCampaignAndMission(int campaign, int n, float seconds)
	{
		Assert.Equal(seconds, Mission(campaign, n).timer, 0);
	}

	[Fact]
	public void WeaponChangeStoresTheChoiceAndSwapsTheImages()
	{
		gplay mission = Mission(1, 1);
		// Each gunchange tap stores its weapon code in mk11 (1, 0, then 2), sets the matching
		// GunHanddle flag and swaps which weapon images show.
		Play("tap gunchange");
		Assert.Equal(1, PlayerPrefs.GetInt("mk11"));
		Assert.True(GunHanddle.mk11 && mission.sniper_img.activeSelf && !mission.mk11_img.activeSelf);
		Play("tap gunchange2");
		Assert.Equal(0, PlayerPrefs.GetInt("mk11"));
		Assert.True(GunHanddle.m24 && mission.mk11_img.activeSelf && !mission.mk24_img.activeSelf);
		Play("tap gunchange3");
		Assert.Equal(2, PlayerPrefs.GetInt("mk11"));
		Assert.True(GunHanddle.sniper && mission.mk24_img.activeSelf && !mission.mk11_img.activeSelf && !mission.sniper_img.activeSelf);
	}

	[Fact]
	public void PauseStopsTheMissionAndResumeRestartAndMenuLeaveIt()
	{
		gplay mission = Mission(2, 1);
		// Paused, five seconds of frames leave the clock label at 25; after resume the same wait
		// brings it to 20.
		Play("tap GamePause", "wait 5");
		Assert.True(mission.gamepause.activeSelf);
		Assert.Equal("25", mission.time.text);
		Play("tap resume", "wait 5");
		Assert.False(mission.gamepause.activeSelf);
		Assert.Equal("20", mission.time.text);

		Play("tap GamePause", "tap restart_game");
		Assert.Equal("Sniper 2", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Play("wait 0.1", "tap GamePause", "tap menu");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void SpawnersInstantiateTheCurrentMissionsEnemies()
	{
		Mission(1, 3);
		// The spawner clones the current mission's group, so the enemy count equals its kill
		// target: 4 for mission 3, 3 for mission 2.
		Assert.Equal(4, Host.All<enemyController>().Length);
		Mission(2, 2);
		Assert.Equal(3, Host.All<enemyController>().Length);

		// The plain inst spawner is tried on the gameover scene with a one-group list; the
		// template stays inactive, so the active clone is the only DamageManager found.
		Reload("gameover");
		GameObject group = new GameObject("group");
		group.AddComponent<DamageManager>();
		group.SetActive(false);
		new GameObject("inst").AddComponent<inst>().enemies = new[] { group };
		PlayerPrefs.SetInt("Currentchild1", 1);
		Play("wait 0.1");
		Assert.Equal("group(Clone)", Host.All<DamageManager>().Single().name);
	}

	[Fact]
	public void EnemiesPatrolToCoverThenTurnAndFireOnceAlerted()
	{
		Mission(2, 1);
		// Each enemy walks to one of its two covers, 1.5 units to its side; at 3.5 units a second
		// that takes about 13 frames, well within 1 second, and no shot is fired before the alert.
		Play("wait 1");
		Assert.All(Host.All<enemyController>(), enemy => Assert.Contains(enemy.transform.position, enemy.agentDesitnationTarget.Take(2).Select(cover => cover.transform.position)));
		Assert.Equal(375, gplay.playerHealth);
		// Once alerted the enemies fire; the health loss stays a multiple of this mission's hit
		// damage and the bar width tracks it.
		Play("alert", "wait 3");
		Assert.InRange(gplay.playerHealth, 300, 373);
		Assert.Equal(0, (375 - gplay.playerHealth) % 2);
		Assert.Equal(gplay.playerHealth, Host.All<gplay>()[0].healthBar.width);
	}

	[Theory]
	[InlineData(1, 8, 6)]
	[InlineData(2, 8, 7)]
	public void EnemyDamageDependsOnCampaignAndMission(int campaign, int n, int damage)
	{
		Mission(campaign, n);
		Play("wait 1", "alert", "wait 2");
		Assert.True(gplay.playerHealth < 375);
		Assert.Equal(0, (375 - gplay.playerHealth) % damage);
	}

	[Fact]
	public void BlastKillsTheEnemyBesideTheBarrelAndCountsItOnce()
	{
		Mission(1, 2);
		Play("blast");
		// Three enemies stand 120 degrees apart on a 20 unit ring, about 34.6 units apart, so one
		// blast leaves two.
		Assert.Equal(2, Host.All<DamageManager>().Length);
		// A body that stays in the trigger for two physics steps in one frame is counted once.
		GameObject barrel = GameObject.Find("barrel 2");
		barrel.SendMessage("Die");
		barrel.SendMessage("OnTriggerStay", GameObject.Find("enemy 2").GetComponent<Collider>());
		Play("wait 1");
		// enemy 2 gets the manual OnTriggerStay and then the engine's own in the next frame, yet
		// counts once: kills stay at 2 and the added score at 200.
		Assert.Equal(2, gplay.count);
		Assert.Equal(200, gplay.add);
	}

	[Fact]
	public void DestoryThisGORemovesItsObjectAfterItsDelay()
	{
		Mission(1, 1);
		Play("wait 4.8");
		Assert.NotNull(GameObject.Find("DestoryThisGO"));
		Play("wait 0.3");
		Assert.Null(GameObject.Find("DestoryThisGO"));
	}

	[Fact]
	public void ResultsShowTheMissionAndNextLevelUnlocksOnlyFromTheFurthest()
	{
		Mission(1, 1);
		// Winning mission 1 and waiting past the 3 second delay opens the results with its 2 kills
		// and 200 points, which also become the high score.
		Play("blast", "blast", "wait 3.1");
		GameoverPanel results = Host.All<GameoverPanel>()[0];
		Assert.True(results.Missioncomplatepanel.activeSelf && !results.G_Overpanel.activeSelf);
		Assert.Equal(new[] { "2", "200", "0" }, new[] { results.kills.text, results.score.text, results.head_shot.text });
		Assert.Equal(200, PlayerPrefs.GetInt("highscore"));
		Play("tap nextLevelMethod", "wait 0.1");
		Assert.Equal("Sniper", Application.loadedLevelName);
		// Going on from the furthest unlocked mission raises both the unlock and the current
		// mission to 2, and mission 2 spawns 3 enemies.
		Assert.Equal(new[] { 2, 2 }, new[] { PlayerPrefs.GetInt("childlocked1"), PlayerPrefs.GetInt("Currentchild1") });
		Assert.Equal(3, Host.All<enemyController>().Length);

		PlayerPrefs.SetInt("childlocked2", 3);
		PlayerPrefs.SetInt("parent1", 2);
		PlayerPrefs.SetInt("Currentchild2", 1);
		Reload("gameover");
		Assert.Equal(200, PlayerPrefs.GetInt("highscore"));
		Play("tap nextLevelMethod");
		Assert.Equal("Sniper 2", Application.loadedLevelName);
		Assert.Equal(new[] { 3, 2 }, new[] { PlayerPrefs.GetInt("childlocked2"), PlayerPrefs.GetInt("Currentchild2") });

		Reload("gameover");
		Play("tap restartPanel");
		Assert.Equal("Sniper 2", Application.loadedLevelName);

		// Next level after the last mission replays it.
		PlayerPrefs.SetInt("Currentchild2", 8);
		Reload("gameover");
		Play("tap nextLevelMethod", "wait 0.1");
		Assert.Equal(8, PlayerPrefs.GetInt("Currentchild2"));
		Assert.Equal(15, Host.All<enemyController>().Length);
		Reload("gameover");
		Play("tap mainMenuPanel");
		Assert.Equal("Menu", Application.loadedLevelName);
	}
}

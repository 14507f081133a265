using System;
using System.IO;
using System.Linq;
using UnityEngine;

// Drives the game through the start, as a player does. The tests share one engine: each starts
// from the menu with the prefs cleared and a seeded random.
public static class Play {

	public static StringWriter log = new StringWriter();
	public static string startLog;

	public static string Menu(){
		Console.SetOut(log = new StringWriter());
		PlayerPrefs.DeleteAll();
		if (startLog == null){
			Program.Start();
			startLog = log.ToString();
		}
		GnatMisc.random = new System.Random(3);
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02f;
		Input.acceleration = Vector3.zero;
		Engine.Load(0);
		return Run("wait 0.2");
	}

	public static string Run(params string[] commands){
		string screen = null;
		foreach (string command in commands) screen = Program.Run(command);
		return screen;
	}

	public static string Race(params string[] menuCommands){
		Menu();
		Run(menuCommands.Concat(new[] { "wait 0.02" }).ToArray());
		return Go();
	}

	public static string Go(){
		Run("tap start", "tap play", "wait 0.04");
		return Application.loadedLevelName;
	}

	public static GameManager game { get { return GameManager.instance; } }
	public static BonusManager bonus { get { return BonusManager.instance; } }
	public static bool Shown(string name){ return GameObject.Find(name) != null; }
	public static bool Played(string name){ return GameObject.Find(name).GetComponent<AudioSource>().isPlaying; }
}

/*
 * Builds a GameStartupHelper from the process command line in Awake and stores it on GameManager
 * for later startup code.
 */
using System;
using UnityEngine;

public class MainMenuMonoDedi : MonoBehaviour
{
	private GameStartupHelper gameStartup;

	protected void Awake()
	{
		// additional PreLaunch
		gameStartup = new GameStartupHelper();
		gameStartup.Init();
		string[] commandLine = Environment.GetCommandLineArgs();
		gameStartup.ParseCommandLine(commandLine);
		GameManager.Instance.gameStartup = gameStartup;
	}
}

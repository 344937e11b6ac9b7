using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the launch scene and plays it the way a phone would: frames of 1/60 s, each intro scene's
/// animation ending when its clip would. Saved files go to ./persistent (or the folder given as the
/// first argument).
/// </summary>
public static class Program
{
	public static int Main(string[] _args)
	{
		Engine.Reset();
		Engine.SetPersistentDataPath(_args.Length > 0 ? _args[0] : Path.GetFullPath("persistent"));
		Console.WriteLine("== Launch (saved data in " + Application.persistentDataPath + ")");
		LaunchScene scene = LaunchScene.Build();
		Engine.Frames(1);
		Console.WriteLine("Coin storage created: " + (CoinsStorage.instance != null) + ", coins " + CoinsStorage.instance.GetCoins());
		Console.WriteLine("Characters list created: " + (CharactersList.instance != null));
		Console.WriteLine("Launches counted in \"stat\": " + PlayerStatistics.GetData().GetAmountOfLaunches());
		Console.WriteLine("Scene A playing: " + scene.sceneA.sceneLight.activeInHierarchy);
		Engine.Seconds(2.5f);
		scene.observerA.gameObject.SendMessage("OnFinished");
		Engine.Frames(1);
		Console.WriteLine("Scene A gone: " + (scene.sceneA == null) + ", scene B playing: " + scene.sceneB.sceneCamera.activeInHierarchy);
		Engine.Seconds(2.0f);
		scene.observerB.gameObject.SendMessage("OnFinished");
		Engine.Seconds(1.0f);
		Console.WriteLine("Intro still showing: " + (scene.intro != null) + " (the licence check does not pass on the stand-in, so no scene switch)");
		return Engine.Exceptions.Count == 0 ? 0 : 1;
	}
}

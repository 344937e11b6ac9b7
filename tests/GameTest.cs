using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a reset engine with its own empty data folder.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		NewRun();
		AndroidInAppPurchaseManager.Client.Inventory.Purchases.Clear();
	}

	/// <summary>A fresh launch of the game on the same saved data.</summary>
	protected void NewRun()
	{
		Engine.Reset();
		UnityEngine.Random.InitState(1);
		Engine.SetPersistentDataPath(dataPath);
		Directory.CreateDirectory(dataPath);
	}

	/// <summary>A fresh launch with no saved data: a new player.</summary>
	protected void NewPlayer()
	{
		NewRun();
		foreach (string file in Directory.GetFiles(dataPath)) File.Delete(file);
	}

	protected string DataFile(string _name) { return Path.Combine(dataPath, _name); }

	public void Dispose()
	{
		Engine.Reset();
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
	}
}

/*
 * Checks that the coin balance survives a relaunch and that an unreadable or deleted save file
 * gives zero; 150 added and 50 spent leaves 100, which a fresh CoinsStorage reads back.
 */
using System.IO;
using Xunit;

public class CoinsTests : GameTest
{
	[Fact]
	public void BalanceIsKeptAcrossLaunchesAndAMissingOrCorruptFileGivesZero()
	{
		CoinsStorage.Create();
		CoinsStorage.instance.AddCoins(150);
		CoinsStorage.instance.SpendCoins(50);
		Assert.Equal(100, CoinsStorage.instance.GetCoins());

		NewRun();
		CoinsStorage.Create();
		Assert.Equal(100, CoinsStorage.instance.GetCoins());

		File.WriteAllText(DataFile("coinsdata"), "not a saved balance");
		NewRun();
		CoinsStorage.Create();
		Assert.Equal(0, CoinsStorage.instance.GetCoins());

		File.Delete(DataFile("coinsdata"));
		NewRun();
		CoinsStorage.Create();
		Assert.Equal(0, CoinsStorage.instance.GetCoins());
	}
}

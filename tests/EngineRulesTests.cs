using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
	[Fact]
	public void BuyingAWeaponTakesItsCostAndOwnsIt()
	{
		Shop shop = Find<Shop>("Shop");
		shop.Coins = 50;
		shop.ActivatedGun("AK47");
		Assert.Equal(50 - 38, shop.Coins);
		Assert.True(GunDefinition.FindByName("AK47").Activate);
		Assert.True(PlayerPrefs.HasKey("AK47"));

		shop.ActivatedGun("Hellfire");
		Assert.Equal(12, shop.Coins);
		Assert.False(GunDefinition.FindByName("Hellfire").Activate);
		Assert.Equal("Insufficient funds. Please get coins.", Find<dfLabel>("Info").Text);
	}
}

public class GameLevelTests : GameTest
{
	[Fact]
	public void LavaBurnsFiveAtOnceThenFiveASecondUntilStopped()
	{
		EnterGame();
		PlayerHealth health = Helpers.GetShooter().GetComponent<PlayerHealth>();
		health.DmGByLava();
		Assert.Equal(95, health.Health);
		Run("wait 2.01");
		Assert.Equal(85, health.Health);
		health.StopDmgByLava();
		Run("wait 3");
		Assert.Equal(85, health.Health);
	}
}

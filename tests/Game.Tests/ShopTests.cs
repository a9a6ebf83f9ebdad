/*
 * Walks the character shop carousel: left from entry 1 wraps to 4, a buy is ignored until the
 * billing stub marks it paid, and then that character is owned and selected. Choosing entry 2
 * starts play with that character's mesh shown.
 */
using VoxelBusters.NativePlugins;
using Xunit;

namespace Game.Tests
{
	public class ShopTests
	{
		[Fact]
		public void CarouselWrapsBuysWhenPaidAndSelectsToPlay()
		{
			using (GameRun run = new GameRun())
			{
				Assert.Contains("shop=1/4 Bulgurai buy=False", run.Do("click GameManager.OpenShop", "wait 0.1"));
				Assert.Contains("shop=4/4 Farm buy=True", run.Do("click ShopMenu.LeftButton"));
				Assert.Contains("shop=4/4 Farm buy=True", run.Do("click ShopMenu.BuyCharacter"));
				Assert.False(RecordManager.instance.HaveCharacter(3));

				NPBinding.Billing.MarkPaid("character_3"); // the store now says it was paid
				Assert.Contains("shop=4/4 Farm buy=False", run.Do("click ShopMenu.BuyCharacter"));
				Assert.Equal(3, (int)RecordManager.instance.characterIndex);

				// From 4, right wraps to 1 and then 2, so entry 2 is characterIndex 1.
				Assert.Contains("shop=2/4 Dadak buy=False", run.Do("click ShopMenu.RightButton", "click ShopMenu.RightButton"));
				Assert.Contains("state=PLAYGAME", run.Do("click ShopMenu.UpdateCharacter"));
				Assert.Equal(1, (int)RecordManager.instance.characterIndex);
				Assert.True(Player.instance.playerMeshs[1].activeSelf);
			}
		}
	}
}

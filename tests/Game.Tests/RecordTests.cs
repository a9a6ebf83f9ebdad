/*
 * Checks that records survive a restart and how coins are shown. The first run sets the review
 * flag, buys and selects character 3, dies for score and coins, and claims a free gift. A second
 * GameRun built on the same prefs file must read all of these back. The coin theory sets coins
 * directly and compares the status string with the in-play label.
 */
using System;
using VoxelBusters.NativePlugins;
using Xunit;

namespace Game.Tests
{
	public class RecordTests
	{
		[Fact]
		public void RecordsAreThereAfterARestart()
		{
			string prefs;
			int best, coin;
			DateTime giftTime;
			using (GameRun run = new GameRun())
			{
				// The prefs path is kept past the using block so the second run loads what the
				// first one wrote.
				prefs = run.prefsFile;
				run.Do("click GameManager.ReviewActive", "click GameManager.ReviewGame", "click GameManager.OpenShop", "wait 0.1", "click ShopMenu.LeftButton");
				NPBinding.Billing.MarkPaid("character_3"); // the store says it was paid
				run.Do("click ShopMenu.BuyCharacter", "click ShopMenu.UpdateCharacter");
				run.Die();
				run.Do("click GameManager.FreeGift", "wait 2", "tap");
				run.Die();
				best = RecordManager.instance.bestscore;
				coin = RecordManager.instance.coin;
				giftTime = RecordManager.instance.FreeGiftTime();
				Assert.True(best > 0 && coin > 0);
			}
			using (GameRun run = new GameRun(prefs))
			{
				RecordManager r = RecordManager.instance;
				Assert.Contains("best=" + best + " coins=" + r.coinLabel.text, run.Do("state"));
				Assert.Equal(coin, r.coin);
				Assert.True(r.HaveCharacter(3));
				Assert.Equal(3, (int)r.characterIndex);
				Assert.Equal(giftTime, r.FreeGiftTime());
				// The one gift claimed in the first run leaves the gift index at 1.
				Assert.Equal(1, (int)r.freeGiftIndex);
				Assert.True(r.writeReview);
				Assert.DoesNotContain("reviewButton", run.Do("state"));
			}
		}

		// Coins show as "c" and a digit each, from the first non-zero digit (up to six); below 0 is 0.
		[Theory]
		[InlineData(123456, "c1c2c3c4c5c6")]
		[InlineData(10000, "c1c0c0c0c0")]
		[InlineData(4071, "c4c0c7c1")]
		[InlineData(100, "c1c0c0")]
		[InlineData(20, "c2c0")]
		[InlineData(7, "c7")]
		[InlineData(-5, "c0")]
		public void CoinLabel(int coin, string label)
		{
			using (GameRun run = new GameRun())
			{
				RecordManager.instance.coin = coin;
				Assert.Contains(" coins=" + label + " ", run.Do("state"));
				Assert.Equal(label, RecordManager.instance.coinLabelOnPlay.text);
				// For -5 this reads back 0, so negative coins are stored as 0 and the label shows
				// c0.
				Assert.Equal(Math.Max(coin, 0), RecordManager.instance.coin);
			}
		}
	}
}

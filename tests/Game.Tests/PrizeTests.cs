/*
 * Checks the game-over prize flow and the prize draw. With 250 coins set directly, a death offers
 * the paid prize, a draw takes 100 coins and unlocks a character from index 2 on, marked new only
 * when it was not owned. A fresh run's death offers a video instead, which adds the bonus to the
 * coin count. The draw method, reached by reflection, must give no weight to indices 0 and 1.
 */
using System;
using System.Reflection;
using Xunit;

namespace Game.Tests
{
	public class PrizeTests
	{
		[Fact]
		public void PrizeTakes100AndGivesACharacterMarkedNewWhenNotOwned()
		{
			using (GameRun run = new GameRun())
			{
				RecordManager.instance.coin = 250; // precondition: earning coins in play takes minutes
				string menu = run.Die();
				Assert.Contains("winAprizeMenu", menu);
				Assert.DoesNotContain("earnPrizeMenu", menu);
				string won = run.Do("click GameManager.ShowPrize", "click BonusCharacter.TapToGetCharacter", "wait 2");
				BonusCharacter prize = GameManager.instance.openCharacter.GetComponent<BonusCharacter>();
				// The drawn index is the shown name's position in the shop's name list, so a name
				// not in that list gives -1 and fails the next check.
				int drawn = Array.IndexOf(prize.shopMenu.names, prize.nameLabel.text);
				// 250 - 100 = 150, so one draw costs 100 coins.
				Assert.Equal(150, RecordManager.instance.coin);
				Assert.True(drawn >= 2 && RecordManager.instance.HaveCharacter(drawn), prize.nameLabel.text);
				Assert.Contains("prize " + prize.nameLabel.text + " new]", won);
				run.Do("click BonusCharacter.ShowShareDialog");
				Assert.Contains("Share: Just unlocked " + prize.nameLabel.text + "! ", run.Output);

				// Precondition: every prize character is owned, so the next one is not new.
				RecordManager.instance.SaveCharacter(2);
				RecordManager.instance.SaveCharacter(3);
				string again = run.Do("click BonusCharacter.TapToGetCharacter", "wait 2");
				// c5c0 is 50 coins: the second draw took another 100 from 150, and the label has
				// no new marker because both characters are owned.
				Assert.Contains("coins=c5c0 menus=[openCharacter,lowObject,prize " + prize.nameLabel.text + "]", again);
				Assert.Contains("state=TITLE", run.Do("tap"));
			}
		}

		[Fact]
		public void VideoOnGameOverAddsTheBonus()
		{
			using (GameRun run = new GameRun())
			{
				Assert.Contains("earnPrizeMenu", run.Die());
				Assert.DoesNotContain("earnPrizeMenu", run.Do("click GameManager.ShowUnityAds"));
				Assert.Equal(GameManager.instance.movieAdsBonus, RecordManager.instance.coin);
			}
		}

		[Fact]
		public void DrawFollowsTheWeightsFromIndex2()
		{
			using (GameRun run = new GameRun())
			{
				BonusCharacter prize = GameManager.instance.openCharacter.GetComponent<BonusCharacter>();
				// Indices 2 and 3 weigh 30 and 70, so 2000 draws should give index 2 about 600
				// times; 500 to 700 is the allowed spread.
				prize.characterSpawnRatio = new int[] { 50, 50, 30, 70 }; // the weights of 0 and 1 must count for nothing
				prize.gameObject.SetActive(true);
				run.Do("wait 0.1");
				MethodInfo draw = typeof(BonusCharacter).GetMethod("GetRandomCharacter", BindingFlags.Instance | BindingFlags.NonPublic);
				int[] counts = new int[4];
				for (int i = 0; i < 2000; i++)
					counts[(int)draw.Invoke(prize, null)]++;
				Assert.Equal(0, counts[0] + counts[1]);
				Assert.InRange(counts[2], 500, 700);
			}
		}
	}
}

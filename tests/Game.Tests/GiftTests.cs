using System;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

namespace Game.Tests
{
	public class GiftTests
	{
		static void AssertNotificationIn(int minutes)
		{
			DateTime fire = NPBinding.NotificationService.Scheduled[NPBinding.NotificationService.Scheduled.Count - 1].FireDate;
			Assert.InRange((fire - DateTime.Now).TotalMinutes, minutes - 0.2, minutes);
		}

		[Fact]
		public void DueGiftAddsCoinsAndTheNextOneWaits3Minutes()
		{
			using (GameRun run = new GameRun())
			{
				Assert.Contains("freeGiftMenu", run.Die());
				run.Do("click GameManager.FreeGift", "wait 2");
				int coin = RecordManager.instance.coin;
				Assert.True(coin >= 20 && coin <= 110 && coin % 10 == 0, "gift " + coin);
				// The box shakes about the place it was built at and comes back to it.
				Assert.Equal(Vector3.zero, GameManager.instance.openBox.transform.localPosition);
				AssertNotificationIn(3);
				Assert.Contains("state=TITLE", run.Do("tap"));
				Assert.Contains("freeGiftWaitMenu,", run.Die());
				Assert.Contains("\"Free Gift in 3m\"", run.Do("state"));
			}
		}

		// After the n-th gift the next one waits gap[n] (0, 3, 6, 30, 60, 180, 360; the last repeats), counted
		// from the gift, and the notification fires then; the menu says "Nm" up to 60 minutes, "H:MM" above.
		[Theory]
		[InlineData(3, "Free Gift in 60m", 60)]
		[InlineData(4, "Free Gift in 3:00", 180)]
		[InlineData(9, "Free Gift in 6:00", 360)]
		public void NextGiftWaitsTheNextGap(int taken, string label, int minutes)
		{
			using (GameRun run = new GameRun())
			{
				// Precondition: `taken` gifts were taken, the last one long ago (waiting would take hours).
				RecordManager.instance.freeGiftIndex = taken - 1;
				RecordManager.instance.NextFreeGiftTime(-1000);
				Assert.Contains("freeGiftMenu", run.Die());
				run.Do("click GameManager.FreeGift", "wait 2", "tap");
				AssertNotificationIn(minutes);
				Assert.Contains("\"" + label + "\"", run.Die());
			}
		}
	}
}

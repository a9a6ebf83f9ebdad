/*
 * Drives the title and game-over menus through GameRun commands. Some tests set the review
 * thresholds on GameManager.instance after the session is built, so the scene's values are
 * overridden only for that run. The tests of what is remembered open a second GameRun on the same
 * prefs file and check the state it starts in.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MenuTests
	{
		[Fact]
		public void LeaderboardAndAchievementsScreensOpen()
		{
			using (GameRun run = new GameRun())
			{
				run.Die();
				run.Do("click GameManager.ShowRank", "click GameManager.ShowAchievement");
				Assert.Contains("Leaderboard leaderboard_best (WEEK): 1", run.Output);
				// This checks only the start of the printed achievements line.
				Assert.Contains("Achievements: achievement_10=1, achievement_50=1", run.Output);
			}
		}

		[Fact]
		public void GameOverShareSendsTheScore()
		{
			using (GameRun run = new GameRun())
			{
				Assert.Contains("state=DEAD", run.Die());
				run.Do("click GameManager.ShowShareBox");
				// The share text continues with a link after the score.
				Assert.Contains("Share: My top is 1 ", run.Output);
			}
		}

		[Fact]
		public void ReviewPanelShowsAfterDeathsAndOpensTheStore()
		{
			string prefs;
			using (GameRun run = new GameRun())
			{
				// The scene asks for 20 deaths and 600 s; two deaths and no wait keep the test short.
				GameManager.instance.reviewShowTime = 0;
				GameManager.instance.reviewDeadCount = 2;
				// One death is below the count of 2, so there is no panel yet; the second death
				// brings it.
				Assert.DoesNotContain("reviewPanel", run.Die());
				run.Do("esc");
				Assert.Contains("reviewPanel", run.Die());
				Assert.DoesNotContain("reviewPanel", run.Do("click GameManager.ReviewCancel"));
				// ReviewActive reopens the panel from the title, and ReviewGame opens the store.
				run.Do("esc", "click GameManager.ReviewActive");
				string status = run.Do("click GameManager.ReviewGame");
				Assert.Equal("market://details?id=com.valbezo.brickyraider", run.session.lastURL);
				Assert.DoesNotContain("reviewPanel", status);
				Assert.DoesNotContain("reviewButton", status);
				prefs = run.prefsFile;
			}
			// A new session on the same records file still hides the button, so the written review
			// is saved.
			using (GameRun again = new GameRun(prefs))
				Assert.DoesNotContain("reviewButton", again.Do("state"));
		}

		[Fact]
		public void ReviewWaitsForItsTimeAndEndsOnceWritten()
		{
			using (GameRun run = new GameRun())
			{
				GameManager.instance.reviewShowTime = 1000;
				GameManager.instance.reviewDeadCount = 1;
				// With 1000 s required, the panel stays hidden although the single death reaches
				// the count.
				Assert.DoesNotContain("reviewPanel", run.Die());
				GameManager.instance.reviewShowTime = 0;
				// Once the review is written, a later death shows no panel even when time and
				// count allow it.
				run.Do("esc", "click GameManager.ReviewActive", "click GameManager.ReviewGame");
				Assert.DoesNotContain("reviewPanel", run.Die());
			}
		}

		[Fact]
		public void EscapeOnTheTitleOpensTheQuitPanelAndQuitEnds()
		{
			using (GameRun run = new GameRun())
			{
				Assert.Contains("quitPanel", run.Do("esc"));
				Assert.DoesNotContain("quitPanel", run.Do("click GameManager.QuitCancel"));
				run.Do("click GameManager.QuitGame");
				// QuitGame marks the session as ended.
				Assert.True(run.session.ended);
			}
		}

		[Fact]
		public void EscapeClosesAnOpenReviewPanelFirst()
		{
			using (GameRun run = new GameRun())
			{
				// On the title, Escape closes the open review panel instead of opening the quit
				// panel.
				string status = run.Do("click GameManager.ReviewActive", "esc");
				Assert.DoesNotContain("reviewPanel", status);
				Assert.DoesNotContain("quitPanel", status);
				Assert.DoesNotContain("quitPanel", run.Do("esc", "esc"));
				// On the game-over menu too: the first Escape closes the panel, the next one replays.
				GameManager.instance.reviewShowTime = 0;
				GameManager.instance.reviewDeadCount = 1;
				Assert.Contains("reviewPanel", run.Die());
				// The first Escape only closes the panel, so the state is still DEAD.
				Assert.Contains("state=DEAD", run.Do("esc"));
				Assert.Contains("state=TITLE", run.Do("esc"));
			}
		}

		[Fact]
		public void PerformanceToggleSwapsObjectsAndShadowsAndIsRemembered()
		{
			string prefs;
			using (GameRun run = new GameRun())
			{
				// A fresh records file starts in the low setting.
				Assert.Contains("lowObject", run.Do("state"));
				Assert.Contains("highObject", run.Do("click GameManager.PerformanceChange"));
				// The high setting turns on hard shadows; the low one turns them off.
				Assert.Equal(LightShadows.Hard, GameManager.instance.directionalLight.shadows);
				prefs = run.prefsFile;
			}
			using (GameRun again = new GameRun(prefs))
			{
				Assert.Contains("highObject", again.Do("state"));
				Assert.Equal(LightShadows.Hard, GameManager.instance.directionalLight.shadows);
				Assert.Contains("lowObject", again.Do("click GameManager.PerformanceChange"));
				Assert.Equal(LightShadows.None, GameManager.instance.directionalLight.shadows);
			}
		}
	}
}

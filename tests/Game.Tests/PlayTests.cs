using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class PlayTests
	{
		static Transform P { get { return Player.instance.transform; } }

		// A records file with a best score, so that no tutorial block is laid.
		static string Best(int best)
		{
			string file = Path.GetTempFileName();
			File.WriteAllText(file, "bestscore\t" + best + "\n");
			return file;
		}

		static List<LineBlock> Laid()
		{
			return (List<LineBlock>)typeof(LineBlockManagerNew).GetField("listObject", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(LineBlockManagerNew.instance);
		}

		// The course is shuffled, so tests that need a given hazard use its parked template (z -100 on).
		static Transform Template(string name)
		{
			return Array.Find(LineBlockManagerNew.instance.normalLines, g => g.name == name).transform;
		}

		[Fact]
		public void TapStartsARun()
		{
			using (GameRun run = new GameRun())
			{
				Assert.False(GoogleMobileAdsManager.instance.IsReady());
				string status = run.Do("tap", "wait 1");
				Assert.Contains("state=PLAYGAME", status);
				Assert.Contains("menus=[pauseButton,", status);
				GameManager gm = GameManager.instance;
				Assert.Equal(gm.scoreLabelMove.targetPos.position, gm.scoreLabelMove.transform.position);
				Assert.Same(SoundManager.instance.musics[1], SoundManager.instance.mainAudio.clip);
				Assert.True(GoogleMobileAdsManager.instance.IsReady());
			}
		}

		[Fact]
		public void SwipesAndTapsMoveOneCell()
		{
			using (GameRun run = new GameRun())
			{
				// The tap that starts the run is also read as a forward move.
				Assert.Contains("player=(3,-0.25,-3)", run.Do("tap", "wait 0.5"));
				Assert.Contains("player=(4,-0.25,-3)", run.Do("swipe right", "wait 0.5"));
				Assert.Contains("player=(3,-0.25,-3)", run.Do("swipe left", "wait 0.5"));
				Assert.Contains("player=(3,-0.25,-4)", run.Do("swipe back", "wait 0.5"));
				Assert.Contains("player=(3,-0.25,-3)", run.Do("swipe front", "wait 0.5"));
				Assert.Contains("player=(3,-0.25,-2)", run.Do("tap", "wait 0.5"));
				Assert.Contains("player=(3,-0.25,-1)", run.Do("drag 0 -20", "wait 0.5"));
				run.Do("swipe right", "tap", "swipe left");
				Assert.True(P.position.x > 3 && P.position.x < 4 && P.position.z == -1);
				Assert.Contains("player=(3,-0.25,0)", run.Do("wait 1.2"));

				// block_pit_thorn row 1 has pillars at x 1 and 5.
				Transform block = Template("block_pit_thorn");
				P.position = block.position + new Vector3(1, -0.25f, 0);
				run.Do("tap", "wait 0.5");
				Assert.Equal(block.position + new Vector3(1, -0.25f, 0), P.position);

				// block_water_floor row 3: one raft to and fro over water; jump on when it is ahead.
				block = Template("block_water_floor");
				Transform raft = block.GetComponentInChildren<MoveFloorPingPongPack>().moveObject;
				P.position = block.position + new Vector3(3, -0.25f, 2);
				for (int i = 0; i < 200 && Mathf.Abs(raft.position.x - 3) > 0.2f; i++)
					run.Do("wait 0.05");
				run.Do("tap", "wait 0.4");
				Assert.Same(raft, P.parent);
				float x = P.position.x;
				Assert.Contains("state=PLAYGAME", run.Do("wait 0.3"));
				Assert.NotEqual(x, P.position.x, 1);
				Assert.Equal(raft.position.x, P.position.x, 3);
			}
		}

		[Fact]
		public void FurthestRowScoresAndTheCourseMovesOn()
		{
			using (GameRun run = new GameRun(Best(2)))
			{
				LineBlock start = Laid()[0];
				Assert.Equal(14, LineBlockManagerNew.instance.lastLineIndex);
				string status = run.Do("tap", "wait 0.4", "tap", "wait 0.4", "tap", "wait 0.4", "swipe back", "wait 0.4", "tap", "tap", "wait 1");
				Assert.Contains("player=(3,-0.25,0) score=4 best=4", status);
				Assert.True(RecordManager.instance.bestScoreObj.activeSelf);
				// The first landing laid a main block (with a coin) after the two the title laid.
				Assert.Equal(21, LineBlockManagerNew.instance.lastLineIndex);
				Assert.True(Laid()[3].coin.gameObject.activeSelf);

				// The blocks ahead are random, so the player is set on row 6 of the first main block
				// (no block has a hazard at x 3 there); the next jump lands 15 rows past the start block.
				P.position = new Vector3(3, -0.25f, 6);
				Assert.Contains("player=(3,-0.25,7) score=11 best=11", run.Do("tap", "wait 0.5"));
				Assert.False(start.gameObject.activeSelf);
				Assert.NotSame(start, Laid()[0]);
				Assert.Equal(22, LineBlockManagerNew.instance.lastLineIndex);
				Assert.False(Laid()[Laid().Count - 1].coin.gameObject.activeSelf);
			}
		}

		[Fact]
		public void ReplayReturnsToTheTitleWithAFreshCourse()
		{
			using (GameRun run = new GameRun(Best(5)))
			{
				foreach (string replay in new[] { "esc", "click GameManager.ReplayGame" })
				{
					// The moves still queued at the last death are not made in the new run.
					Assert.Contains("player=(3,-0.25,-3)", run.Do("tap", "wait 0.5"));
					Assert.True(LineBlockManagerNew.instance.lastLineIndex > 14);
					// Four cells left leaves the lanes; the two after them are still queued.
					Assert.Contains("menus=[gameOverMenu,", run.Do("swipe left", "swipe left", "swipe left", "swipe left", "swipe left", "swipe left", "wait 4.5"));
					string status = run.Do(replay);
					Assert.Contains("state=TITLE pause=PLAY player=(3,-0.25,-4) score=0", status);
					Assert.Contains("menus=[tapToPlayObject,titleObject,", status);
					Assert.DoesNotContain("gameOverMenu", status);
					Assert.Equal(14, LineBlockManagerNew.instance.lastLineIndex);
					Assert.Equal(-8, Laid()[0].transform.position.z);
				}
			}
		}

		[Fact]
		public void PauseStopsTimeUntilACountdown()
		{
			using (GameRun run = new GameRun())
			{
				run.Do("tap", "wait 0.1");
				foreach (string resume in new[] { "tap", "esc" })
				{
					Vector3 p = P.position;
					Assert.Contains("pause=PAUSE", run.Do("click GameManager.PauseGame", "wait 1"));
					Assert.Equal(0f, Time.timeScale);
					Assert.Equal(p, P.position);
					Assert.Contains("tapToPlayOnGame", run.Do("state"));
					Assert.Contains("pause=RESUME_ING", run.Do(resume));
					Assert.Contains("resumeCount number_03", run.Do("wait 0.5"));
					Assert.Contains("resumeCount number_02", run.Do("wait 1"));
					Assert.Contains("resumeCount number_01", run.Do("wait 1"));
					Assert.Equal(p, P.position);
					Assert.DoesNotContain("resumeCount", run.Do("wait 0.6"));
					Assert.Contains("pause=PLAY", run.Do("state"));
					Assert.Equal(1f, Time.timeScale);
				}
				Assert.Contains("player=(3,-0.25,-3)", run.Do("wait 0.5"));
			}
		}

		// Player.Update's swipe rules (720x1280 screen): a sideways move needs x to dominate and to
		// pass the 1 px gap; back needs a drag down of more than 32 px; anything else is forward.
		[Theory]
		[InlineData(1, 0, 0, 1)]        // x dominates but is within the gap
		[InlineData(150, -100, 1, 0)]   // x dominates a diagonal
		[InlineData(-40, -40, 0, -1)]   // a tie is not sideways; down past 32 px is back
		[InlineData(0, -32, 0, 1)]      // down by exactly 32 px is not back
		public void SwipeRules(int dx, int dy, int right, int front)
		{
			using (GameRun run = new GameRun())
			{
				run.Do("tap", "wait 0.5");
				run.Do("drag " + dx + " " + dy, "wait 0.5");
				Assert.Equal(new Vector3(3 + right, -0.25f, -3 + front), P.position);
			}
		}
	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

namespace Game.Tests
{
	public class DeathTests
	{
		/// <summary>The death sounds played (dead_* clips and the spears' sfx_0) while the commands run.</summary>
		static List<string> DeathSounds(GameRun run, params string[] commands)
		{
			List<string> played = new List<string>();
			// Every other clip, such as coin or step sounds, is ignored, so the result holds death
			// sounds alone.
			Action<AudioSource, AudioClip> heard = (source, clip) => { if (clip.name.StartsWith("dead_") || clip.name == "sfx_0") played.Add(clip.name); };
			AudioSource.Played += heard;
			// The finally removes the handler even when a command throws. Played is static, so a
			// handler left behind would keep filling this list during later tests.
			try { run.Do(commands); }
			finally { AudioSource.Played -= heard; }
			return played;
		}

		/// <summary>The death effects showing: PlayerDeadParticle's pieces and the spears.</summary>
		static string Effects()
		{
			// The order is the particles, then destroyParticle, then the spears. Expected strings
			// such as "DestroyParticle1,Spear0,Spear1,Spear2" depend on this order.
			IEnumerable<GameObject> all = PlayerDeadParticle.instance.particles.Concat(PlayerDeadParticle.instance.destroyParticle)
				.Concat(Player.instance.sd.spearSet.spears.Select(t => t.gameObject));
			return string.Join(",", all.Where(g => g.activeSelf).Select(g => g.name));
		}

		[Fact]
		public void DeathShowsGameOverReportsTheScoreAndEverySecondOneTheInterstitial()
		{
			using (GameRun run = new GameRun())
			{
				// The tap starts the run and four left swipes take the player past the leftmost
				// lane; the 2 seconds let the death happen.
				string[] leaveLanes = { "tap", "swipe left", "swipe left", "swipe left", "swipe left", "wait 2" };
				Assert.Equal(new[] { "dead_0" }, DeathSounds(run, leaveLanes));
				Assert.Equal("DestroyParticle1", Effects());
				Assert.False(Player.instance.body.activeSelf);
				string status = run.Do("state");
				Assert.Contains("state=WAITFORDEAD", status);
				// Right after the death the game waits before it opens the game-over menu.
				Assert.DoesNotContain("gameOverMenu", status);

				status = run.Do("wait 3");
				Assert.Contains("state=DEAD", status);
				Assert.Contains("menus=[gameOverMenu,freeGiftMenu,", status);
				Assert.Equal(1, NPBinding.GameServices.Scores["leaderboard_best"]);
				Assert.Equal(new[] { 1, 1, 1, 1, 1 }, new[] { 10, 50, 100, 200, 500 }.Select(n => NPBinding.GameServices.Progress["achievement_" + n]));

				// This counts over all the output printed since the run began, so the number only
				// grows.
				Func<int> interstitials = () => Regex.Matches(run.Output, "interstitial .* shown").Count;
				Assert.Equal(1, interstitials());
				run.Do("esc");
				// Second death, followed by Escape back to the title: no new interstitial.
				run.Do(leaveLanes.Concat(new[] { "wait 3", "esc" }).ToArray());
				Assert.Equal(1, interstitials());
				// Third death: the second interstitial. They show on deaths 1 and 3.
				run.Do(leaveLanes.Concat(new[] { "wait 3" }).ToArray());
				Assert.Equal(2, interstitials());
			}
		}

		/// <summary>
		/// Each hazard kills with its style's sound and effect. The course is shuffled, so a copy of the
		/// block holding the hazard is laid ahead of the course at z 40 and the player is put there (set
		/// directly); then the player moves into the hazard or waits for it.
		/// </summary>
		[Theory]
		[InlineData("spears", null, 0, 0, "swipe back,swipe back,swipe back,wait 1", "sfx_0", "DestroyParticle1,Spear0,Spear1,Spear2")]
		[InlineData("pit", "block_pit_thorn", 2, 1, "tap,wait 1", "dead_2", "DestroyParticle1")]
		[InlineData("water", "block_water_floor", 1, 4, "tap,wait 1", "dead_2", "Particle0")]
		[InlineData("magma", "block_magma_saw", 0, 0, "tap,wait 1", "dead_1", "Particle1")]
		[InlineData("saw", "block_magma_saw", 3, 3, "wait 6", "dead_0", "DestroyParticle1")]
		[InlineData("thorn", "block_pit_thorn", 2, 4, "wait 4", "dead_0", "DestroyParticle1")]
		[InlineData("rat trap", "block_pit_thorn", 2, 6, "wait 4", "dead_0", "DestroyParticle1")]
		[InlineData("train", "block_train_stone", 3, 2, "wait 8", "dead_0", "DestroyParticle1")]
		[InlineData("stone", "block_train_stone", 3, 4, "wait 6", "dead_0", "DestroyParticle1")]
		[InlineData("fireball", "block_fireball", 3, 1, "wait 5", "dead_0", "Particle2")]
		public void EachHazardKillsWithItsOwnSoundAndEffect(string hazard, string block, float x, int row, string commands, string sound, string effect)
		{
			using (GameRun run = new GameRun())
			{
				// The run is started before the block is placed, so the player already moves when
				// it is put at z 40.
				run.Do("tap", "wait 0.5");
				if (block != null)
				{
					// First throws when no normal line has that name, so a renamed block fails
					// here.
					GameObject copy = Spawner.Spawn(LineBlockManagerNew.instance.normalLines.First(l => l.name == block));
					copy.GetComponent<LineBlock>().Init(40, false);
					// Each row of the block is one unit further along z, so the player stands on
					// the hazard's row.
					Player.instance.transform.position = new Vector3(x, -0.25f, 40 + row);
				}
				// Exactly one sound must play: a second death sound, or none, fails the test.
				Assert.Equal(new[] { sound }, DeathSounds(run, commands.Split(',')));
				Assert.True(Player.instance.dead, hazard);
				Assert.Equal(effect, Effects());
			}
		}
	}
}

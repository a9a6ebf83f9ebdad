using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SoundTests
	{
		[Fact]
		public void EachEventPlaysItsClip()
		{
			List<string> played = new List<string>();
			Action<AudioSource, AudioClip> heard = (source, clip) => played.Add(clip.name);
			AudioSource.Played += heard;
			try
			{
				using (GameRun run = new GameRun())
				{
					Assert.Equal("music_0", played.Last(n => n.StartsWith("music_")));

					// The second character, picked in the shop, has its own music and jump.
					run.Do("click GameManager.OpenShop", "click ShopMenu.RightButton", "click ShopMenu.UpdateCharacter", "tap", "wait 0.5");
					Assert.Equal("music_2", played.Last(n => n.StartsWith("music_")));
					Assert.Equal(new[] { "jump_1" }, played.Where(n => n.StartsWith("jump_")));

					// Traps are heard from 5 rows behind to 10 ahead of the player's row; the course is
					// shuffled, so copies of the trap blocks are laid beside the lanes there (set directly).
					played.Clear();
					int x = 20;
					foreach (string block in new[] { "block_pit_thorn", "block_magma_saw", "block_train_stone" })
					{
						LineBlock copy = Spawner.Spawn(LineBlockManagerNew.instance.normalLines.First(l => l.name == block)).GetComponent<LineBlock>();
						copy.Init(-3, false);
						copy.transform.position += Vector3.right * (x += 20);
					}
					run.Do("wait 6", "swipe left", "swipe left", "swipe left", "swipe left", "wait 2");
					Assert.Equal(new[] { "dead_0", "sfx_1", "sfx_2", "sfx_3", "sfx_4" }, played.Where(n => !n.StartsWith("jump_")).Distinct().OrderBy(n => n));
				}
			}
			finally { AudioSource.Played -= heard; }
		}
	}
}

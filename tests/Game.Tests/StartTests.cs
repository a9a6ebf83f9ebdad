/*
 * Checks what a fresh start sets up: the logo scene comes first, and level 1 shows the title. The
 * block templates load and the course is laid. The first character's music plays, notification
 * types are registered with none scheduled, and the banner appears between 4.8 and 5.2 seconds. A
 * second start from a prefs file with a best score lays the course without the tutorial.
 */
using System.IO;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

namespace Game.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartShowsTheTitle()
		{
			using (GameRun run = new GameRun())
			{
				string status = run.Do("state");
				Assert.StartsWith("scene 0: logo", run.Output);
				Assert.Equal(1, Application.loadedLevel);
				Assert.Contains("state=TITLE", status);
				Assert.Contains("menus=[tapToPlayObject,titleObject,", status);
				Assert.True(GameManager.instance.title.gameObject.activeSelf);

				// Pool and templates from the level files: 5 main blocks, 3 fillers.
				LineBlockManagerNew lines = LineBlockManagerNew.instance;
				Assert.True(Spawner.finishedSpawnerInit);
				Assert.Equal(5, lines.normalLines.Length);
				Assert.Equal(3, lines.filerLines.Length);
				// Course: start (8 rows from -8), tutorial (6, best is 0), two main blocks (7 each).
				Assert.Equal(20, lines.lastLineIndex);
				Assert.Equal(Vector3.down * 100, GameManager.instance.lastPosObject.position);

				SoundManager sound = SoundManager.instance;
				Assert.True(sound.mainAudio.isPlaying);
				Assert.Same(sound.musics[(int)CHARACTER.JONES], sound.mainAudio.clip);

				Assert.Equal(NotificationType.Badge | NotificationType.Sound | NotificationType.Alert, NPBinding.NotificationService.RegisteredTypes);
				Assert.Empty(NPBinding.NotificationService.Scheduled);

				run.Do("wait 4.8");
				Assert.False(GoogleMobileAdsManager.instance.createBanner);
				// The two waits bracket the banner's creation between 4.8 and 5.2 seconds.
				run.Do("wait 0.4");
				Assert.True(GoogleMobileAdsManager.instance.createBanner);
			}
			string prefs = Path.GetTempFileName();
			File.WriteAllText(prefs, "bestscore\t10\n");
			using (GameRun run = new GameRun(prefs))
			{
				Assert.Equal(new Vector3(3, 0, 6), GameManager.instance.lastPosObject.position);
				// Without the tutorial the course ends at -8 + 8 + 7 + 7 = 14.
				Assert.Equal(14, LineBlockManagerNew.instance.lastLineIndex);
			}
		}
	}
}

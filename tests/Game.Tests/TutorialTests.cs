using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class TutorialTests
	{
		/// <summary>The name of the laid block whose floor is under lane 3 of row z.</summary>
		static string BlockAt(float z)
		{
			RaycastHit hit;
			Assert.True(Physics.Raycast(new Ray(new Vector3(3, 3, z), Vector3.down), out hit, 10f, 1 << LayerMask.NameToLayer("Line")));
			return hit.transform.parent.name;
		}

		[Fact]
		public void FirstRunLaysTheTutorialWhosePromptsStopTimeUntilATap()
		{
			using (GameRun run = new GameRun())
			{
				Assert.Equal("start(Clone)", BlockAt(-1));
				Assert.Equal("tutorial(Clone)", BlockAt(0));

				// Five steps forward land on row 1 of the tutorial: the first prompt stops time.
				run.Do("tap", "wait 0.5", "tap", "wait 0.5", "tap", "wait 0.5", "tap", "wait 0.5", "tap", "wait 1");
				Assert.Equal(0f, Time.timeScale);
				Assert.Contains("player=(3,-0.25,1) score=5 best=5 coins=c0 menus=[pauseButton,lowObject,tuto1]", run.Do("wait 1"));

				// A tap closes it and steps on; row 3 holds the second prompt.
				Assert.Contains("player=(3,-0.25,2) score=6 best=6 coins=c0 menus=[pauseButton,lowObject]", run.Do("tap", "wait 0.5"));
				Assert.Equal(1f, Time.timeScale);
				Assert.Contains("menus=[pauseButton,lowObject,tuto2]", run.Do("tap", "wait 1"));
				Assert.Equal(0f, Time.timeScale);

				// Row 5 holds the third, which saves the tutorial.
				Assert.False(PlayerPrefs.HasKey("tuto"));
				Assert.Contains("player=(3,-0.25,5)", run.Do("tap", "wait 0.5", "tap", "wait 0.5"));
				Assert.Equal(1f, Time.timeScale);
				Assert.True(PlayerPrefs.HasKey("tuto"));

				// With a best score the next course goes from the start block straight to a main block.
				run.Do("swipe left", "swipe left", "swipe left", "swipe left", "wait 5", "esc");
				Assert.StartsWith("block_", BlockAt(0));
			}
		}
	}
}

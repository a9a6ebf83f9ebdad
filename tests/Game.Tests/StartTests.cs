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
				Assert.Contains("state=TITLE", status);
				Assert.Contains("titleObject", status);
			}
		}
	}
}

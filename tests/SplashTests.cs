/*
 * Checks that the Splash scene stays loaded just under 1.5 seconds and becomes Title at 1.5.
 */
using Xunit;

// スタンドインは静的な状態を持つので、テストは一つずつ走らせる
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SplashTests {

	[Fact]
	public void TitleLoadsAfterOnePointFiveSeconds() {
		Host host = new Host(null);
		host.LoadScene("Splash");
		host.Wait(1.48f);
		Assert.Equal("Splash", host.sceneName);
		// Adding 0.02 brings the total wait to exactly 1.5 seconds, the switch point.
		host.Wait(0.02f);
		Assert.Equal("Title", host.sceneName);
	}
}

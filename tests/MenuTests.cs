/*
 * Tests of the Intro, Info, Tips and End scenes, driven through Play.Start with chosen prefs.
 * Screen tokens check which page or alert is up. For a scene change, the test waits 0.5 s (25
 * frames) and then reads Host.sceneName, because SceneManager.LoadScene only records a request
 * that Host.Frame carries out.
 */
using UnityEngine;
using Xunit;

// Intro、Info、Tips、Endの各画面
public class MenuTests {

	/// <summary>
	/// Taps at three different x positions page forward, page back and skip. Skipping ends in a
	/// request for Main.
	/// </summary>
	[Fact]
	public void IntroPagesForwardBackAndSkipsToMain() {
		Host host = Play.Start("Intro");
		Play.Shows(host, "BASE=Intro/INTRO1");
		host.Tap(300, 270);
		Play.Shows(host, "BASE=Intro/INTRO2");
		host.Tap(100, 270);
		Play.Shows(host, "BASE=Intro/INTRO1");
		host.Tap(480, 270);
		host.Wait(0.5f);
		Assert.Equal("Main", host.sceneName);
	}

	/// <summary>
	/// From Info in Japanese, the seven INTROJ pages are expected in order, one per tap. After the
	/// last page the scene returns to Info, and FROMINFO is reset to "False".
	/// </summary>
	[Fact]
	public void IntroFromInfoShowsJapanesePagesAndReturnsToInfoAfterTheLast() {
		Host host = Play.Start("Info", "JAPANMODE=True");
		host.Tap(300, 700);
		host.Wait(0.5f);
		for(int page = 1; page <= 7; page++) {
			Play.Shows(host, "BASE=Intro/INTROJ" + page);
			host.Tap(300, 270);
		}
		host.Wait(0.5f);
		Assert.Equal("Info", host.sceneName);
		Assert.Equal("False", PlayerPrefs.GetString("FROMINFO"));
	}

	/// <summary>
	/// The chosen language is expected to be stored at once as JAPANMODE "True". The reset alert
	/// afterwards uses the _J images.
	/// </summary>
	[Fact]
	public void InfoLanguageChoiceIsSavedAndUsed() {
		Host host = Play.Start("Info");
		host.Tap(300, 540);
		Play.Shows(host, "BASE=ETC/SELECTLANGUAGE");
		host.Tap(300, 650);
		Assert.Equal("True", PlayerPrefs.GetString("JAPANMODE"));
		host.Wait(0.5f);
		host.Tap(300, 850);
		Play.Shows(host, "alert=ETC/RESET_J", "leftButton=ETC/YES_J", "rightButton=ETC/NO_J");
	}

	/// <summary>
	/// Credits lead to the donation page and back. The return button is expected to restore the
	/// info list without leaving the scene.
	/// </summary>
	[Fact]
	public void InfoCreditsLeadToDonationAndBack() {
		Host host = Play.Start("Info");
		host.Tap(300, 380);
		Play.Shows(host, "BASE=ETC/CREDITS");
		host.Tap(300, 280);
		Play.Shows(host, "BASE=ETC/DONATION");
		host.Tap(300, 850);
		Play.Shows(host, "BASE=ETC/CREDITS");
		host.Press("returnButton");
		Play.Shows(host, "BASE=ETC/INFOLIST");
		Assert.Equal("Info", host.sceneName);
	}

	/// <summary>
	/// No closes the reset alert. Yes is expected to zero CHAPTERNUM and request Title. LoadScene
	/// builds no objects for Title, so only the name can be checked.
	/// </summary>
	[Fact]
	public void InfoResetAsksThenNoReturnsAndYesClearsTheChapter() {
		Host host = Play.Start("Info", "CHAPTERNUM=1");
		host.Tap(300, 850);
		Play.Shows(host, "alert=ETC/RESET", "leftButton=ETC/YES", "rightButton=ETC/NO");
		host.Press("rightButton");
		Play.Hides(host, "alert=ETC/RESET", "leftButton", "rightButton");
		host.Wait(0.5f);
		host.Tap(300, 850);
		host.Press("leftButton");
		host.Wait(0.5f);
		Assert.Equal("Title", host.sceneName);
		Assert.Equal(0, PlayerPrefs.GetInt("CHAPTERNUM"));
	}

	/// <summary>
	/// Going home with CHAPTERNUM 2 is expected to store 0.
	/// </summary>
	[Fact]
	public void InfoHomeGoesToTitleAndAClearedChapterBackToZero() {
		Host host = Play.Start("Info", "CHAPTERNUM=2");
		host.Press("homeButton");
		host.Wait(0.5f);
		Assert.Equal("Title", host.sceneName);
		Assert.Equal(0, PlayerPrefs.GetInt("CHAPTERNUM"));
	}

	/// <summary>
	/// Return goes to Main while chapter 1 is running, and to End once chapter 2 is stored.
	/// </summary>
	[Theory]
	[InlineData(1, "Main")]
	[InlineData(2, "End")]
	public void InfoReturnGoesToMainOrToEndOnceCleared(int chapter, string scene) {
		Host host = Play.Start("Info", "CHAPTERNUM=" + chapter, "DIRECTION=IN", "SCENE=BLANK");
		host.Press("returnButton");
		host.Wait(0.5f);
		Assert.Equal(scene, host.sceneName);
	}

	/// <summary>
	/// Tips opens on TIPS0. A tap shows the tip chosen by TIPSNUM, and a tap in the corner requests
	/// Main.
	/// </summary>
	[Fact]
	public void TipsShowsTheChosenTipThenItsCornerReturnsToMain() {
		Host host = Play.Start("Tips", "TIPSNUM=93");
		Play.Shows(host, "BASE=Tips/TIPS0", "returnButton");
		host.Tap(300, 500);
		Play.Shows(host, "BASE=Tips/TIPS93");
		host.Tap(550, 950);
		host.Wait(0.5f);
		Assert.Equal("Main", host.sceneName);
	}

	[Fact]
	public void TipsReturnButtonGoesToMain() {
		Host host = Play.Start("Tips", "TIPSNUM=93");
		host.Press("returnButton");
		host.Wait(0.5f);
		Assert.Equal("Main", host.sceneName);
	}

	[Fact]
	public void EndSavesTheClearFadesInThankYouThenLeadsToInfo() {
		Host host = Play.Start("End", "CHAPTERNUM=1", "JAPANMODE=True");
		Assert.Equal(2, PlayerPrefs.GetInt("CHAPTERNUM"));
		Assert.Equal("True", PlayerPrefs.GetString("CLEAREDFLAG"));
		host.Wait(7f);
		Play.Hides(host, "thankYou=ETC/ENDSCENE_DIMANCHE_J", "informationButton");
		host.Wait(2f);
		Play.Shows(host, "thankYou=ETC/ENDSCENE_DIMANCHE_J");
		Play.Hides(host, "informationButton");
		host.Wait(2.1f);
		Play.Shows(host, "copyRight=ETC/COPYRIGHT", "informationButton");
		host.Press("informationButton");
		host.Wait(0.5f);
		Assert.Equal("Info", host.sceneName);
	}

	/// <summary>
	/// With FROMINFO set, everything shows at once. After eight 1.5 s steps the first frame is
	/// expected again, and one step later the second.
	/// </summary>
	[Fact]
	public void EndBackFromInfoShowsAtOnceAndLoopsItsFrames() {
		Host host = Play.Start("End", "CHAPTERNUM=2", "FROMINFO=True");
		Play.Shows(host, "thankYou=ETC/ENDSCENE_DIMANCHE1", "copyRight=ETC/COPYRIGHT", "informationButton");
		host.Wait(1.5f * 8);
		Play.Shows(host, "thankYou=ETC/ENDSCENE_DIMANCHE1");
		host.Wait(1.5f);
		Play.Shows(host, "thankYou=ETC/ENDSCENE_DIMANCHE2");
		Assert.Equal("False", PlayerPrefs.GetString("FROMINFO"));
	}
}

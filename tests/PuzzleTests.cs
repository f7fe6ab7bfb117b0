/*
 * Tests of the puzzles. Each test continues a game at a chosen direction and scene with progress
 * prefs, taps out a sequence at fixed screen points, waits for the result, and checks the view and
 * the saved flag. A Host built by Continue gets fresh in-memory prefs and unloads the previous
 * scene, so one test can run several games in turn.
 */
using UnityEngine;
using Xunit;

// 謎解き（はしご、リール、コクピットの明かり、檻、コンソール）と、それを支える決まり
public class PuzzleTests {

	// はしごのパネル 1..4
	static readonly int[] ladder = { 0, 90, 230, 370, 510 };

	static void Ladder(Host host, params int[] panels) {
		foreach(int panel in panels) {
			host.Tap(ladder[panel], 660);
		}
	}

	/// <summary>
	/// The eight-panel sequence is followed by 5 s (250 frames) before the open view and
	/// LADDERGIMMICK are checked.
	/// </summary>
	[Fact]
	public void LadderOpensAfter34213241() {
		Host host = Play.Continue("IS", "BLANK");
		host.Tap(60, 600);
		Play.Shows(host, "base=CloseUp/LADDERPUZZLE");
		Ladder(host, 3, 4, 2, 1, 3, 2, 4, 1);
		host.Wait(5f);
		Play.Shows(host, "base=Room/IE_OPEN");
		Assert.Equal("True", PlayerPrefs.GetString("LADDERGIMMICK"));
	}

	/// <summary>
	/// The reel overlays are expected to start at 2, 3, 1 and 0. After six taps and 2.1 s, the door
	/// is open with the log, and a further tap puts the log in box 1.
	/// </summary>
	[Fact]
	public void ReelsAt3230OpenTheDoorWithTheLog() {
		Host host = Play.Continue("AN", "REELMACHINE");
		Play.Shows(host, "overLay2=CloseUp/R1_DIM_2", "overLay3=CloseUp/R2_DIM_3", "overLay4=CloseUp/R3_DIM_1", "overLay5=CloseUp/R4_DIM_0");
		Play.Taps(host, 165, 780, 435, 780, 435, 780, 435, 780, 165, 510, 165, 510);
		host.Wait(2.1f);
		Play.Shows(host, "base=CloseUp/REELDOOR_OPEN_LOG");
		Assert.Equal("True", PlayerPrefs.GetString("REELGIMMICK"));
		host.Tap(300, 600);
		Play.Shows(host, "itemBoxImage1=ItemSmall/LOG");
	}

	/// <summary>
	/// Taps are made at three views, with a right turn between them. After 2.1 s the switch is
	/// expected open with the match, and LIGHTGIMMICK is saved.
	/// </summary>
	[Fact]
	public void CockpitLightsSixSevenAndTenOpenTheSwitch() {
		Host host = Play.Continue("JW", "BLANK", "LADDERGIMMICK=True", "HATCHLOCK=False");
		host.Tap(300, 665);
		Play.Shows(host, "base=Room/JW_DK", "overLay1=Room/COCKPIT_LT1", "overLay6=Room/COCKPIT_LT6");
		Play.Taps(host, 245, 770, 355, 770, 570, 850);
		host.Press("turnRightButton");
		Play.Taps(host, 355, 770, 475, 790, 570, 850);
		host.Press("turnRightButton");
		Play.Taps(host, 355, 770, 475, 790, 570, 850);
		host.Wait(2.1f);
		Play.Shows(host, "base=Room/JW_OPEN_MATCH");
		Assert.Equal("True", PlayerPrefs.GetString("LIGHTGIMMICK"));
		host.Tap(300, 665);
		host.Tap(300, 575);
		Play.Shows(host, "itemBoxImage1=ItemSmall/MATCH");
	}

	/// <summary>
	/// After six taps alternating between two x positions, the cage opens and CAGELOCK is saved as
	/// "False".
	/// </summary>
	[Fact]
	public void CageOpensAfterLRRLLR() {
		Host host = Play.Continue("IE", "BLANK", "SMOKEGIMMICK=True");
		host.Tap(565, 700);
		host.Tap(390, 555);
		Play.Shows(host, "base=CloseUp/BIGCAGE");
		Play.Taps(host, 185, 855, 415, 855, 415, 855, 185, 855, 185, 855, 415, 855);
		host.Wait(2.1f);
		Play.Shows(host, "base=CloseUp/BIGCAGE_OPEN_BIRD");
		Assert.Equal("False", PlayerPrefs.GetString("CAGELOCK"));
		host.Tap(300, 600);
		Play.Shows(host, "itemBoxImage1=ItemSmall/BIRDS");
	}

	/// <summary>
	/// The birds are first placed on the chair. The console sequence and the lever tap then run,
	/// and within 20 s the End scene is expected, with LASTGIMMICK saved.
	/// </summary>
	[Fact]
	public void ConsoleWRRRBRAndTheLeverWithTheBirdsOnTheChairEndTheChapter() {
		Host host = Play.Continue("JS", "BLANK", "LADDERGIMMICK=True", "HATCHLOCK=False", "BIRDS=1");
		host.Press("itemBox1");
		host.Tap(300, 590);
		Play.Shows(host, "base=Room/JS_BIRDS");
		host.Press("turnLeftButton");
		host.Press("turnLeftButton");
		host.Tap(300, 600);
		Play.Taps(host, 200, 640, 310, 640, 310, 640, 310, 640, 90, 640, 310, 640, 480, 800);
		host.Wait(20f);
		Assert.Equal("End", host.sceneName);
		Assert.Equal("True", PlayerPrefs.GetString("LASTGIMMICK"));
	}

	/// <summary>
	/// Each of the four puzzles gets one wrong move in its sequence and is expected to stay closed.
	/// For the reels, a single turn is expected to be undone after leaving and coming back.
	/// </summary>
	[Fact]
	public void AWrongMoveResetsEachPuzzle() {
		Host host = Play.Continue("IS", "LADDERPUZZLE");
		Ladder(host, 3, 4, 2, 1, 4, 2, 4, 1);
		host.Wait(2f);
		Play.Shows(host, "base=CloseUp/LADDERPUZZLE");
		host = Play.Continue("IE", "BIGCAGE", "SMOKEGIMMICK=True");
		Play.Taps(host, 185, 855, 415, 855, 185, 855, 185, 855, 185, 855, 415, 855);
		host.Wait(2.1f);
		Play.Shows(host, "base=CloseUp/BIGCAGE");
		host = Play.Continue("JN", "CONSOLE", "BIRDS=7");
		Play.Taps(host, 200, 640, 310, 640, 310, 640, 90, 640, 310, 640, 310, 640, 480, 800);
		host.Wait(20f);
		Assert.Equal("Main", host.sceneName);
		host = Play.Continue("AN", "REELMACHINE");
		host.Tap(165, 780);
		host.Press("goBackButton");
		host.Tap(300, 500);
		Play.Shows(host, "overLay2=CloseUp/R1_DIM_2");
	}

	/// <summary>
	/// With BIRDS at 1, the console sequence does not end the chapter. A lone lever tap afterwards
	/// does not either, and the console view stays shown.
	/// </summary>
	[Fact]
	public void WithoutTheBirdsTheLeverDoesNotEndAndTheSequenceStartsAgain() {
		Host host = Play.Continue("JN", "CONSOLE", "BIRDS=1");
		Play.Taps(host, 200, 640, 310, 640, 310, 640, 310, 640, 90, 640, 310, 640, 480, 800);
		host.Wait(20f);
		Assert.Equal("Main", host.sceneName);
		host.Tap(480, 800);
		host.Wait(20f);
		Assert.Equal("Main", host.sceneName);
		Play.Shows(host, "base=CloseUp/CONSOLE");
	}

	/// <summary>
	/// Using the camera on the locked hatch is expected to leave HATCHLOCK at "True".
	/// </summary>
	[Fact]
	public void TheHatchStaysLockedWithoutTheRedKey() {
		Host host = Play.Continue("IE", "ROCKETHATCH", "LADDERGIMMICK=True", "CAMERA=1");
		host.Tap(300, 700);
		Play.Shows(host, "overLay1=CloseUp/ROCKETHATCH_LOCKED");
		host.Press("itemBox1");
		host.Tap(300, 700);
		host.Wait(1.2f);
		Play.Shows(host, "base=CloseUp/ROCKETHATCH");
		Assert.Equal("True", PlayerPrefs.GetString("HATCHLOCK"));
	}

	/// <summary>
	/// The red key is expected to open the hatch within 1.1 s, and a tap then enters the cockpit
	/// view.
	/// </summary>
	[Fact]
	public void TheRedKeyOpensTheHatchIntoTheCockpit() {
		Host host = Play.Continue("IE", "ROCKETHATCH", "LADDERGIMMICK=True", "REDKEY=1");
		host.Press("itemBox1");
		host.Tap(300, 700);
		host.Wait(1.1f);
		Play.Shows(host, "base=CloseUp/ROCKETHATCH_OPEN");
		host.Tap(300, 700);
		Play.Shows(host, "base=Room/JW");
	}

	/// <summary>
	/// Taps during the entry card, and taps or turns while the tips alert is up, are expected to
	/// change nothing. After the ladder sequence, a turn pressed 1.5 s later is expected to show
	/// the plain Room/IE view.
	/// </summary>
	[Fact]
	public void TapsAreIgnoredWhileTheUIIsDisabled() {
		Host host = Play.Start("Main", "JAPANMODE=True");
		host.Tap(340, 420);
		Play.Shows(host, "base=Room/IN");
		host.Press("tipsButton");
		host.Tap(340, 420);
		host.Press("turnRightButton");
		Play.Shows(host, "base=Room/IN");
		host = Play.Continue("IS", "LADDERPUZZLE");
		host.Wait(0.5f);
		Ladder(host, 3, 4, 2, 1, 3, 2, 4, 1);
		host.Wait(1.5f);
		host.Press("turnRightButton");
		Play.Shows(host, "base=Room/IE");
	}

	/// <summary>
	/// Pressing an empty box twice is expected to leave the room view, the unselected frame and the
	/// turn button as they were.
	/// </summary>
	[Fact]
	public void AnEmptyItemBoxDoesNothing() {
		Host host = Play.Continue("1N", "BLANK");
		host.Press("itemBox1");
		host.Press("itemBox1");
		Play.Shows(host, "base=Room/1N_VEN", "itemBox1=ETC/ITEMBOX", "turnRightButton");
	}
}

/*
 * Tests of the Main scene. Each test builds a fresh Host through Play, either as a new game or as
 * a game continued from saved prefs, then drives it with presses, taps and waits. Each check is a
 * space-delimited token from Host.Screen, such as "base=Room/IN", or a value read back from
 * PlayerPrefs. The image names are the Resources paths passed to Art, so they read as folder/name.
 * The Host object list is static, so each new host unloads the previous test's scene.
 */
using UnityEngine;
using Xunit;

// Main：新しいゲームと続き、移動、アイテム、カメラ、ヒント、インフォメーション
public class GameTests {

	/// <summary>
	/// Empty prefs give a new game, and the test expects CHAPTERNUM to be 1 right after load.
	/// Wait(3.2f) runs 160 frames. Afterwards the card no longer counts as shown, either because
	/// its object is inactive or because its renderer's alpha is 0.
	/// </summary>
	[Fact]
	public void NewGameShowsTheEntryCardAndSavesChapterOne() {
		Host host = Play.Start("Main");
		Play.Shows(host, "base=Room/IN", "fadingMask=ETC/SUNDAY");
		Assert.Equal(1, PlayerPrefs.GetInt("CHAPTERNUM"));
		host.Wait(3.2f);
		Play.Hides(host, "fadingMask=ETC/SUNDAY");
	}

	/// <summary>
	/// Pressing the turn button and then calling Quit makes OnApplicationQuit run. Reloading Main
	/// against the same in-memory prefs must then show the turned view, IS_OPEN instead of IE_OPEN,
	/// with the camera still in box 1.
	/// </summary>
	[Fact]
	public void ALaterStartRestoresThePlaceTheItemsAndThePuzzles() {
		Host host = Play.Continue("IE", "BLANK", "LADDERGIMMICK=True", "CAMERA=1");
		Play.Shows(host, "base=Room/IE_OPEN", "itemBoxImage1=ItemSmall/CAMERA");
		Play.Hides(host, "fadingMask=ETC/SUNDAY");
		host.Press("turnRightButton");
		host.Quit();
		host.LoadScene("Main");
		Play.Shows(host, "base=Room/IS_OPEN", "itemBoxImage1=ItemSmall/CAMERA");
	}

	/// <summary>
	/// Each tap opens one more close-up, and each goBack press returns one level. The turn buttons
	/// are expected to vanish from the screen while a close-up is shown.
	/// </summary>
	[Fact]
	public void TurnsHotSpotsAndGoBackThroughTheStackOfCloseUps() {
		Host host = Play.Continue("1N", "BLANK");
		host.Press("turnLeftButton");
		Play.Shows(host, "base=Room/1W_VEN_CAMERA", "turnRightButton", "turnLeftButton");
		host.Tap(300, 600);
		Play.Shows(host, "base=CloseUp/CABINET_DIM_CAMERA", "goBackButton");
		Play.Hides(host, "turnRightButton");
		host.Tap(100, 900);
		Play.Shows(host, "base=CloseUp/RADIO");
		host.Press("goBackButton");
		Play.Shows(host, "base=CloseUp/CABINET_DIM_CAMERA");
		host.Press("goBackButton");
		Play.Shows(host, "base=Room/1W_VEN_CAMERA");
		host.Tap(125, 600);
		Play.Shows(host, "base=Room/GN_NOCHAIN", "fadingMask=ETC/FADINGMASK");
	}

	/// <summary>
	/// After the tap, the picked-up camera is expected as the close-up overlay and in item box 1,
	/// with CAMERA stored as 1.
	/// </summary>
	[Fact]
	public void CameraIsPickedUpFromTheCabinetIntoTheBoxes() {
		Host host = Play.Continue("1W", "CABINET");
		host.Tap(545, 860);
		Play.Shows(host, "overLay1=Item/CAMERA", "itemBoxImage1=ItemSmall/CAMERA");
		Assert.Equal(1, PlayerPrefs.GetInt("CAMERA"));
		host.Press("goBackButton");
		Play.Shows(host, "base=CloseUp/CABINET_DIM");
	}

	/// <summary>
	/// The first press on a box selects it, which changes its frame sprite. A second press on the
	/// same box opens the item view over a white base.
	/// </summary>
	[Fact]
	public void AnItemIsSelectedThenLookedAtInTheItemView() {
		Host host = Play.Continue("1S", "BLANK", "LOG=1");
		host.Press("itemBox1");
		Play.Shows(host, "itemBox1=ETC/ITEMBOX_SELECTED", "base=Room/1S_DIM_KEY");
		host.Press("itemBox1");
		Play.Shows(host, "itemBox1=ETC/ITEMBOX", "base=ETC/WHITE", "overLay1=Item/LOG");
		host.Press("goBackButton");
		Play.Shows(host, "base=Room/1S_DIM_KEY");
	}

	/// <summary>
	/// The test presses box 1 before each of the three taps on the bonfire. Each tap is expected to
	/// change the close-up one step further, and after the last one BONFIREGIMMICK is saved as
	/// "True".
	/// </summary>
	[Fact]
	public void TrashLogAndMatchLightTheBonfire() {
		Host host = Play.Continue("EN", "BONFIRE", "TRASH=1", "LOG=1", "MATCH=1", "MAGICRING=7");
		host.Press("itemBox1");
		host.Tap(300, 600);
		Play.Shows(host, "base=CloseUp/BONFIRE_TRASH");
		host.Press("itemBox1");
		host.Tap(300, 600);
		Play.Shows(host, "base=CloseUp/BONFIRE_TRASHLOG");
		host.Press("itemBox1");
		host.Tap(300, 600);
		Play.Shows(host, "base=CloseUp/BONFIRE_FIRE");
		Assert.Equal("True", PlayerPrefs.GetString("BONFIREGIMMICK"));
		host.Press("goBackButton");
		Play.Shows(host, "base=Room/EN_LOG", "overLay1=Room/SMOKE");
	}

	/// <summary>
	/// Box 1 is pressed twice to open the ring's item view, and box 2 is then pressed. After the
	/// tap, the hand is expected in box 1, box 2 is expected blank, and MAGICRING is expected to be
	/// stored as 7.
	/// </summary>
	[Fact]
	public void RingAndStickCombineIntoTheMagicHand() {
		Host host = Play.Continue("1N", "BLANK", "MAGICRING=1", "MAGICSTICK=1");
		host.Press("itemBox1");
		host.Press("itemBox1");
		host.Press("itemBox2");
		host.Tap(300, 600);
		Play.Shows(host, "overLay1=Item/MAGICHAND", "itemBoxImage1=ItemSmall/MAGICHAND", "itemBoxImage2=ItemSmall/BLANK");
		Assert.Equal(7, PlayerPrefs.GetInt("MAGICRING"));
	}

	/// <summary>
	/// Eight items and seven boxes: box 7 is expected to show RightArrow instead of an item.
	/// Pressing it pages on, with LeftArrow in box 1, and pressing box 1 pages back.
	/// </summary>
	[Fact]
	public void MoreThanSevenItemsShowTheArrows() {
		Host host = Play.Continue("1N", "BLANK", "CAMERA=1", "TRASH=1", "LOG=1", "MATCH=1", "BIRDS=1", "MAGICRING=1", "MAGICSTICK=1", "REDKEY=1");
		Play.Shows(host, "itemBoxImage6=ItemSmall/MAGICRING", "itemBoxImage7=ItemSmall/RightArrow");
		host.Press("itemBox7");
		Play.Shows(host, "itemBoxImage1=ItemSmall/LeftArrow", "itemBoxImage2=ItemSmall/MAGICSTICK", "itemBoxImage3=ItemSmall/REDKEY");
		host.Press("itemBox1");
		Play.Shows(host, "itemBoxImage1=ItemSmall/CAMERA", "itemBoxImage7=ItemSmall/RightArrow");
	}

	/// <summary>
	/// Two shots are taken, at IE and then at IS, with 30 frames (0.6 s) after each. PHOTOIMG0 is
	/// expected to hold the later shot. The photo view then pages IS, IE, and back to the camera
	/// itself.
	/// </summary>
	[Fact]
	public void CameraShotsAreKeptAsPhotosAndTheViewPagesThroughThem() {
		Host host = Play.Continue("IE", "BLANK", "LADDERGIMMICK=True", "CAMERA=1");
		host.Press("itemBox1");
		host.Tap(300, 600);
		host.Wait(0.6f);
		host.Press("turnRightButton");
		host.Press("itemBox1");
		host.Tap(300, 600);
		host.Wait(0.6f);
		Assert.Equal("Room/IS_OPEN", PlayerPrefs.GetString("PHOTOIMG0"));
		host.Press("itemBox1");
		host.Press("itemBox1");
		host.Tap(300, 600);
		Play.Shows(host, "base=Room/IS_OPEN", "overLay9=Item/PHOTOFRAME_W");
		host.Tap(300, 600);
		Play.Shows(host, "base=Room/IE_OPEN", "overLay9=Item/PHOTOFRAME_W");
		host.Tap(300, 600);
		Play.Shows(host, "base=ETC/WHITE", "overLay1=Item/CAMERA");
	}

	/// <summary>
	/// Without JAPANMODE the tips button stays hidden. With it, the button shows and the entry card
	/// uses another image.
	/// </summary>
	[Fact]
	public void HintButtonShowsOnlyInJapanese() {
		Play.Hides(Play.Start("Main"), "tipsButton");
		Host host = Play.Start("Main", "JAPANMODE=True");
		Play.Shows(host, "tipsButton", "fadingMask=ETC/DIMANCHE");
	}

	/// <summary>
	/// Each row adds one more progress pref to the previous row and expects the next tip number,
	/// from 90 up to 97.
	/// </summary>
	[Theory]
	[InlineData(90)]
	[InlineData(91, "LADDERGIMMICK=True")]
	[InlineData(92, "LADDERGIMMICK=True", "REDKEY=1")]
	[InlineData(93, "LADDERGIMMICK=True", "REDKEY=1", "TRASH=1")]
	[InlineData(94, "LADDERGIMMICK=True", "REDKEY=1", "TRASH=1", "REELGIMMICK=True")]
	[InlineData(95, "LADDERGIMMICK=True", "REDKEY=1", "TRASH=1", "REELGIMMICK=True", "LIGHTGIMMICK=True")]
	[InlineData(96, "LADDERGIMMICK=True", "REDKEY=1", "TRASH=1", "REELGIMMICK=True", "LIGHTGIMMICK=True", "BONFIREGIMMICK=True")]
	[InlineData(97, "LADDERGIMMICK=True", "REDKEY=1", "TRASH=1", "REELGIMMICK=True", "LIGHTGIMMICK=True", "BONFIREGIMMICK=True", "CAGELOCK=False")]
	public void HintYesGoesToTheTipForTheProgress(int tip, params string[] progress) {
		Host host = Play.Continue("IN", "BLANK", progress);
		// Continue already loaded Main without JAPANMODE, so the pref is set and Main is loaded
		// again. LoadScene does not clear prefs.
		PlayerPrefs.SetString("JAPANMODE", "True");
		host.LoadScene("Main");
		host.Press("tipsButton");
		Play.Shows(host, "alert=ETC/TIPSALERT", "leftButton", "rightButton");
		host.Press("leftButton");
		host.Wait(0.5f);
		host.Tap(300, 500);
		Play.Shows(host, "BASE=Tips/TIPS" + tip);
	}

	/// <summary>
	/// Answering no hides the alert and both answer buttons. After 0.5 s, turning works again.
	/// </summary>
	[Fact]
	public void HintNoGoesBackToTheGame() {
		Host host = Play.Continue("IN", "BLANK", "JAPANMODE=True");
		host.Press("tipsButton");
		host.Press("rightButton");
		Play.Hides(host, "alert=ETC/TIPSALERT", "leftButton");
		host.Wait(0.5f);
		host.Press("turnRightButton");
		Play.Shows(host, "base=Room/IE");
	}

	/// <summary>
	/// With LASTGIMMICK saved, no alert is expected, and Tips opens straight on tip 15.
	/// </summary>
	[Fact]
	public void HintAfterTheEndGoesStraightToTipFifteen() {
		Host host = Play.Continue("IE", "BLANK", "JAPANMODE=True", "LADDERGIMMICK=True", "REDKEY=7", "TRASH=7",
			"REELGIMMICK=True", "LIGHTGIMMICK=True", "BONFIREGIMMICK=True", "CAGELOCK=False", "LASTGIMMICK=True");
		host.Press("tipsButton");
		Play.Hides(host, "alert=ETC/TIPSALERT");
		host.Wait(0.5f);
		host.Tap(300, 500);
		Play.Shows(host, "BASE=Tips/TIPS15");
	}

	/// <summary>
	/// A left turn from IN is expected to save DIRECTION as "IW" before the switch to Info, which
	/// is shown first as the loading image.
	/// </summary>
	[Fact]
	public void InformationButtonGoesToInfoWithTheStateSaved() {
		Host host = Play.Continue("IN", "BLANK");
		host.Press("turnLeftButton");
		host.Press("informationButton");
		Play.Shows(host, "base=ETC/LOADING");
		host.Wait(0.5f);
		Assert.Equal("Info", host.sceneName);
		Assert.Equal("IW", PlayerPrefs.GetString("DIRECTION"));
	}
}

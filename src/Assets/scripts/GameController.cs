/*
 * Runs a tap-driven escape game from one MonoBehaviour. The player's place is a two-character
 * directionName (an area character plus a compass letter) for room views, or a sceneName for
 * close-ups, where "BLANK" means none. Update passes each released tap to CheckAction, which tests
 * TouchPoint rectangles in a 600 x 1024 reference space, changes state and calls SetScene.
 * SetScene turns that state into Resources sprite paths for a base layer and nine overlays, then
 * sets sounds, buttons and the seven item boxes. Progress, item statuses and photos persist in
 * PlayerPrefs, and coroutines play animations while disabledUI blocks input.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Start must run before any handler. It caches the renderers, images and sounds, builds the touch
/// rectangles and loads the save, and every later method reads those fields.
/// </summary>
public class GameController : MonoBehaviour {
	// スクリーン解像度の基準値
	const float refWidth = 600;
	const float refHeight = 1024;
	/// <summary>
	/// Last pointer position in screen pixels, with the origin at the bottom-left as
	/// Input.mousePosition gives it. CheckTouchPos overwrites it on every test.
	/// </summary>
	Vector3 touchPos;
	// 設置アイテム状態
	const int ORIGIN = 0;
	const int OWNED = 1;
	const int PLACED1 = 2;
	const int PLACED2 = 3;
	const int PLACED3 = 4;
	const int PLACED4 = 5;
	const int PLACED5 = 6;
	const int DISPOSED = 7;
	// ヒントレベル
	const int BIRD = 0;
	const int HINT1 = 1;
	const int HINT2 = 2;
	const int HINT3 = 3;
	/// <summary>
	/// Room view as two characters, e.g. "1N". The first character picks the area for sounds and
	/// button images, and the second is the compass letter that the turn buttons rotate. The
	/// Substring calls need at least two characters.
	/// </summary>
	public string directionName;
	/// <summary>
	/// Close-up shown instead of the room, or "BLANK" for the plain room view. When it is not
	/// BLANK, SetScene draws from CloseUp/ instead of Room/.
	/// </summary>
	public string sceneName;
	/// <summary>
	/// Item selected in a box but not opened. CheckAction compares it to decide whether an item is
	/// being used on a hotspot; it is "BLANK" when nothing is selected.
	/// </summary>
	public string hotItemName;
	/// <summary>
	/// Item opened full screen while itemMode is set. SetScene draws Item/&lt;name&gt; on overlay
	/// 1.
	/// </summary>
	public string currentItemName;
	// 各種フラグ
	public bool disabledUI;				//操作無効フラグ
	public bool itemMode;				//アイテムモードフラグ
	public bool gotItem;				//アイテム取得フラグ
	public bool japanMode;				//日本語モードフラグ
	public bool buttonStat;				//ボタンの状態フラグ
	public int chapterNum;				//チャプター
	/// <summary>
	/// Set by OnTipsButtonClicked from the first unsolved stage and saved under TIPSNUM.
	/// </summary>
	public int tipsNum;					//ヒント制御用
	// ボタン要素
	public Button turnRightButton;		//右回りボタン
	public Button turnLeftButton;		//左回りボタン
	public Button goBackButton;			//戻るボタン
	public Button informationButton;	//使い方ボタン
	public Button tipsButton;			//ヒントボタン
	// シーン要素
	public SceneLayers currentScene;
	public Scene fadingMask;		//フェードイン用スケール
	public Scene animeLayer;		//アニメーション用スケール
	/// <summary>
	/// Alpha of the fading mask. FadeIn and CameraFlashAnime drive it from 1 down past 0.
	/// </summary>
	public float fadingAlpha;
	public float overWrapAlpha;
	public float fadeTime;
	public float counter;
	float adjustWidth, adjustHeight;
	/// <summary>
	/// Renderers for layers 0 to 9, in the index order used by SetSceneImage and ClearSceneImage.
	/// </summary>
	SpriteRenderer baseSprite, ol1Sprite, ol2Sprite, ol3Sprite, ol4Sprite, ol5Sprite, ol6Sprite, ol7Sprite, ol8Sprite, ol9Sprite;
	SpriteRenderer fadingSprite, animeSprite;
	// メッセージ要素
	public Scene alert;						//アラート用パネル
	public Button leftButton;				//左ボタン
	public Button rightButton;				//右ボタン
	Image leftButtonImage;					//左ボタンイメージ
	Image rightButtonImage;					//右ボタンイメージ
	Image alertImage;						//アラートイメージ
	Image turnLeftButtonImage;				//左回りボタンイメージ
	Image turnRightButtonImage;				//右回りボタンイメージ
	Image goBackButtonImage;				//戻るボタンイメージ
	// フェード用
	float time;								//タイム用
	public float fadetime;					//フェード秒数
	//（白銀の半月用）
	public bool flicker;					//フェード中アイテム点滅遅延用
	// アイテム要素
	public Item[] item;						//全アイテム要素
	/// <summary>
	/// The seven inventory slots. Each holds the name of the item or arrow it shows, plus an
	/// isSelected flag.
	/// </summary>
	public ItemBox itemBox1;
	public ItemBox itemBox2;
	public ItemBox itemBox3;
	public ItemBox itemBox4;
	public ItemBox itemBox5;
	public ItemBox itemBox6;
	public ItemBox itemBox7;
	public Image itemBoxImage1;
	public Image itemBoxImage2;
	public Image itemBoxImage3;
	public Image itemBoxImage4;
	public Image itemBoxImage5;
	public Image itemBoxImage6;
	public Image itemBoxImage7;
	Image itemImage1;
	Image itemImage2;
	Image itemImage3;
	Image itemImage4;
	Image itemImage5;
	Image itemImage6;
	Image itemImage7;
	/// <summary>
	/// blankItem fills empty slots. leftArrow and rightArrow take box 1 or box 7 when the inventory
	/// spans two pages.
	/// </summary>
	public Item blankItem;
	public Item leftArrow;
	public Item rightArrow;
	/// <summary>
	/// Owned items packed in item-array order by ListUpOwnItems. DisplayItems reads indices 0 to
	/// 11, so the array needs at least twelve entries.
	/// </summary>
	public Item[] ownItem;					//所持アイテム要素
	//（白銀の半月用）
	bool itemBoxPage;
	/// <summary>
	/// Resource paths for the ten layers as last computed by SetScene. CameraFlashAnime copies them
	/// into the photo slots, so after a redraw they hold the prefixed paths of the view just drawn.
	/// </summary>
	string baseStr, ol1Str, ol2Str, ol3Str, ol4Str, ol5Str, ol6Str, ol7Str,  ol8Str, ol9Str;
	/// <summary>
	/// Two photos of nine layer paths each: slots 0 to 8 hold the latest photo and 10 to 18 the one
	/// before. "BLANK" means the layer has no image.
	/// </summary>
	string photoImg0, photoImg1, photoImg2, photoImg3, photoImg4, photoImg5, photoImg6, photoImg7,  photoImg8, photoImg10, photoImg11, photoImg12, photoImg13, photoImg14, photoImg15, photoImg16, photoImg17, photoImg18;
	string colorBall;
	// ギミック用要素
	public string sceneStock1, sceneStock2, sceneStock3, sceneStock4;
	/// <summary>
	/// sceneLook is a per-close-up toggle: cage zoom in MEETING, door open in REELDOOR and
	/// DOMEDOOR_E/W, radio on in RADIO. Turning and going back reset it.
	/// </summary>
	public bool sceneLook, itemLook, sceneLook2, itemLook2;
	/// <summary>
	/// gimmickTrigger is the progress counter shared by the cage, console and ladder button
	/// sequences. A wrong press resets or restarts it, and the back button zeroes it.
	/// </summary>
	public int gimmickTrigger, gimmickTrigger2, gimmickReminder;
	/// <summary>
	/// Which photo the camera view shows: 0 for none, 1 for the latest, 2 for the previous one.
	/// </summary>
	public int nowPhoto;
	/// <summary>
	/// entryFlag and fadeFlag each request one fade on the next SetScene. FadeIn clears the flag it
	/// uses.
	/// </summary>
	public bool entryFlag, fadeFlag, fromInfo;
	public int num1, num2, num3;
	/// <summary>
	/// nowMode is set by ChangeDirectionButton: true where the normal button images are used and
	/// false where the _W variants are. Item views pick their background and photo frame from it.
	/// </summary>
	public bool nowHidden, keepHidden, nowMode;
	//（ｋ．の友達用）
	public int reelA, reelB, reelC, reelD;
	/// <summary>
	/// Puzzle and lock flags written by SaveData. rocketLight alone is not saved, and Start sets it
	/// to true.
	/// </summary>
	public bool bonfireGimmick, ladderGimmick, smokeGimmick, rocketLight, lightGimmick, reelGimmick, cageLock, lastGimmick, hatchLock;
	/// <summary>
	/// Twelve cockpit lights arranged as a ring. Each of the four J views shows six consecutive
	/// lights, starting at 9, 0, 3 and 6 for N, E, S and W, so neighbouring views share three.
	/// </summary>
	public bool rocketLt0, rocketLt1, rocketLt2, rocketLt3, rocketLt4, rocketLt5, rocketLt6, rocketLt7, rocketLt8, rocketLt9, rocketLt10, rocketLt11;
	// サウンド要素
	AudioSource searchSound;		//捜査音
	AudioSource waveSound;			//風音
	AudioSource getItemSound;		//アイテム取得音
	AudioSource unlockSound;		//解錠音
	AudioSource unlock2Sound;		//解錠音２
	AudioSource doorLockSound;		//ドアの施錠音
	AudioSource clickSound;			//ボタンクリック音
	AudioSource dropSound;			//アイテム設置音
	AudioSource shelfOpenSound;		//扉の開く音
	AudioSource cameraSound;		//フラッシュ音
	AudioSource airlockSound;		//エアロック音
	AudioSource noiseSound;			//走査線の音
	AudioSource undergroundSound;	//地下の音
	AudioSource closeDoorSound;		//ドアを閉める音
	AudioSource vacanceSound;		//ロビーの音
	AudioSource ladderSound;		//はしご昇り降りの音
	AudioSource machineMoveSound;	//装置を動かす音
	AudioSource lightOnSound;		//点灯音
	AudioSource karakuriSound;		//からくり音
	AudioSource fireSound;			//炎の音
	AudioSource cockpitSound;		//コクピットの音
	AudioSource liftUpSound;		//上昇音
	// タッチポイント用
	TouchPoint allPos;
	TouchPoint windowClosePos;
	TouchPoint resetPos;
	TouchPoint languagePos;
	TouchPoint windowAllPos;
	TouchPoint japanesePos;
	TouchPoint englishPos;
	TouchPoint morePos;		//（白銀の半月用）
	TouchPoint resultPos;	//（白銀の半月用）
	TouchPoint cameraShotPos;
	TouchPoint dustBoxPos;
	TouchPoint dustBoxEPos;
	TouchPoint holeOutPos;
	TouchPoint plateOpenPos;
	TouchPoint plateSPos;
	TouchPoint plateExitPos;
	TouchPoint drainPos;
	TouchPoint goDoorPos;
	TouchPoint windowNPos;
	TouchPoint windowWPos;
	TouchPoint doorBRPos;
	TouchPoint door1FPos;
	TouchPoint forwardPos;
	TouchPoint backwardPos;
	TouchPoint stairsPos;
	TouchPoint stairsEPos;
	TouchPoint entDoorPos;
	TouchPoint fromStoEPos;
	TouchPoint fromStoWPos;
	TouchPoint fromEtoBPos;
	TouchPoint fromWtoBPos;
	TouchPoint fromEtoSPos;
	TouchPoint fromWtoSPos;
	TouchPoint fromBtoEPos;
	TouchPoint fromBtoWPos;
	TouchPoint labDoorPos;
	TouchPoint labDoorOutPos;
	TouchPoint toLabPos;
	TouchPoint fromLabSPos;
	TouchPoint fromLabEPos;
	TouchPoint cabinetPos;
	TouchPoint cameraPos;
	TouchPoint radioPos;
	TouchPoint radioSwitchPos;
	TouchPoint hatchPos;
	TouchPoint hatchEPos;
	TouchPoint ladderUpPos;
	TouchPoint toRocketPos;
	TouchPoint doorEPos;
	TouchPoint doorSPos;
	TouchPoint fwdLabPos;
	TouchPoint meetingPos;
	TouchPoint toDomePos;
	TouchPoint backLabPos;
	TouchPoint statueDoorPos;
	TouchPoint statueDoorOpenPos;
	TouchPoint statueDoorClosePos;
	TouchPoint reelMachinePos;
	TouchPoint reelAPos;
	TouchPoint reelBPos;
	TouchPoint reelCPos;
	TouchPoint reelDPos;
	TouchPoint bonfirePos;
	TouchPoint baseNPos;
	TouchPoint baseEPos;
	TouchPoint baseWPos;
	TouchPoint baseSPos;
	TouchPoint ladderPos;
	TouchPoint ladderPuzzlePos;
	TouchPoint ladderSPos;
	TouchPoint ladderPuzzleSPos;
	TouchPoint ladder1Pos;
	TouchPoint ladder2Pos;
	TouchPoint ladder3Pos;
	TouchPoint ladder4Pos;
	TouchPoint consolePos;
	TouchPoint switchPos;
	TouchPoint lt1Pos;
	TouchPoint lt2Pos;
	TouchPoint lt3Pos;
	TouchPoint lt4Pos;
	TouchPoint lt5Pos;
	TouchPoint lt6Pos;
	TouchPoint cockpitOutPos;
	TouchPoint chairPos;
	TouchPoint matchPos;
	TouchPoint sofaPos;
	TouchPoint reelOpenPos;
	TouchPoint getLogPos;
	TouchPoint cagePos;
	TouchPoint cageRPos;
	TouchPoint cageLPos;
	TouchPoint consoleRPos;
	TouchPoint consoleWPos;
	TouchPoint consoleBPos;
	TouchPoint leverPos;
	TouchPoint stairsUpPos;
	TouchPoint stickPos;
	TouchPoint keyPos;
	TouchPoint rocketHatchPos;
	public const string MEDIA_ID = "YOUR_MAIO_MEDIA_ID";

	// Use this for initialization
	void Start () {
		// All seven Maio handlers only write their arguments to the debug log. Maio.Start with
		// MEDIA_ID follows once they are attached.
		Maio.OnInitialized += () => {
			UnityEngine.Debug.Log ($"Maio.OnInitialized");
		};

		Maio.OnChangedCanShow += (zoneId, newValue) => {
			UnityEngine.Debug.Log ($"Maio.OnChangedCanShow('{zoneId}', {newValue})");
		};

		Maio.OnStartAd += (zoneId) => {
			UnityEngine.Debug.Log ($"Maio.OnStartAd('{zoneId}')");
		};

		Maio.OnFinishedAd += (zoneId, playtime, skipped, rewardParam) => {
			UnityEngine.Debug.Log ($"Maio.OnFinishedAd('{zoneId}', {playtime}, {skipped}, '{rewardParam}')");

			if (!skipped) {
			}
		};

		Maio.OnClickedAd += (zoneId) => {
			UnityEngine.Debug.Log ($"Maio.OnClickedAd('{zoneId}')");
		};

		Maio.OnClosedAd += (zoneId) => {
			UnityEngine.Debug.Log ($"Maio.OnClosedAd('{zoneId}')");
		};

		Maio.OnFailed += (zoneId, reason) => {
			UnityEngine.Debug.Log ($"Maio.OnFailed('{zoneId}', {reason}");
		};

		// スクリプトの初期設定
		Maio.Start (MEDIA_ID);
		// The renderers and images are cached first, because SetScene, the fades and the button
		// code all read these fields.
		baseSprite = currentScene.baseLayer.GetComponent<SpriteRenderer>();
		ol1Sprite = currentScene.overLay1.GetComponent<SpriteRenderer>();
		ol2Sprite = currentScene.overLay2.GetComponent<SpriteRenderer>();
		ol3Sprite = currentScene.overLay3.GetComponent<SpriteRenderer>();
		ol4Sprite = currentScene.overLay4.GetComponent<SpriteRenderer>();
		ol5Sprite = currentScene.overLay5.GetComponent<SpriteRenderer>();
		ol6Sprite = currentScene.overLay6.GetComponent<SpriteRenderer>();
		ol7Sprite = currentScene.overLay7.GetComponent<SpriteRenderer>();
		ol8Sprite = currentScene.overLay8.GetComponent<SpriteRenderer>();
		ol9Sprite = currentScene.overLay9.GetComponent<SpriteRenderer>();
		fadingSprite = fadingMask.GetComponent<SpriteRenderer>();
		animeSprite = animeLayer.GetComponent<SpriteRenderer>();
		leftButtonImage = leftButton.GetComponent<Image>();
		rightButtonImage = rightButton.GetComponent<Image>();
		alertImage = alert.GetComponent<Image>();
		turnLeftButtonImage = turnLeftButton.GetComponent<Image>();
		turnRightButtonImage = turnRightButton.GetComponent<Image>();
		goBackButtonImage = goBackButton.GetComponent<Image>();
		fadingAlpha = 0.0f;
		disabledUI = false;
		itemImage1 = itemBoxImage1.GetComponent<Image>();
		itemImage2 = itemBoxImage2.GetComponent<Image>();
		itemImage3 = itemBoxImage3.GetComponent<Image>();
		itemImage4 = itemBoxImage4.GetComponent<Image>();
		itemImage5 = itemBoxImage5.GetComponent<Image>();
		itemImage6 = itemBoxImage6.GetComponent<Image>();
		itemImage7 = itemBoxImage7.GetComponent<Image>();
		// SetSound must run before SetScene, which plays and stops these sources. SetPos must run
		// before any tap is tested.
		SetSound();
		AdjustTouchPoint();
		SetPos();
		// データの取得
		LoadData();
		LoadPhotoData();
		// フラグなどのオールクリア＋セットアップ
		SwitchButtons(true);
		ClearSelectedItemBox();
		itemBoxPage = true;
		gotItem = false;
		currentItemName = hotItemName = "BLANK";
		itemMode = false;
		ShowAlert(false);
		sceneLook = sceneLook2 = itemLook = itemLook2 = false;
		gimmickTrigger = gimmickTrigger2 = nowPhoto = 0;
		num1 = num2 = num3 = 0;
		// Starting reel positions. CheckReel needs 3, 2, 3, 0, so the machine never starts solved.
		reelA = 2;
		reelB = 3;
		reelC = 1;
		reelD = 0;
		gimmickReminder = 0;
		// The cockpit starts lit with all twelve lights off on every launch, since none of these
		// values is saved.
		rocketLight = true;
		rocketLt0 = rocketLt1 = rocketLt2 = rocketLt3 = rocketLt4 = rocketLt5 = rocketLt6 = rocketLt7 = rocketLt8 = rocketLt9 = rocketLt10 = rocketLt11 = false;
		if(japanMode) {
			tipsButton.gameObject.SetActive(true);
		} else {
			tipsButton.gameObject.SetActive(false);
		}
		// First draw. When entryFlag is set, this also starts the intro fade.
		SetScene();
	}
	
	// Update is called once per frame
	void Update () {
		// Acts on button release, not press. Taps that arrive while disabledUI is set, during
		// fades, animations or the alert, are logged but not handled.
		if(Input.GetMouseButtonUp(0)) {
			touchPos = Input.mousePosition;
			Debug.Log("X= " + touchPos.x + " Y= " + touchPos.y);
			if(!disabledUI) {
				CheckAction();
			}
		}
	}

	// プログラムが開始したとき出力
	void Awake() {

	}

	// 閉じたときに出力
	void OnApplicationQuit() {
		// Stops the two looping ambient sources and writes the save on exit.
		waveSound.Stop();
		vacanceSound.Stop();
		SaveData();
	}

	/// <summary>
	/// Blocks taps for 0.3 seconds by setting disabledUI around a wait.
	/// </summary>
	IEnumerator MomentStop() {
		disabledUI = true;
		yield return new WaitForSeconds(0.3f);
		disabledUI = false;
	}

	// 右回りボタンを押したとき
	public void OnTurnRightButtonClicked() {
		// Rotates the compass letter clockwise: "1N" becomes "1E" and "1W" becomes "1N". A letter
		// outside N, E, S, W is kept. sceneLook is cleared so a toggle from the previous view
		// doesn't carry over.
		if(disabledUI) {
			return;
		}
		searchSound.Play();
		string endDigit = directionName.Substring(1,1);
		if(endDigit == "N") {
			endDigit = "E";
		} else if(endDigit == "E") {
			endDigit = "S";
		} else if(endDigit == "S") {
			endDigit = "W";
		} else if(endDigit == "W") {
			endDigit = "N";
		}
		sceneLook = false;
		directionName = directionName.Substring(0,1) + endDigit;
		SetScene();
	}

	// 左回りボタンを押したとき
	public void OnTurnLeftButtonClicked() {
		// Counterclockwise counterpart: "1N" becomes "1W" and "1E" becomes "1N".
		if(disabledUI) {
			return;
		}
		searchSound.Play();
		string endDigit = directionName.Substring(1,1);
		if(endDigit == "N") {
			endDigit = "W";
		} else if(endDigit == "W") {
			endDigit = "S";
		} else if(endDigit == "S") {
			endDigit = "E";
		} else if(endDigit == "E") {
			endDigit = "N";
		}
		sceneLook = false;
		directionName = directionName.Substring(0,1) + endDigit;
		SetScene();
	}

	// 戻るボタンを押したとき
	public void OnGoBackButtonClicked() {
		if(disabledUI) {
			return;
		}
		// In item view, back closes the item and drops the selection and the photo page. Otherwise
		// it leaves the close-up and resets the counters and reels, so half-entered sequences
		// start over next time.
		if(itemMode) {
			itemMode = false;
			hotItemName = currentItemName = "BLANK";
			nowPhoto = 0;
			itemLook = itemLook2 = false;
			ClearSelectedItemBox();
		} else {
			sceneLook = sceneLook2 = false;
			// ui
			num1 = num2 = num3 = 0;
			// ReelMachine
			reelA = 2;
			reelB = 3;
			reelC = 1;
			reelD = 0;
			// Switch
			gimmickTrigger = gimmickTrigger2 = 0;
			// lastsceneへ
			if(sceneName == "LABBASE") {
				fadeFlag = true;
				ladderSound.Play();
				directionName = "AS";
				sceneName = "BLANK";
				SetScene();
				return;
			} else if(sceneName == "DOMEBASE") {
				fadeFlag = true;
				ladderSound.Play();
				directionName = "EN";
				sceneName = "BLANK";
				SetScene();
				return;
			} else {//スタック順
				// Pops the stack. For example, after CABINET then RADIO (entering RADIO pushed
				// CABINET), back shows CABINET. The next back shows whatever lies beneath it, and
				// "BLANK" there means the room view.
				sceneName = sceneStock1;
				sceneStock1 = sceneStock2;
				sceneStock2 = sceneStock3;
				sceneStock3 = sceneStock4;
				sceneStock4 = "BLANK";
			}
		}
		searchSound.Play();
		SetScene();
	}

	/// <summary>
	/// Redraws everything from the current state. It chooses up to ten resource paths, starts any
	/// pending fade, loads the sprites, plays the pickup sound once, sets ambient sounds, buttons
	/// and item boxes, and finally unloads unused assets. Most handlers call it after changing
	/// state.
	/// </summary>
	public void SetScene() {
		// All ten layers are emptied first, so a layer the new view leaves BLANK doesn't keep the
		// previous view's image.
		for(int i=0;i<=9;i++) {
			ClearSceneImage(i);
		}
		// "BLANK" marks a layer to stay empty. Only non-BLANK strings are prefixed with a folder
		// and loaded.
		baseStr = ol1Str = ol2Str = ol3Str = ol4Str = ol5Str = ol6Str = ol7Str = ol8Str = ol9Str = "BLANK";
		// Item view draws the item on overlay 1 over a plain background chosen by nowMode. These
		// paths already carry their folder, so no prefix is added later.
		if(itemMode) {
			ol1Str = "Item/" + currentItemName;
			if(nowMode) {
				baseStr = "ETC/WHITE";
			} else {
				baseStr = "ETC/BASE";
			}
			// The camera's photo pages replace all ten layers with a saved photo, and overlay 9
			// holds the frame. Page 1 with no photo yet shows an empty frame, and page 0 shows
			// just the camera item.
			if(currentItemName == "CAMERA") {
				if(nowPhoto == 1) {
					if(photoImg0 == "BLANK") {
						if(nowMode) {
							baseStr = "Item/NOPHOTOFRAME_W";
						} else {
							baseStr = "Item/NOPHOTOFRAME";
						}
					} else {
						baseStr = photoImg0;
					}
					ol1Str = photoImg1;
					ol2Str = photoImg2;
					ol3Str = photoImg3;
					ol4Str = photoImg4;
					ol5Str = photoImg5;
					ol6Str = photoImg6;
					ol7Str = photoImg7;
					ol8Str = photoImg8;
					if(nowMode) {
						ol9Str = "Item/PHOTOFRAME_W";
					} else {
						ol9Str = "Item/PHOTOFRAME";
					}
				} else if(nowPhoto == 2) {
					// Page 2 can only be reached when photoImg10 isn't BLANK, because CheckAction
					// skips it otherwise.
					baseStr = photoImg10;
					ol1Str = photoImg11;
					ol2Str = photoImg12;
					ol3Str = photoImg13;
					ol4Str = photoImg14;
					ol5Str = photoImg15;
					ol6Str = photoImg16;
					ol7Str = photoImg17;
					ol8Str = photoImg18;
					if(nowMode) {
						ol9Str = "Item/PHOTOFRAME_W";
					} else {
						ol9Str = "Item/PHOTOFRAME";
					}
				}
			}
		} else if(sceneName == "BLANK") {
			baseStr = directionName ;
			if(directionName == "1N" || directionName == "1E" || directionName == "1W" || directionName == "1S") {
				if(directionName == "1N") {
					baseStr = "1N_VEN";
				} else if(directionName == "1E") {
					baseStr = "1E_VEN_OPEN";
				} else if(directionName == "1W") {
					// The camera and the red key appear in the room only while they are still
					// ORIGIN.
					if(GetItemStatus("CAMERA") == ORIGIN) {
						baseStr = "1W_VEN_CAMERA";
					} else {
						baseStr = "1W_VEN";
					}
				} else if(directionName == "1S") {
					if(GetItemStatus("REDKEY") == ORIGIN) {
						baseStr = "1S_DIM_KEY";
					} else {
						baseStr = "1S_DIM";
					}
				}
			}
			if(directionName == "3N" || directionName == "3E" || directionName == "3W" || directionName == "3S") {
				if(directionName == "3N") {
					baseStr = "3N_SAM";
				} else if(directionName == "3E") {
					baseStr = "3E_SAM";
				} else if(directionName == "3W") {
					baseStr = "3W_OPEN_SAM";
				} else if(directionName == "3S") {
					baseStr = "3S_SAM";
				}
			}
			if(directionName == "FN" || directionName == "FE" || directionName == "FW" || directionName == "FS") {
				if(directionName == "FN") {
					baseStr = "FN_DIM";
				} else if(directionName == "FE") {
					baseStr = "FE_OPEN12";
				} else if(directionName == "FW") {
					baseStr = "FW_OPEN12";
				} else if(directionName == "FS") {
					baseStr = "FS_OPEN";
				}
			}
			if(directionName == "GN" || directionName == "GE" || directionName == "GW" || directionName == "GS") {
				if(directionName == "GN") {
					baseStr = "GN_NOCHAIN";
				} else if(directionName == "GE") {
					baseStr = "GE_OPEN";
				} else if(directionName == "GW") {
					baseStr = "GW_NOCHAIN";
				} else if(directionName == "GS") {
					baseStr = "GS_OPEN";
				}
			}
			if(directionName == "7N" || directionName == "7E" || directionName == "7W" || directionName == "7S") {
				if(directionName == "7N") {
					baseStr = "7N_DIM";
				} else if(directionName == "7E") {
					baseStr = "7E_SAM";
				} else if(directionName == "7W") {
					baseStr = "7W_OPEN";
				} else if(directionName == "7S") {
					baseStr = "7S_SAM";
				}
			}
			if(directionName == "8N" || directionName == "8E" || directionName == "8W" || directionName == "8S") {
				if(directionName == "8N") {
					baseStr = "8N_SAM";
				} else if(directionName == "8E") {
					baseStr = "8E_SAM";
				} else if(directionName == "8W") {
					baseStr = "8W_ON_SAM";
				} else if(directionName == "8S") {
					baseStr = "8S_SAM";
				}
			}
			// The 9N view switches to the smoke image once the bonfire has been lit.
			if(directionName == "9N" || directionName == "9E" || directionName == "9W" || directionName == "9S") {
				if(directionName == "9N") {
					if(bonfireGimmick) {
						baseStr = "9N_SMOKE";
					} else {
						baseStr = "9N_DETOMITE";
					}
				} else if(directionName == "9E") {
					baseStr = "9E_SAM";
				} else if(directionName == "9W") {
					baseStr = "9W_OPEN";
				} else if(directionName == "9S") {
					baseStr = "9S_SAM";
				}
			}
			if(directionName == "AN" || directionName == "AE" || directionName == "AW" || directionName == "AS") {
				if(directionName == "AN") {
					baseStr = "AN_DIM";
				} else if(directionName == "AE") {
					baseStr = "AE_SAM";
				} else if(directionName == "AW") {
					baseStr = "AW_ON_SAM";
				} else if(directionName == "AS") {
					baseStr = "AS_SAM";
				}
			}
			// In the dome area the log appears once it has been placed in the fire pit (DISPOSED),
			// and smoke overlays every view after the bonfire is lit. For example, EN with both
			// gives Room/EN_LOG plus Room/SMOKE.
			if(directionName == "EN" || directionName == "EE" || directionName == "EW" || directionName == "ES") {
				if(directionName == "EN") {
					if(GetItemStatus("LOG") == DISPOSED) {
						baseStr = "EN_LOG";
					} else {
						baseStr = "EN_DIM";
					}
					if(bonfireGimmick) {
						ol1Str = "SMOKE";
					}
				} else if(directionName == "EE") {
					if(GetItemStatus("LOG") == DISPOSED) {
						baseStr = "EE_LOG";
					} else {
						baseStr = "EE_DIM";
					}
					if(bonfireGimmick) {
						ol1Str = "SMOKE";
					}
				} else if(directionName == "EW") {
					if(GetItemStatus("LOG") == DISPOSED) {
						baseStr = "EW_LOG";
					} else {
						baseStr = "EW_DIM";
					}
					if(bonfireGimmick) {
						ol1Str = "SMOKE";
					}
				} else if(directionName == "ES") {
					if(GetItemStatus("LOG") == DISPOSED) {
						baseStr = "ES_LOG";
					} else {
						baseStr = "ES_DIM";
					}
					if(bonfireGimmick) {
						ol1Str = "SMOKE";
					}
				}
			}
			// On IE the later state wins: lift-off beats smoke, and smoke beats the open ladder.
			// IN and IS only change once the ladder is solved, and IW keeps its bare name.
			if(directionName == "IN" || directionName == "IE" || directionName == "IW" || directionName == "IS") {
				if(directionName == "IN") {
					if(ladderGimmick) {
						baseStr = "IN_OPEN";
					}
				} else if(directionName == "IE") {
					if(lastGimmick) {
						baseStr = "IE_LIFTUP";
					} else if(smokeGimmick) {
						baseStr = "IE_SMOKE";
					} else if(ladderGimmick) {
						baseStr = "IE_OPEN";
					}
				} else if(directionName == "IS") {
					if(ladderGimmick) {
						baseStr = "IS_OPEN";
					}
				}
			}
			// When the cockpit is lit (rocketLight true), the normal images show. When it is dark,
			// each view gets a _DK base plus one overlay per lit light in that view's six-light
			// window.
			if(directionName == "JN" || directionName == "JE" || directionName == "JW" || directionName == "JS") {
				if(directionName == "JN") {
					// The lit north view keeps the bare name "JN".
					if(rocketLight) {
					} else {
						baseStr = "JN_DK";
						if(rocketLt9) {
							ol1Str = "COCKPIT_LT1";
						}
						if(rocketLt10) {
							ol2Str = "COCKPIT_LT2";
						}
						if(rocketLt11) {
							ol3Str = "COCKPIT_LT3";
						}
						if(rocketLt0) {
							ol4Str = "COCKPIT_LT4";
						}
						if(rocketLt1) {
							ol5Str = "COCKPIT_LT5";
						}
						if(rocketLt2) {
							ol6Str = "COCKPIT_LT6";
						}
					}
				} else if(directionName == "JE") {
					if(rocketLight) {
						if(GetItemStatus("BIRDS") == DISPOSED) {
							baseStr = "JE_BIRDS";
						}
					} else {
						baseStr = "JE_DK";
						if(rocketLt0) {
							ol1Str = "COCKPIT_LT1";
						}
						if(rocketLt1) {
							ol2Str = "COCKPIT_LT2";
						}
						if(rocketLt2) {
							ol3Str = "COCKPIT_LT3";
						}
						if(rocketLt3) {
							ol4Str = "COCKPIT_LT4";
						}
						if(rocketLt4) {
							ol5Str = "COCKPIT_LT5";
						}
						if(rocketLt5) {
							ol6Str = "COCKPIT_LT6";
						}
					}
				} else if(directionName == "JW") {
					// When lit, JW shows the bird variant first, then the opened panel once
					// lightGimmick is set, with the match drawn until it is taken.
					if(rocketLight) {
						if(GetItemStatus("BIRDS") == DISPOSED) {
							baseStr = "JW_BIRDS";
						} else if(lightGimmick) {
							if(GetItemStatus("MATCH") == ORIGIN) {
								baseStr = "JW_OPEN_MATCH";
							} else {
								baseStr = "JW_OPEN";
							}
						}
					} else {
						baseStr = "JW_DK";
						if(rocketLt6) {
							ol1Str = "COCKPIT_LT1";
						}
						if(rocketLt7) {
							ol2Str = "COCKPIT_LT2";
						}
						if(rocketLt8) {
							ol3Str = "COCKPIT_LT3";
						}
						if(rocketLt9) {
							ol4Str = "COCKPIT_LT4";
						}
						if(rocketLt10) {
							ol5Str = "COCKPIT_LT5";
						}
						if(rocketLt11) {
							ol6Str = "COCKPIT_LT6";
						}
					}
				} else if(directionName == "JS") {
					if(rocketLight) {
						if(GetItemStatus("BIRDS") == DISPOSED) {
							baseStr = "JS_BIRDS";
						}
					} else {
						baseStr = "JS_DK";
						if(rocketLt3) {
							ol1Str = "COCKPIT_LT1";
						}
						if(rocketLt4) {
							ol2Str = "COCKPIT_LT2";
						}
						if(rocketLt5) {
							ol3Str = "COCKPIT_LT3";
						}
						if(rocketLt6) {
							ol4Str = "COCKPIT_LT4";
						}
						if(rocketLt7) {
							ol5Str = "COCKPIT_LT5";
						}
						if(rocketLt8) {
							ol6Str = "COCKPIT_LT6";
						}
					}
				}
			}
			// Adds the room folder prefix. BLANK layers are left as they are so the load step
			// below skips them.
			if(baseStr != "BLANK") {
				baseStr = "Room/" + baseStr;
			}
			if(ol1Str != "BLANK") {
				ol1Str = "Room/" + ol1Str;
			}
			if(ol2Str != "BLANK") {
				ol2Str = "Room/" + ol2Str;
			}
			if(ol3Str != "BLANK") {
				ol3Str = "Room/" + ol3Str;
			}
			if(ol4Str != "BLANK") {
				ol4Str = "Room/" + ol4Str;
			}
			if(ol5Str != "BLANK") {
				ol5Str = "Room/" + ol5Str;
			}
			if(ol6Str != "BLANK") {
				ol6Str = "Room/" + ol6Str;
			}
			if(ol7Str != "BLANK") {
				ol7Str = "Room/" + ol7Str;
			}
			if(ol8Str != "BLANK") {
				ol8Str = "Room/" + ol8Str;
			}
			if(ol9Str != "BLANK") {
				ol9Str = "Room/" + ol9Str;
			}
		} else {
			// Close-ups take their base image from sceneName, swapped for the state variants
			// below, under CloseUp/.
			baseStr = sceneName;
			// The big cage shows open once cageLock is cleared, with the birds until they are
			// taken.
			if(sceneName == "BIGCAGE") {
				if(!cageLock) {
					if(GetItemStatus("BIRDS") == ORIGIN) {
						baseStr = "BIGCAGE_OPEN_BIRD";
					} else {
						baseStr = "BIGCAGE_OPEN";
					}
				}
			}
			// After the troop scene (smokeGimmick), the cage is shown locked or open. Before it,
			// sceneLook only zooms in on the cage.
			if(sceneName == "MEETING") {
				if(smokeGimmick) {
					if(cageLock) {
						baseStr = "MEETING20";
					} else if(GetItemStatus("BIRDS") == ORIGIN) {
						baseStr = "MEETING_OPEN_BIRD";
					} else {
						baseStr = "MEETING_OPEN";
					}
				} else if(sceneLook) {
					baseStr = "MEETING_CAGE";
				}
			}
			// Reel values become overlay names. With reels 2, 3, 1, 0 the overlays are R1_DIM_2,
			// R2_DIM_3, R3_DIM_1 and R4_DIM_0 on layers 2 to 5.
			if(sceneName == "REELMACHINE") {
				baseStr = "REELMACHINE_DIM";
				ol2Str = "R1_DIM_" + reelA;
				ol3Str = "R2_DIM_" + reelB;
				ol4Str = "R3_DIM_" + reelC;
				ol5Str = "R4_DIM_" + reelD;
			}
			// The reel door shows open while sceneLook is set, with the log until it is taken.
			if(sceneName == "REELDOOR") {
				if(sceneLook) {
					if(GetItemStatus("LOG") == ORIGIN) {
						baseStr = "REELDOOR_OPEN_LOG";
					} else {
						baseStr = "REELDOOR_OPEN";
					}
				}
			}
			if(sceneName == "SWITCH") {
				if(GetItemStatus("MATCH") == ORIGIN) {
					baseStr = "SWITCH_MATCH";
				}
			}
			if(sceneName == "STAIRS") {
				baseStr = "STAIRS_SAM";
			}
			if(sceneName == "STAIRSUP") {
				if(GetItemStatus("MAGICSTICK") == ORIGIN) {
					baseStr = "STAIRSUP_STICK";
				}
			}
			if(sceneName == "ROCKETHATCH") {
				if(!hatchLock) {
					baseStr = "ROCKETHATCH_OPEN";
				}
			}
			if(sceneName == "PLATE_S") {
				baseStr = "PLATE_S_OPEN";
			}
			if(sceneName == "ENTRANCE") {
				baseStr = "ENTRANCE_SAM";
			}
			// The radio's two screw overlays are drawn in every case; the on-light is added while
			// sceneLook is set.
			if(sceneName == "RADIO") {
				if(sceneLook) {
					ol2Str = "RADIO_ON";
				}
				ol3Str = "RADIO_SCREWL";
				ol4Str = "RADIO_SCREWR";
			}
			if(sceneName == "TOHOUSE") {
				baseStr = "TOHOUSE_OPEN";
			}
			if(sceneName == "BACKYARD_E") {
				baseStr = "BACKYARD_E_DIM";
			}
			if(sceneName == "BACKYARD_W") {
				baseStr = "BACKYARD_W_DIM";
			}
			// The lab base shows the troop image once smokeGimmick is set.
			if(sceneName == "LABBASE") {
				if(smokeGimmick) {
					baseStr = "LABBASE_TROOP";
				} else {
					baseStr = "LABBASE_DIM";
				}
			}
			if(sceneName == "PRISONDUSTBOX") {
				baseStr = "PRISONDUSTBOX_SAM";
			}
			if(sceneName == "CABINET") {
				if(GetItemStatus("CAMERA") == ORIGIN) {
					baseStr = "CABINET_DIM_CAMERA";
				} else {
					baseStr = "CABINET_DIM";
				}
			}
			if(sceneName == "BOARD") {
				baseStr = "BOARD_OPEN_SAM";
			}
			if(sceneName == "FROMLAB") {
				baseStr = "FROMLAB_DIM";
			}
			if(sceneName == "WINDOW_STATUE") {
				if(GetItemStatus("REDKEY") == ORIGIN) {
					baseStr = "WINDOW_STATUE_KEY";
				}
			}
			// A lit fire beats every other state. Otherwise the trash and log images combine, and
			// the ring shows only while neither trash nor log has been placed and the ring hasn't
			// been taken.
			if(sceneName == "BONFIRE") {
				if(bonfireGimmick) {
					baseStr = "BONFIRE_FIRE";
				} else if(GetItemStatus("TRASH") == DISPOSED) {
					if(GetItemStatus("LOG") == DISPOSED) {
						baseStr = "BONFIRE_TRASHLOG";
					} else {
						baseStr = "BONFIRE_TRASH";
					}
				} else if(GetItemStatus("LOG") == DISPOSED) {
					baseStr = "BONFIRE_LOG";
				} else if(GetItemStatus("MAGICRING") == ORIGIN) {
					baseStr = "BONFIRE_RING";
				}
			}
			if(sceneName == "DOMEDOOR_E") {
				if(sceneLook) {
					baseStr = "DOMEDOOR_E_OPEN";
				}
			}
			if(sceneName == "DOMEDOOR_W") {
				if(sceneLook) {
					baseStr = "DOMEDOOR_W_OPEN";
				}
			}
			// Adds the close-up folder prefix, again skipping BLANK layers.
			if(baseStr != "BLANK") {
				baseStr = "CloseUp/" + baseStr;
			}
			if(ol1Str != "BLANK") {
				ol1Str = "CloseUp/" + ol1Str;
			}
			if(ol2Str != "BLANK") {
				ol2Str = "CloseUp/" + ol2Str;
			}
			if(ol3Str != "BLANK") {
				ol3Str = "CloseUp/" + ol3Str;
			}
			if(ol4Str != "BLANK") {
				ol4Str = "CloseUp/" + ol4Str;
			}
			if(ol5Str != "BLANK") {
				ol5Str = "CloseUp/" + ol5Str;
			}
			if(ol6Str != "BLANK") {
				ol6Str = "CloseUp/" + ol6Str;
			}
			if(ol7Str != "BLANK") {
				ol7Str = "CloseUp/" + ol7Str;
			}
			if(ol8Str != "BLANK") {
				ol8Str = "CloseUp/" + ol8Str;
			}
			if(ol9Str != "BLANK") {
				ol9Str = "CloseUp/" + ol9Str;
			}
		}
		// Only one fade starts per redraw. The intro fade (1 s hold, 2 s fade, no early release of
		// input) wins over a move fade (0.1 s hold, 1 s fade, input back after half). With neither
		// flag set, the mask sprite is removed.
		if(entryFlag) {
			StartCoroutine(FadeIn(1.0f, 2.0f, false));
		} else if(fadeFlag) {
			StartCoroutine(FadeIn(0.1f, 1.0f, true));
		} else {
			fadingSprite.sprite = null;	// エントリー時の初期画像を廃止
		}
		//画像の表示
		if(baseStr != "BLANK") {
			SetSceneImage(baseStr, 0);
		}
		if(ol1Str != "BLANK") {
			SetSceneImage(ol1Str, 1);
		}
		if(ol2Str != "BLANK") {
			SetSceneImage(ol2Str, 2);
		}
		if(ol3Str != "BLANK") {
			SetSceneImage(ol3Str, 3);
		}
		if(ol4Str != "BLANK") {
			SetSceneImage(ol4Str, 4);
		}
		if(ol5Str != "BLANK") {
			SetSceneImage(ol5Str, 5);
		}
		if(ol6Str != "BLANK") {
			SetSceneImage(ol6Str, 6);
		}
		if(ol7Str != "BLANK") {
			SetSceneImage(ol7Str, 7);
		}
		if(ol8Str != "BLANK") {
			SetSceneImage(ol8Str, 8);
		}
		if(ol9Str != "BLANK") {
			SetSceneImage(ol9Str, 9);
		}
		// gotItem, set by GotItemProcedure, plays the pickup sound on one redraw and is then
		// cleared.
		if(gotItem) {
			getItemSound.Play();
			gotItem = false;
		}
		// The tips button follows the language on every redraw.
		if(japanMode) {
			tipsButton.gameObject.SetActive(true);
		} else {
			tipsButton.gameObject.SetActive(false);
		}
		// サウンドの処理
		if(lastGimmick) {
			waveSound.Stop();
			cockpitSound.Stop();
			noiseSound.Stop();
			undergroundSound.Stop();
			vacanceSound.Stop();
		} else if(directionName.Substring(0,1) == "1") {
			if(sceneName == "RADIO") {
				noiseSound.volume = 0.1f;
				waveSound.volume = 0.1f;
				if(!waveSound.isPlaying) {
					waveSound.Play();
				}
				if(!noiseSound.isPlaying) {
					noiseSound.Play();
				}
			} else {
				if(!waveSound.isPlaying) {
					waveSound.Play();
				}
				waveSound.volume = 0.2f;
				noiseSound.Stop();
			}
			cockpitSound.Stop();
			undergroundSound.Stop();
			vacanceSound.Stop();
		} else if(directionName.Substring(0,1) == "3" || directionName.Substring(0,1) == "I") {
			if(!waveSound.isPlaying) {
				waveSound.Play();
			}
			waveSound.volume = 1.0f;
			if(!vacanceSound.isPlaying) {
				vacanceSound.Play();
			}
			vacanceSound.volume = 0.6f;
			cockpitSound.Stop();
			noiseSound.Stop();
		} else if(directionName.Substring(0,1) == "7" || directionName.Substring(0,1) == "8" || directionName.Substring(0,1) == "9" || directionName.Substring(0,1) == "A" || directionName.Substring(0,1) == "E") {
			if(!waveSound.isPlaying) {
				waveSound.Play();
			}
			waveSound.volume = 1.0f;
			if(!vacanceSound.isPlaying) {
				vacanceSound.Play();
			}
			vacanceSound.volume = 0.6f;
			cockpitSound.Stop();
			undergroundSound.Stop();
			noiseSound.Stop();
		} else if(directionName.Substring(0,1) == "B") {
			undergroundSound.volume = 0.3f;
			if(!undergroundSound.isPlaying) {
				undergroundSound.Play();
			}
			waveSound.Stop();
			cockpitSound.Stop();
			noiseSound.Stop();
			vacanceSound.Stop();
		} else if(directionName.Substring(0,1) == "G") {
			// In HOLE_S the wave sound restarts on every redraw at whatever volume it last had.
			if(sceneName == "HOLE_S") {
				waveSound.Play();
			} else {
				if(!waveSound.isPlaying) {
					waveSound.Play();
				}
				waveSound.volume = 0.2f;
			}
			cockpitSound.Stop();
			noiseSound.Stop();
			undergroundSound.Stop();
			vacanceSound.Stop();
		} else if(directionName.Substring(0,1) == "F" || directionName.Substring(0,1) == "H") {
			// At the prison exit the 0.1 volume is set only when the wave sound starts from
			// silence.
			if(sceneName == "PRISONEXIT") {
				if(!waveSound.isPlaying) {
					waveSound.volume = 0.1f;
					waveSound.Play();
				}
			} else {
				waveSound.Stop();
			}
			cockpitSound.Stop();
			noiseSound.Stop();
			undergroundSound.Stop();
			vacanceSound.Stop();
		} else if(directionName.Substring(0,1) == "J") {
			if(!cockpitSound.isPlaying) {
				cockpitSound.volume = 1.0f;
				cockpitSound.Play();
			}
			waveSound.Stop();
			noiseSound.Stop();
			undergroundSound.Stop();
			vacanceSound.Stop();
		} else {
			waveSound.Stop();
			cockpitSound.Stop();
			noiseSound.Stop();
			undergroundSound.Stop();
			vacanceSound.Stop();
		}
		// nowMode is updated here, after the item background above was chosen from its earlier
		// value.
		ChangeDirectionButton();
		DisplayItems();
		// Frees assets nothing references any more, such as sprites replaced in this redraw.
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Handles one released tap. Item view is checked first; outside it, a selected camera comes
	/// next, then room hotspots by direction or close-up hotspots by scene. Branches that do their
	/// own redraw return, and the rest fall through to the search sound and SetScene at the end.
	/// </summary>
	public void CheckAction() {
		if(itemMode) {
			if(nowMode) {
				baseStr = "ETC/BASE";
			} else {
				baseStr = "ETC/WHITE";
			}
			if(currentItemName == "CAMERA") {
				if(CheckTouchPos(allPos)) {
					// A tap on the camera view steps through the pages. With only one photo the
					// cycle is 0, 1, 0, because page 2 is skipped while photoImg10 is BLANK. With
					// two photos it is 0, 1, 2, 0.
					nowPhoto++;
					if(nowPhoto == 2 && photoImg10 == "BLANK") {
						nowPhoto = 0;
					} else if(nowPhoto >= 3) {
						nowPhoto = 0;
					}
				}
			}
			// Tapping the open match uses it up and replaces it with MATCH2, with no pickup sound.
			if(currentItemName == "MATCH") {
				if(CheckTouchPos(allPos)) {
					dropSound.Play();
					SetItemStatus("MATCH", DISPOSED, true);
					GotItemProcedure("MATCH2", false);
					return;
				}
			}
			// Viewing the ring while the stick is selected in a box, or the stick while the ring
			// is selected, combines both into MAGICHAND.
			if(currentItemName == "MAGICRING") {
				if(CheckTouchPos(allPos)) {
					if(hotItemName == "MAGICSTICK") {
						SetItemStatus("MAGICRING", DISPOSED, true);
						SetItemStatus("MAGICSTICK", DISPOSED, true);
						GotItemProcedure("MAGICHAND", true);
						return;
					}
				}
			}
			if(currentItemName == "MAGICSTICK") {
				if(CheckTouchPos(allPos)) {
					if(hotItemName == "MAGICRING") {
						SetItemStatus("MAGICRING", DISPOSED, true);
						SetItemStatus("MAGICSTICK", DISPOSED, true);
						GotItemProcedure("MAGICHAND", true);
						return;
					}
				}
			}
		} else {
			// While the camera is selected, any tap in cameraShotPos takes a photo before any
			// other hotspot is tested.
			if(hotItemName == "CAMERA") {
				if(CheckTouchPos(cameraShotPos)) {
					StartCoroutine(CameraFlashAnime());
					return;
				}
			}
			// Room hotspots mostly just set sceneName. Because this is the else of the close-up
			// branch, the new close-up is not handled in the same tap.
			if(sceneName == "BLANK") {
				if(directionName == "1N") {
					if(CheckTouchPos(stairsPos)) {
						sceneName = "STAIRS";
					}
				} else if(directionName == "1E") {
					if(CheckTouchPos(stairsEPos)) {
						sceneName = "STAIRS";
					} else if(CheckTouchPos(door1FPos)) {
						sceneName = "ENTRANCE";
					}
				} else if(directionName == "1W") {
					// Moves to another room view with a fade. fadeFlag is consumed by the SetScene
					// at the end.
					if(CheckTouchPos(doorBRPos)) {
						fadeFlag = true;
						directionName = "GN";
					} else if(CheckTouchPos(cabinetPos)) {
						sceneName = "CABINET";
					}
				} else if(directionName == "1S") {
					if(CheckTouchPos(sofaPos)) {
						if(GetItemStatus("REDKEY") == ORIGIN) {
							sceneName = "WINDOW_STATUE";
						}
					}
				} else if(directionName == "FN") {
					if(CheckTouchPos(dustBoxPos)) {
						if(GetItemStatus("TRASH") == ORIGIN) {
							sceneName = "PRISONDUSTBOX";
						}
					}
				} else if(directionName == "FE") {
					if(CheckTouchPos(dustBoxEPos)) {
						if(GetItemStatus("TRASH") == ORIGIN) {
							sceneName = "PRISONDUSTBOX";
						}
					}
				} else if(directionName == "FS") {
					if(CheckTouchPos(plateSPos)) {
						sceneName = "PLATE_S";
					}
				} else if(directionName == "GN") {
					if(CheckTouchPos(windowNPos)) {
						sceneName = "BATHROOMWINDOW";
					}
				} else if(directionName == "GE") {
					// SaveData runs before the redraw, so the save records HOLE_S as the scene.
					if(CheckTouchPos(drainPos)) {
						fadeFlag = true;
						sceneName = "HOLE_S";
						SaveData();
					}
				} else if(directionName == "GW") {
					if(CheckTouchPos(windowWPos)) {
						sceneName = "BATHROOMWINDOW";
					}
				} else if(directionName == "GS") {
					if(CheckTouchPos(goDoorPos)) {
						fadeFlag = true;
						directionName = "1E";
					}
				} else if(directionName == "3N") {
					if(CheckTouchPos(toLabPos)) {
						sceneName = "TOLAB";
					}
				} else if(directionName == "3W") {
					if(CheckTouchPos(backwardPos)) {
						sceneName = "TOHOUSE";
					}
				} else if(directionName == "7N") {
					if(CheckTouchPos(labDoorPos)) {
						fadeFlag = true;
						directionName = "AN";
					}
				} else if(directionName == "7E") {
					if(CheckTouchPos(fromStoEPos)) {
						fadeFlag = true;
						directionName = "8E";
					} else if(CheckTouchPos(fromLabSPos)) {
						sceneName = "FROMLAB";
					}
				} else if(directionName == "7W") {
					if(CheckTouchPos(fromStoWPos)) {
						fadeFlag = true;
						directionName = "9W";
					}
				} else if(directionName == "8N") {
					if(CheckTouchPos(fromEtoBPos)) {
						sceneName = "BACKYARD_E";
					}
				} else if(directionName == "8W") {
					if(CheckTouchPos(labDoorPos)) {
						fadeFlag = true;
						directionName = "AW";
					}
				} else if(directionName == "8S") {
					if(CheckTouchPos(fromEtoSPos)) {
						fadeFlag = true;
						directionName = "7W";
					} else if(CheckTouchPos(fromLabEPos)) {
						sceneName = "FROMLAB";
					}
				} else if(directionName == "9E") {
					if(CheckTouchPos(fromWtoBPos)) {
						sceneName = "BACKYARD_W";
					}
				} else if(directionName == "9W") {
					if(CheckTouchPos(toRocketPos)) {
						fadeFlag = true;
						directionName = "IW";
						SaveData();
					}
				} else if(directionName == "9S") {
					if(CheckTouchPos(fromWtoSPos)) {
						fadeFlag = true;
						directionName = "7E";
					}
				} else if(directionName == "AN") {
					// Before the reels are solved this opens the reel machine. Afterwards it opens
					// the reel door only while the log is still there.
					if(CheckTouchPos(reelMachinePos)) {
						if(reelGimmick) {
							if(GetItemStatus("LOG") == ORIGIN) {
								sceneName = "REELDOOR";
							}
						} else {
							sceneName = "REELMACHINE";
						}
					} else if(CheckTouchPos(hatchPos)) {
						fadeFlag = true;
						ladderSound.Play();
						directionName = "BN";
						sceneName = "LABBASE";
						SetScene();
						return;
					}
				} else if(directionName == "AE") {
					if(CheckTouchPos(labDoorOutPos)) {
						fadeFlag = true;
						directionName = "8E";
					} else if(CheckTouchPos(hatchEPos)) {
						fadeFlag = true;
						ladderSound.Play();
						directionName = "BN";
						sceneName = "LABBASE";
						SetScene();
						return;
					}
				} else if(directionName == "AS") {
					if(CheckTouchPos(labDoorOutPos)) {
						fadeFlag = true;
						directionName = "7S";
					}
				} else if(directionName == "IN") {
					if(CheckTouchPos(baseNPos)) {
						sceneName = "BASESYMBOL_N";
					} else if(CheckTouchPos(fwdLabPos)) {
						fadeFlag = true;
						directionName = "9E";
						sceneName = "BLANK";
						SaveData();
					}
				} else if(directionName == "IE") {
					if(CheckTouchPos(baseEPos)) {
						sceneName = "BASESYMBOL_E";
					} else if(CheckTouchPos(ladderPuzzlePos) && !ladderGimmick) {
						sceneName = "LADDERPUZZLE";
					} else if(CheckTouchPos(ladderPos)) {
						// The solved ladder leads to the locked hatch close-up, or straight into
						// the cockpit at JW once the hatch is open.
						if(ladderGimmick) {
							if(hatchLock) {
								sceneName = "ROCKETHATCH";
							} else {
								directionName = "JW";
								sceneName = "BLANK";
								SaveData();
							}
							fadeFlag = true;
							ladderSound.Play();
							SetScene();
							return;
						} else {
							sceneName = "ROCKETTOP";
						}
					} else if(CheckTouchPos(meetingPos)) {
						if(GetItemStatus("BIRDS") == ORIGIN) {
							sceneName = "MEETING";
						}
					}
				} else if(directionName == "IW") {
					if(CheckTouchPos(baseWPos)) {
						sceneName = "BASESYMBOL_W";
					}
				} else if(directionName == "IS") {
					if(CheckTouchPos(baseSPos)) {
						sceneName = "BASESYMBOL_S";
					} else if(CheckTouchPos(ladderPuzzleSPos) && !ladderGimmick) {
						sceneName = "LADDERPUZZLE";
					} else if(CheckTouchPos(ladderSPos)) {
						if(ladderGimmick) {
							if(hatchLock) {
								sceneName = "ROCKETHATCH";
							} else {
								directionName = "JW";
								sceneName = "BLANK";
								SaveData();
							}
							fadeFlag = true;
							ladderSound.Play();
							SetScene();
							return;
						} else {
							sceneName = "ROCKETTOP";
						}
					}
				} else if(directionName == "EN") {
					// On the N, E and W views the statue door can be opened only before the ladder
					// is solved. The south door, ES, has no such condition.
					if(CheckTouchPos(statueDoorPos) && !ladderGimmick) {
						sceneName = "DOMEDOOR_N";
					} else if(CheckTouchPos(bonfirePos)) {
						sceneName = "BONFIRE";
					}
				} else if(directionName == "EE") {
					if(CheckTouchPos(statueDoorPos) && !ladderGimmick) {
						sceneName = "DOMEDOOR_E";
					} else if(CheckTouchPos(bonfirePos)) {
						sceneName = "BONFIRE";
					}
				} else if(directionName == "EW") {
					if(CheckTouchPos(statueDoorPos) && !ladderGimmick) {
						sceneName = "DOMEDOOR_W";
					} else if(CheckTouchPos(bonfirePos)) {
						sceneName = "BONFIRE";
					}
				} else if(directionName == "ES") {
					if(CheckTouchPos(statueDoorPos)) {
						sceneName = "DOMEDOOR_S";
					} else if(CheckTouchPos(bonfirePos)) {
						sceneName = "BONFIRE";
					}
				} else if(directionName == "JN") {
					// The console opens only while the cockpit is lit.
					if(CheckTouchPos(consolePos)) {
						if(rocketLight) {
							sceneName = "CONSOLE";
						}
					}
					// In the dark cockpit, each light hotspot toggles one flag of this view's
					// window (lt1 to lt6 are lights 9, 10, 11, 0, 1, 2), redraws, and starts
					// LightAnime when the pattern matches.
					if(!rocketLight) {
						if(CheckTouchPos(lt1Pos)) {
							if(rocketLt9) {
								rocketLt9 = false;
							} else {
								rocketLt9 = true;
							}
							clickSound.Play();
							SetScene();
							if(CheckLight()) {
								StartCoroutine(LightAnime());
							}
							return;
						} else if(CheckTouchPos(lt2Pos)) {
							if(rocketLt10) {
								rocketLt10 = false;
							} else {
								rocketLt10 = true;
							}
							clickSound.Play();
							SetScene();
							if(CheckLight()) {
								StartCoroutine(LightAnime());
							}
							return;
						} else if(CheckTouchPos(lt3Pos)) {
							if(rocketLt11) {
								rocketLt11 = false;
							} else {
								rocketLt11 = true;
							}
							clickSound.Play();
							SetScene();
							if(CheckLight()) {
								StartCoroutine(LightAnime());
							}
							return;
						} else if(CheckTouchPos(lt4Pos)) {
							if(rocketLt0) {
								rocketLt0 = false;
							} else {
								rocketLt0 = true;
							}
							clickSound.Play();
							SetScene();
							if(CheckLight()) {
								StartCoroutine(LightAnime());
							}
							return;
						} else if(CheckTouchPos(lt5Pos)) {
							if(rocketLt1) {
								rocketLt1 = false;
							} else {
								rocketLt1 = true;
							}
							clickSound.Play();
							SetScene();
							if(CheckLight()) {
								StartCoroutine(LightAnime());
							}
							return;
						} else if(CheckTouchPos(lt6Pos)) {
							if(rocketLt2) {
								rocketLt2 = false;
							} else {
								rocketLt2 = true;
							}
							clickSound.Play();
							SetScene();
							if(CheckLight()) {
								StartCoroutine(LightAnime());
							}
							return;
						}
					}
				} else if(directionName == "JE") {
					// Climbs out of the cockpit to IE, saving first.
					if(CheckTouchPos(cockpitOutPos)) {
						fadeFlag = true;
						directionName = "IE";
						sceneName = "BLANK";
						ladderSound.Play();
						SaveData();
						SetScene();
						return;
					}
					// The JE window: lt1 to lt6 are lights 0 to 5.
					if(!rocketLight) {
						if(CheckTouchPos(lt1Pos)) {
							if(rocketLt0) {
								rocketLt0 = false;
							} else {
								rocketLt0 = true;
							}
							clickSound.Play();
							SetScene();
							if(CheckLight()) {
								StartCoroutine(LightAnime());
							}
							return;
						} else if(CheckTouchPos(lt2Pos)) {
							if(rocketLt1) {
								rocketLt1 = false;
							} else {
								rocketLt1 = true;
							}
							clickSound.Play();
							SetScene();
							if(CheckLight()) {
								StartCoroutine(LightAnime());
							}
							return;
						} else if(CheckTouchPos(lt3Pos)) {
							if(rocketLt2) {
								rocketLt2 = false;
							} else {
								rocketLt2 = true;
							}
							clickSound.Play();
							SetScene();
							if(CheckLight()) {
								StartCoroutine(LightAnime());
							}
							return;
						} else if(CheckTouchPos(lt4Pos)) {
							if(rocketLt3) {
								rocketLt3 = false;
							} else {
								rocketLt3 = true;
							}
							clickSound.Play();
							SetScene();
							if(CheckLight()) {
								StartCoroutine(LightAnime());
							}
							return;
						} else if(CheckTouchPos(lt5Pos)) {
							if(rocketLt4) {
								rocketLt4 = false;
							} else {
								rocketLt4 = true;
							}
							clickSound.Play();
							SetScene();
							if(CheckLight()) {
								StartCoroutine(LightAnime());
							}
							return;
						} else if(CheckTouchPos(lt6Pos)) {
							if(rocketLt5) {
								rocketLt5 = false;
							} else {
								rocketLt5 = true;
							}
							clickSound.Play();
							SetScene();
							if(CheckLight()) {
								StartCoroutine(LightAnime());
							}
							return;
						}
					}
				} else if(directionName == "JW") {
					// Before the panel opens, the switch turns the cockpit dark with all twelve
					// lights on, or back to lit with all off. Once lightGimmick is set, it opens
					// the SWITCH close-up while the match is still there.
					if(CheckTouchPos(switchPos)) {
						if(!lightGimmick) {
							clickSound.Play();
							if(rocketLight) {
								rocketLight = false;
								rocketLt0 = rocketLt1 = rocketLt2 = rocketLt3 = rocketLt4 = rocketLt5 = rocketLt6 = rocketLt7 = rocketLt8 = rocketLt9 = rocketLt10 = rocketLt11 = true;
							} else {
								rocketLight = true;
								rocketLt0 = rocketLt1 = rocketLt2 = rocketLt3 = rocketLt4 = rocketLt5 = rocketLt6 = rocketLt7 = rocketLt8 = rocketLt9 = rocketLt10 = rocketLt11 = false;
							}
							SetScene();
							return;
						} else {
							if(GetItemStatus("MATCH") == ORIGIN) {
								sceneName = "SWITCH";
							}
						}
					}
					// The JW window: lt1 to lt6 are lights 6 to 11.
					if(!rocketLight) {
						if(CheckTouchPos(lt1Pos)) {
							if(rocketLt6) {
								rocketLt6 = false;
							} else {
								rocketLt6 = true;
							}
							clickSound.Play();
							SetScene();
							if(CheckLight()) {
								StartCoroutine(LightAnime());
							}
							return;
						} else if(CheckTouchPos(lt2Pos)) {
							if(rocketLt7) {
								rocketLt7 = false;
							} else {
								rocketLt7 = true;
							}
							clickSound.Play();
							SetScene();
							if(CheckLight()) {
								StartCoroutine(LightAnime());
							}
							return;
						} else if(CheckTouchPos(lt3Pos)) {
							if(rocketLt8) {
								rocketLt8 = false;
							} else {
								rocketLt8 = true;
							}
							clickSound.Play();
							SetScene();
							if(CheckLight()) {
								StartCoroutine(LightAnime());
							}
							return;
						} else if(CheckTouchPos(lt4Pos)) {
							if(rocketLt9) {
								rocketLt9 = false;
							} else {
								rocketLt9 = true;
							}
							clickSound.Play();
							SetScene();
							if(CheckLight()) {
								StartCoroutine(LightAnime());
							}
							return;
						} else if(CheckTouchPos(lt5Pos)) {
							if(rocketLt10) {
								rocketLt10 = false;
							} else {
								rocketLt10 = true;
							}
							clickSound.Play();
							SetScene();
							if(CheckLight()) {
								StartCoroutine(LightAnime());
							}
							return;
						} else if(CheckTouchPos(lt6Pos)) {
							if(rocketLt11) {
								rocketLt11 = false;
							} else {
								rocketLt11 = true;
							}
							clickSound.Play();
							SetScene();
							if(CheckLight()) {
								StartCoroutine(LightAnime());
							}
							return;
						}
					}
				} else if(directionName == "JS") {
					// Placing the selected birds on the chair marks them DISPOSED. SetItemStatus
					// already redraws and saves, so the method returns.
					if(CheckTouchPos(chairPos)) {
						if(hotItemName == "BIRDS") {
							dropSound.Play();
							SetItemStatus("BIRDS", DISPOSED, true);
							return;
						}
					}
					// The JS window: lt1 to lt6 are lights 3 to 8.
					if(!rocketLight) {
						if(CheckTouchPos(lt1Pos)) {
							if(rocketLt3) {
								rocketLt3 = false;
							} else {
								rocketLt3 = true;
							}
							clickSound.Play();
							SetScene();
							if(CheckLight()) {
								StartCoroutine(LightAnime());
							}
							return;
						} else if(CheckTouchPos(lt2Pos)) {
							if(rocketLt4) {
								rocketLt4 = false;
							} else {
								rocketLt4 = true;
							}
							clickSound.Play();
							SetScene();
							if(CheckLight()) {
								StartCoroutine(LightAnime());
							}
							return;
						} else if(CheckTouchPos(lt3Pos)) {
							if(rocketLt5) {
								rocketLt5 = false;
							} else {
								rocketLt5 = true;
							}
							clickSound.Play();
							SetScene();
							if(CheckLight()) {
								StartCoroutine(LightAnime());
							}
							return;
						} else if(CheckTouchPos(lt4Pos)) {
							if(rocketLt6) {
								rocketLt6 = false;
							} else {
								rocketLt6 = true;
							}
							clickSound.Play();
							SetScene();
							if(CheckLight()) {
								StartCoroutine(LightAnime());
							}
							return;
						} else if(CheckTouchPos(lt5Pos)) {
							if(rocketLt7) {
								rocketLt7 = false;
							} else {
								rocketLt7 = true;
							}
							clickSound.Play();
							SetScene();
							if(CheckLight()) {
								StartCoroutine(LightAnime());
							}
							return;
						} else if(CheckTouchPos(lt6Pos)) {
							if(rocketLt8) {
								rocketLt8 = false;
							} else {
								rocketLt8 = true;
							}
							clickSound.Play();
							SetScene();
							if(CheckLight()) {
								StartCoroutine(LightAnime());
							}
							return;
						}
					}
				}
			} else {
				// Close-up hotspots. These are separate ifs, so a branch that changes sceneName
				// can let a later one see the new scene in the same tap.
				if(sceneName == "WINDOW_STATUE") {
					// Using the magic hand on the statue window swaps it for the red key.
					if(CheckTouchPos(keyPos)) {
						if(hotItemName == "MAGICHAND") {
							SetItemStatus("MAGICHAND", DISPOSED, true);
							GotItemProcedure("REDKEY", true);
							return;
						}
					}
				}
				if(sceneName == "STAIRSUP") {
					if(CheckTouchPos(stickPos)) {
						if(GetItemStatus("MAGICSTICK") == ORIGIN) {
							GotItemProcedure("MAGICSTICK", true);
							return;
						}
					}
				}
				// The stairs lead up only while the stick is still there; the stairs are pushed so
				// back returns to them.
				if(sceneName == "STAIRS") {
					if(CheckTouchPos(stairsUpPos)) {
						if(GetItemStatus("MAGICSTICK") == ORIGIN) {
							StockScene();
							sceneName = "STAIRSUP";
						}
					}
				}
				// Cage lock sequence: L, R, R, L, L, R. L moves 3 to 4 and 4 to 5, or else
				// restarts at 1; R moves 1 to 2 and 2 to 3, or opens the cage from 5, or else
				// resets to 0.
				if(sceneName == "BIGCAGE") {
					if(cageLock) {
						if(CheckTouchPos(cageLPos)) {
							clickSound.Play();
							StartCoroutine(MomentAnime("CloseUp/BIGCAGE_L", 0.3f));
							if(gimmickTrigger == 3) {
								gimmickTrigger = 4;
							} else if(gimmickTrigger == 4) {
								gimmickTrigger = 5;
							} else {
								gimmickTrigger = 1;
							}
							return;
						} else if(CheckTouchPos(cageRPos)) {
							clickSound.Play();
							StartCoroutine(MomentAnime("CloseUp/BIGCAGE_R", 0.3f));
							if(gimmickTrigger == 1) {
								gimmickTrigger = 2;
							} else if(gimmickTrigger == 2) {
								gimmickTrigger = 3;
							} else if(gimmickTrigger == 5) {
								gimmickTrigger = 0;
								StartCoroutine(CageAnime());
							} else {
								gimmickTrigger = 0;
							}
							return;
						}
					} else if(CheckTouchPos(allPos)) {
						if(GetItemStatus("BIRDS") == ORIGIN) {
							GotItemProcedure("BIRDS", true);
							return;
						}
					}
				}
				// Console sequence: W, R, R, R, B, R, then the lever. W always sets 1, R advances
				// 1 to 2 to 3 to 4 and 5 to 6, B advances 4 to 5, and any other press resets to 0.
				if(sceneName == "CONSOLE") {
					if(!lastGimmick) {
						if(CheckTouchPos(consoleBPos)) {
							clickSound.Play();
							StartCoroutine(MomentAnime("CloseUp/CONSOLE_ON_B", 0.3f));
							if(gimmickTrigger == 4) {
								gimmickTrigger = 5;
							} else {
								gimmickTrigger = 0;
							}
							return;
						} else if(CheckTouchPos(consoleWPos)) {
							clickSound.Play();
							StartCoroutine(MomentAnime("CloseUp/CONSOLE_ON_W", 0.3f));
							gimmickTrigger = 1;
							return;
						} else if(CheckTouchPos(consoleRPos)) {
							clickSound.Play();
							StartCoroutine(MomentAnime("CloseUp/CONSOLE_ON_R", 0.3f));
							if(gimmickTrigger == 1) {
								gimmickTrigger = 2;
							} else if(gimmickTrigger == 2) {
								gimmickTrigger = 3;
							} else if(gimmickTrigger == 3) {
								gimmickTrigger = 4;
							} else if(gimmickTrigger == 5) {
								gimmickTrigger = 6;
							} else {
								gimmickTrigger = 0;
							}
							return;
						} else if(CheckTouchPos(leverPos)) {
							machineMoveSound.Play();
							StartCoroutine(MomentAnime("CloseUp/CONSOLE_LEVERON", 0.3f));
							// The lever finishes the game only at step 6 with the birds already
							// placed on the chair. Otherwise the sequence resets.
							if(gimmickTrigger == 6) {
								if(GetItemStatus("BIRDS") == DISPOSED) {
									gimmickTrigger = 9;
									lastGimmick = true;
									StartCoroutine(EndAnime());
								} else {
									gimmickTrigger = 0;
								}
							} else {
								gimmickTrigger = 0;
							}
							return;
						}
					}
				}
				// Before the troop scene, tapping the cage only toggles the zoomed view.
				// Afterwards it opens the big cage close-up.
				if(sceneName == "MEETING") {
					if(GetItemStatus("BIRDS") == ORIGIN) {
						if(sceneLook) {
							if(CheckTouchPos(allPos)) {
								sceneLook = false;
							}
						} else if(CheckTouchPos(cagePos)) {
							if(smokeGimmick) {
								StockScene();
								sceneName = "BIGCAGE";
							} else {
								sceneLook = true;
							}
						}
					}
				}
				if(sceneName == "SWITCH") {
					if(CheckTouchPos(matchPos)) {
						if(GetItemStatus("MATCH") == ORIGIN) {
							GotItemProcedure("MATCH", true);
							return;
						}
					}
				}
				// The locked hatch opens with the selected red key; any other tap gives the locked
				// sound and image.
				if(sceneName == "ROCKETHATCH") {
					if(CheckTouchPos(rocketHatchPos)) {
						if(hatchLock) {
							if(hotItemName == "REDKEY") {
								StartCoroutine(HatchAnime());
								return;
							} else {
								doorLockSound.Play();
								StartCoroutine(MomentAnime("CloseUp/ROCKETHATCH_LOCKED", 0.3f));
								return;
							}
						} else {
							// Entering through the open hatch always starts in a lit cockpit with
							// all lights off.
							directionName = "JW";
							sceneName = "BLANK";
							rocketLight = true;
							rocketLt0 = rocketLt1 = rocketLt2 = rocketLt3 = rocketLt4 = rocketLt5 = rocketLt6 = rocketLt7 = rocketLt8 = rocketLt9 = rocketLt10 = rocketLt11 = false;
							SaveData();
							SetScene();
							return;
						}
					}
				}
				// Ladder sequence: 3, 4, 2, 1, 3, 2, 4, 1. Button 3 restarts at 1 unless at 4;
				// buttons 1, 2 and 4 reset to 0 on a wrong press. The eighth correct press starts
				// LadderAnime.
				if(sceneName == "LADDERPUZZLE") {
					if(CheckTouchPos(ladder1Pos)) {
						clickSound.Play();
						StartCoroutine(MomentAnime("CloseUp/LADDERPUZZLE_ON1", 0.3f));
						if(gimmickTrigger == 3) {
							gimmickTrigger = 4;
						} else if(gimmickTrigger == 7) {
							gimmickTrigger = 0;
							StartCoroutine(LadderAnime());
						} else {
							gimmickTrigger = 0;
						}
						return;
					} else if(CheckTouchPos(ladder2Pos)) {
						clickSound.Play();
						StartCoroutine(MomentAnime("CloseUp/LADDERPUZZLE_ON2", 0.3f));
						if(gimmickTrigger == 2) {
							gimmickTrigger = 3;
						} else if(gimmickTrigger == 5) {
							gimmickTrigger = 6;
						} else {
							gimmickTrigger = 0;
						}
						return;
					} else if(CheckTouchPos(ladder3Pos)) {
						clickSound.Play();
						StartCoroutine(MomentAnime("CloseUp/LADDERPUZZLE_ON3", 0.3f));
						if(gimmickTrigger == 4) {
							gimmickTrigger = 5;
						} else {
							gimmickTrigger = 1;
						}
						return;
					} else if(CheckTouchPos(ladder4Pos)) {
						clickSound.Play();
						StartCoroutine(MomentAnime("CloseUp/LADDERPUZZLE_ON4", 0.3f));
						if(gimmickTrigger == 1) {
							gimmickTrigger = 2;
						} else if(gimmickTrigger == 6) {
							gimmickTrigger = 7;
						} else {
							gimmickTrigger = 0;
						}
						return;
					}
				}
				// The lever at reelOpenPos opens the door. Once it is open, the log is taken, or,
				// with the log already taken, the door closes.
				if(sceneName == "REELDOOR") {
					if(sceneLook) {
						if(CheckTouchPos(getLogPos)) {
							if(GetItemStatus("LOG") == ORIGIN) {
								GotItemProcedure("LOG", true);
							} else {
								shelfOpenSound.Play();
								sceneLook = false;
								SetScene();
							}
							return;
						}
					} else if(CheckTouchPos(reelOpenPos)) {
						shelfOpenSound.Play();
						sceneLook = true;
						SetScene();
						return;
					}
				}
				// Each reel steps through 0, 1, 2, 3 and wraps to 0, and the redraw shows it
				// before CheckReel is tested. From the start 2, 3, 1, 0, the target 3, 2, 3, 0
				// takes one tap on A, three on B and two on C.
				if(sceneName == "REELMACHINE") {
					if(!reelGimmick) {
						if(CheckTouchPos(reelAPos)) {
							machineMoveSound.Play();
							reelA++;
							if(reelA > 3) {
								reelA = 0;
							}
							SetScene();
							if(CheckReel()) {
								StartCoroutine(ReelAnime());
							}
							return;
						} else if(CheckTouchPos(reelBPos)) {
							machineMoveSound.Play();
							reelB++;
							if(reelB > 3) {
								reelB = 0;
							}
							SetScene();
							if(CheckReel()) {
								StartCoroutine(ReelAnime());
							}
							return;
						} else if(CheckTouchPos(reelCPos)) {
							machineMoveSound.Play();
							reelC++;
							if(reelC > 3) {
								reelC = 0;
							}
							SetScene();
							if(CheckReel()) {
								StartCoroutine(ReelAnime());
							}
							return;
						} else if(CheckTouchPos(reelDPos)) {
							machineMoveSound.Play();
							reelD++;
							if(reelD > 3) {
								reelD = 0;
							}
							SetScene();
							if(CheckReel()) {
								StartCoroutine(ReelAnime());
							}
							return;
						}
					}
				}
				// The south statue door leads down to the dome base.
				if(sceneName == "DOMEDOOR_S") {
					if(CheckTouchPos(statueDoorOpenPos)) {
						fadeFlag = true;
						ladderSound.Play();
						directionName = "BN";
						sceneName = "DOMEBASE";
						SetScene();
						return;
					}
				} else if(sceneName == "DOMEBASE") {
					// The dome base ladder close-up is pushed so back returns to the base.
					if(CheckTouchPos(backLabPos)) {
						StockScene();
						sceneName = "BASE_LADDER";
					}
				} else if(sceneName == "LABBASE") {
					if(CheckTouchPos(toDomePos)) {
						if(!smokeGimmick) {
							StockScene();
							sceneName = "DOME_LADDER";
						}
					}
				} else if(sceneName == "BASE_LADDER") {
					// Climbing out of the dome base clears the stack. With the bonfire lit but the
					// troop scene not yet seen, it lands at 9N and starts TroopAnime; otherwise it
					// returns to AS and saves.
					if(CheckTouchPos(ladderUpPos)) {
						ClearStockScene();
						ladderSound.Play();
						fadeFlag = true;
						if(bonfireGimmick && !smokeGimmick) {
							directionName = "9N";
							sceneName = "BLANK";
							SetScene();
							StartCoroutine(TroopAnime());
						} else {
							directionName = "AS";
							sceneName = "BLANK";
							SetScene();
							SaveData();
						}
						return;
					}
				} else if(sceneName == "DOME_LADDER") {
					// Climbing out of the lab base lands in the dome at EN and clears the stack.
					if(CheckTouchPos(ladderUpPos)) {
						ClearStockScene();
						ladderSound.Play();
						fadeFlag = true;
						directionName = "EN";
						sceneName = "BLANK";
						SetScene();
						SaveData();
						return;
					}
				}
				// Any tap in the prison dust box takes the trash while it is still there.
				if(sceneName == "PRISONDUSTBOX") {
					if(CheckTouchPos(allPos)) {
						if(GetItemStatus("TRASH") == ORIGIN) {
							GotItemProcedure("TRASH", true);
							return;
						}
					}
				}
				// Each side door toggles between open and closed with the unlock sound.
				if(sceneName == "DOMEDOOR_E") {
					if(sceneLook) {
						if(CheckTouchPos(statueDoorClosePos)) {
							sceneLook = false;
							unlock2Sound.Play();
							SetScene();
							return;
						}
					} else if(CheckTouchPos(statueDoorOpenPos)) {
						sceneLook = true;
						unlock2Sound.Play();
						SetScene();
						return;
					}
				} else if(sceneName == "DOMEDOOR_W") {
					if(sceneLook) {
						if(CheckTouchPos(statueDoorClosePos)) {
							sceneLook = false;
							unlock2Sound.Play();
							SetScene();
							return;
						}
					} else if(CheckTouchPos(statueDoorOpenPos)) {
						sceneLook = true;
						unlock2Sound.Play();
						SetScene();
						return;
					}
				}
				// The lab approach splits into two room views; the half of the screen that is
				// tapped picks the side.
				if(sceneName == "TOLAB") {
					if(CheckTouchPos(doorEPos)) {
						fadeFlag = true;
						directionName = "8W";
						sceneName = "BLANK";
						SaveData();
					} else if(CheckTouchPos(doorSPos)) {
						fadeFlag = true;
						directionName = "7N";
						sceneName = "BLANK";
						SaveData();
					}
				}
				// Any tap here returns to the house area at 3S.
				if(sceneName == "FROMLAB") {
					if(CheckTouchPos(allPos)) {
						fadeFlag = true;
						directionName = "3S";
						sceneName = "BLANK";
						SaveData();
					}
				}
				// This check comes before the RADIO check below, so it also runs when this tap
				// opens RADIO. radioPos and radioSwitchPos don't overlap, so that same tap
				// triggers nothing more.
				if(sceneName == "CABINET") {
					if(CheckTouchPos(cameraPos) && GetItemStatus("CAMERA") == ORIGIN) {
						GotItemProcedure("CAMERA", true);
						return;
					} else if(CheckTouchPos(radioPos)) {
						StockScene();
						sceneName = "RADIO";
					}
				}
				// Toggles the radio on or off.
				if(sceneName == "RADIO") {
					if(CheckTouchPos(radioSwitchPos)) {
						if(sceneLook) {
							sceneLook = false;
						} else {
							sceneLook = true;
						}
						SetScene();
						clickSound.Play();
						return;
					}
				}
				// Leaving the prison exit clears the back stack, so back can't return into the
				// prison.
				if(sceneName == "PRISONEXIT") {
					if(CheckTouchPos(plateExitPos)) {
						fadeFlag = true;
						directionName = "GW";
						sceneName = "BLANK";
						SaveData();
						ClearStockScene();
					}
				}
				if(sceneName == "PLATE_S") {
					if(CheckTouchPos(plateOpenPos)) {
						sceneName = "PRISONEXIT";
					}
				}
				// Leaves the hole without setting fadeFlag, so this move cuts straight to FN with
				// no fade.
				if(sceneName == "HOLE_S") {
					if(CheckTouchPos(holeOutPos)) {
						directionName = "FN";
						sceneName = "BLANK";
						ClearStockScene();
					}
				}
				if(sceneName == "ENTRANCE") {
					if(CheckTouchPos(forwardPos)) {
						fadeFlag = true;
						directionName = "3E";
						sceneName = "BLANK";
						SaveData();
					}
				}
				if(sceneName == "TOHOUSE") {
					if(CheckTouchPos(entDoorPos)) {
						fadeFlag = true;
						directionName = "1W";
						sceneName = "BLANK";
						SaveData();
					}
				}
				if(sceneName == "BACKYARD_E") {
					if(CheckTouchPos(fromBtoWPos)) {
						fadeFlag = true;
						directionName = "9N";
						sceneName = "BLANK";
					}
				}
				if(sceneName == "BACKYARD_W") {
					if(CheckTouchPos(fromBtoEPos)) {
						fadeFlag = true;
						directionName = "8E";
						sceneName = "BLANK";
					}
				}
				// Bonfire priority on a tap: take the ring if it is there, else place the selected
				// trash or log. A selected match lights the fire only when both trash and log are
				// placed, and that uses up both match items.
				if(sceneName == "BONFIRE") {
					if(CheckTouchPos(allPos)) {
						if(GetItemStatus("MAGICRING") == ORIGIN) {
							GotItemProcedure("MAGICRING", true);
							return;
						} else if(hotItemName == "TRASH") {
							dropSound.Play();
							SetItemStatus("TRASH", DISPOSED, true);
							SetScene();
							SaveData();
							return;
						} else if(hotItemName == "LOG") {
							dropSound.Play();
							SetItemStatus("LOG", DISPOSED, true);
							SetScene();
							SaveData();
							return;
						} else if(hotItemName == "MATCH2" || hotItemName == "MATCH") {
							if(GetItemStatus("TRASH") == DISPOSED) {
								if(GetItemStatus("LOG") == DISPOSED) {
									fireSound.Play();
									SetItemStatus("MATCH", DISPOSED, true);
									SetItemStatus("MATCH2", DISPOSED, true);
									bonfireGimmick = true;
									SetScene();
									SaveData();
									return;
								}
							}
						}
					}
				}
			}
		}
		// Any tap in the main area that nothing above handled still gives the search sound and a
		// redraw.
		if(CheckTouchPos(allPos)) {
			searchSound.Play();
		}
		SetScene();
	}
	
	/// <summary>
	/// Plays a white flash, then moves the latest photo into the previous slots and records the
	/// layer paths SetScene last drew as the new latest. Overlay 9 is not recorded; the viewer puts
	/// the frame there.
	/// </summary>
	IEnumerator CameraFlashAnime() {
		disabledUI = true;
		cameraSound.Play();
		time = fadetime = 0.5f;
		fadingAlpha = 1.0f;
		fadingSprite.sprite = Resources.Load<Sprite>("ETC/WHITE");
		fadingSprite.GetComponent<Renderer>().material.color
			= new Color(1.0f, 1.0f, 1.0f, fadingAlpha);
		// alpha is time divided by fadetime. With fadetime 0.5 and 0.2 s elapsed, alpha is 0.6.
		// The loop ends on the first step that drives it below zero.
		while(fadingAlpha>=0.0f) {
			time -= Time.deltaTime;
			yield return new WaitForSeconds(Time.deltaTime);
			fadingAlpha = time/fadetime;
			fadingSprite.GetComponent<Renderer>().material.color
				= new Color(1.0f, 1.0f, 1.0f, fadingAlpha);
		}
		disabledUI = false;
		// 捜査画像の更新
		photoImg10 = photoImg0;
		photoImg11 = photoImg1;
		photoImg12 = photoImg2;
		photoImg13 = photoImg3;
		photoImg14 = photoImg4;
		photoImg15 = photoImg5;
		photoImg16 = photoImg6;
		photoImg17 = photoImg7;
		photoImg18 = photoImg8;
		photoImg0 = baseStr;
		photoImg1 = ol1Str;
		photoImg2 = ol2Str;
		photoImg3 = ol3Str;
		photoImg4 = ol4Str;
		photoImg5 = ol5Str;
		photoImg6 = ol6Str;
		photoImg7 = ol7Str;
		photoImg8 = ol8Str;
		// Deselecting the camera means the next tap doesn't take another photo.
		ClearSelectedItemBox();
		SavePhotoData();
		SetScene();
	}
	
	/// <summary>
	/// True only when lights 6, 7 and 10 are on and all nine others are off. The dark cockpit
	/// starts with all twelve on, so nine must be switched off. For example, in the JW window lt1,
	/// lt2 and lt5 are lights 6, 7 and 10.
	/// </summary>
	bool CheckLight() {
		if(rocketLt6 && rocketLt7 && rocketLt10) {
			if(!rocketLt0 && !rocketLt1 && !rocketLt2 && !rocketLt3 && !rocketLt4 && !rocketLt5 && !rocketLt8 && !rocketLt9 && !rocketLt11) {
				return true;
			} else {
				return false;
			}
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// Solved when reels A to D read 3, 2, 3, 0.
	/// </summary>
	bool CheckReel() {
		if(reelA == 3 && reelB == 2 && reelC == 3 && reelD == 0) {
			return true;
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// Plays after climbing out at 9N with the bonfire lit. It waits 3 s, shows the meeting
	/// close-up at IS, flips overlay 1 through twenty frames 0.05 s apart, then sets smokeGimmick
	/// and fades to AS.
	/// </summary>
	IEnumerator TroopAnime() {
		disabledUI = true;
		yield return new WaitForSeconds(3.0f);
		directionName = "IS";
		sceneName = "MEETING";
		SetScene();
		yield return new WaitForSeconds(1.0f);
		SetSceneImage("CloseUp/MEETING1", 1);
		yield return new WaitForSeconds(0.05f);
		SetSceneImage("CloseUp/MEETING2", 1);
		yield return new WaitForSeconds(0.05f);
		SetSceneImage("CloseUp/MEETING3", 1);
		yield return new WaitForSeconds(0.05f);
		SetSceneImage("CloseUp/MEETING4", 1);
		yield return new WaitForSeconds(0.05f);
		SetSceneImage("CloseUp/MEETING5", 1);
		yield return new WaitForSeconds(0.05f);
		SetSceneImage("CloseUp/MEETING6", 1);
		yield return new WaitForSeconds(0.05f);
		SetSceneImage("CloseUp/MEETING7", 1);
		yield return new WaitForSeconds(0.05f);
		SetSceneImage("CloseUp/MEETING8", 1);
		yield return new WaitForSeconds(0.05f);
		SetSceneImage("CloseUp/MEETING9", 1);
		yield return new WaitForSeconds(0.05f);
		SetSceneImage("CloseUp/MEETING10", 1);
		yield return new WaitForSeconds(0.05f);
		SetSceneImage("CloseUp/MEETING11", 1);
		yield return new WaitForSeconds(0.05f);
		SetSceneImage("CloseUp/MEETING12", 1);
		yield return new WaitForSeconds(0.05f);
		SetSceneImage("CloseUp/MEETING13", 1);
		yield return new WaitForSeconds(0.05f);
		SetSceneImage("CloseUp/MEETING14", 1);
		yield return new WaitForSeconds(0.05f);
		SetSceneImage("CloseUp/MEETING15", 1);
		yield return new WaitForSeconds(0.05f);
		SetSceneImage("CloseUp/MEETING16", 1);
		yield return new WaitForSeconds(0.05f);
		SetSceneImage("CloseUp/MEETING17", 1);
		yield return new WaitForSeconds(0.05f);
		SetSceneImage("CloseUp/MEETING18", 1);
		yield return new WaitForSeconds(0.05f);
		SetSceneImage("CloseUp/MEETING19", 1);
		yield return new WaitForSeconds(0.05f);
		SetSceneImage("CloseUp/MEETING20", 1);
		SetSceneImage("CloseUp/MEETING20", 0);
		yield return new WaitForSeconds(1.0f);
		disabledUI = false;
		smokeGimmick = true;
		fadeFlag = true;
		directionName = "AS";
		sceneName = "BLANK";
		SetScene();
		SaveData();
	}
	
	/// <summary>
	/// Runs when the ladder sequence is complete. It returns to IE, plays the airlock sound and
	/// flips nine frames on overlay 1 at 0.1 s. ladderGimmick is set afterwards, so later redraws
	/// show IE_OPEN.
	/// </summary>
	IEnumerator LadderAnime() {
		disabledUI = true;
		yield return new WaitForSeconds(1.0f);
		directionName = "IE";
		sceneName = "BLANK";
		SetScene();
		yield return new WaitForSeconds(1.0f);
		airlockSound.Play();
		yield return new WaitForSeconds(0.1f);
		SetSceneImage("Room/IE_LADDER1", 1);
		yield return new WaitForSeconds(0.1f);
		SetSceneImage("Room/IE_LADDER2", 1);
		yield return new WaitForSeconds(0.1f);
		SetSceneImage("Room/IE_LADDER3", 1);
		yield return new WaitForSeconds(0.1f);
		SetSceneImage("Room/IE_LADDER4", 1);
		yield return new WaitForSeconds(0.1f);
		SetSceneImage("Room/IE_LADDER5", 1);
		yield return new WaitForSeconds(0.1f);
		SetSceneImage("Room/IE_LADDER6", 1);
		yield return new WaitForSeconds(0.1f);
		SetSceneImage("Room/IE_LADDER7", 1);
		yield return new WaitForSeconds(0.1f);
		SetSceneImage("Room/IE_LADDER8", 1);
		yield return new WaitForSeconds(0.1f);
		SetSceneImage("Room/IE_LADDER9", 1);
		yield return new WaitForSeconds(0.1f);
		SetSceneImage("Room/IE_OPEN", 1);
		SetSceneImage("Room/IE_OPEN", 0);
		yield return new WaitForSeconds(1.0f);
		disabledUI = false;
		ladderGimmick = true;
		SetScene();
		SaveData();
	}

	/// <summary>
	/// Shows JW after 1 s, then clears all lights, relights the cockpit and sets lightGimmick. From
	/// then on, JW shows the opened panel and the switch opens the SWITCH close-up.
	/// </summary>
	IEnumerator LightAnime() {
		disabledUI = true;
		yield return new WaitForSeconds(1.0f);
		karakuriSound.Play();
		directionName = "JW";
		SetScene();
		yield return new WaitForSeconds(1.0f);
		disabledUI = false;
		shelfOpenSound.Play();
		rocketLt0 = rocketLt1 = rocketLt2 = rocketLt3 = rocketLt4 = rocketLt5 = rocketLt6 = rocketLt7 = rocketLt8 = rocketLt9 = rocketLt10 = rocketLt11 = false;
		rocketLight = true;
		lightGimmick = true;
		SetScene();
		SaveData();
	}
	
	/// <summary>
	/// After a 2 s pause with input blocked, it unlocks the cage and saves.
	/// </summary>
	IEnumerator CageAnime() {
		disabledUI = true;
		yield return new WaitForSeconds(1.0f);
		karakuriSound.Play();
		yield return new WaitForSeconds(1.0f);
		disabledUI = false;
		shelfOpenSound.Play();
		cageLock = false;
		SetScene();
		SaveData();
	}
	
	/// <summary>
	/// Consumes the red key and unlocks the hatch after 1 s.
	/// </summary>
	IEnumerator HatchAnime() {
		disabledUI = true;
		unlockSound.Play();
		yield return new WaitForSeconds(1.0f);
		disabledUI = false;
		unlock2Sound.Play();
		SetItemStatus("REDKEY", DISPOSED, true);
		hatchLock = false;
		SetScene();
		SaveData();
	}

	/// <summary>
	/// Shows the reel door after 1 s, then marks the reels solved and leaves the door open
	/// (sceneLook).
	/// </summary>
	IEnumerator ReelAnime() {
		disabledUI = true;
		yield return new WaitForSeconds(1.0f);
		karakuriSound.Play();
		sceneName = "REELDOOR";
		SetScene();
		yield return new WaitForSeconds(1.0f);
		disabledUI = false;
		shelfOpenSound.Play();
		reelGimmick = true;
		sceneLook = true;
		SetScene();
		SaveData();
	}

	/// <summary>
	/// The final sequence after the lever. The camera is marked DISPOSED, a countdown CT9 to CT1
	/// plays at JS about 0.95 s per frame, the lift-off frames cycle at IE, then LIFTUP0 to
	/// LIFTUP20 play at 0.3 s. Finally chapter 2 is saved and the End scene loads, and nothing here
	/// clears disabledUI before that.
	/// </summary>
	IEnumerator EndAnime() {
		disabledUI = true;
		yield return new WaitForSeconds(1.0f);
		liftUpSound.Play();
		directionName = "JS";
		sceneName = "BLANK";
		SetItemStatus("CAMERA", DISPOSED, true);
		SetScene();
		SetSceneImage("CloseUp/CT9", 1);
		yield return new WaitForSeconds(0.95f);
		SetSceneImage("CloseUp/CT8", 1);
		yield return new WaitForSeconds(0.95f);
		SetSceneImage("CloseUp/CT7", 1);
		yield return new WaitForSeconds(0.95f);
		SetSceneImage("CloseUp/CT6", 1);
		yield return new WaitForSeconds(0.95f);
		SetSceneImage("CloseUp/CT5", 1);
		yield return new WaitForSeconds(0.95f);
		SetSceneImage("CloseUp/CT4", 1);
		yield return new WaitForSeconds(0.95f);
		SetSceneImage("CloseUp/CT3", 1);
		yield return new WaitForSeconds(0.95f);
		SetSceneImage("CloseUp/CT2", 1);
		yield return new WaitForSeconds(0.95f);
		SetSceneImage("CloseUp/CT1", 1);
		yield return new WaitForSeconds(0.95f);
		// lastGimmick is already set, so this redraw silences all ambience and uses IE_LIFTUP as
		// the base.
		directionName = "IE";
		SetScene();
		// Twenty cycles of four frames 0.01 s apart, about 0.8 s at least, since each wait lasts
		// at least until a later frame.
		for(int i=0;i<20;i++) {
			SetSceneImage("Room/IE_LIFTUP", 1);
			yield return new WaitForSeconds(0.01f);
			SetSceneImage("Room/IE_LIFTUP2", 1);
			yield return new WaitForSeconds(0.01f);
			SetSceneImage("Room/IE_LIFTUP", 1);
			yield return new WaitForSeconds(0.01f);
			SetSceneImage("Room/IE_LIFTUP3", 1);
			yield return new WaitForSeconds(0.01f);
		}
		SetSceneImage("CloseUp/LIFTUP0", 1);
		yield return new WaitForSeconds(0.3f);
		SetSceneImage("CloseUp/LIFTUP1", 1);
		yield return new WaitForSeconds(0.3f);
		SetSceneImage("CloseUp/LIFTUP2", 1);
		yield return new WaitForSeconds(0.3f);
		SetSceneImage("CloseUp/LIFTUP3", 1);
		yield return new WaitForSeconds(0.3f);
		SetSceneImage("CloseUp/LIFTUP4", 1);
		yield return new WaitForSeconds(0.3f);
		SetSceneImage("CloseUp/LIFTUP5", 1);
		yield return new WaitForSeconds(0.3f);
		SetSceneImage("CloseUp/LIFTUP6", 1);
		yield return new WaitForSeconds(0.3f);
		SetSceneImage("CloseUp/LIFTUP7", 1);
		yield return new WaitForSeconds(0.3f);
		SetSceneImage("CloseUp/LIFTUP8", 1);
		yield return new WaitForSeconds(0.3f);
		SetSceneImage("CloseUp/LIFTUP9", 1);
		yield return new WaitForSeconds(0.3f);
		SetSceneImage("CloseUp/LIFTUP10", 1);
		yield return new WaitForSeconds(0.3f);
		SetSceneImage("CloseUp/LIFTUP11", 1);
		yield return new WaitForSeconds(0.3f);
		SetSceneImage("CloseUp/LIFTUP12", 1);
		yield return new WaitForSeconds(0.3f);
		SetSceneImage("CloseUp/LIFTUP13", 1);
		yield return new WaitForSeconds(0.3f);
		SetSceneImage("CloseUp/LIFTUP14", 1);
		yield return new WaitForSeconds(0.3f);
		SetSceneImage("CloseUp/LIFTUP15", 1);
		yield return new WaitForSeconds(0.3f);
		SetSceneImage("CloseUp/LIFTUP16", 1);
		yield return new WaitForSeconds(0.3f);
		SetSceneImage("CloseUp/LIFTUP17", 1);
		yield return new WaitForSeconds(0.3f);
		SetSceneImage("CloseUp/LIFTUP18", 1);
		yield return new WaitForSeconds(0.3f);
		SetSceneImage("CloseUp/LIFTUP19", 1);
		yield return new WaitForSeconds(0.3f);
		SetSceneImage("CloseUp/LIFTUP20", 1);
		yield return new WaitForSeconds(0.3f);
		chapterNum = 2;
		SaveData();
		SceneManager.LoadScene("End");
	}

	/// <summary>
	/// Shows a pressed image on overlay 1 for tm seconds, then redraws the view. It doesn't touch
	/// disabledUI.
	/// </summary>
	IEnumerator MomentAnime(string SceneName, float tm) {
		SetSceneImage(SceneName, 1);
		yield return new WaitForSeconds(tm);
		SetScene();
	}

	/// <summary>
	/// Shows or hides the whole HUD and records the choice in buttonStat. Showing turns the tips
	/// button on only in Japanese mode; hiding turns it off in either language.
	/// </summary>
	void SwitchButtons(bool bl) {
		if(bl) {
			buttonStat = true;
			turnRightButton.gameObject.SetActive(true);
			turnLeftButton.gameObject.SetActive(true);
			goBackButton.gameObject.SetActive(true);
			itemBox1.gameObject.SetActive(true);
			itemBox2.gameObject.SetActive(true);
			itemBox3.gameObject.SetActive(true);
			itemBox4.gameObject.SetActive(true);
			itemBox5.gameObject.SetActive(true);
			itemBox6.gameObject.SetActive(true);
			itemBox7.gameObject.SetActive(true);
			itemBoxImage1.gameObject.SetActive(true);
			itemBoxImage2.gameObject.SetActive(true);
			itemBoxImage3.gameObject.SetActive(true);
			itemBoxImage4.gameObject.SetActive(true);
			itemBoxImage5.gameObject.SetActive(true);
			itemBoxImage6.gameObject.SetActive(true);
			itemBoxImage7.gameObject.SetActive(true);
			informationButton.gameObject.SetActive(true);
			if(japanMode) {
				tipsButton.gameObject.SetActive(true);
			}
		} else {
			buttonStat = false;
			turnRightButton.gameObject.SetActive(false);
			turnLeftButton.gameObject.SetActive(false);
			goBackButton.gameObject.SetActive(false);
			itemBox1.gameObject.SetActive(false);
			itemBox2.gameObject.SetActive(false);
			itemBox3.gameObject.SetActive(false);
			itemBox4.gameObject.SetActive(false);
			itemBox5.gameObject.SetActive(false);
			itemBox6.gameObject.SetActive(false);
			itemBox7.gameObject.SetActive(false);
			itemBoxImage1.gameObject.SetActive(false);
			itemBoxImage2.gameObject.SetActive(false);
			itemBoxImage3.gameObject.SetActive(false);
			itemBoxImage4.gameObject.SetActive(false);
			itemBoxImage5.gameObject.SetActive(false);
			itemBoxImage6.gameObject.SetActive(false);
			itemBoxImage7.gameObject.SetActive(false);
			informationButton.gameObject.SetActive(false);
			tipsButton.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Removes the sprite from layer i. The animation layer (10) is never cleared here, and other
	/// values are ignored.
	/// </summary>
	void ClearSceneImage(int i) {
		switch(i) {
			case 0:
				baseSprite.sprite = null;
				break;
			case 1:
				ol1Sprite.sprite = null;
				break;
			case 2:
				ol2Sprite.sprite = null;
				break;
			case 3:
				ol3Sprite.sprite = null;
				break;
			case 4:
				ol4Sprite.sprite = null;
				break;
			case 5:
				ol5Sprite.sprite = null;
				break;
			case 6:
				ol6Sprite.sprite = null;
				break;
			case 7:
				ol7Sprite.sprite = null;
				break;
			case 8:
				ol8Sprite.sprite = null;
				break;
			case 9:
				ol9Sprite.sprite = null;
				break;
		}
	}
	
	/// <summary>
	/// Loads the sprite from Resources and puts it on layer i: 0 is the base, 1 to 9 the overlays,
	/// 10 the animation layer. A path that isn't found loads null and leaves the layer empty; other
	/// indices are ignored.
	/// </summary>
	void SetSceneImage(string imgName, int i) {
		Sprite imgPath = Resources.Load<Sprite>(imgName);
		switch(i) {
			case 0:
				baseSprite.sprite = imgPath;
				break;
			case 1:
				ol1Sprite.sprite = imgPath;
				break;
			case 2:
				ol2Sprite.sprite = imgPath;
				break;
			case 3:
				ol3Sprite.sprite = imgPath;
				break;
			case 4:
				ol4Sprite.sprite = imgPath;
				break;
			case 5:
				ol5Sprite.sprite = imgPath;
				break;
			case 6:
				ol6Sprite.sprite = imgPath;
				break;
			case 7:
				ol7Sprite.sprite = imgPath;
				break;
			case 8:
				ol8Sprite.sprite = imgPath;
				break;
			case 9:
				ol9Sprite.sprite = imgPath;
				break;
			case 10:
				animeSprite.sprite = imgPath;
				break;
		}
	}

	/// <summary>
	/// Moves an item into the inventory and opens it full screen. snd requests the pickup sound on
	/// the redraw that SetItemStatus triggers.
	/// </summary>
	void GotItemProcedure(string str, bool snd) {
		gotItem = snd;
		currentItemName = str;
		hotItemName = "BLANK";
		itemMode = true;
		SetItemStatus(str, OWNED,true);
	}

	// 特定のアイテムを初期化する場合はclearSelectにfalse
	public void SetItemStatus(string itemName, int val, bool clearSelect) {
		// Only the first item with a matching name changes. Either way the method redraws and
		// saves, so callers that return right after need no SetScene of their own; an unknown name
		// still redraws and saves.
		for(int i=0;i<item.Length;i++) {
			if(item[i].itemName == itemName) {
				item[i].itemStatus = val;
				if(clearSelect) {
					hotItemName = "BLANK";
					ClearSelectedItemBox();
				}
				SetScene();
				SaveData();
				return;
			}
		}
		SetScene();
		SaveData();
	}

	// 再生、フェードインにかかる時間を足す
	IEnumerator FadeIn(float intervalTime, float excecuteTime, bool shortCut) {
		// Picks the mask image for this kind of fade and clears its flag, so the next SetScene
		// won't fade again. disabledUI is set here but never cleared: with shortCut, ShortCuts
		// clears it after half of excecuteTime, and at start-up the DelayFalse started by
		// ShowAlert(false) in Start does.
		disabledUI = true;
		if(entryFlag) {
			entryFlag = false;
			if(japanMode) {
				fadingSprite.sprite = Resources.Load<Sprite>("ETC/DIMANCHE");
			} else {
				fadingSprite.sprite = Resources.Load<Sprite>("ETC/SUNDAY");
			}
		} else if(fadeFlag) {
			fadeFlag = false;
			fadingSprite.sprite = Resources.Load<Sprite>("ETC/FADINGMASK");
		}
		if(shortCut) {
			StartCoroutine(ShortCuts(excecuteTime));
		}
		time = fadetime = excecuteTime;
		fadingAlpha = 1.0f;
		fadingSprite.GetComponent<Renderer>().material.color
			= new Color(1.0f, 1.0f, 1.0f, fadingAlpha);
		// The mask holds at full opacity for intervalTime, then fades over excecuteTime. A move
		// fade holds 0.1 s, fades for 1 s, and gives input back at 0.5 s.
		yield return new WaitForSeconds(intervalTime);
		while(fadingAlpha>=0.0f) {
			time -= Time.deltaTime;
			yield return new WaitForSeconds(Time.deltaTime);
			fadingAlpha = time/fadetime;
			fadingSprite.GetComponent<Renderer>().material.color
				= new Color(1.0f, 1.0f, 1.0f, fadingAlpha);
		}
	}
	
	/// <summary>
	/// Gives input back halfway through the fade, so the player can act before the mask is gone.
	/// </summary>
	IEnumerator ShortCuts(float excecuteTime) {
		yield return new WaitForSeconds(excecuteTime/2);
		disabledUI = false;
	}
	
	/// <summary>
	/// Pushes the current close-up. Whatever was in sceneStock4 is lost, so at most four levels of
	/// back remain.
	/// </summary>
	void StockScene() {
		sceneStock4 = sceneStock3;
		sceneStock3 = sceneStock2;
		sceneStock2 = sceneStock1;
		sceneStock1 = sceneName;
	}
	
	/// <summary>
	/// Empties the back stack, so the next back from a close-up lands in the room view.
	/// </summary>
	void ClearStockScene() {
		sceneStock4 = sceneStock3 = sceneStock2 = sceneStock1 = "BLANK";
	}
	
	/// <summary>
	/// Unknown names read as ORIGIN, the same as an item not yet taken.
	/// </summary>
	int GetItemStatus(string str) {
		for(int i = 0; i < item.Length; i++) {
			if(item[i].itemName == str) {
				return item[i].itemStatus;
			}
		}
		return ORIGIN;
	}

	/// <summary>
	/// The _W button images are used in areas F, B and H, in the dark cockpit and in HOLE_S;
	/// nowMode follows. Visibility: item view shows only back, room view shows the turn buttons,
	/// and close-ups show only back.
	/// </summary>
	void ChangeDirectionButton() {
		if(directionName.Substring(0,1) == "F" || directionName.Substring(0,1) == "B" || directionName.Substring(0,1) == "H") {
			turnLeftButtonImage.sprite = Resources.Load<Sprite>("ETC/TurnLeftButton_W");
			turnRightButtonImage.sprite = Resources.Load<Sprite>("ETC/TurnRightButton_W");
			goBackButtonImage.sprite = Resources.Load<Sprite>("ETC/GoBackButton_W");
			nowMode = false;
		} else if(directionName.Substring(0,1) == "J" && !rocketLight) {
			turnLeftButtonImage.sprite = Resources.Load<Sprite>("ETC/TurnLeftButton_W");
			turnRightButtonImage.sprite = Resources.Load<Sprite>("ETC/TurnRightButton_W");
			goBackButtonImage.sprite = Resources.Load<Sprite>("ETC/GoBackButton_W");
			nowMode = false;
		} else if(sceneName == "HOLE_S") {
			turnLeftButtonImage.sprite = Resources.Load<Sprite>("ETC/TurnLeftButton_W");
			turnRightButtonImage.sprite = Resources.Load<Sprite>("ETC/TurnRightButton_W");
			goBackButtonImage.sprite = Resources.Load<Sprite>("ETC/GoBackButton_W");
			nowMode = false;
		} else {
			turnLeftButtonImage.sprite = Resources.Load<Sprite>("ETC/TurnLeftButton");
			turnRightButtonImage.sprite = Resources.Load<Sprite>("ETC/TurnRightButton");
			goBackButtonImage.sprite = Resources.Load<Sprite>("ETC/GoBackButton");
			nowMode = true;
		}
		if(itemMode) {
			turnRightButton.gameObject.SetActive(false);
			turnLeftButton.gameObject.SetActive(false);
			goBackButton.gameObject.SetActive(true);
		} else if(sceneName == "BLANK") {
			// Area C hides the turn buttons even in room view.
			if(directionName.Substring(0,1) == "C") {
				turnRightButton.gameObject.SetActive(false);
				turnLeftButton.gameObject.SetActive(false);
			} else {
				turnRightButton.gameObject.SetActive(true);
				turnLeftButton.gameObject.SetActive(true);				
			}
			goBackButton.gameObject.SetActive(false);
		} else {
			goBackButton.gameObject.SetActive(true);
			turnRightButton.gameObject.SetActive(false);
			turnLeftButton.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Tests whether the current pointer, scaled into reference space, lies inside the rectangle.
	/// For example, on a 1080 x 1920 screen a tap at (540, 960) becomes (300, 512), which is inside
	/// allPos (0, 300, 600, 1000).
	/// </summary>
	bool CheckTouchPos(TouchPoint touchPoint) {
		if (touchPoint == null) {
			touchPoint = new TouchPoint(0,0,0,0);
		}
		touchPos = Input.mousePosition;
		AdjustTouchPoint();
		// The bounds are strict, so a tap exactly on an edge misses and the zero-size rectangle
		// used for null never matches.
		if(touchPos.y*adjustHeight > touchPoint.startPoint.y && touchPos.y*adjustHeight < touchPoint.endPoint.y && touchPos.x*adjustWidth > touchPoint.startPoint.x
			&& touchPos.x*adjustWidth < touchPoint.endPoint.x) {
			return true;
		} else {
			return false;
		}
	}

	// タッチポイント調整のためのメソッド
	void AdjustTouchPoint() {
		// The scale is read again on each test, so a change of screen size between taps is picked
		// up. refWidth is a float, so the division is floating point: 600 / 1080 is about 0.556.
		int sWidth = Screen.width;
		int sHeight = Screen.height;
		adjustWidth = refWidth/sWidth;
		adjustHeight = refHeight/sHeight;
	}
	
	/// <summary>
	/// Only the exact text "True", as bool.ToString writes it, gives true. A missing key, read as
	/// an empty string, gives false.
	/// </summary>
	bool StrToBool(string str) {
		if(str == "True") {
			return true;
		}
		return false;
	}
	
	// アイテムボックスのボタン群
	public void OnItemBox1Clicked() {
		// Box 1 holds either an item or, on page 2, the left arrow. The first tap on an item
		// selects it for use on the scene, and a second tap opens it. The arrow returns to page 1
		// and drops any selection.
		if(itemBox1.itemName == "BLANK" || disabledUI) {
			return;
		}
		searchSound.Play();
		if(itemBox1.itemName == "LeftArrow") {
			itemBoxPage = true;
			hotItemName = "BLANK";
			ClearSelectedItemBox();
			SetScene();
			return;
		} else {
			if (itemBox1.isSelected) {
				itemBox1.isSelected = false;
				itemLook = false;
				DisplayCurrentItem();
			} else {
				ClearSelectedItemBox();
				itemBox1.isSelected = true;
				hotItemName = itemBox1.itemName;
			}
		}
	}

	/// <summary>
	/// Boxes 2 to 6 never hold an arrow. The first tap selects the item, a tap on the
	/// already-selected box opens it, and selecting another box deselects the rest.
	/// </summary>
	public void OnItemBox2Clicked() {
		if(itemBox2.itemName == "BLANK" || disabledUI) {
			return;
		}
		searchSound.Play();
		if (itemBox2.isSelected) {
			itemBox2.isSelected = false;
			itemLook = false;
			DisplayCurrentItem();
		}
		else {
			ClearSelectedItemBox();
			itemBox2.isSelected = true;
			hotItemName = itemBox2.itemName;
		}
	}

	public void OnItemBox3Clicked() {
		if(itemBox3.itemName == "BLANK" || disabledUI) {
			return;
		}
		searchSound.Play();
		if (itemBox3.isSelected) {
			itemBox3.isSelected = false;
			itemLook = false;
			DisplayCurrentItem();
		}
		else {
			ClearSelectedItemBox();
			itemBox3.isSelected = true;
			hotItemName = itemBox3.itemName;
		}
	}

	public void OnItemBox4Clicked() {
		if(itemBox4.itemName == "BLANK" || disabledUI) {
			return;
		}
		searchSound.Play();
		if (itemBox4.isSelected) {
			itemBox4.isSelected = false;
			itemLook = false;
			DisplayCurrentItem();
		}
		else {
			ClearSelectedItemBox();
			itemBox4.isSelected = true;
			hotItemName = itemBox4.itemName;
		}
	}

	public void OnItemBox5Clicked() {
		if(itemBox5.itemName == "BLANK" || disabledUI) {
			return;
		}
		searchSound.Play();
		if (itemBox5.isSelected) {
			itemBox5.isSelected = false;
			itemLook = false;
			DisplayCurrentItem();
		} else {
			ClearSelectedItemBox();
			itemBox5.isSelected = true;
			hotItemName = itemBox5.itemName;
		}
	}

	public void OnItemBox6Clicked() {
		if(itemBox6.itemName == "BLANK" || disabledUI) {
			return;
		}
		searchSound.Play();
		if (itemBox6.isSelected) {
			itemBox6.isSelected = false;
			itemLook = false;
			DisplayCurrentItem();
		} else {
			ClearSelectedItemBox();
			itemBox6.isSelected = true;
			hotItemName = itemBox6.itemName;
		}
	}

	/// <summary>
	/// Box 7 holds the right arrow on page 1 when more than seven items are owned. The arrow
	/// switches to page 2 and drops the selection.
	/// </summary>
	public void OnItemBox7Clicked() {
		if(itemBox7.itemName == "BLANK" || disabledUI) {
			return;
		}
		searchSound.Play();
		if(itemBox7.itemName == "RightArrow") {
			itemBoxPage = false;
			hotItemName = "BLANK";
			ClearSelectedItemBox();
			SetScene();
			return;
		} else {
			if (itemBox7.isSelected) {
				itemBox7.isSelected = false;
				itemLook = false;
				DisplayCurrentItem();
			} else {
				ClearSelectedItemBox();
				itemBox7.isSelected = true;
				hotItemName = itemBox7.itemName;
			}
		}
	}
	
	/// <summary>
	/// Opens the selected item in item view and clears the selection, then redraws and saves.
	/// </summary>
	void DisplayCurrentItem() {
		currentItemName = hotItemName;
		hotItemName = "BLANK";
		itemMode = true;
		SetScene();
		SaveData();
	}
	
	/// <summary>
	/// Deselects all seven boxes and clears hotItemName. It doesn't redraw the boxes itself.
	/// </summary>
	public void ClearSelectedItemBox() {
		itemBox1.isSelected = itemBox2.isSelected = itemBox3.isSelected = itemBox4.isSelected = itemBox5.isSelected = itemBox6.isSelected = itemBox7.isSelected = false;
		hotItemName = "BLANK";
	}

	/// <summary>
	/// Fills every ownItem slot with blankItem before each rebuild, so items no longer owned drop
	/// out.
	/// </summary>
	void ClearOwnItems() {
		for(int i = 0; i < ownItem.Length; i++) {
			ownItem[i] = blankItem;
		}
	}

	/// <summary>
	/// Packs OWNED items into ownItem in item-array order. Once every slot is filled, further owned
	/// items are not listed.
	/// </summary>
	void ListUpOwnItems() {
		ClearOwnItems();
		for(int i = 0; i < item.Length; i++) {
			if(item[i].itemStatus == OWNED) {
				for(int u = 0; u < ownItem.Length; u++) {
					if(ownItem[u].itemName == "BLANK") {
						ownItem[u] = item[i];
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Resets all seven boxes to the blank name and image before DisplayItems fills them.
	/// </summary>
	void ClearItems() {
		itemBox1.itemName = blankItem.itemName;
		itemBox2.itemName = blankItem.itemName;
		itemBox3.itemName = blankItem.itemName;
		itemBox4.itemName = blankItem.itemName;
		itemBox5.itemName = blankItem.itemName;
		itemBox6.itemName = blankItem.itemName;
		itemBox7.itemName = blankItem.itemName;
		itemImage1.sprite = blankItem.itemImageSmall;
		itemImage2.sprite = blankItem.itemImageSmall;
		itemImage3.sprite = blankItem.itemImageSmall;
		itemImage4.sprite = blankItem.itemImageSmall;
		itemImage5.sprite = blankItem.itemImageSmall;
		itemImage6.sprite = blankItem.itemImageSmall;
		itemImage7.sprite = blankItem.itemImageSmall;
	}
	
	/// <summary>
	/// With seven or fewer owned items (ownItem[7] blank), boxes 1 to 7 show slots 0 to 6. With
	/// more, page 1 shows slots 0 to 5 plus the right arrow, and page 2 shows the left arrow plus
	/// slots 6 to 11. For example, nine items leave boxes 5 to 7 of page 2 blank.
	/// </summary>
	public void DisplayItems() {
		ListUpOwnItems();
		ClearItems();
		if(ownItem[7].itemName == "BLANK") {
			itemBox1.itemName = ownItem[0].itemName;
			itemBox2.itemName = ownItem[1].itemName;
			itemBox3.itemName = ownItem[2].itemName;
			itemBox4.itemName = ownItem[3].itemName;
			itemBox5.itemName = ownItem[4].itemName;
			itemBox6.itemName = ownItem[5].itemName;
			itemBox7.itemName = ownItem[6].itemName;
			itemImage1.sprite = ownItem[0].itemImageSmall;
			itemImage2.sprite = ownItem[1].itemImageSmall;
			itemImage3.sprite = ownItem[2].itemImageSmall;
			itemImage4.sprite = ownItem[3].itemImageSmall;
			itemImage5.sprite = ownItem[4].itemImageSmall;
			itemImage6.sprite = ownItem[5].itemImageSmall;
			itemImage7.sprite = ownItem[6].itemImageSmall;
		} else if(itemBoxPage) {
			itemBox1.itemName = ownItem[0].itemName;
			itemBox2.itemName = ownItem[1].itemName;
			itemBox3.itemName = ownItem[2].itemName;
			itemBox4.itemName = ownItem[3].itemName;
			itemBox5.itemName = ownItem[4].itemName;
			itemBox6.itemName = ownItem[5].itemName;
			itemBox7.itemName = rightArrow.itemName;
			itemImage1.sprite = ownItem[0].itemImageSmall;
			itemImage2.sprite = ownItem[1].itemImageSmall;
			itemImage3.sprite = ownItem[2].itemImageSmall;
			itemImage4.sprite = ownItem[3].itemImageSmall;
			itemImage5.sprite = ownItem[4].itemImageSmall;
			itemImage6.sprite = ownItem[5].itemImageSmall;
			itemImage7.sprite = rightArrow.itemImageSmall;
		} else {
			itemBox1.itemName = leftArrow.itemName;
			itemBox2.itemName = ownItem[6].itemName;
			itemBox3.itemName = ownItem[7].itemName;
			itemBox4.itemName = ownItem[8].itemName;
			itemBox5.itemName = ownItem[9].itemName;
			itemBox6.itemName = ownItem[10].itemName;
			itemBox7.itemName = ownItem[11].itemName;
			itemImage1.sprite = leftArrow.itemImageSmall;
			itemImage2.sprite = ownItem[6].itemImageSmall;
			itemImage3.sprite = ownItem[7].itemImageSmall;
			itemImage4.sprite = ownItem[8].itemImageSmall;
			itemImage5.sprite = ownItem[9].itemImageSmall;
			itemImage6.sprite = ownItem[10].itemImageSmall;
			itemImage7.sprite = ownItem[11].itemImageSmall;
		}
	}
	
	// アイテム状態の保存と取得
	void SaveItemData(string str) {
		// Writes the status of the first matching item under its name as the key. A name not found
		// in item writes nothing.
		for(int i = 0; i < item.Length; i++) {
			if(str == item[i].itemName) {
				PlayerPrefs.SetInt(str, item[i].itemStatus);
				break;
			}
		}
	}

	/// <summary>
	/// A missing key reads as 0, which is ORIGIN. Every item with a matching name gets the value.
	/// </summary>
	void LoadItemData(string str) {
		for(int i = 0; i < item.Length; i++) {
			if(str == item[i].itemName) {
				item[i].itemStatus = PlayerPrefs.GetInt(str);
			}
		}
	}

	// 使い方画面へ推移
	public void OnInformationButtonClicked() {
		// Saves, then leaves for the Info scene after GoInfo's short wait.
		if(disabledUI) {
			return;
		}
		searchSound.Play();
		SaveData();
		StartCoroutine(GoInfo());
	}

	// ヒントボタンへ
	public void OnTipsButtonClicked() {
		if(disabledUI) {
			return;
		}
		// The first unsolved stage, in this order, sets tipsNum and opens the alert. When every
		// stage through lift-off is done, tipsNum 15 is saved and the game goes straight to the
		// Tips scene without the alert.
		if(!ladderGimmick) {
			tipsNum = 90;
		} else if(GetItemStatus("REDKEY") == ORIGIN) {
			tipsNum = 91;
		} else if(GetItemStatus("TRASH") == ORIGIN) {
			tipsNum = 92;
		} else if(!reelGimmick) {
			tipsNum = 93;
		} else if(!lightGimmick) {
			tipsNum = 94;
		} else if(!bonfireGimmick) {
			tipsNum = 95;
		} else if(cageLock) {
			tipsNum = 96;
		} else if(!lastGimmick) {
			tipsNum = 97;
		} else {
			tipsNum = 15;
			SaveData();
			StartCoroutine(goTips());
			return;
		}
		searchSound.Play();
		ShowAlert(true);

	}

	/// <summary>
	/// Hides the HUD and shows the loading image on the base layer for half a second before loading
	/// Info.
	/// </summary>
	IEnumerator GoInfo() {
		SwitchButtons(false);
		baseSprite.sprite = Resources.Load<Sprite>("ETC/LOADING");
		yield return new WaitForSeconds(0.5f);
		SceneManager.LoadScene("Info");
	}

	// ヒント表示用アラートの制御
	public void ShowAlert(bool onOff) {
		// Opening the alert blocks scene taps at once. Closing it hides the panel immediately, but
		// disabledUI stays set for another half second through DelayFalse, so Update ignores taps
		// during that time.
		if(onOff) {
			disabledUI = true;
			rightButton.gameObject.SetActive(true);
			leftButton.gameObject.SetActive(true);
			alertImage.gameObject.SetActive(true);
		} else {
			StartCoroutine(DelayFalse());
			rightButton.gameObject.SetActive(false);
			leftButton.gameObject.SetActive(false);
			alertImage.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Re-enables taps half a second after the alert closes.
	/// </summary>
	IEnumerator DelayFalse() {
		yield return new WaitForSeconds(0.5f);
		disabledUI = false;
	}

	/// <summary>
	/// Confirms the alert. It hides the alert and the HUD, covers the view with the loading image
	/// at full opacity, shows a Maio ad when one is ready, then saves and loads Tips after goTips'
	/// half-second wait.
	/// </summary>
	public void OnLeftButtonClicked() {
		ShowAlert(false);
		SwitchButtons(false);
		fadingSprite.sprite = Resources.Load<Sprite>("ETC/LOADING");
		fadingSprite.GetComponent<Renderer>().material.color
				= new Color(1, 1, 1, 1);
		
		if(Maio.CanShow()) {
			Maio.Show();
		}

		SaveData();
		StartCoroutine(goTips());
	}

	/// <summary>
	/// Declines the alert and returns to the game.
	/// </summary>
	public void OnRightButtonClicked() {
		searchSound.Play();
		ShowAlert(false);
	}
	
	/// <summary>
	/// Plays the search sound, saves, and loads the Tips scene after half a second.
	/// </summary>
	IEnumerator goTips() {
		searchSound.Play();
		SaveData();
		yield return new WaitForSeconds(0.5f);
		SceneManager.LoadScene("Tips");
	}

	// ゲーム履歴のデータ取得
	public void LoadData() {
		// CHAPTERNUM 0, the value for a missing key, marks a new game.
		chapterNum = PlayerPrefs.GetInt("CHAPTERNUM", 0);
		japanMode = StrToBool(PlayerPrefs.GetString("JAPANMODE"));
		// A new game sets chapter 1, empties both photos, requests the intro fade and writes a
		// first save. Direction, scene and the puzzle flags keep their serialized values and are
		// included in that save.
		if(chapterNum == 0) {
			chapterNum = 1;
			photoImg0 = photoImg1 = photoImg2 = photoImg3 = photoImg4 = photoImg5 = photoImg6 = photoImg7 = photoImg8 = "BLANK";
			photoImg10 = photoImg11 = photoImg12 = photoImg13 = photoImg14 = photoImg15 = photoImg16 = photoImg17 = photoImg18 = "BLANK";
			entryFlag = true;
			SaveData();
			SavePhotoData();
			return;
		} else {
			LoadItemData("CAMERA");
			LoadItemData("TRASH");
			LoadItemData("LOG");
			LoadItemData("MATCH");
			LoadItemData("MATCH2");
			LoadItemData("BIRDS");
			LoadItemData("MAGICHAND");
			LoadItemData("MAGICRING");
			LoadItemData("MAGICSTICK");
			LoadItemData("REDKEY");
			// Flags are stored as "True"/"False" text. A missing key reads as false.
			bonfireGimmick = StrToBool(PlayerPrefs.GetString("BONFIREGIMMICK"));
			ladderGimmick = StrToBool(PlayerPrefs.GetString("LADDERGIMMICK"));
			smokeGimmick = StrToBool(PlayerPrefs.GetString("SMOKEGIMMICK"));
			lightGimmick = StrToBool(PlayerPrefs.GetString("LIGHTGIMMICK"));
			reelGimmick = StrToBool(PlayerPrefs.GetString("REELGIMMICK"));
			lastGimmick = StrToBool(PlayerPrefs.GetString("LASTGIMMICK"));
			cageLock = StrToBool(PlayerPrefs.GetString("CAGELOCK"));
			hatchLock = StrToBool(PlayerPrefs.GetString("HATCHLOCK"));
			sceneStock1 = PlayerPrefs.GetString("SCENESTOCK1");
			sceneStock2 = PlayerPrefs.GetString("SCENESTOCK2");
			sceneStock3 = PlayerPrefs.GetString("SCENESTOCK3");
			sceneStock4 = PlayerPrefs.GetString("SCENESTOCK4");
			directionName = PlayerPrefs.GetString("DIRECTION");
			sceneName = PlayerPrefs.GetString("SCENE");
			chapterNum = PlayerPrefs.GetInt("CHAPTERNUM");
			tipsNum = PlayerPrefs.GetInt("TIPSNUM");
			buttonStat = StrToBool(PlayerPrefs.GetString("BUTTONSTAT"));
			entryFlag = StrToBool(PlayerPrefs.GetString("ENTRYFLAG"));
		}
	}

	// ゲーム履歴のデータ保存
	public void SaveData() {
		// Writes every persisted value. Booleans are stored as bool.ToString text for StrToBool to
		// read back. rocketLight, the twelve lights, the reels and the photos are not included;
		// photos go through SavePhotoData.
		SaveItemData("CAMERA");
		SaveItemData("TRASH");
		SaveItemData("LOG");
		SaveItemData("MATCH");
		SaveItemData("MATCH2");
		SaveItemData("BIRDS");
		SaveItemData("MAGICHAND");
		SaveItemData("MAGICRING");
		SaveItemData("MAGICSTICK");
		SaveItemData("REDKEY");
		PlayerPrefs.SetString("BONFIREGIMMICK", bonfireGimmick.ToString());
		PlayerPrefs.SetString("LADDERGIMMICK", ladderGimmick.ToString());
		PlayerPrefs.SetString("SMOKEGIMMICK", smokeGimmick.ToString());
		PlayerPrefs.SetString("LIGHTGIMMICK", lightGimmick.ToString());
		PlayerPrefs.SetString("REELGIMMICK", reelGimmick.ToString());
		PlayerPrefs.SetString("LASTGIMMICK", lastGimmick.ToString());
		PlayerPrefs.SetString("CAGELOCK", cageLock.ToString());
		PlayerPrefs.SetString("HATCHLOCK", hatchLock.ToString());
		PlayerPrefs.SetString("SCENESTOCK1", sceneStock1);
		PlayerPrefs.SetString("SCENESTOCK2", sceneStock2);
		PlayerPrefs.SetString("SCENESTOCK3", sceneStock3);
		PlayerPrefs.SetString("SCENESTOCK4", sceneStock4);
		PlayerPrefs.SetString("DIRECTION", directionName);
		PlayerPrefs.SetString("SCENE", sceneName);
		PlayerPrefs.SetInt("CHAPTERNUM", chapterNum);
		PlayerPrefs.SetInt("TIPSNUM", tipsNum);
		PlayerPrefs.SetString("JAPANMODE", japanMode.ToString());
		PlayerPrefs.SetString("BUTTONSTAT", buttonStat.ToString());
		PlayerPrefs.SetString("ENTRYFLAG", entryFlag.ToString());
	}
	
	// 撮影画像のデータ取得
	public void LoadPhotoData() {
		// A missing key reads as "BLANK", which SetScene treats as an empty layer.
		photoImg0 = PlayerPrefs.GetString("PHOTOIMG0", "BLANK");
		photoImg1 = PlayerPrefs.GetString("PHOTOIMG1", "BLANK");
		photoImg2 = PlayerPrefs.GetString("PHOTOIMG2", "BLANK");
		photoImg3 = PlayerPrefs.GetString("PHOTOIMG3", "BLANK");
		photoImg4 = PlayerPrefs.GetString("PHOTOIMG4", "BLANK");
		photoImg5 = PlayerPrefs.GetString("PHOTOIMG5", "BLANK");
		photoImg6 = PlayerPrefs.GetString("PHOTOIMG6", "BLANK");
		photoImg7 = PlayerPrefs.GetString("PHOTOIMG7", "BLANK");
		photoImg8 = PlayerPrefs.GetString("PHOTOIMG8", "BLANK");
		photoImg10 = PlayerPrefs.GetString("PHOTOIMG10", "BLANK");
		photoImg11 = PlayerPrefs.GetString("PHOTOIMG11", "BLANK");
		photoImg12 = PlayerPrefs.GetString("PHOTOIMG12", "BLANK");
		photoImg13 = PlayerPrefs.GetString("PHOTOIMG13", "BLANK");
		photoImg14 = PlayerPrefs.GetString("PHOTOIMG14", "BLANK");
		photoImg15 = PlayerPrefs.GetString("PHOTOIMG15", "BLANK");
		photoImg16 = PlayerPrefs.GetString("PHOTOIMG16", "BLANK");
		photoImg17 = PlayerPrefs.GetString("PHOTOIMG17", "BLANK");
		photoImg18 = PlayerPrefs.GetString("PHOTOIMG18", "BLANK");
	}
	
	// 撮影画像のデータ保存
	public void SavePhotoData() {
		// Saves both photos, one resource path per key. Called after each shot and on a new game.
		PlayerPrefs.SetString("PHOTOIMG0", photoImg0);
		PlayerPrefs.SetString("PHOTOIMG1", photoImg1);
		PlayerPrefs.SetString("PHOTOIMG2", photoImg2);
		PlayerPrefs.SetString("PHOTOIMG3", photoImg3);
		PlayerPrefs.SetString("PHOTOIMG4", photoImg4);
		PlayerPrefs.SetString("PHOTOIMG5", photoImg5);
		PlayerPrefs.SetString("PHOTOIMG6", photoImg6);
		PlayerPrefs.SetString("PHOTOIMG7", photoImg7);
		PlayerPrefs.SetString("PHOTOIMG8", photoImg8);
		PlayerPrefs.SetString("PHOTOIMG10", photoImg10);
		PlayerPrefs.SetString("PHOTOIMG11", photoImg11);
		PlayerPrefs.SetString("PHOTOIMG12", photoImg12);
		PlayerPrefs.SetString("PHOTOIMG13", photoImg13);
		PlayerPrefs.SetString("PHOTOIMG14", photoImg14);
		PlayerPrefs.SetString("PHOTOIMG15", photoImg15);
		PlayerPrefs.SetString("PHOTOIMG16", photoImg16);
		PlayerPrefs.SetString("PHOTOIMG17", photoImg17);
		PlayerPrefs.SetString("PHOTOIMG18", photoImg18);
	}
	
	// サウンドアイテムの取得と設置
	void SetSound() {
		// Needs at least 22 AudioSource components on this object; the index order is the only
		// link between each source and its role.
		AudioSource[] se = GetComponents<AudioSource>();
		searchSound = se[0];
		waveSound = se[1];
		getItemSound = se[2];
		unlockSound = se[3];
		unlock2Sound = se[4];
		doorLockSound = se[5];
		clickSound = se[6];
		dropSound = se[7];
		shelfOpenSound = se[8];
		cameraSound = se[9];
		airlockSound = se[10];
		noiseSound = se[11];
		undergroundSound = se[12];
		closeDoorSound = se[13];
		vacanceSound = se[14];
		ladderSound = se[15];
		machineMoveSound = se[16];
		lightOnSound = se[17];
		karakuriSound = se[18];
		fireSound = se[19];
		cockpitSound = se[20];
		liftUpSound = se[21];
	}

	// タッチ範囲のセッティング
	void SetPos() {
		// Rectangles in the 600 x 1024 reference space with y measured up from the bottom, where
		// refWidth and refHeight serve as the right and top edges. allPos spans y 300 to 1000, so
		// taps below 300 or above 1000 never count as a general tap.
		allPos = new TouchPoint(0, 300, refWidth, 1000);
		windowClosePos = new TouchPoint(0, 330, refWidth, 470);
		languagePos = new TouchPoint(0, 470, refWidth, 610);
		resetPos = new TouchPoint(0, 610, refWidth, 750);
		windowAllPos = new TouchPoint(60, 290, 540, 930);
		japanesePos = new TouchPoint(120, 610, 480, 760);
		englishPos = new TouchPoint(120, 460, 480, 610);
		resultPos = new TouchPoint(90, 350, 300, 550);
		cameraShotPos = new TouchPoint(0, 300, refWidth, 920);
		plateSPos = new TouchPoint(240, 840, 360, 970);
		dustBoxPos = new TouchPoint(435, 405, 520, 495);
		dustBoxEPos = new TouchPoint(0, 370, 70, 480);
		plateOpenPos = new TouchPoint(30, 390, 570, 920);
		holeOutPos = new TouchPoint(70, 480, 530, 920);
		plateExitPos = new TouchPoint(40, 430, 560, 940);
		drainPos = new TouchPoint(240, 390, 410, 550);
		goDoorPos = new TouchPoint(200, 390, 340, 930);
		windowNPos = new TouchPoint(0, 710, 380, 870);
		windowWPos = new TouchPoint(300, 670, refWidth, 900);
		doorBRPos = new TouchPoint(70, 520, 180, 720);
		door1FPos = new TouchPoint(330, 530, 440, 710);
		// forwardPos reaches the top edge, refHeight, so any tap above y 370 counts.
		forwardPos = new TouchPoint(0, 370, refWidth, refHeight);
		backwardPos = new TouchPoint(130, 500, 310, 820);
		stairsPos = new TouchPoint(330, 520, refWidth, 930);
		stairsEPos = new TouchPoint(0, 500, 180, 830);
		entDoorPos = new TouchPoint(175, 520, 375, 965);
		fromStoEPos = new TouchPoint(60, 420, 220, 920);
		fromStoWPos = new TouchPoint(100, 420, 530, 920);
		fromEtoBPos = new TouchPoint(60, 420, 210, 920);
		fromWtoBPos = new TouchPoint(70, 470, 200, 810);
		fromEtoSPos = new TouchPoint(370, 420, 530, 920);
		fromWtoSPos = new TouchPoint(170, 420, 410, 890);
		fromBtoEPos = new TouchPoint(160, 510, 400, 890);
		fromBtoWPos = new TouchPoint(240, 500, refWidth, 900);
		labDoorPos = new TouchPoint(200, 400, 400, 830);
		labDoorOutPos = new TouchPoint(210, 430, 390, 800);
		toLabPos = new TouchPoint(120, 500, 370, 710);
		fromLabSPos = new TouchPoint(220, 420, 520, 920);
		fromLabEPos = new TouchPoint(130, 430, 370, 830);
		cabinetPos = new TouchPoint(240, 520, 360, 710);
		cameraPos = new TouchPoint(490, 810, refWidth, 910);
		radioPos = new TouchPoint(0, 810, 200, 1020);
		radioSwitchPos = new TouchPoint(240, 440, 360, 560);
		hatchPos = new TouchPoint(380, 340, refWidth, 440);
		hatchEPos = new TouchPoint(0, 340, 200, 440);
		ladderUpPos = new TouchPoint(230, 440, 370, 1000);
		toRocketPos = new TouchPoint(140, 470, 410, 790);
		doorEPos = new TouchPoint(300, 420, refWidth, 910);
		doorSPos = new TouchPoint(0, 420, 300, 910);
		fwdLabPos = new TouchPoint(0, 430, 200, 760);
		meetingPos = new TouchPoint(530, 540, refWidth, 850);
		toDomePos = new TouchPoint(520, 480, refWidth, 790);
		backLabPos = new TouchPoint(0, 480, 80, 790);
		statueDoorPos = new TouchPoint(260, 560, 340, 700);
		statueDoorOpenPos = new TouchPoint(170, 490, 430, 1000);
		statueDoorClosePos = new TouchPoint(370, 680, 480, 830);
		reelMachinePos = new TouchPoint(220, 400, 380, 690);
		reelAPos = new TouchPoint(50, 670, 280, 890);
		reelBPos = new TouchPoint(320, 670, 550, 890);
		reelCPos = new TouchPoint(50, 400, 280, 620);
		reelDPos = new TouchPoint(320, 400, 550, 620);
		bonfirePos = new TouchPoint(210, 480, 390, 560);
		baseNPos = new TouchPoint(260, 370, 420, 480);
		baseEPos = new TouchPoint(0, 400, 160, 490);
		baseWPos = new TouchPoint(0, 400, 120, 490);
		baseSPos = new TouchPoint(130, 500, 210, 560);
		// ladderPuzzlePos shares ladderPos's left, right and bottom edges but stops at y 720;
		// CheckAction tests the puzzle area first. The S variants follow the same pattern.
		ladderPos = new TouchPoint(200, 520, 350, 1000);
		ladderPuzzlePos = new TouchPoint(200, 520, 350, 720);
		ladderSPos = new TouchPoint(0, 520, 120, 1000);
		ladderPuzzleSPos = new TouchPoint(0, 520, 120, 690);
		// Four ladder buttons side by side, each 140 wide, between x 20 and 580.
		ladder1Pos = new TouchPoint(20, 590, 160, 730);
		ladder2Pos = new TouchPoint(160, 590, 300, 730);
		ladder3Pos = new TouchPoint(300, 590, 440, 730);
		ladder4Pos = new TouchPoint(440, 590, 580, 730);
		consolePos = new TouchPoint(80, 510, 520, 690);
		switchPos = new TouchPoint(260, 620, 340, 710);
		// The six light hotspots lt1 to lt6 run left to right in an arc, with the outer two set
		// lower on screen.
		lt1Pos = new TouchPoint(0, 800, 60, 900);
		lt2Pos = new TouchPoint(60, 740, 190, 840);
		lt3Pos = new TouchPoint(190, 720, 300, 820);
		lt4Pos = new TouchPoint(300, 720, 410, 820);
		lt5Pos = new TouchPoint(410, 740, 540, 840);
		lt6Pos = new TouchPoint(540, 800, refWidth, 900);
		cockpitOutPos = new TouchPoint(230, 550, 370, 700);
		chairPos = new TouchPoint(80, 480, 520, 700);
		matchPos = new TouchPoint(180, 500, 420, 650);
		sofaPos = new TouchPoint(200, 500, 400, 720);
		reelOpenPos = new TouchPoint(20, 580, 100, 750);
		getLogPos = new TouchPoint(30, 420, 570, 810);
		cagePos = new TouchPoint(320, 500, 460, 610);
		// The two cage buttons share one row; cageL is on the left and cageR on the right.
		cageRPos = new TouchPoint(360, 800, 470, 910);
		cageLPos = new TouchPoint(130, 800, 240, 910);
		// The console buttons run B, W, R from left to right, in bands of about 110 units.
		consoleRPos = new TouchPoint(255, 570, 370, 720);
		consoleWPos = new TouchPoint(145, 570, 255, 720);
		consoleBPos = new TouchPoint(35, 570, 145, 720);
		leverPos = new TouchPoint(370, 480, refWidth, 860);
		stairsUpPos = new TouchPoint(220, 730, 450, 910);
		stickPos = new TouchPoint(40, 470, 160, 570);
		keyPos = new TouchPoint(150, 740, 280, 840);
		rocketHatchPos = new TouchPoint(190, 600, 410, 840);
	}
}

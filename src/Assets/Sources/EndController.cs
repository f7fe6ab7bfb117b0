/*
 * Runs an ending screen that reads saved progress from PlayerPrefs, marks the game cleared with
 * chapterNum set to 2, saves, and shows Japanese or English thank-you art. On a return from the
 * Info scene (fromInfo), every sprite is shown at once and the frame loop starts right away.
 * Otherwise EndFade plays the door and creak sounds, fades in the thank-you sprite, then starts
 * the same loop. The shared disabledUI flag blocks taps and the information button while the fade
 * runs. The information button saves progress and loads the "Info" scene after a short pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EndController : MonoBehaviour {

	/// UIのタッチ座標を格納する場所
	private Vector3 touchPos;
	/// UIを無効にするフラグ
	public bool disabledUI;

	public bool japanMode;
	public bool clearedFlag;
	//インフォメーションから返ってきた時用フラグ
	public bool fromInfo;

	public int chapterNum;

	/// タッチ座標の調整用
	private float adjustWidth;
	private float adjustHeight;

	public Scene thankYou;
	public Scene copyRight;

	///インフォメーションボタン
	public Button informationButton;

	/// 背景のオブジェクト
	private SpriteRenderer baseSprite;
	private SpriteRenderer thankYouSprite;
	private SpriteRenderer endSceneSprite;
	private SpriteRenderer copyRightSprite;
	/// 何もないシーンのオブジェクト
	private GameObject endScene;

	private const float refWidth = 600f;
	private const float refHeight = 1024f;

	///選択効果音
	private AudioSource searchSound;
	//建付悪い音
	private AudioSource vacanceSound;
	//扉締まる音
	private AudioSource doorCloseSound;

	//調整したタッチ座標の最大値サイズ
	private TouchPoint allPos;

	/// <summary>
	/// Order matters here: SetSound must run before any Play call, and LoadData must run before
	/// clearedFlag and chapterNum are set, or the loaded values would overwrite them.
	/// </summary>
	void Start () {

		thankYouSprite = thankYou.GetComponent<SpriteRenderer>();
		copyRightSprite = copyRight.GetComponent<SpriteRenderer>();

		endScene = GameObject.Find("EndScene");
		endSceneSprite = endScene.GetComponent<SpriteRenderer>();

		disabledUI = false;
		informationButton.gameObject.SetActive(true);

		SetSound();
		AdjustTouchPoint();
		SetPos();
		LoadData();

		//まだクリアフラグが立っていなかった場合、立てる

		if(clearedFlag==false){
			clearedFlag=true;
		}

		//チャプター1をクリアしたフラグ

		chapterNum=2;

		// fromInfo is still the loaded value at this point, so this save keeps it unchanged.
		SaveData();

		endSceneSprite.sprite=Resources.Load<Sprite>("ETC/ENDSCENE_DIMANCHE");

		if(japanMode){
			thankYouSprite.sprite=Resources.Load<Sprite>("ETC/ENDSCENE_DIMANCHE_J");
		}else{
			thankYouSprite.sprite=Resources.Load<Sprite>("ETC/ENDSCENE_DIMANCHE_E");
		}
		// fromInfo is cleared and saved right away, so the next visit plays the full fade.
		if(fromInfo){
			Debug.Log("FROMINFO");
			fromInfo=false;
			SaveData();
			thankYouSprite.material.color = new Color(1, 1, 1, 1f);
			copyRightSprite.material.color = new Color(1, 1, 1, 1f);
			endSceneSprite.material.color = new Color(1, 1, 1, 1f);
			informationButton.gameObject.SetActive(true);
			vacanceSound.Play();
		  StartCoroutine("EndLoop");
		}else{
			thankYouSprite.material.color = new Color(1, 1, 1, 0f);
			copyRightSprite.material.color = new Color(1, 1, 1, 0f);
			endSceneSprite.material.color = new Color(1, 1, 1, 1f);
			informationButton.gameObject.SetActive(false);
    	StartCoroutine("EndFade");
		}
  }

	/// <summary>
	/// Acts on mouse button release, not press, and skips CheckAction while disabledUI is set.
	/// </summary>
	void Update(){
			//タッチした時の処理
      if( Input.GetMouseButtonUp(0) ) {
         touchPos =  Input.mousePosition  ;

         Debug.Log("X= " + touchPos.x + " Y= " + touchPos.y);

         Debug.Log("CHK1");
         if( disabledUI == false){
           Debug.Log("CHK2");
           CheckAction();
         }
     }
	}

	void Awake () {
	}

	/// <summary>
	/// Stops the creak sound and saves progress so it is not lost on quit.
	/// </summary>
	void OnApplicationQuit ()
	{
		vacanceSound.Stop();
		SaveData();
	}

	///チェックアクション
	public void CheckAction(){}

  private IEnumerator EndFade (){

  			disabledUI = true;
  			doorCloseSound.Play();
          	yield return new WaitForSeconds(2f);
  			vacanceSound.Play();
  yield return new WaitForSeconds(5f);
     float time = 0f;
  float fadetime = 3f;

  time = 0f;
	fadetime = 4f;
  float thankYouAlpha = 0f;
  while(thankYouAlpha<=1){
    time += Time.deltaTime;
    yield return new WaitForSeconds(Time.deltaTime);
    thankYouAlpha = time/fadetime;
    thankYouSprite.material.color = new Color(1, 1, 1, thankYouAlpha);}

  disabledUI = false;
  informationButton.gameObject.SetActive(true);

    copyRightSprite.material.color = new Color(1, 1, 1, 1f);

  	yield return new WaitForSeconds(13f);

  	StartCoroutine("EndLoop");
  }

  /// <summary>
  /// Shows eight frames for 1.5 s each, 50 times over: 50 × 8 × 1.5 = 600 s. It stops with frame 8
  /// still on screen.
  /// </summary>
  private IEnumerator EndLoop(){
    int lp = 0;
  	var sceneInt=1.5f;

    while(lp<50){
  		thankYouSprite.sprite=Resources.Load<Sprite>("ETC/ENDSCENE_DIMANCHE1");
      yield return new WaitForSeconds(sceneInt);
  		thankYouSprite.sprite=Resources.Load<Sprite>("ETC/ENDSCENE_DIMANCHE2");
      yield return new WaitForSeconds(sceneInt);
  		thankYouSprite.sprite=Resources.Load<Sprite>("ETC/ENDSCENE_DIMANCHE3");
      yield return new WaitForSeconds(sceneInt);
  		thankYouSprite.sprite=Resources.Load<Sprite>("ETC/ENDSCENE_DIMANCHE4");
      yield return new WaitForSeconds(sceneInt);
  		thankYouSprite.sprite=Resources.Load<Sprite>("ETC/ENDSCENE_DIMANCHE5");
      yield return new WaitForSeconds(sceneInt);
  		thankYouSprite.sprite=Resources.Load<Sprite>("ETC/ENDSCENE_DIMANCHE6");
      yield return new WaitForSeconds(sceneInt);
  		thankYouSprite.sprite=Resources.Load<Sprite>("ETC/ENDSCENE_DIMANCHE7");
      yield return new WaitForSeconds(sceneInt);
  		thankYouSprite.sprite=Resources.Load<Sprite>("ETC/ENDSCENE_DIMANCHE8");
      yield return new WaitForSeconds(sceneInt);
    }
  }

  /// <summary>
  /// Scales the mouse position to the 600×1024 reference size, then tests it strictly inside the
  /// rectangle. A null rectangle becomes all zeros, which no point can pass. Example: on a
  /// 1200×2048 screen a tap at (600,1024) scales to (300,512).
  /// </summary>
  private bool CheckTouchPos(TouchPoint touchPoint){

      //touchPointがnullだった時の初期値

      if(touchPoint == null){
          touchPoint = new TouchPoint(0, 0, 0, 0);
      }

      touchPos = Input.mousePosition;

      //ディスプレイのサイズに合わせて調整
     AdjustTouchPoint ();

      if (touchPos.y * adjustHeight > touchPoint.startPoint.y  && touchPos.y * adjustHeight < touchPoint.endPoint.y && touchPos.x * adjustWidth > touchPoint.startPoint.x && touchPos.x * adjustWidth < touchPoint.endPoint.x)
      {
        return true;
      }
      return false;
  }

  /// <summary>
  /// Ratios of the reference size to the real screen; a 1080-wide screen gives 600/1080 ≈ 0.556.
  /// </summary>
  private void AdjustTouchPoint(){

          //画面サイズを取得。
          var width = Screen.width;
          var height = Screen.height;
  				adjustWidth = refWidth / width;
  				adjustHeight = refHeight / height;
  }

  /// <summary>
  /// Matches the "True" that bool.ToString writes in SaveData; any other string gives false.
  /// </summary>
  private bool StrToBool(string str){
  		if(str=="True"){
  		return true;}
  		return false;
  }

  /// <summary>
  /// Ignored while EndFade has the UI disabled.
  /// </summary>
  public void OnInformationButtonClicked(){
  	if(disabledUI)return;
  	searchSound.Play();
    SaveData();
    StartCoroutine("GoInfo");
  }

  /// <summary>
  /// Hides the button and shows the loading sprite for 0.5 s before saving and switching scenes.
  /// </summary>
  private IEnumerator GoInfo (){

    informationButton.gameObject.SetActive(false);
    copyRightSprite.sprite=Resources.Load<Sprite>("ETC/LOADING");
      yield return new WaitForSeconds(0.5f);
    SaveData();
    SceneManager.LoadScene("Info");
  }

  public void LoadData(){
    // PlayerPrefs.GetInt returns 0 when the key has never been saved.
    chapterNum=PlayerPrefs.GetInt("CHAPTERNUM");
  	japanMode = StrToBool(PlayerPrefs.GetString("JAPANMODE"));
  	clearedFlag = StrToBool(PlayerPrefs.GetString("CLEAREDFLAG"));
    fromInfo = StrToBool(PlayerPrefs.GetString("FROMINFO"));
  }

  	/// <summary>
  	/// Uses the same keys and bool-to-string format that LoadData reads.
  	/// </summary>
  	public void SaveData(){
    	PlayerPrefs.SetInt("CHAPTERNUM",chapterNum);
  	  	PlayerPrefs.SetString("JAPANMODE",japanMode.ToString());
  		PlayerPrefs.SetString("CLEAREDFLAG",clearedFlag.ToString());
      PlayerPrefs.SetString("FROMINFO",fromInfo.ToString());
  	}

    //BGM,効果音セット
  	private void SetSound(){
  		// Needs at least three AudioSource components, in this order: select, creak, door close.
  		// With fewer, indexing throws.
  		AudioSource[] src = GetComponents<AudioSource>();

  		searchSound = src[0];
  		vacanceSound = src[1];
  		doorCloseSound=src[2];
  	}

  	//サイズ調整以外でいじるところ(オブジェクトやUIのタッチ座標)
  	private void SetPos(){
  		allPos = new TouchPoint(0, 0, refWidth, refHeight-104);	//画面いっぱいンに動かされてるから、最大値も小さくする
  	}
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class InfoController : MonoBehaviour {

	private InterstitialAd interstitial;
	private AdRequest request;
	private bool is_close_interstitial;
	
	private Vector3 touchPos;
	private GameObject baseImage;
	
	public bool japanMode;
	public bool disabledUI;
	public int chapterNum;
	public int infoMode;
	private float adjustWidth;
	private float adjustHeight;
	
	private SpriteRenderer baseSprite;
	public Scene alert;
	public Button leftButton;
	public Button rightButton;
	public Button homeButton;
	public Button returnButton;
	
	private Image leftButtonImage;
	private Image rightButtonImage;
	private Image alertImage;
	
	private const float refWidth=600f;
	private const float refHeight=1024f;
	
	private const int COVER=0;
	private const int RESET=1;
	private const int LANGUAGE=2;
	private const int CREDITS=3;
	private const int DONATION=4;
	
	public bool fromInfo;
	
	private AudioSource searchSound;
	private AudioSource waveSound;
	
	private TouchPoint allPos;
	private TouchPoint resetPos;
	private TouchPoint howtoPos;
	private TouchPoint languagePos;
	private TouchPoint creditsPos;
	private TouchPoint englishPos;
	private TouchPoint japanesePos;
	private TouchPoint donationPos;
	private TouchPoint returnDonationPos;

	//Initialize
	void Start () {
		
		baseImage=GameObject.Find("BASE");
		baseSprite=baseImage.GetComponent<SpriteRenderer>();
		leftButtonImage=leftButton.GetComponent<Image>();
		rightButtonImage=rightButton.GetComponent<Image>();
		alertImage=alert.GetComponent<Image>();
		homeButton.gameObject.SetActive(true);
		returnButton.gameObject.SetActive(true);
		
		SetSound();
		AdjustTouchPoint();
		SetPos();
		LoadData();
		if(!waveSound.isPlaying){
			waveSound.volume=0.1f;
			waveSound.Play();
		}
		
		SetScene();

	}
	
	//Update
	void Update () {
		
		//Touch Check
		if (Input.GetMouseButtonUp(0)) {

			touchPos =Input.mousePosition;
			Debug.Log("X= "+touchPos.x+" Y= "+touchPos.y);
			
			CheckAction();
			
		}
	}
	
	void Awake(){
		RequestInterstitial();
	}
	
	void OnApplicationQuit(){
		
		waveSound.Stop();
		SaveData();
		
	}
	
	//シーンを離れる時に広告を破棄
	void OnDestroy(){
		interstitial.Destroy();
	}

	//広告処理
	public void RequestInterstitial(){
		#if UNITY_EDITOR
			string adUnitId = "unused";
		#elif UNITY_ANDROID
			string adUnitId = "YOUR_AD_UNIT_ID";
		#elif UNITY_IPHONE
			string adUnitId = "";
		#else
			string adUnitId = "unexpected_platform";
		#endif
	
		if(is_close_interstitial){
			interstitial.Destroy();
		}
		interstitial = new InterstitialAd(adUnitId);
	
		request = new AdRequest.Builder().Build();
		
		interstitial.LoadAd(request);
		
		interstitial.OnAdClosed += HandleAdClosed;
		
		is_close_interstitial = false;
		
	}
	
	private void HandleAdClosed(object sender, System.EventArgs e)
	{
		is_close_interstitial = true;
	}
	
	public void SetScene(){
		homeButton.gameObject.SetActive(true);
		returnButton.gameObject.SetActive(true);
		switch(infoMode){
			case COVER:
				baseSprite.sprite=Resources.Load<Sprite>("ETC/INFOLIST");
				ShowAlert(false);
				break;
			case RESET:
				if(japanMode){
					alertImage.sprite=Resources.Load<Sprite>("ETC/RESET_J");
					rightButtonImage.sprite=Resources.Load<Sprite>("ETC/NO_J");
					leftButtonImage.sprite=Resources.Load<Sprite>("ETC/YES_J");
				}else{
					alertImage.sprite=Resources.Load<Sprite>("ETC/RESET");
					rightButtonImage.sprite=Resources.Load<Sprite>("ETC/NO");
					leftButtonImage.sprite=Resources.Load<Sprite>("ETC/YES");
				}
				ShowAlert(true);
				break;
			case LANGUAGE:
				baseSprite.sprite=Resources.Load<Sprite>("ETC/SELECTLANGUAGE");
				ShowAlert(false);
				break;
			case CREDITS:
				baseSprite.sprite=Resources.Load<Sprite>("ETC/CREDITS");
				ShowAlert(false);
				break;
			case DONATION:
				baseSprite.sprite=Resources.Load<Sprite>("ETC/DONATION");
				ShowAlert(false);
				break;
			default:
				break;
		}
	}
	
	public void CheckAction(){
		
		//UIが無効の時はreturn
		if(disabledUI){
			return;
		}
		switch(infoMode){
			case COVER:
				if(CheckTouchPos(resetPos)){
					searchSound.Play();
					infoMode=RESET;
					SetScene();
				}else if(CheckTouchPos(howtoPos)){
					searchSound.Play();
					StartCoroutine(GoIntro());
				}else if(CheckTouchPos(languagePos)){
					searchSound.Play();
					infoMode=LANGUAGE;
					SetScene();
				}else if(CheckTouchPos(creditsPos)){
					searchSound.Play();
					infoMode=CREDITS;
					SetScene();
				}
				break;
			case LANGUAGE:
				if(CheckTouchPos(japanesePos)){
					japanMode=true;
					SaveData();
					searchSound.Play();
					infoMode=COVER;
					SetScene();
				}else if(CheckTouchPos(englishPos)){
					japanMode=false;
					SaveData();
					searchSound.Play();
					infoMode=COVER;
					SetScene();
				}
				break;
			case CREDITS:
				if(CheckTouchPos(donationPos)){
					searchSound.Play();
					infoMode=DONATION;
					SetScene();
				}
				break;
			case DONATION:
				if(CheckTouchPos(returnDonationPos)){
					searchSound.Play();
					infoMode=CREDITS;
					SetScene();
				}
				break;
			default:
					break;
		}
	}
	
	
	public void OnHomeButtonClicked(){
		//UIが無効の時はreturn
		if(disabledUI){
			return;
		}
		searchSound.Play();
		//最初からの時はチャプター番号をリセット
		if(chapterNum==2){
			chapterNum=0;
		}
		SaveData();
		StartCoroutine(GoTitle());
		
	}
	
	public void OnReturnButtonClicked(){
		//UIが無効の時はreturn
		if(disabledUI){
			return;
		}
		searchSound.Play();
		if(infoMode==CREDITS || infoMode==DONATION || infoMode==LANGUAGE){
			searchSound.Play();
			infoMode=COVER;
			SetScene();
		}else{
			SaveData();
			if(chapterNum==2){
				StartCoroutine(GoEnd());
			}else{
				StartCoroutine(ReturnGame());
			}
		}
	}
	
	
	private IEnumerator ReturnGame(){
		Debug.Log("RETURN");

		if(interstitial.IsLoaded()){
			interstitial.Show();
		}
		homeButton.gameObject.SetActive(false);
		returnButton.gameObject.SetActive(false);
		baseSprite.sprite=Resources.Load<Sprite>("ETC/LOADING");

		yield return new WaitForSeconds(0.5f);
		SceneManager.LoadScene("Main");

	}
	
	private IEnumerator GoIntro(){
		homeButton.gameObject.SetActive(false);
		returnButton.gameObject.SetActive(false);
		baseSprite.sprite=Resources.Load<Sprite>("ETC/LOADING");
		yield return new WaitForSeconds(0.5f);
		fromInfo=true;
		SaveData();
		SceneManager.LoadScene("Intro");

	}
	
	private IEnumerator GoTitle(){
		if(interstitial.IsLoaded()){
			interstitial.Show();
		}
		homeButton.gameObject.SetActive(false);
		returnButton.gameObject.SetActive(false);
		baseSprite.sprite=Resources.Load<Sprite>("ETC/LOADING");
		yield return new WaitForSeconds(0.5f);
		SceneManager.LoadScene("Title");
	}
	
	private IEnumerator GoEnd(){
		
		if(interstitial.IsLoaded()){
			interstitial.Show();
		}
		
		fromInfo=true;
		SaveData();
		homeButton.gameObject.SetActive(false);
		returnButton.gameObject.SetActive(false);
		baseSprite.sprite=Resources.Load<Sprite>("ETC/LOADING");
		yield return new WaitForSeconds(0.5f);
		SceneManager.LoadScene("End");
	}
	
	//アラート表示
	public void ShowAlert(bool onOff){
		if(onOff){
			//UIを無効化する
			disabledUI=true;
			rightButton.gameObject.SetActive(true);
			leftButton.gameObject.SetActive(true);
			alertImage.gameObject.SetActive(true);
		}else{
			//0.5sだけ遅延
			StartCoroutine(DelayFalse());
			rightButton.gameObject.SetActive(false);
			leftButton.gameObject.SetActive(false);
			alertImage.gameObject.SetActive(false);
		}
	}
	
	IEnumerator DelayFalse(){
		yield return new WaitForSeconds(0.5f);
		disabledUI=false;
	}
	
	public void OnLeftButtonClicked(){
		searchSound.Play();
		chapterNum=0;
		SaveData();
		StartCoroutine(GoTitle());
	}
	
	public void OnRightButtonClicked(){
		searchSound.Play();
		infoMode=COVER;
		ShowAlert(false);
	}
	
	private bool CheckTouchPos(TouchPoint touchPoint){
		//ナルチェック
		if(touchPoint==null){
			touchPoint=new TouchPoint(0,0,0,0);
		}
		
		touchPos =Input.mousePosition;
		AdjustTouchPoint();
		
		if(touchPos.y*adjustHeight > touchPoint.startPoint.y 
				&& touchPos.y*adjustHeight < touchPoint.endPoint.y 
				&& touchPos.x*adjustWidth > touchPoint.startPoint.x 
				&& touchPos.x*adjustWidth < touchPoint.endPoint.x){
			return true;
		}
		return false;
	}
	
	//タッチ位置の基準値
	private void AdjustTouchPoint(){
		int width=Screen.width;
		int height=Screen.height;
		adjustWidth=refWidth/width;
		adjustHeight=refHeight/height;
	}

	//文字列の値をboolに変換する
	private bool StrToBool(string str){
		if(str=="True"){
			return true;
		}else{
			return false;
		}
	}
	
	//ロード
	public void LoadData(){
		chapterNum=PlayerPrefs.GetInt("CHAPTERNUM");
		japanMode=StrToBool(PlayerPrefs.GetString("JAPANMODE"));
		fromInfo=StrToBool(PlayerPrefs.GetString("FROMINFO"));
	}
	//セーブ
	public void SaveData(){
		PlayerPrefs.SetInt("CHAPTERNUM",chapterNum);
		PlayerPrefs.SetString("JAPANMODE", japanMode.ToString());
		PlayerPrefs.SetString("FROMINFO", fromInfo.ToString());
	}
	
	//効果音
	private void SetSound(){
		AudioSource[] sounds=GetComponents<AudioSource>();
		searchSound=sounds[0];
		waveSound=sounds[1];
	}
	
	//タッチポジション設定
	private void SetPos(){
		allPos=new TouchPoint(0,0,refWidth,920f);
		
		resetPos=new TouchPoint(0,780f,refWidth,940f);
		howtoPos=new TouchPoint(0,620f,refWidth,780f);
		languagePos=new TouchPoint(0,460f,refWidth,620);
		creditsPos=new TouchPoint(0,300f,refWidth,460f);
		
		englishPos=new TouchPoint(0,260f,refWidth,530f);
		japanesePos=new TouchPoint(0,530f,refWidth,800);
	
		donationPos=new TouchPoint(0,210f,refWidth,360f);
		returnDonationPos=new TouchPoint(0,800f,refWidth,930f);

	}
}

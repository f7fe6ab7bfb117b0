/*
 * Shows a tips screen that starts on page TIPS0. A tap inside allPos switches to the tip number
 * read from PlayerPrefs, and a later tap in returnPos or on the return button goes back to Main
 * after a brief loading image. Chapter number, tip number and japanMode are loaded at start and
 * written back when the return button is used or the application quits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TipsController : MonoBehaviour {
	
	private Vector3 touchPos;
	private GameObject baseImage;

	public Button returnButton;
	
	public bool japanMode;
	public bool disabledUI;
	public int chapterNum;
	public int nowTips;
	public int tipsNum;
	
	private float adjustWidth;
	private float adjustHeight;
	
	private SpriteRenderer baseSprite;
	
	private const float refWidth=600f;
	private const float refHeight=1024f;
	
	private AudioSource searchSound;
	
	private TouchPoint allPos;
	private TouchPoint returnPos;

	//Initialize
	void Start () {
		
		baseImage=GameObject.Find("BASE");
		baseSprite=baseImage.GetComponent<SpriteRenderer>();

		returnButton.gameObject.SetActive(true);
		
		SetSound();
		AdjustTouchPoint();
		SetPos();
		LoadData();
		
		nowTips=0;
		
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
	}
	
	void OnApplicationQuit(){
		SaveData();
	}
	
	public void SetScene(){
		returnButton.gameObject.SetActive(true);
		baseSprite.sprite=Resources.Load<Sprite>("Tips/TIPS"+nowTips);
	}
	
	public void CheckAction(){
		//UIが無効の時はreturn
		if(disabledUI){
			return;
		}
		
		// Page 0 is the entry page. If the stored tip number is 0, this tap reloads TIPS0 and the
		// screen stays on page 0.
		if(nowTips==0){
			if(CheckTouchPos(allPos)){
				nowTips=tipsNum;
				searchSound.Play();
				SetScene();
			}
		}else{
			if(CheckTouchPos(returnPos)){
				searchSound.Play();
				// Unlike OnReturnButtonClicked, this path leaves without calling SaveData.
				StartCoroutine(returnGame());
			}
		}
	}
	
	public void OnReturnButtonClicked(){
		//UIが無効の時はreturn
		if(disabledUI){
			return;
		}
		searchSound.Play();
		SaveData();
		StartCoroutine(returnGame());
		
	}
	
	private IEnumerator returnGame(){
		// Hiding the button stops further clicks on it during the half-second wait before Main
		// loads; SetScene shows it again.
		returnButton.gameObject.SetActive(false);
		baseSprite.sprite=Resources.Load<Sprite>("ETC/LOADING");
		yield return new WaitForSeconds(0.5f);
		SceneManager.LoadScene("Main");
	}

	private bool CheckTouchPos(TouchPoint touchPoint){
		//ナルチェック
		if(touchPoint==null){
			touchPoint=new TouchPoint(0,0,0,0);
		}
		
		touchPos =Input.mousePosition;
		// Maps the pixel position into 600x1024 reference units; e.g. on a 2048-pixel-high screen
		// a tap at y=1900 becomes 950. The strict comparisons exclude a tap lying exactly on an
		// edge.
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
		// PlayerPrefs.GetInt returns 0 for keys never saved, and JAPANMODE then reads as false.
		chapterNum=PlayerPrefs.GetInt("CHAPTERNUM");
		tipsNum=PlayerPrefs.GetInt("TIPSNUM");
		japanMode=StrToBool(PlayerPrefs.GetString("JAPANMODE"));
	}
	//セーブ
	public void SaveData(){
		PlayerPrefs.SetInt("CHAPTERNUM",chapterNum);
		PlayerPrefs.SetInt("TIPSNUM",tipsNum);
		PlayerPrefs.SetString("JAPANMODE", japanMode.ToString());
	}
	
	//効果音
	private void SetSound(){
		AudioSource[] sounds=GetComponents<AudioSource>();
		// Only the first AudioSource is used, so the object needs at least one.
		searchSound=sounds[0];
	}
	
	//タッチポジション設定
	private void SetPos(){
		allPos=new TouchPoint(0,0,refWidth,920f);
		returnPos=new TouchPoint(480f,900f,refWidth,refHeight);
	}
	

	
}

/*
 * Runs a paged introduction in which each tap is scaled to 600x1024 reference units and tested
 * against three regions. One region advances a page, one skips to the end, and one rewinds to page
 * 1. Pages 1 to 7 are sprites loaded by number, with a separate sprite set used when japanMode is
 * on. Leaving shows a loading image, saves both flags to PlayerPrefs, and loads Info or Main
 * depending on fromInfo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class IntroController : MonoBehaviour {
	
	private Vector3 touchPos;
	private GameObject baseImage;
	
	public bool japanMode;
	public bool fromInfo;
	public bool disabledUI;
	public int nowPage;
	
	private float adjustWidth;
	private float adjustHeight;
	
	private SpriteRenderer baseSprite;
	
	private const float refWidth=600f;
	private const float refHeight=1024f;
	private const int maxPage=7;
	
	AudioSource searchSound;
	AudioSource waveSound;
	
	private TouchPoint fwdPos;
	private TouchPoint ffwdPos;
	private TouchPoint fbwdPos;

	//Initialize
	void Start () {
		
		baseImage=GameObject.Find("BASE");
		baseSprite=baseImage.GetComponent<SpriteRenderer>();


		// SetSound must run before waveSound.Play below, and LoadData before SetScene, because
		// japanMode picks which sprite set is loaded.
		SetSound();
		AdjustTouchPoint();
		SetPos();
		LoadData();
		nowPage=1;
		SetScene();
		waveSound.Play();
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
		
		waveSound.Stop();
		SaveData();
		
	}
	
	public void SetScene(){

		if(japanMode){
			baseSprite.sprite=Resources.Load<Sprite>("Intro/INTROJ"+nowPage);
		}else{
			baseSprite.sprite=Resources.Load<Sprite>("Intro/INTRO"+nowPage);
		}
	}
	
	public void CheckAction(){
		
		//UIが無効の時はreturn
		if(disabledUI){
			return;
		}
		
		if(CheckTouchPos(fwdPos)){
			searchSound.Play();
			// Going past page 7 leaves the intro instead of loading a page 8 sprite. fromInfo is
			// cleared first so that the save in GoInfo stores false.
			nowPage++;
			if(nowPage>maxPage){
				if(fromInfo){
					fromInfo=false;
					StartCoroutine(GoInfo());
				}else{
					StartCoroutine(GoMain());
				}
			}else{
				SetScene();
			}
		}else if(CheckTouchPos(ffwdPos)){
			searchSound.Play();
			if(fromInfo){
				fromInfo=false;
				StartCoroutine(GoInfo());
			}else{
				StartCoroutine(GoMain());
			}
		}else if(CheckTouchPos(fbwdPos)){
			searchSound.Play();
			nowPage=1;
			SetScene();
		}
		
		
	}
	
	private IEnumerator GoMain(){
		baseSprite.sprite=Resources.Load<Sprite>("ETC/LOADING");
		yield return new WaitForSeconds(0.5f);
		SaveData();
		SceneManager.LoadScene("Main");
	}
	
	private IEnumerator GoInfo(){
		baseSprite.sprite=Resources.Load<Sprite>("ETC/LOADING");
		yield return new WaitForSeconds(0.5f);
		SaveData();
		SceneManager.LoadScene("Info");
	}
	
	private bool CheckTouchPos(TouchPoint touchPoint){
		//ナルチェック
		if(touchPoint==null){
			// An empty rectangle can never satisfy the strict greater-than and less-than tests
			// below, so a null region reports no hit.
			touchPoint=new TouchPoint(0,0,0,0);
		}
		
		touchPos =Input.mousePosition;
		// Scale factors are recomputed on every check, so a resized screen still maps correctly;
		// e.g. on a 1200-pixel-wide screen a tap at x=600 becomes 600*600/1200 = 300 reference
		// units.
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
		// Matches the bool.ToString output written by SaveData, so any other string, including a
		// key never saved, reads as false.
		if(str=="True"){
			return true;
		}else{
			return false;
		}
	}
	
	//ロード
	private void LoadData(){
		japanMode=StrToBool(PlayerPrefs.GetString("JAPANMODE"));
		fromInfo=StrToBool(PlayerPrefs.GetString("FROMINFO"));
	}
	//セーブ
	private void SaveData(){
		PlayerPrefs.SetString("JAPANMODE", japanMode.ToString());
		PlayerPrefs.SetString("FROMINFO", fromInfo.ToString());
	}
	
	//効果音
	private void SetSound(){
		AudioSource[] sounds=GetComponents<AudioSource>();
		// Requires at least two AudioSources on this object, and their component order decides
		// which is the tap sound and which is the looping wave sound.
		searchSound=sounds[0];
		waveSound=sounds[1];
	}

	//タッチポジション設定
	private void SetPos(){
		fwdPos=new TouchPoint(180f,190f,420f,350f);
		ffwdPos=new TouchPoint(420f,190f,540f,350f);
		fbwdPos=new TouchPoint(60f,190f,180f,350f);
	}
	

	
}

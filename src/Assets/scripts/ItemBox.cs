using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ItemBox : MonoBehaviour {

	//選択中かどうか
	public bool isSelected;
	//アイテムのNameも持っておく
	public string itemName;

	private Image ItemBoxImage;
	//用意された画像を入れる
	public Sprite normalBox;
	public Sprite selectedBox;

	// Use this for initialization
	void Start () {
		ItemBoxImage=GetComponent<Image>();
	}
	
	// Update is called once per frame
	//Selectの有無で処理を変える
	void Update () {
		if(isSelected){
			ItemBoxImage.sprite=selectedBox;
		}else{
			ItemBoxImage.sprite=normalBox;
		}
	}

	
}

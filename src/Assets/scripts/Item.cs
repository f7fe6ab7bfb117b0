using UnityEngine;

public class Item : MonoBehaviour {
	
	//アイテム名
	public string itemName;
	//アイテムの状態
	// 0:ゲット前 1:チェック前 2:ゲット後
	public int itemStatus;
	//インベントリの表示用画像
	public Sprite itemImageSmall;

}

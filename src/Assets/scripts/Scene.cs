/*
 * Pairs a scene name with its image.
 */
using UnityEngine;

public class Scene : MonoBehaviour {

	//シーン名
	public string sceneName;
	//シーンの画像
	public Sprite sceneImage;


}

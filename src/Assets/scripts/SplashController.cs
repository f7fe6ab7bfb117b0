using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

//Procedure of splashLoad
public class SplashController : MonoBehaviour {

	//Scene start
	void Start () {
		StartCoroutine(StartUp());
	}
	
	// Update is called once per frame
	//Update Every Frame
	void Update () {
		
	}
	
	//Splash Story
	private IEnumerator StartUp(){
		yield return new WaitForSeconds(1.5f);
		SceneManager.LoadScene("Title");
	}
}

// Stands in for the Unity engine, which can't run here: it loads each scene with the objects
// that its controller uses (sprites are blank placeholders), calls Awake, Start and Update,
// runs the coroutines, carries out scene loads and passes taps and button presses on.
// Commands on standard input: tap X Y, press NAME, wait S. After each one it prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Host {
	// 1フレームの時間
	public const float step = 0.02f;
	/// <summary>
	/// Static, so every Host shares one scene. A new Host or a LoadScene replaces whatever is
	/// listed here. Objects stay in the order they were added, and Screen reports them in that
	/// order.
	/// </summary>
	static List<GameObject> objects = new List<GameObject>();
	/// <summary>
	/// Never reset, so Time.timeAsDouble keeps rising across hosts and scene loads. After 50 frames
	/// it reads 1.0. Coroutine wake times are measured against it.
	/// </summary>
	static long frames;
	/// <summary>
	/// Set even for a name with no case in LoadScene, for example "Title". That scene has no
	/// objects, and Screen adds a note for it.
	/// </summary>
	public string sceneName;

	// prefsFileがnullならPlayerPrefsは空で始まり、ファイルに残らない
	public Host(string prefsFile) {
		// Open empties the store before reading the file, so values from an earlier host never
		// carry over.
		PlayerPrefs.Open(prefsFile);
		Time.deltaTime = step;
		// Drops any scene request left by an earlier host, so that request does not fire on this
		// host's first frame.
		SceneManager.requestedScene = null;
		// Because the object list is static, this destroys the previous host's scene after its
		// OnDestroy handlers run.
		Unload();
	}

	public static void Main(string[] args) {
		Host host = new Host("playerprefs.txt");
		host.LoadScene(args.Length > 0 ? args[0] : "Splash");
		Console.WriteLine(host.Screen());
		string line;
		while((line = Console.ReadLine()) != null) {
			// Empty entries are removed, so extra spaces between words are harmless. A blank line
			// is skipped without printing.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0) {
				continue;
			}
			// A missing word raises IndexOutOfRangeException, and a bad number raises
			// FormatException. An unknown command throws FormatException so that all three print
			// the usage line.
			try {
				if(words[0] == "tap") {
					host.Tap(Number(words[1]), Number(words[2]));
				} else if(words[0] == "press") {
					// When no such button exists, the message is printed and the screen print is
					// skipped, and no frame has run.
					if(!host.Press(words[1])) {
						Console.WriteLine("no active button: " + words[1]);
						continue;
					}
				} else if(words[0] == "wait") {
					host.Wait(Number(words[1]));
				} else {
					throw new FormatException();
				}
			} catch(Exception e) when(e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine("commands: tap X Y | press NAME | wait S");
				continue;
			}
			Console.WriteLine(host.Screen());
		}
		// Runs only after standard input ends. It is the only point where the prefs file is
		// written.
		host.Quit();
	}

	static float Number(string word) {
		// Invariant culture makes "0.5" parse the same under any system locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	// シーンの読み込み：古いオブジェクトのOnDestroyを呼んでコルーチンとともに捨て、新しいシーンを組み立てる
	public void LoadScene(string name) {
		// Old controllers get OnDestroy before any new controller's Awake.
		Unload();
		sceneName = name;
		// An unmatched name builds nothing, leaving the object list empty.
		switch(name) {
			case "Splash":
				Add<SplashController>("SplashController");
				break;
			case "Intro":
				Sounds(Add<IntroController>("IntroController"), 2);
				Add<SpriteRenderer>("BASE");
				break;
			case "Tips":
				TipsController tips = Add<TipsController>("TipsController");
				Sounds(tips, 1);
				Add<SpriteRenderer>("BASE");
				Buttons(tips, "returnButton");
				break;
			case "Info":
				InfoController info = Add<InfoController>("InfoController");
				Sounds(info, 2);
				Add<SpriteRenderer>("BASE");
				info.alert = Add<Scene>("alert");
				info.alert.gameObject.AddComponent<Image>();
				Buttons(info, "leftButton", "rightButton", "homeButton", "returnButton");
				break;
			case "End":
				EndController end = Add<EndController>("EndController");
				Sounds(end, 3);
				Add<SpriteRenderer>("EndScene");
				end.thankYou = SpriteScene("thankYou");
				end.copyRight = SpriteScene("copyRight");
				end.copyRight.GetComponent<SpriteRenderer>().sprite = Art("ETC/COPYRIGHT");
				Buttons(end, "informationButton");
				break;
			case "Main":
				BuildMain();
				break;
		}
		// The list is taken once after building, inactive objects included. Every Awake therefore
		// runs before any Start. A scene requested during them loads only at the end of the next
		// Frame.
		List<MonoBehaviour> behaviours = Behaviours(false);
		behaviours.ForEach(b => Call(b, "Awake"));
		behaviours.ForEach(b => Call(b, "Start"));
	}

	/// <summary>
	/// Fields are filled through Set by name, for overLay1 to 9, itemBox1 to 7 and itemBoxImage1 to
	/// 7. A name without a matching public field fails in Set.
	/// </summary>
	void BuildMain() {
		GameController game = Add<GameController>("GameController");
		Sounds(game, 22);
		game.currentScene = Add<SceneLayers>("currentScene");
		game.currentScene.baseLayer = SpriteScene("base");
		for(int i = 1; i <= 9; i++) {
			Set(game.currentScene, "overLay" + i, SpriteScene("overLay" + i));
		}
		game.fadingMask = SpriteScene("fadingMask");
		game.animeLayer = SpriteScene("animeLayer");
		game.alert = Add<Scene>("alert");
		game.alert.gameObject.AddComponent<Image>().sprite = Art("ETC/TIPSALERT");
		Buttons(game, "leftButton", "rightButton", "turnRightButton", "turnLeftButton", "goBackButton", "informationButton", "tipsButton");
		game.leftButton.GetComponent<Image>().sprite = Art("ETC/YES_J");
		game.rightButton.GetComponent<Image>().sprite = Art("ETC/NO_J");
		string[] names = { "CAMERA", "TRASH", "LOG", "MATCH", "MATCH2", "BIRDS", "MAGICHAND", "MAGICRING", "MAGICSTICK", "REDKEY" };
		// One object per name, in array order. Each object is named after its item.
		game.item = Array.ConvertAll(names, MakeItem);
		game.blankItem = MakeItem("BLANK");
		game.leftArrow = MakeItem("LeftArrow");
		game.rightArrow = MakeItem("RightArrow");
		// Twelve slots, all null at the start.
		game.ownItem = new Item[12];
		for(int i = 1; i <= 7; i++) {
			// Wire makes a button named itemBoxN that calls OnItemBoxNClicked. The ItemBox
			// component is added to that same object, and the field receives the ItemBox, not the
			// Button.
			ItemBox box = Wire(game, "itemBox" + i).gameObject.AddComponent<ItemBox>();
			box.normalBox = Art("ETC/ITEMBOX");
			box.selectedBox = Art("ETC/ITEMBOX_SELECTED");
			Set(game, "itemBox" + i, box);
			Set(game, "itemBoxImage" + i, Add<Image>("itemBoxImage" + i));
		}
		// 新しいゲームの初期値（Unityのシーンに保存された値）
		game.sceneName = game.sceneStock1 = game.sceneStock2 = game.sceneStock3 = game.sceneStock4 = "BLANK";
		game.directionName = "IN";
		game.cageLock = game.hatchLock = true;
	}

	// 1フレーム：時間を進め、Update、コルーチン、シーンの読み込みの順
	public void Frame() {
		frames++;
		Time.timeAsDouble = frames * (double)step;
		// Only active objects get Update. The list is taken before any call, so objects added
		// during Update wait for the next frame.
		Behaviours(true).ForEach(b => Call(b, "Update"));
		Coroutine.ResumeDue();
		// Cleared after Update and after the coroutines, so a tap is seen during exactly one
		// frame, by both.
		Input.mouseButtonUp = false;
		string requested = SceneManager.requestedScene;
		if(requested != null) {
			// Cleared before loading, so a request made by the new scene's Awake or Start is kept
			// for the next frame.
			SceneManager.requestedScene = null;
			LoadScene(requested);
		}
	}

	public void Tap(float x, float y) {
		Input.mousePosition = new Vector3(x, y, 0);
		Input.mouseButtonUp = true;
		Frame();
	}

	// 非表示のボタンは押せない
	public bool Press(string name) {
		GameObject go = GameObject.Find(name);
		Button button = go == null ? null : go.GetComponent<Button>();
		if(button == null) {
			return false;
		}
		// Listeners run before the frame, so Update already sees the click's effects.
		button.onClick.Invoke();
		Frame();
		return true;
	}

	public void Wait(float seconds) {
		// Rounds to whole frames: 0.5 s gives 25, 3.2 s gives 160, and anything under 0.01 s gives
		// none.
		for(int i = (int)Math.Round(seconds / step); i > 0; i--) {
			Frame();
		}
	}

	public void Quit() {
		// Runs on inactive objects too, then writes the prefs. Nothing is written when the host
		// was made with a null file.
		Behaviours(false).ForEach(b => Call(b, "OnApplicationQuit"));
		PlayerPrefs.Save();
	}

	// 画面：シーン名 | 表示中の画像 | 押せるボタン
	public string Screen() {
		List<string> shown = new List<string>();
		List<string> buttons = new List<string>();
		foreach(GameObject go in objects) {
			// An inactive object is left out entirely, buttons included.
			if(!go.activeSelf) {
				continue;
			}
			SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
			Image image = go.GetComponent<Image>();
			// The SpriteRenderer's sprite counts only while its material alpha is above 0.
			// Otherwise the Image sprite is used, or nothing when there is no Image, so a
			// faded-out layer drops off the screen.
			Sprite sprite = renderer != null && renderer.material.color.a > 0 ? renderer.sprite : image?.sprite;
			if(sprite != null) {
				shown.Add(go.name + "=" + sprite.name);
			}
			if(go.GetComponent<Button>() != null) {
				buttons.Add(go.name);
			}
		}
		string note = objects.Count == 0 ? " (its script is not part of this code)" : "";
		// For example "Main | base=Room/IN fadingMask=ETC/SUNDAY | turnRightButton".
		return sceneName + note + " | " + string.Join(" ", shown) + " | " + string.Join(" ", buttons);
	}

	void Unload() {
		// OnDestroy still passes Call's membership check here because the list is cleared
		// afterwards. Coroutine.MoveNext drops a routine once its owner's gameObject reports
		// destroyed.
		Behaviours(false).ForEach(b => Call(b, "OnDestroy"));
		objects.ForEach(UnityEngine.Object.Destroy);
		objects.Clear();
	}

	List<MonoBehaviour> Behaviours(bool activeOnly) {
		List<MonoBehaviour> list = new List<MonoBehaviour>();
		foreach(GameObject go in objects.ToArray()) {
			if(go.activeSelf || !activeOnly) {
				list.AddRange(go.GetComponents<MonoBehaviour>());
			}
		}
		return list;
	}

	// Unityと同じく、名前でメッセージ（Awake、Startなど）を呼ぶ
	static void Call(MonoBehaviour behaviour, string method) {
		// Includes non-public methods. A behaviour without the method is skipped silently.
		MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		// Skips a behaviour whose object is no longer in the list when its turn comes.
		if(info != null && objects.Contains(behaviour.gameObject)) {
			try {
				info.Invoke(behaviour, null);
			} catch(TargetInvocationException e) {
				// Rethrows the handler's own exception with its original stack, not the reflection
				// wrapper.
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}

	static T Add<T>(string name) where T : Component, new() {
		// Every object made here is registered, so Screen, Behaviours and Unload all see it.
		GameObject go = new GameObject(name);
		objects.Add(go);
		return go.AddComponent<T>();
	}

	static Scene SpriteScene(string name) {
		Scene scene = Add<Scene>(name);
		// The sprite is left null, so the object shows on Screen only once something assigns one.
		scene.gameObject.AddComponent<SpriteRenderer>();
		return scene;
	}

	static Item MakeItem(string name) {
		Item item = Add<Item>(name);
		item.itemName = name;
		item.itemImageSmall = Art("ItemSmall/" + name);
		return item;
	}

	static Sprite Art(string path) {
		// In this codebase the sprite's name is the path, so Art("ETC/YES_J") reports as
		// "ETC/YES_J".
		return Resources.Load<Sprite>(path);
	}

	static void Sounds(MonoBehaviour controller, int count) {
		for(int i = 0; i < count; i++) {
			controller.gameObject.AddComponent<AudioSource>();
		}
	}

	static void Set(object target, string field, object value) {
		// Only public instance fields are found. For any other field GetField returns null, and
		// the call throws NullReferenceException.
		target.GetType().GetField(field).SetValue(target, value);
	}

	// ボタンを作り、Unityのシーンと同じくOn…Clickedへつなぐ
	static Button Wire(MonoBehaviour controller, string name) {
		// The Image on the button's object lets Screen show its sprite once one is set.
		Button button = Add<Image>(name).gameObject.AddComponent<Button>();
		// "leftButton" becomes "OnLeftButtonClicked", and "itemBox3" becomes "OnItemBox3Clicked".
		string handler = "On" + char.ToUpper(name[0]) + name.Substring(1) + "Clicked";
		// Binding throws when the controller has no matching method, so a misnamed button fails at
		// scene load.
		button.onClick.AddListener((Action)Delegate.CreateDelegate(typeof(Action), controller, handler));
		return button;
	}

	static void Buttons(MonoBehaviour controller, params string[] names) {
		foreach(string name in names) {
			// The new button is stored in the controller field of the same name.
			Set(controller, name, Wire(controller, name));
		}
	}
}

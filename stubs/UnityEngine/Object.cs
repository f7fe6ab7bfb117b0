// Stand-in for the Unity engine (UnityEngine.Object, Component, GameObject): not Unity itself,
// only the members that the game's scripts and the host call.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		public string name;

		// 破棄されたGameObjectはFindで見つからず、そのコルーチンも止まる
		public static void Destroy(Object obj) {
			// Destroying a Component does nothing here, unlike Unity, which removes it from its
			// GameObject; a GameObject leaves the scene at once, not at the end of the frame as in
			// Unity.
			GameObject go = obj as GameObject;
			if(go != null) {
				go.destroyed = true;
				GameObject.scene.Remove(go);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>() {
			return gameObject.GetComponents<T>();
		}
	}

	public class GameObject : Object {
		// 読み込み中のシーンのオブジェクト
		internal static List<GameObject> scene = new List<GameObject>();
		internal bool destroyed;
		List<Component> components = new List<Component>();

		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) {
			this.name = name;
			scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			component.name = name;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			foreach(Component c in components) {
				if(c is T found) {
					return found;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>() {
			List<T> found = new List<T>();
			foreach(Component c in components) {
				if(c is T t) {
					found.Add(t);
				}
			}
			return found.ToArray();
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		// Unityと同じく、アクティブなオブジェクトだけを探す
		public static GameObject Find(string name) {
			return scene.Find(go => go.name == name && go.activeSelf);
		}
	}
}

// Stand-in for the Unity engine (MonoBehaviour and its coroutines): not Unity itself.
// StartCoroutine runs the body at once up to its first yield; Coroutine.ResumeDue,
// which the host calls once a frame, resumes each one whose wait is over.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class MonoBehaviour : Component {

		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine co = new Coroutine(this, routine);
			co.MoveNext();
			return co;
		}

		// EndControllerのように名前で呼ぶ形
		public Coroutine StartCoroutine(string methodName) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return StartCoroutine((IEnumerator)method.Invoke(this, null));
		}
	}

	public class YieldInstruction {
	}

	public class WaitForSeconds : YieldInstruction {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class Coroutine : YieldInstruction {
		static List<Coroutine> running = new List<Coroutine>();
		MonoBehaviour owner;
		IEnumerator routine;
		double resumeAt;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			this.routine = routine;
		}

		internal void MoveNext() {
			running.Remove(this);
			if(owner.gameObject.destroyed || !routine.MoveNext()) {
				return;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			// null などは次のフレームで再開
			resumeAt = Time.timeAsDouble + (wait != null ? wait.seconds : Time.deltaTime);
			running.Add(this);
		}

		// 待ち時間を過ぎたコルーチンを再開する（floatの誤差は許す）
		public static void ResumeDue() {
			foreach(Coroutine co in running.ToArray()) {
				if(co.resumeAt <= Time.timeAsDouble + 0.000001) {
					co.MoveNext();
				}
			}
		}
	}
}

// Stand-in for the Unity engine: MonoBehaviour, coroutines and the yield instructions.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) => EngineCore.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
		public Coroutine StartCoroutine(string methodName) => EngineCore.StartCoroutine(this, methodName, null, false);
		public Coroutine StartCoroutine(string methodName, object value) => EngineCore.StartCoroutine(this, methodName, value, true);
		public void StopCoroutine(string methodName) => EngineCore.StopCoroutines(this, c => c.method == methodName);
		public void StopCoroutine(IEnumerator routine) => EngineCore.StopCoroutines(this, c => c.routine == routine);

		public void Invoke(string methodName, float time) => EngineCore.invokes.Add(new EngineCore.Invocation { owner = this, method = methodName, at = EngineCore.time + time, rate = -1 });
		public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineCore.invokes.Add(new EngineCore.Invocation { owner = this, method = methodName, at = EngineCore.time + time, rate = repeatRate });
		public void CancelInvoke() => EngineCore.invokes.RemoveAll(i => i.owner == (object)this);
		public void CancelInvoke(string methodName) => EngineCore.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);

		public static void print(object message) => Debug.Log(message);
	}

	// Something a coroutine can wait on until it is done (WWW, AsyncOperation).
	internal interface IYieldWait { bool KeepWaiting { get; } }

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done;
		internal int kind;           // 0 next frame, 1 seconds, 2 end of frame, 3 fixed step, 4 nested coroutine, 5 IYieldWait
		internal long mark;          // frame or fixed-step number the wait started in
		internal double until;
		internal object on;          // nested Coroutine or IYieldWait
		internal Coroutine waiter;
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public class AsyncOperation : YieldInstruction, IYieldWait
	{
		internal bool done;
		public bool isDone => done;
		/// <summary>
		/// Progress here is 0 until the operation is done and then 1, with nothing in between,
		/// while Unity's progress climbs through fractional values as it loads.
		/// </summary>
		public float progress => done ? 1f : 0f;
		bool IYieldWait.KeepWaiting => !done;
	}
}

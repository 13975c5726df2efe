// Stand-in for the Unity engine: MonoBehaviour and its coroutines. Not the engine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> coroutines = new List<Coroutine>();
		public bool useGUILayout = true;

		// Runs the routine at once up to its first yield, then on from the frame loop.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { routine = routine, owner = this };
			coroutines.Add(co);
			co.step();
			return co;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in coroutines)
				co.done = true;
			coroutines.Clear();
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done, atEndOfFrame;
		internal float resumeAt;
		internal int resumeFrame;
		internal Coroutine waitingFor;

		// Whether the routine may go on in this phase of the frame.
		internal bool ready(bool endOfFrame)
		{
			if (done || owner.destroyed || !owner.gameObject.activeInHierarchy)
				return false;
			if (waitingFor != null)
				return !waitingFor.coroutineRunning && !endOfFrame;
			return atEndOfFrame ? endOfFrame : !endOfFrame && Time.time >= resumeAt && Time.frameCount >= resumeFrame;
		}

		bool coroutineRunning { get { return !done && !owner.destroyed; } }

		internal void step()
		{
			atEndOfFrame = false;
			waitingFor = null;
			bool more;
			try
			{
				more = routine.MoveNext();
			}
			catch (System.Exception e)
			{
				Messages.logException(e);
				more = false;
			}
			if (!more)
			{
				done = true;
				owner.coroutines.Remove(this);
				return;
			}
			object y = routine.Current;
			resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : Time.time;
			resumeFrame = Time.frameCount + 1;
			atEndOfFrame = y is WaitForEndOfFrame;
			waitingFor = y as Coroutine;
		}
	}
}

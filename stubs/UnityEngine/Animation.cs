// Stand-in for the Unity engine: legacy animation (Animation, AnimationState, AnimationClip, AnimationEvent). Not the engine.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// A shared asset: an event added to a clip reaches every Animation that plays it.
	public class AnimationClip : Object
	{
		public float length;
		public bool loop;
		readonly List<AnimationEvent> eventList = new List<AnimationEvent>();

		public AnimationEvent[] events { get { return eventList.ToArray(); } }

		public void AddEvent(AnimationEvent evt) { eventList.Add(evt); }
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public string stringParameter;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		// A negative speed plays the clip backwards, from its end.
		public float speed = 1f;
		public float time;
		internal bool justStarted;

		internal AnimationState(string name, AnimationClip clip)
		{
			this.name = name;
			this.clip = clip;
		}

		public float length { get { return clip.length; } }
	}

	// One state plays at a time; CrossFade is Play without the blend.
	public class Animation : Behaviour, IEnumerable
	{
		// Set from the prefab file; the states are built from it on first use.
		[SerializeField] AnimationClip[] clips = null;
		List<AnimationState> states;
		AnimationState playing;
		readonly Queue<AnimationState> queued = new Queue<AnimationState>();
		// Changes whenever what plays is changed, so the frame's advance notices a change made by an event.
		int changes;

		List<AnimationState> all()
		{
			if (states == null)
			{
				states = new List<AnimationState>();
				if (clips != null)
					foreach (AnimationClip clip in clips)
						if (clip != null)
							states.Add(new AnimationState(clip.name, clip));
			}
			return states;
		}

		AnimationState find(string name) { return all().FirstOrDefault(s => s.name == name); }

		public AnimationState this[string name] { get { return find(name); } }

		public IEnumerator GetEnumerator() { return all().ToList().GetEnumerator(); }

		public AnimationClip GetClip(string name)
		{
			AnimationState s = find(name);
			return s == null ? null : s.clip;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = find(newName);
			if (s != null)
				s.clip = clip;
			else
				all().Add(new AnimationState(newName, clip));
		}

		public bool IsPlaying(string name) { return playing != null && playing.name == name; }

		// A state already playing goes on from where it is; the others and the queue stop.
		public bool Play(string name)
		{
			AnimationState s = find(name);
			if (s == null)
			{
				Debug.LogWarning("The animation state " + name + " could not be played because it couldn't be found!");
				return false;
			}
			queued.Clear();
			changes++;
			bool atEnd = s.speed < 0f ? s.time <= 0f : s.time >= s.length;
			if (playing != s || atEnd)
				start(s);
			return true;
		}

		public void CrossFade(string name) { Play(name); }

		// Waits for what plays now and what was queued before it; with nothing playing it starts at once.
		public void PlayQueued(string name)
		{
			AnimationState s = find(name);
			if (s == null)
			{
				Debug.LogWarning("The animation state " + name + " could not be queued because it couldn't be found!");
				return;
			}
			if (playing == null)
				start(s);
			else
				queued.Enqueue(s);
		}

		public void CrossFadeQueued(string name) { PlayQueued(name); }

		public void Stop()
		{
			if (playing != null)
				playing.time = 0f;
			playing = null;
			queued.Clear();
			changes++;
		}

		void start(AnimationState s)
		{
			s.time = s.speed < 0f ? s.length : 0f;
			s.justStarted = true;
			playing = s;
			changes++;
		}

		// Moves the playing state on by this frame's time and fires the events it passes.
		internal override void engineUpdate()
		{
			float left = Time.deltaTime;
			for (int guard = 0; playing != null && guard < 100; guard++)
			{
				AnimationState s = playing;
				int seen = changes;
				if (s.justStarted)
				{
					s.justStarted = false;
					if (!fire(s, s.time, s.time, true, seen))
						return;
				}
				float from = s.time, to = from + left * s.speed;
				bool forward = s.speed >= 0f;
				bool ended = forward ? to >= s.length : to <= 0f;
				if (ended)
					to = forward ? s.length : 0f;
				s.time = to;
				if (!fire(s, from, to, false, seen) || !ended)
					return;
				float used = s.speed == 0f ? left : (to - from) / s.speed;
				left -= used;
				if (s.clip.loop)
				{
					start(s);
					if (used <= 0f)
						return;
				}
				else if (queued.Count > 0)
					start(queued.Dequeue());
				else
				{
					s.time = 0f;
					playing = null;
				}
			}
		}

		// Fires the events between two clip times (from excluded, to included), or those exactly at from
		// as the clip starts. False when an event's receiver changed what plays or destroyed this.
		bool fire(AnimationState s, float from, float to, bool atStart, int seen)
		{
			bool forward = s.speed >= 0f;
			IEnumerable<AnimationEvent> due = s.clip.events.Where(e => atStart ? e.time == from
				: forward ? e.time > from && e.time <= to : e.time >= to && e.time < from);
			foreach (AnimationEvent e in forward ? due.OrderBy(e => e.time) : due.OrderByDescending(e => e.time))
			{
				gameObject.SendMessage(e.functionName, e.stringParameter, SendMessageOptions.DontRequireReceiver);
				if (this == null || changes != seen)
					return false;
			}
			return true;
		}
	}
}

// Stand-in for Unity's Animator: it holds its parameters and, in place of the scenes' animations, plays
// the clips that the host gives it: each waits its length in scaled time and then sends its animation
// event to the Animator's object, as the real clips' events do.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		class Clip { public string parameter; public object value; public float length; public string eventName; }
		class Pending { public Clip clip; public float due; }

		Dictionary<string, object> parameters = new Dictionary<string, object>();
		List<Clip> clips = new List<Clip>();
		List<Pending> pending = new List<Pending>();
		bool wasActive;
		public bool applyRootMotion = true;

		public void SetBool(string name, bool value) { Set(name, value); }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
		public void SetInteger(string name, int value) { Set(name, value); }
		public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) ? (int)v : 0; }

		// host: a clip that plays when the parameter changes to the value (parameter null: when the
		// object becomes active) and sends eventName (none if null) at its end.
		public void AddClip(string parameter, object value, float length, string eventName)
		{
			clips.Add(new Clip { parameter = parameter, value = value, length = length, eventName = eventName });
		}

		void Set(string name, object value)
		{
			object old;
			if (parameters.TryGetValue(name, out old) && old.Equals(value)) return;
			parameters[name] = value;
			pending.RemoveAll(p => p.clip.parameter == name);
			foreach (Clip c in clips)
				if (c.parameter == name && c.value.Equals(value)) Play(c);
		}

		void Play(Clip c) { pending.Add(new Pending { clip = c, due = Time.scaledTime + c.length }); }

		internal void Advance()
		{
			bool active = gameObject.activeInHierarchy;
			if (active && !wasActive)
				foreach (Clip c in clips) if (c.parameter == null) Play(c);
			wasActive = active;
			if (!active) { pending.Clear(); return; }
			foreach (Pending p in pending.ToArray())
			{
				if (p.due > Time.scaledTime || !pending.Remove(p)) continue;
				if (p.clip.eventName != null) gameObject.SendMessage(p.clip.eventName, null);
			}
		}
	}
}

// Stand-in for the Unity engine's animation: an Animation keeps its states and the clip it plays; curves are real.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
		public float time;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		// A clone has animation states of its own.
		internal override void ResetState ()
		{
			base.ResetState();
			states = new Dictionary<string, AnimationState>();
		}

		/// <summary>The clip asked for last (Play, CrossFade or Blend); the default clip is "".</summary>
		public string playing { get; private set; }

		// A state that no clip was set up for is made on first use: the clips themselves are missing art.
		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState state))
					states[name] = state = new AnimationState { name = name };
				return state;
			}
		}

		public bool Play () { return Play(""); }

		public bool Play (PlayMode mode) { return Play(""); }

		public bool Play (string animation)
		{
			playing = animation;
			this[animation].time = 0;
			return true;
		}

		public void CrossFade (string animation) { playing = this[animation].name; }

		public void CrossFade (string animation, float fadeLength) { CrossFade(animation); }

		public void Blend (string animation) { playing = this[animation].name; }

		public void Blend (string animation, float targetWeight) { Blend(animation); }

		public void Blend (string animation, float targetWeight, float fadeLength) { Blend(animation); }
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;

		public Keyframe (float time, float value) : this(time, value, 0, 0) { }

		public Keyframe (float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve (params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }

		public int length { get { return keys.Length; } }

		public Keyframe this[int index] { get { return keys[index]; } }

		// Hermite interpolation between the keys, clamped at the ends.
		public float Evaluate (float time)
		{
			if (keys.Length == 0)
				return 0;
			if (time <= keys[0].time)
				return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				Keyframe a = keys[i - 1], b = keys[i];
				if (time > b.time)
					continue;
				float dt = b.time - a.time, t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
				return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * dt * a.outTangent + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * dt * b.inTangent;
			}
			return keys[keys.Length - 1].value;
		}
	}
}

// Replacement for the HOTween tweening library: HOTween.To moves the named properties or fields of a
// target (Vector3, Color; Quaternion through PlugQuaternion) from their values at the
// tween's start to the end values over scaled time, after an optional delay, along Penner ease curves.
// A hidden DontDestroyOnLoad object "HOTween" steps every tween once per engine frame.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween.Core.Easing;
using Holoville.HOTween.Plugins;

namespace Holoville.HOTween
{
	public enum EaseType { Linear, EaseInQuad, EaseOutQuad, EaseInCubic, EaseOutCubic, EaseInOutCubic, EaseInExpo, EaseInOutSine, EaseInBack, EaseOutBack, EaseInOutBack }

	public class TweenParms
	{
		internal List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal EaseType ease = EaseType.EaseOutQuad;
		internal float overshoot = Curves.defaultOvershoot, delay;

		public TweenParms Prop(string propName, object endValue) { props.Add(new KeyValuePair<string, object>(propName, endValue)); return this; }
		public TweenParms Ease(EaseType easeType) { return Ease(easeType, Curves.defaultOvershoot); }
		public TweenParms Ease(EaseType easeType, float overshootOrAmplitude) { ease = easeType; overshoot = overshootOrAmplitude; return this; }
		public TweenParms Delay(float seconds) { delay = seconds; return this; }
	}

	public static class HOTween
	{
		static readonly List<Tweener> tweens = new List<Tweener>();
		static Updater updater;
		static bool overwrite;

		public static void Init() { ensureUpdater(); }
		public static void Init(bool permanentInstance, bool renameInstanceToCountTweens, bool allowOverwriteManager) { ensureUpdater(); }
		public static void EnableOverwriteManager(bool enable) { ensureUpdater(); overwrite = enable; }
		public static int Kill(object target) { return tweens.RemoveAll(t => ReferenceEquals(t.target, target)); }

		// The parms are read now: later changes to the same TweenParms leave this tween alone.
		public static void To(object target, float duration, TweenParms parms)
		{
			ensureUpdater();
			tweens.Add(new Tweener(target, duration, parms));
		}

		// When a tween starts (after its delay), older tweens of its target give up the same properties.
		internal static void overwriteOlder(Tweener t)
		{
			if (!overwrite) return;
			foreach (Tweener old in tweens) {
				if (old == t) return;
				if (ReferenceEquals(old.target, t.target))
					old.props.RemoveAll(p => t.props.Exists(q => q.member.Name == p.member.Name));
			}
		}

		// A destroyed updater means the engine was reset: start afresh without the old tweens.
		static void ensureUpdater()
		{
			if (updater != null) return;
			tweens.Clear();
			overwrite = false;
			GameObject go = new GameObject("HOTween");
			UnityEngine.Object.DontDestroyOnLoad(go);
			updater = go.AddComponent<Updater>();
		}

		internal static void step(float dt)
		{
			foreach (Tweener t in tweens.ToArray())
				if (!t.step(dt)) tweens.Remove(t);
		}
	}
}

namespace Holoville.HOTween.Plugins
{
	public class PlugQuaternion
	{
		internal Vector3 euler;
		internal EaseType ease;
		internal bool beyond360;

		public PlugQuaternion(Vector3 endEuler, EaseType easeType) { euler = endEuler; ease = easeType; }
		// false: each axis turns the shortest way; true: by the plain difference of the angles.
		public PlugQuaternion Beyond360(bool allow) { beyond360 = allow; return this; }
	}
}

namespace Holoville.HOTween.Core
{
	internal class Updater : MonoBehaviour
	{
		void Update() { HOTween.step(Time.deltaTime); }
	}

	internal class PropTween
	{
		internal MemberInfo member;
		internal Type type;
		internal object end;
		internal PlugQuaternion plug;
		internal float[] from, to;

		internal object get(object t) { return member is PropertyInfo p ? p.GetValue(t) : ((FieldInfo)member).GetValue(t); }
		internal void set(object t, object v) { if (member is PropertyInfo p) p.SetValue(t, v); else ((FieldInfo)member).SetValue(t, v); }
	}

	internal class Tweener
	{
		internal object target;
		internal List<PropTween> props = new List<PropTween>();
		const float eps = 1e-3f; // frame times summed in float fall a little short of whole seconds
		float duration, delay, overshoot, elapsed;
		EaseType ease;
		bool started;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			this.target = target;
			this.duration = duration;
			delay = parms.delay;
			ease = parms.ease;
			overshoot = parms.overshoot;
			foreach (KeyValuePair<string, object> kv in parms.props) {
				object v = kv.Value;
				MemberInfo m = find(target.GetType(), kv.Key);
				Type mt = m is PropertyInfo p ? p.PropertyType : m is FieldInfo f ? f.FieldType : null;
				if (mt == null) continue; // the target has no such member
				if (v is PlugQuaternion plug) {
					if (mt == typeof(Quaternion))
						props.Add(new PropTween { member = m, type = mt, plug = plug, end = Quaternion.Euler(plug.euler) });
				}
				else if (v != null && v.GetType() == mt && split(v) != null)
					props.Add(new PropTween { member = m, type = mt, end = v });
			}
		}

		static MemberInfo find(Type t, string name)
		{
			PropertyInfo p = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
			if (p != null && p.CanRead && p.CanWrite) return p;
			return t.GetField(name, BindingFlags.Public | BindingFlags.Instance);
		}

		// Returns false once the tween has ended (finished, target destroyed, or every property overwritten).
		internal bool step(float dt)
		{
			if (props.Count == 0 || (target is UnityEngine.Object o && o == null)) return false;
			elapsed += dt;
			if (elapsed < delay - eps) return true;
			if (!started) {
				started = true;
				HOTween.overwriteOlder(this);
				foreach (PropTween p in props) {
					if (p.plug == null) { p.from = split(p.get(target)); p.to = split(p.end); continue; }
					Vector3 e = ((Quaternion)p.get(target)).eulerAngles;
					p.from = new float[] { e.x, e.y, e.z };
					float[] goal = { p.plug.euler.x, p.plug.euler.y, p.plug.euler.z };
					p.to = new float[3];
					for (int i = 0; i < 3; i++) {
						float d = goal[i] - p.from[i];
						if (!p.plug.beyond360) d -= 360f * (float)Math.Round(d / 360f);
						p.to[i] = p.from[i] + d;
					}
				}
			}
			bool done = elapsed - delay >= duration - eps;
			float t = (elapsed - delay) / duration;
			foreach (PropTween p in props) {
				if (done) { p.set(target, p.end); continue; }
				float k = p.plug != null ? Curves.ease(p.plug.ease, t, Curves.defaultOvershoot) : Curves.ease(ease, t, overshoot);
				float[] v = new float[p.from.Length];
				for (int i = 0; i < v.Length; i++) v[i] = p.from[i] + (p.to[i] - p.from[i]) * k;
				p.set(target, p.plug != null ? Quaternion.Euler(v[0], v[1], v[2]) : join(p.type, v));
			}
			return !done;
		}

		static float[] split(object v)
		{
			switch (v) {
				case Vector3 a: return new float[] { a.x, a.y, a.z };
				case Color c: return new float[] { c.r, c.g, c.b, c.a };
			}
			return null;
		}

		static object join(Type t, float[] a)
		{
			if (t == typeof(Vector3)) return new Vector3(a[0], a[1], a[2]);
			return new Color(a[0], a[1], a[2], a[3]);
		}
	}
}

namespace Holoville.HOTween.Core.Easing
{
	// Robert Penner's easing equations on normalised time t in [0, 1]; s is the Back overshoot.
	internal static class Curves
	{
		internal const float defaultOvershoot = 1.70158f;

		internal static float ease(EaseType type, float t, float s)
		{
			switch (type) {
				case EaseType.EaseInQuad: return t * t;
				case EaseType.EaseOutQuad: return -t * (t - 2);
				case EaseType.EaseInCubic: return t * t * t;
				case EaseType.EaseOutCubic: t -= 1; return t * t * t + 1;
				case EaseType.EaseInOutCubic: t *= 2; if (t < 1) return 0.5f * t * t * t; t -= 2; return 0.5f * (t * t * t + 2);
				case EaseType.EaseInExpo: return t == 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
				case EaseType.EaseInOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1);
				case EaseType.EaseInBack: return t * t * ((s + 1) * t - s);
				case EaseType.EaseOutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
				case EaseType.EaseInOutBack:
					s *= 1.525f; t *= 2;
					if (t < 1) return 0.5f * t * t * ((s + 1) * t - s);
					t -= 2; return 0.5f * (t * t * ((s + 1) * t + s) + 2);
			}
			return t;
		}
	}
}

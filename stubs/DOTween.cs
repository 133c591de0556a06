// Stand-in for DOTween: sequences of tweens that move a transform frame by frame, one tween
// after the other, driven by a component of their own on the engine stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public enum Ease { Linear, InOutSine }
	public enum RotateMode { Fast }

	public static class DOTween {
		static List<Sequence> playing = new List<Sequence> ();
		static Driver driver;
		public static Sequence Sequence () {
			if (driver == null)
				driver = new GameObject ("DOTween").AddComponent<Driver> ();
			Sequence sequence = new Sequence ();
			playing.Add (sequence);
			return sequence;
		}
		class Driver : MonoBehaviour {
			void Update () {
				for (int i = 0; i < playing.Count; i++)
					if (playing[i].Play ())
						playing.RemoveAt (i--);
			}
		}
	}

	public class Sequence {
		List<Tweener> tweens = new List<Tweener> ();
		float start = Time.time;
		Action complete;
		public void Append (Tweener tween) { tweens.Add (tween); }
		public void OnComplete (Action action) { complete = action; }
		// Moves the current tween; true once the last has ended and OnComplete was called.
		internal bool Play () {
			for (; tweens.Count > 0; tweens.RemoveAt (0))
				if (!tweens[0].Move (ref start))
					return false;
			complete?.Invoke ();
			return true;
		}
	}

	public class Tweener {
		Func<Vector3> get;
		Action<Vector3> set;
		Vector3 from, change;
		float duration;
		/// <summary>
		/// Only Linear and InOutSine exist here, and a tweener without SetEase runs linear, whereas
		/// DOTween's default ease is OutQuad.
		/// </summary>
		Ease ease;
		bool relative, begun;
		internal Tweener (Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration) {
			this.get = get;
			this.set = set;
			change = end;
			this.duration = duration;
		}
		public Tweener SetEase (Ease ease) {
			this.ease = ease;
			return this;
		}
		public Tweener SetRelative (bool relative) {
			this.relative = relative;
			return this;
		}
		internal bool Move (ref float start) {
			if (!begun) {
				begun = true;
				from = get ();
				if (!relative)
					change = change - from;
			}
			float t = Math.Min (1, (Time.time - start) / duration);
			set (from + change * (ease == Ease.InOutSine ? (float)(1 - Math.Cos (Math.PI * t)) / 2 : t));
			if (t < 1)
				return false;
			start += duration;
			return true;
		}
	}

	public static class ShortcutExtensions {
		/// <summary>
		/// The mode argument is ignored in this stub: the Euler vector is interpolated straight to
		/// its end, while DOTween's Fast mode takes the shortest way round.
		/// </summary>
		public static Tweener DORotate (this Transform transform, Vector3 end, float duration, RotateMode mode) {
			return new Tweener (() => transform.eulerAngles, v => transform.eulerAngles = v, end, duration);
		}
		public static Tweener DOScale (this Transform transform, Vector3 end, float duration) {
			return new Tweener (() => transform.localScale, v => transform.localScale = v, end, duration);
		}
	}
}

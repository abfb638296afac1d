// Stand-in for the Unity player loop. Engine is not part of Unity: it is the host's handle on the
// loop, which the host steps frame by frame with simulated time (nothing here sleeps).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static readonly List<Routine> routines = new List<Routine>();
		private static readonly List<Invocation> invocations = new List<Invocation>();
		private static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		internal static double now;

		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int resumeFrame;
			public double resumeTime;
		}

		private class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double time;
		}

		/// <summary>
		/// One frame: Start for behaviours not started yet, Update, due Invokes, then due coroutines.
		/// </summary>
		public static void Step(float _deltaTime)
		{
			Time.frameCount++;
			Time.deltaTime = _deltaTime;
			now += _deltaTime;
			Time.time = (float)now;

			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.live && !b.started)
				{
					b.started = true;
					IEnumerator startRoutine = Send(b, "Start") as IEnumerator;
					if (startRoutine != null)
						StartCoroutine(b, startRoutine);
				}
			}
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && b.started)
					Send(b, "Update");
			foreach (Invocation i in invocations.ToArray())
			{
				if (now + 1e-5 >= i.time)
				{
					invocations.Remove(i);
					if (!i.target.destroyed)
						Send(i.target, i.method);
				}
			}
			foreach (Routine r in routines.ToArray())
				if (routines.Contains(r) && Time.frameCount >= r.resumeFrame && now + 1e-5 >= r.resumeTime)
					Advance(r);
		}

		public static void Steps(int _frames, float _deltaTime)
		{
			for (int i = 0; i < _frames; i++)
				Step(_deltaTime);
		}

		/// <summary>
		/// Unloads the scene: every object is destroyed (OnDisable runs) and time starts again.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null)
					Object.Destroy(go);
			objects.Clear();
			behaviours.Clear();
			routines.Clear();
			invocations.Clear();
			now = 0;
			Time.time = Time.deltaTime = 0;
			Time.frameCount = 0;
			Input.Reset();
		}

		internal static object Send(MonoBehaviour _target, string _message)
		{
			MethodInfo method = FindMessage(_target.GetType(), _message);
			if (method == null)
				return null;
			try
			{
				return method.Invoke(_target, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.ToString());
				return null;
			}
		}

		private static MethodInfo FindMessage(Type _type, string _message)
		{
			string key = _type.FullName + ":" + _message;
			MethodInfo found;
			if (messages.TryGetValue(key, out found))
				return found;
			for (Type t = _type; t != null && found == null; t = t.BaseType)
				found = t.GetMethod(_message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			messages[key] = found;
			return found;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour _owner, IEnumerator _body)
		{
			if (!_owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + _owner.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine { owner = _owner, body = _body };
			routines.Add(r);
			Advance(r);
			return new Coroutine();
		}

		internal static void StopCoroutines(MonoBehaviour _owner)
		{
			routines.RemoveAll(r => ReferenceEquals(r.owner, _owner));
		}

		internal static void Invoke(MonoBehaviour _target, string _method, float _time)
		{
			invocations.Add(new Invocation { target = _target, method = _method, time = now + _time });
		}

		private static void Advance(Routine _routine)
		{
			bool more;
			try
			{
				more = _routine.body.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e.ToString());
				more = false;
			}
			if (!more)
			{
				routines.Remove(_routine);
				return;
			}
			// Any yielded value other than WaitForSeconds, a Coroutine included, resumes on the
			// next frame in this stub. Unity instead waits for a yielded Coroutine to finish.
			WaitForSeconds wait = _routine.body.Current as WaitForSeconds;
			_routine.resumeFrame = Time.frameCount + 1;
			_routine.resumeTime = wait != null ? now + wait.seconds : 0;
			if (wait != null)
				_routine.resumeFrame = 0;
		}
	}
}

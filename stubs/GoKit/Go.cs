// Stand-in for the GoKit tween library: Go, which starts tweens and moves every playing tween each frame.
using System.Collections.Generic;
using UnityEngine;

public static class Go
{
	private static Runner runner;

	/// <summary>Creates the tween and plays it at once.</summary>
	public static Tween to(object _target, float _duration, TweenConfig _config)
	{
		Tween tween = new Tween(_target, _duration, _config, null);
		tween.play();
		return tween;
	}

	internal static void add(AbstractTween _tween)
	{
		// Unity's == is true for a runner whose object was destroyed; its tweens went with it.
		if (runner == null)
		{
			GameObject host = new GameObject("GoKit (hidden tween runner)");
			UnityEngine.Object.DontDestroyOnLoad(host);
			runner = host.AddComponent<Runner>();
		}
		if (runner.tweens.Contains(_tween))
			return;
		_tween.playFrame = Time.frameCount;
		runner.tweens.Add(_tween);
	}

	/// <summary>Moves the playing tweens by Time.deltaTime, from the frame after each was played.</summary>
	private sealed class Runner : MonoBehaviour
	{
		internal readonly List<AbstractTween> tweens = new List<AbstractTween>();

		private void Update()
		{
			foreach (AbstractTween tween in tweens.ToArray())
			{
				if (tween.playFrame >= Time.frameCount)
					continue;
				tween.advance(Time.deltaTime);
				if (tween.isComplete || tween.isDropped)
					tweens.Remove(tween);
			}
		}
	}
}

// Stand-in for the GoKit tween library: TweenChain, which plays tweens and delays one after another.
using System.Collections.Generic;

/// <summary>
/// Each part starts when the one before it ends, with the time left over from that frame, so a
/// tween reads its start values where the previous one left them. If a part's target is
/// destroyed, the whole chain is dropped.
/// </summary>
public class TweenChain : AbstractTween
{
	private readonly List<AbstractTween> parts = new List<AbstractTween>();
	private int current;

	public TweenChain append(AbstractTween _tween)
	{
		parts.Add(_tween);
		return this;
	}

	public TweenChain appendDelay(float _seconds)
	{
		parts.Add(new Delay(_seconds));
		return this;
	}

	internal override float advance(float _deltaTime)
	{
		if (isComplete || isDropped)
			return _deltaTime;
		float time = _deltaTime;
		while (current < parts.Count)
		{
			AbstractTween part = parts[current];
			float left = part.advance(time);
			if (part.isDropped)
			{
				isDropped = true;
				return left;
			}
			if (!part.isComplete)
				return 0;
			current++;
			time = left;
		}
		isComplete = true;
		return time;
	}

	private sealed class Delay : AbstractTween
	{
		private readonly float seconds;
		private float elapsed;

		internal Delay(float _seconds)
		{
			seconds = _seconds;
		}

		internal override float advance(float _deltaTime)
		{
			if (isComplete)
				return _deltaTime;
			elapsed += _deltaTime;
			if (elapsed + Epsilon < seconds)
				return 0;
			isComplete = true;
			return System.Math.Max(0, elapsed - seconds);
		}
	}
}

// Stand-in for the GoKit tween library: TweenConfig, the reusable description of what a tween changes.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Built fluently, then given to any number of tweens. A tween copies what it needs when it is
/// created and never changes the config.
/// </summary>
public class TweenConfig
{
	public LoopType loopType = LoopType.None;

	internal readonly List<TweenProperty> properties = new List<TweenProperty>();
	internal int iterations = 1;
	internal Action<AbstractTween> onCompleteHandler;

	/// <summary>A float property or field of the target, found by reflection.</summary>
	public TweenConfig floatProp(string _propertyName, float _endValue, bool _isRelative = false)
	{
		properties.Add(new TweenProperty(TweenPropertyKind.Float, _propertyName, _endValue, Vector3.zero, _isRelative));
		return this;
	}

	/// <summary>The position of a Transform target.</summary>
	public TweenConfig position(Vector3 _end, bool _isRelative = false)
	{
		properties.Add(new TweenProperty(TweenPropertyKind.Position, null, 0, _end, _isRelative));
		return this;
	}

	/// <summary>The localScale of a Transform target.</summary>
	public TweenConfig scale(Vector3 _end, bool _isRelative = false)
	{
		properties.Add(new TweenProperty(TweenPropertyKind.Scale, null, 0, _end, _isRelative));
		return this;
	}

	/// <summary>
	/// Shakes the localScale around its value at the tween's start by up to magnitude * (1 - t),
	/// and puts the start value back at the end.
	/// </summary>
	public TweenConfig shake(Vector3 _magnitude, ShakeType _type)
	{
		properties.Add(new TweenProperty(TweenPropertyKind.ShakeScale, null, 0, _magnitude, false));
		return this;
	}

	public TweenConfig setIterations(int _iterations)
	{
		iterations = _iterations;
		return this;
	}

	public TweenConfig setUpdateType(UpdateType _updateType)
	{
		return this;
	}

	public TweenConfig onComplete(Action<AbstractTween> _onComplete)
	{
		onCompleteHandler = _onComplete;
		return this;
	}
}

internal enum TweenPropertyKind
{
	Float,
	Position,
	Scale,
	ShakeScale
}

/// <summary>One changed value as the config describes it; it is never modified once made.</summary>
internal sealed class TweenProperty
{
	internal readonly TweenPropertyKind kind;
	internal readonly string name;
	internal readonly float endFloat;
	internal readonly Vector3 endVector;
	internal readonly bool isRelative;

	internal TweenProperty(TweenPropertyKind _kind, string _name, float _endFloat, Vector3 _endVector, bool _isRelative)
	{
		kind = _kind;
		name = _name;
		endFloat = _endFloat;
		endVector = _endVector;
		isRelative = _isRelative;
	}
}

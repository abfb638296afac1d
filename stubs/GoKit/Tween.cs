// Stand-in for the GoKit tween library: AbstractTween and Tween, which move values of a target over game time.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public abstract class AbstractTween
{
	// Lets float sums of frame times reach an end such as 0.3 that they would miss by a rounding error.
	internal const float Epsilon = 1e-5f;

	public bool isComplete;
	internal bool isDropped;
	internal int playFrame;

	/// <summary>Hands the tween to Go's runner; it first moves on the next frame.</summary>
	public void play()
	{
		if (isComplete || isDropped)
			return;
		Go.add(this);
	}

	/// <summary>Moves the tween on by _deltaTime and returns the time it did not use once it has ended.</summary>
	internal abstract float advance(float _deltaTime);
}

public class Tween : AbstractTween
{
	private readonly object target;
	private readonly float duration;
	private readonly List<TweenProperty> properties;
	private readonly int iterations;
	private readonly LoopType loopType;
	private readonly Action<AbstractTween> configOnComplete;
	private readonly Action<AbstractTween> extraOnComplete;
	private List<PropertyRun> runs;
	private float elapsed;

	/// <summary>_onComplete may be null; it runs after the config's own onComplete.</summary>
	public Tween(object _target, float _duration, TweenConfig _config, Action<AbstractTween> _onComplete)
	{
		target = _target;
		duration = _duration;
		properties = new List<TweenProperty>(_config.properties);
		iterations = Math.Max(1, _config.iterations);
		loopType = _config.loopType;
		configOnComplete = _config.onCompleteHandler;
		extraOnComplete = _onComplete;
	}

	internal override float advance(float _deltaTime)
	{
		if (isComplete || isDropped)
			return _deltaTime;
		UnityEngine.Object unityTarget = target as UnityEngine.Object;
		if (!ReferenceEquals(unityTarget, null) && unityTarget == null)
		{
			isDropped = true;
			return _deltaTime;
		}
		if (runs == null)
		{
			// Start values are read now, when the tween really starts.
			runs = new List<PropertyRun>();
			foreach (TweenProperty property in properties)
				runs.Add(new PropertyRun(property, target));
		}

		elapsed += _deltaTime;
		float total = duration * iterations;
		if (elapsed + Epsilon >= total)
		{
			float final = loopType == LoopType.PingPong && iterations % 2 == 0 ? 0 : 1;
			foreach (PropertyRun run in runs)
				run.Apply(final, true);
			isComplete = true;
			if (configOnComplete != null)
				configOnComplete(this);
			if (extraOnComplete != null)
				extraOnComplete(this);
			return Math.Max(0, elapsed - total);
		}

		int iteration = (int)(elapsed / duration);
		float t = (elapsed - iteration * duration) / duration;
		if (loopType == LoopType.PingPong && iteration % 2 == 1)
			t = 1 - t;
		foreach (PropertyRun run in runs)
			run.Apply(t, false);
		return 0;
	}

	/// <summary>One property of one tween: its start and end values, read when the tween starts.</summary>
	private sealed class PropertyRun
	{
		private readonly TweenProperty property;
		private readonly object target;
		private readonly Transform transform;
		private readonly PropertyInfo propertyInfo;
		private readonly FieldInfo fieldInfo;
		private readonly float startFloat;
		private readonly float endFloat;
		private readonly Vector3 startVector;
		private readonly Vector3 endVector;

		internal PropertyRun(TweenProperty _property, object _target)
		{
			property = _property;
			target = _target;
			if (property.kind == TweenPropertyKind.Float)
			{
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				propertyInfo = _target.GetType().GetProperty(property.name, flags);
				if (propertyInfo == null)
					fieldInfo = _target.GetType().GetField(property.name, flags);
				if (propertyInfo == null && fieldInfo == null)
					throw new ArgumentException("GoKit: " + _target.GetType().Name + " has no property or field " + property.name);
				startFloat = Convert.ToSingle(propertyInfo != null ? propertyInfo.GetValue(_target) : fieldInfo.GetValue(_target));
				endFloat = property.isRelative ? startFloat + property.endFloat : property.endFloat;
				return;
			}
			transform = _target as Transform;
			if (ReferenceEquals(transform, null))
				throw new ArgumentException("GoKit: position, scale and shake need a Transform target, not " + _target);
			startVector = property.kind == TweenPropertyKind.Position ? transform.position : transform.localScale;
			endVector = property.isRelative ? startVector + property.endVector : property.endVector;
		}

		/// <summary>Sets the value at progress _t; the final call sets the exact start or end value.</summary>
		internal void Apply(float _t, bool _final)
		{
			switch (property.kind)
			{
				case TweenPropertyKind.Float:
					float value = _final ? (_t >= 1 ? endFloat : startFloat) : startFloat + (endFloat - startFloat) * _t;
					if (propertyInfo != null)
						propertyInfo.SetValue(target, Convert.ChangeType(value, propertyInfo.PropertyType));
					else
						fieldInfo.SetValue(target, Convert.ChangeType(value, fieldInfo.FieldType));
					break;
				case TweenPropertyKind.Position:
					transform.position = _final ? (_t >= 1 ? endVector : startVector) : Vector3.LerpUnclamped(startVector, endVector, _t);
					break;
				case TweenPropertyKind.Scale:
					transform.localScale = _final ? (_t >= 1 ? endVector : startVector) : Vector3.LerpUnclamped(startVector, endVector, _t);
					break;
				default:
					transform.localScale = _final ? startVector : startVector + Shake(property.endVector * (1 - _t));
					break;
			}
		}

		private static Vector3 Shake(Vector3 _magnitude)
		{
			return new Vector3(
				UnityEngine.Random.Range(-_magnitude.x, _magnitude.x),
				UnityEngine.Random.Range(-_magnitude.y, _magnitude.y),
				UnityEngine.Random.Range(-_magnitude.z, _magnitude.z));
		}
	}
}

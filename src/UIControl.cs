/*
 * Abstract base for touch-driven components: it caches its transform, tracks the touch ids
 * currently holding it and offers empty touch hooks for subclasses to override.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class UIControl : MonoBehaviour
{
	[HideInInspector] public Vector3 relativeHitPosition;
	protected Transform myTransform;	
	protected bool _controlEnable = true;
	/// <summary>
	/// The first id is the one UpdateMovableFinger reads.
	/// </summary>
	[HideInInspector] public List<int> touchesIds = new List<int>(5);
	[HideInInspector] public Plane collisionPlane = new Plane(Vector3.zero, 0.0f);
	
	public virtual bool Enable { get { return _controlEnable; } set { _controlEnable = value; } }
	
	void Awake()
	{
		myTransform = transform;
	}
	
	void Start () {
	}
	
	public void UpdateMovableFinger()
	{
		// With no tracked touch, the previous offset is kept. Position (5,0,0) and collision point
		// (3,0,0) give (2,0,0).
		if(touchesIds.Count > 0)
			relativeHitPosition = transform.position - 
				InputManager.touchInfo[touchesIds[0]].collPoint;
	}
	
	public virtual void OnTouchDown (InputManager.TouchCollision _collisionInfo) {}
	public virtual void OnTouchMoved(InputManager.TouchCollision _collisionInfo, Vector3 _newPosition) {}
	public virtual void OnTouchUp	(InputManager.TouchCollision _collisionInfo) {}
	public virtual void OnTouchCancelled() {}
}

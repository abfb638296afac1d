/*
 * Exercises the base UI and movement components on bare objects, with no scene. It covers button
 * touch events, the movable-finger offset, the lifetime that hides a moving object, and the
 * leaderboard hiding itself.
 */
using UnityEngine;
using Xunit;

public class BasePartsTests
{
	/// <summary>
	/// An empty subclass, so that the abstract movement base can be added as a component.
	/// </summary>
	class Mover : AbstractMovement
	{
	}

	static T Control<T>(Vector3 _position) where T : UIControl
	{
		GameObject go = new GameObject(typeof(T).Name);
		// The collider is added before the control, so it is already in place when the control is
		// created.
		go.AddComponent<Collider>();
		go.transform.position = _position;
		return go.AddComponent<T>();
	}

	[Fact]
	public void TapsReachButtonHandlersOnlyWhileTheColliderIsOn()
	{
		Engine.Reset();
		SpriteBorderButton border = Control<SpriteBorderButton>(new Vector3(1, 0, 0));
		SpriteButton button = Control<SpriteButton>(Vector3.zero);
		Vector3? touched = null;
		int ups = 0;
		border.onTouch += c => touched = c.collPoint;
		button.onTouchUp += c => ups++;
		Play.Tap(border);
		Play.Tap(button);
		// The collision point passed to onTouch is the border's own position, where the tap
		// landed.
		Assert.Equal(new Vector3(1, 0, 0), touched);
		Assert.Equal(1, ups);

		touched = null;
		border.collider.enabled = false;
		button.collider.enabled = false;
		Play.Tap(border);
		Play.Tap(button);
		Assert.Null(touched);
		Assert.Equal(1, ups);
	}

	[Fact]
	public void MovableFingerOffsetFollowsTheFirstTrackedTouchOnly()
	{
		Engine.Reset();
		SpriteButton control = Control<SpriteButton>(new Vector3(2, 0, 0));
		InputManager.touchInfo[0] = new InputManager.TouchCollision { collPoint = new Vector3(1, 0, 0) };
		control.touchesIds.Add(0);
		// Only a touch whose id is in touchesIds moves the offset. With id 0 listed, the collision
		// at (1,0,0) gives (1,0,0).
		control.UpdateMovableFinger();
		Assert.Equal(new Vector3(1, 0, 0), control.relativeHitPosition);

		control.touchesIds.Clear();
		InputManager.touchInfo[0].collPoint = new Vector3(5, 0, 0);
		control.UpdateMovableFinger();
		// With no tracked id, the offset keeps its last value even though touch 0 moved to
		// (5,0,0).
		Assert.Equal(new Vector3(1, 0, 0), control.relativeHitPosition);
	}

	[Fact]
	public void MovementHidesAfterItsLifetimeEachTimeAndLeaderboardHidesOnWaking()
	{
		Engine.Reset();
		GameObject go = new GameObject("Mover");
		go.AddComponent<Mover>().LifeTime = 1;
		for (int life = 0; life < 2; life++)
		{
			go.SetActive(true);
			// Four steps of 0.25 seconds reach exactly the 1-second lifetime, and the object is
			// still active. The fifth step passes it and hides the object. The second pass shows
			// that reactivating restarts the count.
			Engine.Steps(4, 0.25f);
			Assert.True(go.activeSelf);
			Engine.Step(0.25f);
			Assert.False(go.activeSelf);
		}

		GameObject board = new GameObject("Leaderboard");
		board.AddComponent<BravoGameCenterLeaderboard>();
		// The leaderboard object deactivates itself as soon as its component is added.
		Assert.False(board.activeSelf);
	}
}

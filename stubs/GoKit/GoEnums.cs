// Stand-in for the GoKit tween library: the enums that set how a tween loops, shakes and is timed.

public enum LoopType
{
	None,
	PingPong
}

public enum ShakeType
{
	Scale
}

/// <summary>There is no time scale in the engine stand-in, so both kinds run on Time.deltaTime.</summary>
public enum UpdateType
{
	Update,
	TimeScaleIndependentUpdate
}

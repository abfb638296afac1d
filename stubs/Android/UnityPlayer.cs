// Stand-in for the Java class com.unity3d.player.UnityPlayer on Android, which holds the game's activity.
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static AndroidJavaObject currentActivity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
	}

	public class UnityPlayerActivity
	{
	}
}

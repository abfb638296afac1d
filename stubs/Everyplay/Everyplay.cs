// Stand-in for the Everyplay gameplay-recording service: keeps what was asked of it.
using System;
using System.Collections.Generic;

public class Everyplay
{
	private static Everyplay sharedInstance;

	/// <summary>The single instance, made on first use.</summary>
	public static Everyplay SharedInstance
	{
		get
		{
			if (sharedInstance == null)
				sharedInstance = new Everyplay();
			return sharedInstance;
		}
	}

	/// <summary>A plain delegate field: the host raises it with the video id when an upload finishes.</summary>
	public Action<int> UploadDidComplete;

	public Dictionary<string, object> metadata;
	public int lastRecordingPlays;

	public void StopRecording()
	{
	}

	public void SetMetadata(Dictionary<string, object> _metadata)
	{
		metadata = _metadata;
	}

	public void PlayLastRecording()
	{
		lastRecordingPlays++;
	}
}

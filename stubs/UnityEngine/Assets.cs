// Stand-in for Unity's art, sound, physics and animation components. Art is a blank placeholder;
// sound, particles and animation keep only the state the scripts read.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }

		public Texture2D(int _width, int _height) { width = _width; height = _height; }
	}

	public class Sprite : Object
	{
		public static Sprite Create(Texture2D _texture, Rect _rect, Vector2 _pivot) { return new Sprite(); }
	}

	public class AssetBundle : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float pitch = 1;
		/// <summary>Not part of Unity: what was played, for the host to read.</summary>
		public readonly List<AudioClip> clipsPlayed = new List<AudioClip>();

		public void PlayOneShot(AudioClip _clip, float _volumeScale) { clipsPlayed.Add(_clip); }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public float length;
		public float speed = 1;
	}

	/// <summary>
	/// Clips play on game time: a clip plays for length / speed seconds. A queued clip starts when
	/// the ones before it end, and not before the next frame.
	/// </summary>
	public class Animation : Behaviour
	{
		private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		private readonly List<Entry> playing = new List<Entry>();

		private class Entry
		{
			public AnimationState state;
			public bool queued;
			public float time;
			public int frame;
		}

		public AnimationState this[string _name] { get { return states[_name]; } }

		public void AddClip(AnimationClip _clip, string _newName)
		{
			states[_newName] = new AnimationState { length = _clip.length };
		}

		public bool Play(string _name)
		{
			playing.Clear();
			playing.Add(new Entry { state = states[_name], time = Time.time, frame = Time.frameCount });
			return true;
		}

		public AnimationState PlayQueued(string _name)
		{
			playing.Add(new Entry { state = states[_name], queued = true, time = Time.time, frame = Time.frameCount });
			return states[_name];
		}

		public bool isPlaying
		{
			get
			{
				float end = float.MinValue;
				foreach (Entry e in playing)
				{
					float start = e.queued ? System.Math.Max(end, e.time) : e.time;
					end = start + e.state.length / System.Math.Abs(e.state.speed);
					bool begun = !e.queued || Time.frameCount > e.frame;
					if (begun && start <= Time.time && Time.time < end)
						return true;
				}
				return false;
			}
		}
	}
}

/*
 * Plays one-shot interface sounds through the AudioSource on the same object, which Awake looks up
 * once. A null clip is ignored, and a delayed sound waits in a coroutine first.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the interface sounds through the AudioSource beside it.
/// </summary>
public class SoundManager : MonoBehaviour
{
	private AudioSource audioSource;

	public static SoundManager Instance { get; private set; }

	void Awake()
	{
		Instance = this;
		audioSource = GetComponent<AudioSource>();
	}

	public void Play2DSound(AudioClip _clip, float _volume = 1, float _delay = 0, float _pitch = 1)
	{
		if (_clip == null)
			return;
		if (_delay > 0)
			StartCoroutine(PlayDelayed(_clip, _volume, _delay, _pitch));
		else
		{
			// Pitch is set on the shared source itself before each one-shot.
			audioSource.pitch = _pitch;
			audioSource.PlayOneShot(_clip, _volume);
		}
	}

	IEnumerator PlayDelayed(AudioClip _clip, float _volume, float _delay, float _pitch)
	{
		yield return new WaitForSeconds(_delay);
		Play2DSound(_clip, _volume, 0, _pitch);
	}
}

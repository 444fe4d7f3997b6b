/*
 * Plays background music chosen by world and can break in with a stinger. Whenever the source
 * stops, Update starts worldClips[world] if the index is in range, or mainClip for -1 or an index
 * past the end. SetWorld stops the source when the world changes, so Update switches tracks.
 * PlayStinger takes effect on the next Update.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MusicPlayer : MonoBehaviour
{
	public AudioClip[] worldClips;
	public AudioClip mainClip;
	public AudioClip stingerClip;
	private AudioSource audioSource;

	/// <summary>
	/// With the initial -2, neither branch matches, so nothing plays until SetWorld is called.
	/// </summary>
	private int world = -2;

	private bool stingerNeeded;

	public virtual void Start()
	{
		audioSource = (AudioSource)GetComponent(typeof(AudioSource));
	}

	public virtual void Update()
	{
		if ((bool)audioSource && stingerNeeded)
		{
			audioSource.Stop();
			audioSource.clip = stingerClip;
			audioSource.Play();
			stingerNeeded = false;
		}
		if (!audioSource.isPlaying)
		{
			if (world > -1 && world < worldClips.Length)
			{
				audioSource.clip = worldClips[world];
				audioSource.Play();
			}
			else if (world == -1 || world >= worldClips.Length)
			{
				audioSource.clip = mainClip;
				audioSource.Play();
			}
		}
	}

	public virtual void SetWorld(int newWorld)
	{
		if (newWorld != world)
		{
			world = newWorld;
			audioSource.Stop();
		}
	}

	public virtual void PlayStinger()
	{
		stingerNeeded = true;
	}

	public virtual bool IsPlaying()
	{
		return audioSource.isPlaying;
	}

	public virtual void Main()
	{
	}
}

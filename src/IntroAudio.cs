/*
 * Waits one second after the component starts, then plays the introSting clip through the
 * AudioSource that the RequireComponent attribute guarantees on this object.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
[RequireComponent(typeof(AudioSource))]
public class IntroAudio : MonoBehaviour
{
	public AudioClip introSting;

	private AudioSource audioSource;

	public virtual IEnumerator Start()
	{
		audioSource = (AudioSource)GetComponent(typeof(AudioSource));
		// Start is a coroutine, so this wait does not stall the frame.
		yield return new WaitForSeconds(1f);
		PlayAudioClip(introSting);
	}

	public virtual void PlayAudioClip(AudioClip clip)
	{
		audioSource.clip = clip;
		audioSource.Play();
	}

	public virtual void Main()
	{
	}
}

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class MovieTexturePlayer : MonoBehaviour
{
	// Audio of the movie
	public AudioSource audioSource;
	
	// Should the movie start playing on awake?
	public bool playOnStart = true;
	
	IEnumerator Start()
	{
		if(audioSource == null)
			audioSource = GetComponent<AudioSource>();
		
		// We stop at first.
		audioSource.Stop();
		
		// Want to start it?
		if( playOnStart )
			Play();
			
		yield return 0;
	}
	
	public void Play()
	{
	}
}

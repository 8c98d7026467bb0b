/*
 * Plays the slot screen's audio. PlayMusic starts or stops the music source. Each effect method,
 * when its flag is true, loads its clip into the single effect source and plays it, cutting off
 * any effect still sounding.
 */
using UnityEngine;

public class ThuyCungSound : MonoBehaviour {

	public AudioSource efxSource;
	public AudioSource musicSouce;
	public AudioClip coinClip;
	public AudioClip failureClip;
	public AudioClip victoryClip;
	public AudioClip winClip;
	public AudioClip startClip;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void PlayMusic(bool isMusic)
	{
		if(isMusic)
		{
			musicSouce.Play();
		}
		else
		{
			musicSouce.Stop();
		}
	}
	
	/// <summary>
	/// Same pattern as the public Play methods, but takes the clip as a parameter.
	/// </summary>
	void PlaySound(bool isSound, AudioClip clip)
	{
		if(isSound)
		{
			efxSource.clip = clip;
			efxSource.Play();
		}
	}
	
	public void PlayCoin(bool isSound)
	{
		if(isSound)
		{
			efxSource.clip = coinClip;
			efxSource.Play();
		}
	}
	
	public void PlayFailure(bool isSound)
	{
		if(isSound)
		{
			efxSource.clip = failureClip;
			efxSource.Play();
		}
	}
	
	public void PlayVictory(bool isSound)
	{
		if(isSound)
		{
			efxSource.clip = victoryClip;
			efxSource.Play();
		}
	}
	
	public void PlayWin(bool isSound)
	{
		if(isSound)
		{
			efxSource.clip = winClip;
			efxSource.Play();
		}
	}
	
	public void PlayStart(bool isSound)
	{
		if(isSound)
		{
			efxSource.clip = startClip;
			efxSource.Play();
		}
	}
}

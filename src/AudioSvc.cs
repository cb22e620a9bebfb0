/*
 * Plays audio files from the streaming assets folder through the attached AudioSource, and the
 * static instance is set in Start. Play is a coroutine the caller must start: it polls every tenth
 * of a second until the clip is ready, then swaps the clip in and plays it.
 */
using UnityEngine;
using System.Collections;

public class AudioSvc : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		instance = this;
		if(!IsBuild) {
			audio.Stop();
			IsBuild = true;
		}
	}
	
	public static AudioSvc instance = null;
	
	public void Stop() {
		if(IsBuild) {
			audio.Stop();
		}
	}
	public IEnumerator Play(string fileName) {
		string path = Application.streamingAssetsPath +"/"+  fileName;
		WWW www = new WWW(path);
		
		AudioClip  clip = www.audioClip;
		while(!clip.isReadyToPlay)
				{yield return new WaitForSeconds(0.1f);}
		clip = www.GetAudioClip(false);
		if(clip!= null ) {
			audio.clip = clip;
			audio.Play();
		}
		else
		Debug.Log("clip is null");
		yield return null;
	}
	
	private string log;
	
	public bool IsBuild = false;
	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Drives a record-player widget that plays the current level's audio clip for at most 15 seconds.
 * Pressing play hides the play button, starts AudioSvc's Play coroutine and a 15-second stop timer
 * on this component, and animates the pin and a looping disc spin. Stop undoes all of this and is
 * reached from the timer, ReBuild or ReLoad. IsStop keeps Stop from running twice in a row.
 */
using UnityEngine;
using System.Collections;

public class CDPlayerClip : MonoBehaviour {
	
	public bool IsBuild = false;
	public bool IsStop = true;
	GameObject PlayBtnObj;
	GameObject DiscPinObj;
	GameObject DiscLightObj;
	// Use this for initialization
	void Start () {
		if(!IsBuild) {
			PlayBtnObj = GameObjectUtil.Find(transform,"PlayBtn");
			DiscPinObj = GameObjectUtil.Find(transform,"DiscPin");
			DiscLightObj = GameObjectUtil.Find(transform,"DiscLight");
			NGUITools.SetActive(PlayBtnObj,true);
			IsBuild = true;
		}
	}
	
	public void Stop() {
		if(IsBuild && IsStop==false) {
			AudioSvc.instance.Stop();
			// Both the pending DelayStop timer and the audio-loading coroutine were started on
			// this component, so this call cancels them too.
			StopAllCoroutines();
			DiscPinObj.animation.Stop("DiscPin01");
			DiscLightObj.animation.Stop("DiscRotate01");
			NGUITools.SetActive(PlayBtnObj,true);
			ActiveAnimation.Play(DiscPinObj.animation, "DiscPin01", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
			IsStop = true;
		}
	}
	
	public void ReBuild() {
		Stop();
	}
	public void ReLoad() {
		Stop();
	}
	
	public void LoadData() {
		
	}

	
	IEnumerator DelayStop() {
		yield return new WaitForSeconds(15);
		Stop();
		yield return null;
	}
	
	public void OnPlayBtnClick() {
		IsStop = false;
		string picGUID = LevelSvc.instance.CurrentLevelObj["pic"].str;
		NGUITools.SetActive(PlayBtnObj,false);
		StartCoroutine(AudioSvc.instance.Play("cat/"+ picGUID));
		StartCoroutine(DelayStop());
		
		ActiveAnimation.Play(DiscPinObj.animation, "DiscPin01", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
		
		DiscLightObj.animation.wrapMode = WrapMode.Loop;
		DiscLightObj.animation["DiscRotate01"].speed = 1.0f/12;
		DiscLightObj.animation.Play ("DiscRotate01");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

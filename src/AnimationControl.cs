/*
 * Static helpers that drive legacy Animation components across a character hierarchy. The speed
 * setters walk the whole subtree by recursion, handling children before the node itself.
 * PlayAnimationWithEvent recurses through all descendants, while the other play helper, the stop
 * helpers and the query look only at direct children, so the object passed in is never animated by
 * them itself. Exceptions in the play, stop and query helpers are caught and logged with the
 * object and clip names instead of being thrown.
 */
using UnityEngine;

public class AnimationControl {
	/// <summary>
	/// 动画播放速度控制
	/// </summary>
	/// <param name='obj'>
	/// Object.
	/// </param>
	/// <param name='state'>
	/// State.
	/// </param>
	public static void AnimationEnable(Transform obj,bool state)
	{
		// Every descendant is handled by recursion before this node; a node without an Animation
		// is skipped, but its children are still visited.
		for(int i = 0; i< obj.GetChildCount();i++)
		{
			AnimationEnable(obj.GetChild(i),state);
		}
		
		if(obj.gameObject.animation != null)
		{
			foreach(AnimationState s in obj.gameObject.animation)
			{
				// true restores normal speed 1, while false slows every clip to 0.3, so a 2-second
				// clip then takes about 6.7 seconds.
				if(state == true)
				{
					s.speed = 1f;
				}
				else
				{
					s.speed = 0.3f;
				}
			}
		}
	}
	
	/// <summary>
	/// 改变动画播放速度
	/// </summary>
	/// <param name='obj'>
	/// Object.
	/// </param>
	/// <param name='speed'>
	/// Speed.
	/// </param>
	public static void ChangeAnimationSpeed(Transform obj,float speed)
	{
		for(int i = 0; i< obj.GetChildCount();i++)
		{
			ChangeAnimationSpeed(obj.GetChild(i),speed);
		}
		if(obj.gameObject.animation != null)
		{
			foreach(AnimationState s in obj.gameObject.animation)
			{
				s.speed = speed;
			}
		}
	}
	
	/// <summary>
	/// Plays a clip on each direct child that has it, setting the clip's wrap mode first;
	/// grandchildren and obj itself are not touched.
	/// </summary>
	public static void PlayAnimWithEvent(GameObject obj,string name,WrapMode mode = WrapMode.Default)
    {
        if (obj != null)
        {
            try
            {
                for (int i = 0; i < obj.transform.GetChildCount(); i++)
                {
                    GameObject obj1 = obj.transform.GetChild(i).gameObject;

                    // The indexer gives null for a clip the child lacks, so children without this
                    // clip are skipped.
                    if (obj1.animation != null && obj1.animation[name] != null)
                    {
                        obj1.animation[name].wrapMode = mode;
                        // Stopping first rewinds the clip, so CrossFade starts it from the
                        // beginning even if it was already playing.
                        obj1.animation.Stop(name);
                        obj1.animation.CrossFade(name);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // An exception ends the loop, so children after the failing one are not played.
                Debug.LogError(string.Format("PlayAnim Error! Role: {0}, Anim: {1}. ", obj.name, name));
            }
        }
    }

    public static void PlayAnimationWithEvent(GameObject obj, string name)
    {
        if (obj != null)
        {
            try
            {
                for (int i = 0; i < obj.transform.GetChildCount(); i++)
                {
                    GameObject obj1 = obj.transform.GetChild(i).gameObject;

                    if (obj1.animation != null && obj1.animation[name] != null)
                    {
                        obj1.animation.Stop(name);
                        obj1.animation.CrossFade(name);
                    }

                    // Recurses into every child, so the clip is started on all descendants, not
                    // only the first level.
                    PlayAnimationWithEvent(obj1,name);
                }
            }
            catch (System.Exception ex)
            {
                Debug.LogError(string.Format("PlayAnim Error! Role: {0}, Anim: {1}. ", obj.name, name));
            }
        }
    }

    public static void StopAnmiWithEvent(GameObject obj, string name)
    {
        if (obj != null)
        {
            for (int i = 0; i < obj.transform.GetChildCount(); i++)
            {
                // The try sits inside the loop, so a failing child is logged and the remaining
                // children are still stopped.
                try
                {
                    GameObject obj1 = obj.transform.GetChild(i).gameObject;

                    if (obj1.animation != null)
                    {
                        obj1.animation.Stop(name);
                    }
                }
                catch (System.Exception ex)
                {
                    Debug.LogError(string.Format("StopAnim Error! Role: {0}, Anim: {1}. ", obj.name, name));
                }
            }

        }
    }
    
    public static void StopAllAnimWithEvent(GameObject obj)
    {
        if (obj != null)
        {
            for (int i = 0; i < obj.transform.GetChildCount(); i++)
            {
                try
                {
                    GameObject obj1 = obj.transform.GetChild(i).gameObject;

                    if (obj1.animation != null)
                    {
                        obj1.animation.Stop();
                    }
                }
                catch (System.Exception ex)
                {
                    Debug.LogError(string.Format("StopAnim Error! Role: {0}. ", obj.name));
                }
            }

        }
    }

    public static bool AnimWithEventIsPlaying(GameObject obj, string name)
    {
        if (obj != null)
        {
            for (int i = 0; i < obj.transform.GetChildCount(); i++)
            {
                try
                {
                    GameObject obj1 = obj.transform.GetChild(i).gameObject;

                    // Returns on the first direct child that is playing the clip; a childless obj
                    // or a null obj falls through to false.
                    if (obj1.animation != null && obj1.animation.IsPlaying(name))
                    {
                        return true;
                    }
                }
                catch (System.Exception ex)
                {
                    Debug.LogError(string.Format("Anim Judge Error! Role: {0}, Anim: {1}. ", obj.name, name));
                    // A failed check is treated as playing.
                    return true;
                }
            }
        }

        return false;
    }
}

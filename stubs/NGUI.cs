// Stand-in for NGUI (the UI library): the widgets, event listener, draggable panel and tween
// helper that src/ calls, as plain components. UIDraggablePanel.Drag is the host's part.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) { go.SetActive(state); }

	/// <summary>Active in the hierarchy.</summary>
	public static bool GetActive(GameObject go) { return go && go.activeInHierarchy; }
}

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UIPanel : MonoBehaviour
{
}

public class UIButton : MonoBehaviour
{
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	/// <summary>The object's listener, added when it has none.</summary>
	public static UIEventListener Get(GameObject go)
	{
		return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
	}
}

/// <summary>A paged view: page 0, -1, -2... as jumpToPage was given.</summary>
public class UIDraggablePanel : MonoBehaviour
{
	public delegate void OnDragFinished();

	public OnDragFinished onDragFinished;
	public int maxPageCount;

	public Vector2 PageIndex { get; private set; }

	public void reset() { PageIndex = new Vector2(0, 0); }
	public void jumpToPage(int x, int y) { PageIndex = new Vector2(x, y); }

	/// <summary>Host: a drag by whole pages (negative: on to later pages), kept within -maxPageCount..0.</summary>
	public void Drag(int pages)
	{
		PageIndex = new Vector2(Mathf.Clamp(PageIndex.x + pages, -maxPageCount, 0), PageIndex.y);
		if (onDragFinished != null) onDragFinished();
	}
}

public static class ActiveAnimation
{
	/// <summary>Plays the clip forward or in reverse (negative speed), activating the object first for EnableThenPlay.</summary>
	public static void Play(Animation anim, string clipName, AnimationOrTween.Direction playDirection,
		AnimationOrTween.EnableCondition enableBeforePlay, AnimationOrTween.DisableCondition disableCondition)
	{
		if (enableBeforePlay == AnimationOrTween.EnableCondition.EnableThenPlay) NGUITools.SetActive(anim.gameObject, true);
		AnimationState state = anim[clipName];
		state.speed = Mathf.Abs(state.speed) * (playDirection == AnimationOrTween.Direction.Reverse ? -1 : 1);
		anim.Play(clipName);
	}
}

namespace AnimationOrTween
{
	public enum Direction { Reverse = -1, Forward = 1 }
	public enum EnableCondition { EnableThenPlay = 1 }
	public enum DisableCondition { DoNotDisable = 0 }
}

// Stand-in for the UI kit: widgets that hold their text, texture, depth and size, buttons whose clicks
// run their delegates, a grid, tweens that advance with the frames and call back when done, and the
// helpers the scripts call. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();
	public Callback callback;
	public EventDelegate(Callback callback) { this.callback = callback; }
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		var e = new EventDelegate(callback);
		list.Add(e);
		return e;
	}
	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate e in list.ToArray()) if (e.callback != null) e.callback();
	}
}

public class UIWidget : MonoBehaviour
{
	public int depth;
	public int width = 100, height = 100;
}
public class UILabel : UIWidget { public string text = ""; }
public class UITexture : UIWidget
{
	public Texture mainTexture;
	/// <summary>
	/// Empty here; NGUI resizes the widget to its texture's size.
	/// </summary>
	public void MakePixelPerfect() { }
}
public class UISprite : UIWidget { }
public class UI2DSprite : UIWidget { public Sprite sprite2D; }
public class UI2DSpriteAnimation : MonoBehaviour
{
	public int framesPerSecond;
	public Sprite[] frames;
	public bool loop = true;
	public void Play() { }
}
public class UIProgressBar : MonoBehaviour { public float value; }
public class UIScrollBar : UIProgressBar { }
public class UIPanel : MonoBehaviour { }
public class UIRoot : MonoBehaviour { public int activeHeight = 720; }

public class UICamera : MonoBehaviour
{
	public static Vector2 lastTouchPosition;
	public static Camera currentCamera = new Camera();
}

public class UIButton : MonoBehaviour
{
	/// <summary>The button whose click is being handled, null outside a click.</summary>
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class UIGrid : MonoBehaviour
{
	public delegate void OnReposition();
	public OnReposition onReposition;
	bool pending;
	void Start()
	{
		if (pending) Reposition();
	}
	/// <summary>Before the grid has started, the reposition waits for its Start.</summary>
	public void Reposition()
	{
		pending = !started;
		// Only the callback runs here and children are never moved, unlike NGUI, which lays them
		// out first.
		if (started && onReposition != null) onReposition();
	}
}

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1, delay;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float elapsed;
	public void AddOnFinished(EventDelegate.Callback callback) { EventDelegate.Add(onFinished, callback); }
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
		tween.duration = duration;
		tween.elapsed = 0;
		tween.enabled = true;
		return tween;
	}
	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		float factor = duration <= 0 ? 1 : System.Math.Min(1, (elapsed - delay) / duration);
		Sample(factor);
		if (factor < 1) return;
		enabled = false;
		EventDelegate.Execute(onFinished);
	}
	protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.from = go.transform.localPosition;
		tween.to = pos;
		return tween;
	}
	protected override void Sample(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

public class TweenAlpha : UITweener
{
	public float from = 1, to = 1, value = 1;
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		tween.from = tween.value;
		tween.to = alpha;
		return tween;
	}
	/// <summary>
	/// Only value changes here; NGUI's TweenAlpha also applies the alpha to the widget.
	/// </summary>
	protected override void Sample(float factor) { value = from + (to - from) * factor; }
}

public static class NGUITools
{
	public static float soundVolume = 1;
	/// <summary>
	/// Plays nothing and returns null, unlike NGUI, which plays the clip and returns the
	/// AudioSource.
	/// </summary>
	public static AudioSource PlaySound(AudioClip clip) { return null; }
	public static void Destroy(Object obj) { Object.Destroy(obj); }
	/// <summary>
	/// The layer is ignored; NGUI looks for the camera that draws that layer.
	/// </summary>
	public static Camera FindCameraForLayer(int layer) { return UICamera.currentCamera; }
}

public static class NGUIMath
{
	/// <summary>World bounds of every active widget under the transform.</summary>
	public static Bounds CalculateAbsoluteWidgetBounds(Transform t)
	{
		Bounds? all = null;
		foreach (UIWidget w in Widgets(t))
		{
			Vector3 s = w.transform.lossyScale;
			var b = new Bounds(w.transform.position, new Vector3(w.width * s.x, w.height * s.y, 0));
			if (all.HasValue) { Bounds u = all.Value; u.Encapsulate(b); all = u; } else all = b;
		}
		return all ?? new Bounds(t.position, Vector3.zero);
	}
	static IEnumerable<UIWidget> Widgets(Transform t)
	{
		if (!t.gameObject.activeInHierarchy) yield break;
		foreach (UIWidget w in t.gameObject.components.OfType<UIWidget>()) yield return w;
		foreach (Transform c in t)
			foreach (UIWidget w in Widgets(c)) yield return w;
	}
}

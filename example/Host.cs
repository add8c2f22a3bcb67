using System;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The engine's part: starts a scene, runs fixed-step frames and plays the player's clicks, taps and drags.
/// </summary>
public static class Host
{
	public const float Step = 1f / 30;

	/// <summary>Builds the named scene; the rating config URL comes from RATING_URL when it is set.</summary>
	public static void Start(string scene)
	{
		Scenes.Register();
		string url = Environment.GetEnvironmentVariable("RATING_URL");
		if (!string.IsNullOrEmpty(url)) GamePublic.urlratting = url;
		Engine.LoadScene(scene);
	}

	public static void Run(float seconds)
	{
		for (int i = (int)Math.Round(seconds / Step); i > 0; i--) Engine.Tick(Step);
	}

	/// <summary>Clicks the button at the path: UIButton.current is that button while its onClick runs.</summary>
	public static void Click(string path) { Click(Find(path)); }
	public static void Click(GameObject target)
	{
		UIButton button = target.GetComponent<UIButton>();
		UIButton previous = UIButton.current;
		UIButton.current = button;
		Guard(() => EventDelegate.Execute(button.onClick));
		UIButton.current = previous;
	}

	/// <summary>Taps the centre of the object's widgets on the screen.</summary>
	public static void Tap(string path)
	{
		var gesture = new Gesture { position = ScreenPoint(path) };
		Guard(() => EasyTouch.On_SimpleTap?.Invoke(gesture));
	}

	/// <summary>Drags from one object's screen point to the other's, a step a frame, then lets go.</summary>
	public static void Drag(string from, string to)
	{
		Vector3 a = ScreenPoint(from), b = ScreenPoint(to);
		Vector2 last = a;
		for (int i = 0; i <= 10; i++)
		{
			Vector2 point = Vector3.Lerp(a, b, i / 10f);
			UICamera.lastTouchPosition = point;
			foreach (TKPanRecognizer r in TouchKit.recognizers.ToList())
			{
				r.deltaTranslation = point - last;
				Guard(() => r.gestureRecognizedEvent?.Invoke(r));
			}
			last = point;
			Engine.Tick(Step);
		}
		foreach (TKPanRecognizer r in TouchKit.recognizers.ToList()) Guard(() => r.gestureCompleteEvent?.Invoke(r));
		Engine.Tick(Step);
	}

	/// <summary>The active object tree, with each label's text.</summary>
	public static string Tree()
	{
		var text = new StringBuilder();
		foreach (GameObject g in Engine.RootObjects()) Print(g, 0, text);
		return text.ToString();
	}

	static void Print(GameObject g, int depth, StringBuilder text)
	{
		if (!g.activeSelf) return;
		UILabel label = g.GetComponent<UILabel>();
		text.Append(' ', depth * 2).Append(g.name).AppendLine(label ? ": \"" + label.text + "\"" : "");
		foreach (Transform child in g.transform) Print(child.gameObject, depth + 1, text);
	}

	static Vector3 ScreenPoint(string path)
	{
		return UICamera.currentCamera.WorldToScreenPoint(NGUIMath.CalculateAbsoluteWidgetBounds(Find(path).transform).center);
	}

	static GameObject Find(string path)
	{
		return GameObject.Find(path) ?? throw new ArgumentException("No active object at " + path);
	}

	static void Guard(Action action)
	{
		try { action(); }
		catch (Exception e) { Engine.Report(e); }
	}
}

// Stand-in for the touch-gesture plug-in: pan recognizers whose events the host raises as it drags.
using System;
using System.Collections.Generic;
using UnityEngine;

public class TKPanRecognizer
{
	public Vector2 deltaTranslation;
	public Action<TKPanRecognizer> gestureRecognizedEvent;
	public Action<TKPanRecognizer> gestureCompleteEvent;
}

public static class TouchKit
{
	public static List<TKPanRecognizer> recognizers = new List<TKPanRecognizer>();
	public static void addGestureRecognizer(TKPanRecognizer recognizer) { recognizers.Add(recognizer); }
	public static void removeAllGestureRecognizers() { recognizers.Clear(); }
}

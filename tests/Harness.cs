/*
 * Forms the base of every test class: its constructor resets the static state of the game and
 * engine assemblies, points the save folder and rating config at test values through environment
 * variables, and captures console output so tests can read the game's log. Dispose undoes the
 * console capture, deletes the save folder and fails the test if Engine recorded any exception.
 * The helpers wrap Host: Start loads a scene and advances the clock, Click clicks and advances,
 * and Find, Text and Get look objects up by path. Save, Load and Saved reach tagged entries in
 * GamePublic.sceneObjectFile. Parallel runs are switched off because statics, environment
 * variables and Console are shared by the whole process.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new run of the program would: the game's and the stand-ins' static state anew,
/// an empty save folder and the rating config pointed at this machine. It fails if a script threw.
/// </summary>
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// Every scene's objects are looked up under this panel path.
	/// </summary>
	protected const string P = "UI Root/Camera/Panel";
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	/// <summary>
	/// A new Guid per test instance gives each test its own save folder, so no saves leak from one
	/// test to another.
	/// </summary>
	readonly string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());

	protected GameTest()
	{
		Reset();
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", data);
		Environment.SetEnvironmentVariable("RATING_URL", "http://127.0.0.1:9/");
		// From here on everything the game writes to Console goes into output, which Log returns.
		Console.SetOut(output);
	}

	/// <summary>A new start of the program on the same saves.</summary>
	protected static void Restart()
	{
		// Unlike the constructor, this keeps the save folder and environment variables, so saved
		// data survives while static state starts anew.
		Assert.Empty(Engine.exceptions);
		Reset();
	}

	static void Reset()
	{
		// Compiler-generated types (names containing '<') and open generic definitions are
		// skipped; every other type in both assemblies has its writable statics set to default,
		// and then its static initializer is rerun so fields with initial values get them back.
		foreach (Assembly a in new[] { typeof(GamePublic).Assembly, typeof(Engine).Assembly })
			foreach (Type t in a.GetTypes().Where(t => !t.Name.Contains('<') && !t.IsGenericTypeDefinition))
			{
				// Const and readonly fields are left alone; DeclaredOnly makes each static field
				// reset once, by the type that declares it.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				if (t.TypeInitializer != null) Rerun(t.TypeInitializer);
			}
		// Reseeding the engine's private generator with 1 makes random choices, such as the first
		// customer's order, repeat in every test.
		typeof(UnityEngine.Random).GetField("rng", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new System.Random(1));
	}

	/// <summary>Runs a type's static initializer again, which reflection alone will not do.</summary>
	static void Rerun(ConstructorInfo initializer)
	{
		// skipVisibility is true and the method is attached to the initializer's module so the
		// emitted call can reach a private static constructor; the IL is just that call and a
		// return.
		var method = new DynamicMethod("rerun", null, Type.EmptyTypes, initializer.Module, true);
		ILGenerator il = method.GetILGenerator();
		il.Emit(OpCodes.Call, initializer);
		il.Emit(OpCodes.Ret);
		((Action)method.CreateDelegate(typeof(Action)))();
	}

	public void Dispose()
	{
		// The console is restored and the folder deleted before the final assert, so cleanup
		// happens even when that assert fails.
		Console.SetOut(console);
		if (Directory.Exists(data)) Directory.Delete(data, true);
		Assert.Empty(Engine.exceptions);
	}

	/// <summary>Everything the game has logged so far.</summary>
	protected string Log { get { return output.ToString(); } }

	protected static void Start(string scene, float seconds = 1)
	{
		Host.Start(scene);
		Host.Run(seconds);
	}

	protected static void Click(string path, float seconds = 0.2f) { Click(Find(path), seconds); }
	protected static void Click(GameObject target, float seconds = 0.2f)
	{
		Host.Click(target);
		Host.Run(seconds);
	}

	protected static GameObject Find(string path) { return GameObject.Find(path); }
	protected static string Text(string path) { return Find(path).GetComponent<UILabel>().text; }
	/// <summary>
	/// Returns default rather than throwing when the path is not found, so tests can assert that an
	/// object is absent.
	/// </summary>
	protected static T Get<T>(string path) { GameObject g = Find(path); return g == null ? default(T) : g.GetComponent<T>(); }

	/// <summary>
	/// ES2's "file?tag=name" form addresses one tagged entry inside the save file.
	/// </summary>
	protected static void Save<T>(string tag, T value) { ES2.Save(value, GamePublic.sceneObjectFile + "?tag=" + tag); }
	protected static T Load<T>(string tag) { return ES2.Load<T>(GamePublic.sceneObjectFile + "?tag=" + tag); }
	protected static bool Saved(string tag) { return ES2.Exists(GamePublic.sceneObjectFile + "?tag=" + tag); }

	/// <summary>
	/// The config that the menu tests serve and save: a 100-coin and 2-gem share bonus, the custom
	/// popup's name, text and URL, and rating counters 3 and 5.
	/// </summary>
	protected const string Rating = @"<?xml version=""1.0"" encoding=""UTF-8""?><plist version=""1.0""><dict>
		<key>CoinsSrBonus</key><string>100</string><key>GemsSrBonus</key><string>2</string>
		<key>CanshowSrDialog</key><string>YES</string><key>CanshowCustomPopup</key><string>YES</string>
		<key>custom_popup_name</key><string>News</string><key>custom_popup_text</key><string>A new city</string>
		<key>custom_popup_url</key><string>https://example.org/news</string>
		<key>rateCounter1</key><string>3</string><key>rateCounter2</key><string>5</string><key>CanRate_</key><string>YES</string>
		</dict></plist>";

	/// <summary>Serves the rating config on this machine and points RATING_URL at it.</summary>
	protected static HttpListener ServeRating(string plist)
	{
		// The port is drawn from 20000 to 59999 so the listener gets a fresh local prefix each
		// time.
		int port = new System.Random().Next(20000, 60000);
		var listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		// Every request gets the same plist body whatever path it asks for; GetContext throws once
		// the listener is stopped, which ends the loop.
		Task.Run(() =>
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); } catch (Exception) { return; }
				byte[] body = System.Text.Encoding.UTF8.GetBytes(plist);
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		});
		// Replaces the constructor's value, so only game code that reads RATING_URL after this
		// call reaches the listener; the caller must dispose it.
		Environment.SetEnvironmentVariable("RATING_URL", "http://127.0.0.1:" + port + "/rating.plist");
		return listener;
	}
}

/*
 * Gives every test a clean start. The constructor destroys all objects, clears PlayerPrefs and
 * analytics events, restores each GameConstants field to the value read when the class first
 * loaded, and captures console output for Printed until Dispose. Helpers look objects up by name
 * and read their state.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty world with fresh static state and drives the example's scenes through Host.</summary>
public abstract class GameTest : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	/// <summary>
	/// The snapshot is taken once, before any test changes the static fields, so each constructor
	/// can put them back.
	/// </summary>
	static readonly (FieldInfo field, object value)[] constants = typeof(GameConstants).GetFields().Select(f => (f, f.GetValue(null))).ToArray();

	static GameTest() { Scenes.Register(); }

	protected GameTest()
	{
		// The true argument includes inactive objects, so hidden panels from an earlier test are
		// destroyed too.
		foreach (var go in UnityEngine.Object.FindObjectsOfType<GameObject>(true)) UnityEngine.Object.Destroy(go);
		PlayerPrefs.DeleteAll();
		foreach (var (field, value) in constants) field.SetValue(null, value);
		// End panels set timeScale to 0, so it is put back here.
		Time.timeScale = 1;
		GameAnalytics.events.Clear();
		Advertisement.Initialize("");
		Console.SetOut(output);
	}

	public void Dispose() { Console.SetOut(console); }

	protected string Printed { get { return output.ToString(); } }
	protected static string Scene { get { return SceneManager.GetActiveScene().name; } }

	protected static void Run(params string[] commands)
	{
		foreach (var command in commands) Host.Run(command);
	}

	protected static GameObject Find(string name) { return Host.Find(name); }
	protected static bool Shown(string name) { return Find(name).activeInHierarchy; }
	protected static string TextOf(string name) { return Find(name).GetComponent<Text>().text; }
	protected static int Coins { get { return PlayerPrefs.GetInt(GameConstants.currency); } }
	protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }

	/// <summary>How far the object's forward is from facing the point, as 1 minus the cosine.</summary>
	protected static float Off(GameObject from, Vector3 point)
	{
		Vector3 d = point - from.transform.position, f = from.transform.forward;
		// This is 1 minus the cosine of the angle between forward and the direction to the point.
		// It is 0 when facing it, 1 at right angles and 2 when facing away, and 1e-4 allows about
		// 0.8 degrees.
		return 1 - (d.x * f.x + d.y * f.y + d.z * f.z) / d.magnitude;
	}
}

/*
 * Times code sections with one Stopwatch behind a static Instance: call ResetAndStart, then
 * StopAndDebug logs the text followed by the whole elapsed milliseconds.
 */
using System.Diagnostics;
using UnityEngine;

public class CodeMeasure : MonoBehaviour
{
	public static CodeMeasure Instance;

	private Stopwatch stopwatch;

	private void Awake()
	{
		Instance = this;
		stopwatch = new Stopwatch();
	}

	/// <summary>
	/// Unity also calls Start on its own, so the stopwatch is already running from the first frame.
	/// </summary>
	public void Start()
	{
		stopwatch.Start();
	}

	public void Stop()
	{
		stopwatch.Stop();
	}

	public void Reset()
	{
		stopwatch.Reset();
	}

	public float GetTicks()
	{
		return stopwatch.ElapsedTicks;
	}

	public float GetMiliseconds()
	{
		return stopwatch.ElapsedMilliseconds;
	}

	public void ResetAndStart()
	{
		Reset();
		Start();
	}

	public void StopAndDebug(string text)
	{
		Stop();
		UnityEngine.Debug.LogError(text + GetMiliseconds());
	}
}

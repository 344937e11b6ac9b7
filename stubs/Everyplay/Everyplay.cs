// Stand-in for the Everyplay video-recording SDK: recording is supported and kept as state; the last
// recording and its metadata are "played" by printing them.
using System.Collections.Generic;
using UnityEngine;

public static class Everyplay
{
	public delegate void RecordingStartedDelegate();
	public static event RecordingStartedDelegate RecordingStarted;
	static bool recording;
	/// <summary>Metadata of the current or last recording.</summary>
	public static readonly Dictionary<string, object> Metadata = new Dictionary<string, object>();
	static Everyplay() { Engine.OnReset(() => { recording = false; RecordingStarted = null; Metadata.Clear(); }); }

	public static bool IsSupported() { return true; }
	public static bool IsRecordingSupported() { return true; }
	public static bool IsReadyForRecording() { return true; }
	public static bool IsRecording() { return recording; }
	public static void StartRecording()
	{
		recording = true;
		Metadata.Clear();
		if (RecordingStarted != null) RecordingStarted();
	}
	public static void StopRecording() { recording = false; }
	public static void SetMetadata(string _key, object _value) { Metadata[_key] = _value; }
	public static void PlayLastRecording()
	{
		List<string> parts = new List<string>();
		foreach (KeyValuePair<string, object> p in Metadata) parts.Add(p.Key + "=" + p.Value);
		Debug.Log("Everyplay: playing last recording {" + string.Join(", ", parts) + "}");
	}
}

// Stand-in for the Everyplay replay-recording service: keeps what it was told; nothing is recorded or played.
using System.Collections.Generic;

public class Everyplay
{
	public static Everyplay SharedInstance = new Everyplay();

	public bool IsRecording { get; private set; }
	public int recordingCount, playCount;
	public readonly Dictionary<string, object> metadata = new Dictionary<string, object>();

	public void StartRecording() { IsRecording = true; recordingCount++; }

	public void StopRecording() { IsRecording = false; }

	public void SetMetadata(string key, object value) { metadata[key] = value; }

	public void PlayLastRecording() { playCount++; }
}

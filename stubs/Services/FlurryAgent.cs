// Stand-in for the Flurry analytics agent: keeps the session state and every logged event; sends nothing.
using System.Collections.Generic;

public class FlurryAgent
{
	public static FlurryAgent Instance = new FlurryAgent();

	public string apiKey;
	public bool inSession;
	public readonly List<(string name, Dictionary<string, string> parameters)> events = new List<(string, Dictionary<string, string>)>();

	public void onStartSession(string apiKey) { this.apiKey = apiKey; inSession = true; }

	public void onEndSession() { inSession = false; }

	public void logEvent(string eventId) { logEvent(eventId, null); }

	public void logEvent(string eventId, Dictionary<string, string> parameters)
	{
		events.Add((eventId, parameters == null ? null : new Dictionary<string, string>(parameters)));
	}
}

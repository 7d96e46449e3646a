// Stand-in for the Flurry analytics plugin: one shared session that prints its start and each event.
using System;

public class FlurryAnalytics {
	static FlurryAnalytics instance;

	public static FlurryAnalytics Instance() {
		if (instance == null) {
			instance = new FlurryAnalytics();
			Console.WriteLine("Flurry: session started");
		}
		return instance;
	}

	public void LogEvent(string eventName) => Console.WriteLine("Flurry event " + eventName);
}

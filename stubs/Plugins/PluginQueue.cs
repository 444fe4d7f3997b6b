// Stand-in for the plug-ins' native callback channel: answers are queued here and run on the next frame.
using System;
using System.Collections.Generic;

/// <summary>
/// A device plug-in answers asynchronously, through its manager's events, never inside the call
/// that asked. The stand-ins queue each answer with <see cref="Later"/>; the engine loop calls
/// <see cref="RunDue"/> once per frame, which runs the answers queued before that call.
/// </summary>
public static class PluginQueue
{
	static List<Action> queued = new List<Action>();

	/// <summary>Queues an action to run at the next <see cref="RunDue"/>.</summary>
	public static void Later(Action a)
	{
		queued.Add(a);
	}

	/// <summary>
	/// Runs and removes every action queued before this call, in the order queued. Actions queued
	/// while these run wait for the next call.
	/// </summary>
	public static void RunDue()
	{
		List<Action> due = queued;
		queued = new List<Action>();
		foreach (Action a in due)
			a();
	}
}

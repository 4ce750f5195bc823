// Stand-in for NGUI's EventDelegate: a public method of a behaviour, run by buttons, toggles and tweens.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate {
	MonoBehaviour target;
	string method;

	public EventDelegate (MonoBehaviour target, string methodName)
	{
		this.target = target;
		method = methodName;
	}

	public void Execute ()
	{
		target.GetType ().GetMethod (method).Invoke (target, BindingFlags.DoNotWrapExceptions, null, null, null);
	}

	/// <summary>
	/// Runs over a copy, so a delegate may remove itself from the list.
	/// </summary>
	public static void Execute (List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray ()) {
			d.Execute ();
		}
	}

	public override bool Equals (object o)
	{
		return o is EventDelegate d && d.target == target && d.method == method;
	}

	public override int GetHashCode ()
	{
		return method.GetHashCode ();
	}
}

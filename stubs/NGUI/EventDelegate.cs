// Stand-in for NGUI's EventDelegate: a callback kept as target and method name when it is a
// method of a MonoBehaviour (so a cloned object's copy calls the clone), else as the delegate.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;
	Callback callback;

	public EventDelegate(Callback call)
	{
		callback = call;
		target = call.Target as MonoBehaviour;
		if (target != null) methodName = call.Method.Name;
	}

	// Calls the method on the target (private too); a destroyed target is not called.
	public void Execute()
	{
		if ((object)target == null)
			callback();
		else if (target != null)
			target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
				null, System.Type.EmptyTypes, null).Invoke(target, null);
	}

	public static void Add(List<EventDelegate> list, Callback call)
	{
		if (!list.Exists(d => d.callback == call)) list.Add(new EventDelegate(call));
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}
}

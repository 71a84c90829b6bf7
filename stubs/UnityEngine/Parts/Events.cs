// Stand-in for Unity's UnityEngine.Events (UnityEvent, UnityAction), written for this project: persistent calls that a view can carry, plus runtime listeners on UnityEvent<T0>.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);

	// A call wired in a view: <onClick><calls><item target="path" method="Name" objectArgument="path" argument="text"/></calls></onClick>.
	// The method is looked up on the target GameObject, then on its components; with no argument given, a one-parameter
	// method gets the event's own value (a Toggle's bool, a Slider's float).
	[Serializable]
	public class PersistentCall
	{
		public GameObject target;
		public string method;
		public GameObject objectArgument;
		public string argument;

		internal void Invoke(object[] dynamicArgs)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			foreach (object o in new object[] { target }.Concat(target.GetComponents<Component>()))
				foreach (MethodInfo m in o.GetType().GetMethods(all).Where(m => m.Name == method).OrderBy(m => m.GetParameters().Length))
				{
					ParameterInfo[] ps = m.GetParameters();
					object[] args;
					if (ps.Length == 0)
						args = null;
					else if (ps.Length > 1)
						continue;
					else if (objectArgument != null)
						args = new object[] { ps[0].ParameterType == typeof(GameObject) ? objectArgument : objectArgument.GetComponent(ps[0].ParameterType) };
					else if (argument != null)
						args = new object[] { ps[0].ParameterType.IsEnum ? Enum.Parse(ps[0].ParameterType, argument) : Convert.ChangeType(argument, ps[0].ParameterType, CultureInfo.InvariantCulture) };
					else if (dynamicArgs.Length == 1 && ps[0].ParameterType.IsInstanceOfType(dynamicArgs[0]))
						args = dynamicArgs;
					else
						continue;
					try
					{
						m.Invoke(o, args);
					}
					catch (TargetInvocationException e)
					{
						ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					}
					return;
				}
			throw new MissingMethodException(target.name, method);
		}
	}

	public abstract class UnityEventBase
	{
		public List<PersistentCall> calls = new List<PersistentCall>();

		internal void InvokePersistent(params object[] args)
		{
			foreach (PersistentCall call in calls.ToArray())
				if (call.target != null)
					call.Invoke(args);
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void Invoke() { InvokePersistent(); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		// The listeners added in code; the view's wired calls stay.
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke(T0 arg0)
		{
			InvokePersistent(arg0);
			foreach (UnityAction<T0> call in listeners.ToArray())
				call(arg0);
		}
	}
}

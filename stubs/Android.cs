// Stand-in for the device's Java bridge (AndroidJavaClass, AndroidJavaObject): nothing reaches a
// device; each object keeps what was put into it, and the activity keeps what it was asked to start.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public readonly string className;

		/// <summary>What was put in: a two-argument call under its first argument, any other under the method's name.</summary>
		public readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public AndroidJavaObject (string className, params object[] args) { this.className = className; }

		public T Call<T> (string methodName, params object[] args)
		{
			Call (methodName, args);
			return (T)(object)this;
		}

		public void Call (string methodName, params object[] args)
		{
			if (args.Length == 2)
				values[(string)args[0]] = args[1];
			else
				values[methodName] = args[0];
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		/// <summary>The running activity, read by the host.</summary>
		public static readonly AndroidJavaObject currentActivity = new AndroidJavaObject ("android.app.Activity");

		public AndroidJavaClass (string className) : base (className) { }

		/// <summary>A constant gives its own name; "currentActivity" gives the activity.</summary>
		public T GetStatic<T> (string fieldName) => (T)(fieldName == "currentActivity" ? currentActivity : (object)fieldName);

		/// <summary>A new object of this class that wraps the first argument, under the method's name, with its title.</summary>
		public T CallStatic<T> (string methodName, params object[] args)
		{
			var wrapper = new AndroidJavaObject (className);
			wrapper.values[methodName] = args[0];
			wrapper.values["title"] = args[1];
			return (T)(object)wrapper;
		}
	}
}

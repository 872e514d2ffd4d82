// Stand-in for the Unity engine (UnityEngine): the Java bridge. A Java class name resolves to the .NET
// class of the same full name, and calls go through reflection; an unknown class throws, as on a
// device without the plug-in.
using System;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected Type type;
		readonly object instance;

		internal AndroidJavaObject (object instance)
		{
			this.instance = instance;
			type = instance?.GetType ();
		}

		public T Call<T> (string methodName, params object[] args) => Wrap<T> (type.GetMethod (methodName).Invoke (instance, args));

		public void Call (string methodName, params object[] args) => type.GetMethod (methodName).Invoke (instance, args);

		protected static T Wrap<T> (object result) => typeof (T) == typeof (AndroidJavaObject) ? (T)(object)new AndroidJavaObject (result) : (T)result;
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (null)
		{
			type = AppDomain.CurrentDomain.GetAssemblies ().Select (a => a.GetType (className)).FirstOrDefault (t => t != null)
				?? throw new InvalidOperationException ("java.lang.ClassNotFoundException: " + className);
		}

		public T CallStatic<T> (string methodName, params object[] args) => Wrap<T> (type.GetMethod (methodName).Invoke (null, args));
	}
}

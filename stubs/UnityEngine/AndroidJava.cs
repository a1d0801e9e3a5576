// Stand-in for the Unity engine (not Unity's code): AndroidJavaClass reaches the stand-in class of
// the same full name (stubs/Android) and calls its methods by name.
using System;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly object instance;
		internal AndroidJavaObject(object instance) { this.instance = instance; }

		public void Call(string methodName, params object[] args) { Invoke(methodName, args); }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return (ReturnType)Invoke(methodName, args); }
		object Invoke(string methodName, object[] args) { return instance.GetType().GetMethod(methodName).Invoke(instance, args); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly Type type;

		public AndroidJavaClass(string className) : base(null)
		{
			type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return (FieldType)(object)new AndroidJavaObject(type.GetField(fieldName).GetValue(null));
		}
	}
}

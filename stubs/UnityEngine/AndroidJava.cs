// Stand-in for the game engine's Java bridge. The one Java class the scripts reach is UnityPlayer,
// whose currentActivity is the host stand-in; Call invokes its method of that name.
using System;
using Android;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		object target;

		internal AndroidJavaObject(object target)
		{
			this.target = target;
		}

		public void Call(string methodName, params object[] args)
		{
			EngineLoop.Message(target, methodName, args);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			return (ReturnType)EngineLoop.Message(target, methodName, args);
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(null)
		{
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return (FieldType)(object)new AndroidJavaObject(HostActivity.current);
		}
	}
}

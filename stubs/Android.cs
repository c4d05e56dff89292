// Stand-in for Unity's Android bridge: no Java here; the current activity prints the calls made to it.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		/// <summary>Prints "Android: method(args)".</summary>
		public void Call(string methodName, params object[] args)
		{
			Console.WriteLine("Android: " + methodName + "(" + string.Join(", ", args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
		}

		/// <summary>"currentActivity" is a stand-in activity; any other field is the type's default.</summary>
		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if (fieldName == "currentActivity" && typeof(FieldType) == typeof(AndroidJavaObject))
				return (FieldType)(object)new AndroidJavaObject();
			return default(FieldType);
		}
	}
}

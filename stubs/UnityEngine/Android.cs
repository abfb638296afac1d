// Stand-in for Unity's bridge to Java on Android. A Java class is reached through the C# class of
// the same full name (its stand-in in stubs/), whose static members are called by reflection.
using System;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		internal readonly object instance;

		/// <summary>Creates an instance of the C# stand-in of the named Java class.</summary>
		public AndroidJavaObject(string _className, params object[] _args)
		{
			instance = Activator.CreateInstance(AndroidJavaClass.FindClass(_className), _args);
		}

		internal AndroidJavaObject() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		private readonly Type javaClass;

		public AndroidJavaClass(string _className)
		{
			javaClass = FindClass(_className);
		}

		internal static Type FindClass(string _className)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type type = assembly.GetType(_className);
				if (type != null)
					return type;
			}
			throw new Exception("java.lang.ClassNotFoundException: " + _className);
		}

		public void CallStatic(string _methodName, params object[] _args) { Call(_methodName, _args); }

		public T CallStatic<T>(string _methodName, params object[] _args) { return (T)Call(_methodName, _args); }

		public T GetStatic<T>(string _fieldName)
		{
			FieldInfo field = javaClass.GetField(_fieldName, BindingFlags.Public | BindingFlags.Static);
			if (field == null)
				throw new Exception("java.lang.NoSuchFieldError: " + _fieldName);
			return (T)field.GetValue(null);
		}

		private object Call(string _methodName, object[] _args)
		{
			Type[] types = Array.ConvertAll(_args, a => a == null ? typeof(object) : a.GetType());
			MethodInfo method = javaClass.GetMethod(_methodName, BindingFlags.Public | BindingFlags.Static, null, types, null);
			if (method == null)
				throw new Exception("java.lang.NoSuchMethodError: " + _methodName);
			return method.Invoke(null, _args);
		}
	}

	public static class AndroidJNI
	{
		public static int AttachCurrentThread() { return 0; }
	}
}

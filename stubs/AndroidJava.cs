// Stand-in for the device's Java bridge (AndroidJavaClass / AndroidJavaObject): it answers the
// installed-package query (UnityPlayer.currentActivity -> getPackageManager ->
// getInstalledPackages(0) -> size / get(i) -> packageName) from the env variable ANDROID_PACKAGES
// (a comma list; no packages when unset).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string kind;
		readonly object value;

		internal AndroidJavaObject(string kind, object value)
		{
			this.kind = kind;
			this.value = value;
		}

		/// <summary>
		/// Only the four calls of the package query are answered; any other method throws
		/// InvalidOperationException here, where Unity calls the Java method on the device.
		/// </summary>
		public T Call<T>(string methodName, params object[] args)
		{
			object r;
			if (kind == "activity" && methodName == "getPackageManager") r = new AndroidJavaObject("packageManager", null);
			else if (kind == "packageManager" && methodName == "getInstalledPackages") r = new AndroidJavaObject("list", InstalledPackages());
			else if (kind == "list" && methodName == "size") r = ((List<string>)value).Count;
			else if (kind == "list" && methodName == "get") r = new AndroidJavaObject("packageInfo", ((List<string>)value)[Convert.ToInt32(args[0])]);
			else throw new InvalidOperationException("device stand-in: no method " + methodName + " on " + kind);
			return (T)r;
		}

		public T Get<T>(string fieldName)
		{
			if (kind == "packageInfo" && fieldName == "packageName") return (T)value;
			throw new InvalidOperationException("device stand-in: no field " + fieldName + " on " + kind);
		}

		internal T GetStaticField<T>(string fieldName)
		{
			if (kind == "class:com.unity3d.player.UnityPlayer" && fieldName == "currentActivity") return (T)(object)new AndroidJavaObject("activity", null);
			throw new InvalidOperationException("device stand-in: no static field " + fieldName + " on " + kind);
		}

		static List<string> InstalledPackages()
		{
			List<string> list = new List<string>();
			string env = Environment.GetEnvironmentVariable("ANDROID_PACKAGES");
			if (env != null)
				foreach (string p in env.Split(','))
					if (p.Trim().Length > 0) list.Add(p.Trim());
			return list;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base("class:" + className, null)
		{
		}

		public T GetStatic<T>(string fieldName)
		{
			return GetStaticField<T>(fieldName);
		}
	}
}

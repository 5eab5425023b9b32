// Stand-in for the host Android activity that runs the app: it prints each call it gets from the
// scripts and keeps it in calls; photos go into the folder named by PHOTO_DIR.
using System;
using System.Collections.Generic;
using System.IO;

namespace Android
{
	public class HostActivity
	{
		public static HostActivity current = new HostActivity();
		public List<string> calls = new List<string>();

		public string getPath(string unused)
		{
			string folder = Environment.GetEnvironmentVariable("PHOTO_DIR") ?? ".";
			string path;
			int n = 0;
			do {
				path = Path.Combine(folder, ++n + ".jpg");
			} while (File.Exists(path));
			return path;
		}

		public void notifyPhotos(string path)
		{
			Record("notifyPhotos", path);
		}

		public void getUnityTargetShare(string path)
		{
			Record("getUnityTargetShare", path);
		}

		public void getMessageFromUnity3d(int orderId, string msg)
		{
			Record("getMessageFromUnity3d", orderId, msg);
		}

		public void unityInitialize(string unused)
		{
			Record("unityInitialize", unused);
		}

		void Record(params object[] call)
		{
			string line = string.Join(" ", call);
			calls.Add(line);
			Console.WriteLine("host: " + line);
		}
	}
}

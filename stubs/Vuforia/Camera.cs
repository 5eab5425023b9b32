// Stand-in for the AR SDK's behaviour, camera and trackers: there is no camera; each call prints
// one line of what it did.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Vuforia
{
	public abstract class VuforiaAbstractBehaviour : MonoBehaviour
	{
		Action initialized, started;
		Action<bool> paused;
		bool running;

		public void RegisterVuforiaInitializedCallback(Action callback) { initialized += callback; }
		public void UnregisterVuforiaInitializedCallback(Action callback) { initialized -= callback; }
		public void RegisterVuforiaStartedCallback(Action callback) { started += callback; }
		public void UnregisterVuforiaStartedCallback(Action callback) { started -= callback; }
		public void RegisterOnPauseCallback(Action<bool> callback) { paused += callback; }
		public void UnregisterOnPauseCallback(Action<bool> callback) { paused -= callback; }

		// The first Update comes after every Start of the scene.
		void Update()
		{
			if (running) {
				return;
			}
			running = true;
			initialized?.Invoke();
			TrackerManager.Instance.SetUp();
			CameraDevice.Instance.Start();
			started?.Invoke();
		}

		public void OnApplicationPause(bool pause)
		{
			paused?.Invoke(pause);
		}
	}

	public class VuforiaBehaviour : VuforiaAbstractBehaviour
	{
		public static VuforiaBehaviour Instance;

		void Awake()
		{
			Instance = this;
		}
	}

	public class CameraDevice
	{
		public enum CameraDirection { CAMERA_DEFAULT }
		public enum FocusMode { FOCUS_MODE_CONTINUOUSAUTO }

		public static CameraDevice Instance = new CameraDevice();

		public void Init(CameraDirection direction) { Console.WriteLine("camera: Init " + direction); }
		public void Start() { Console.WriteLine("camera: Start"); }
		public void Stop() { Console.WriteLine("camera: Stop"); }
		public void Deinit() { Console.WriteLine("camera: Deinit"); }
		public void SetFocusMode(FocusMode mode) { Console.WriteLine("camera: SetFocusMode " + mode); }
	}

	public abstract class Tracker
	{
		public void Start() { Console.WriteLine("tracker: " + GetType().Name + " Start"); }
		public void Stop() { Console.WriteLine("tracker: " + GetType().Name + " Stop"); }
	}

	public class ObjectTracker : Tracker
	{
	}

	public class TextTracker : Tracker
	{
	}

	public class MarkerTracker : Tracker
	{
	}

	public class TrackerManager
	{
		public static TrackerManager Instance = new TrackerManager();
		List<Tracker> trackers = new List<Tracker>();

		// The scene has image and word targets, so only their trackers are set up.
		internal void SetUp()
		{
			trackers = new List<Tracker> { new ObjectTracker(), new TextTracker() };
		}

		public T GetTracker<T>() where T : Tracker
		{
			return trackers.OfType<T>().FirstOrDefault();
		}
	}
}

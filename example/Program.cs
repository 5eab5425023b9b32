// The start: loads the AR scene or the model scene as the engine would, then plays the camera's,
// the touch screen's and the host's part from commands on standard input, one a line.
using System;
using System.Linq;
using Android;
using UnityEngine;
using Vuforia;

public static class Program
{
	public static void Main(string[] args)
	{
		Load(args);
		string line;
		while ((line = Console.ReadLine()) != null) {
			try {
				Command(line);
			} catch (Exception e) {
				Console.WriteLine("error: " + e.GetBaseException().Message);
			}
		}
	}

	// "ar", "ar offscreen" or "model"; the scene's first frame runs at once.
	public static void Load(params string[] args)
	{
		EngineLoop.Load();
		HostActivity.current = new HostActivity();
		CALLEMEXOffScreenGlobal.noSceneGUI = false;
		CALLEMEXOffScreenGlobal.offScreenManageGlobal = null;
		if (args.FirstOrDefault() == "model") {
			GameObject robot = Make("Robot", null);
			robot.AddComponent<Animation>();
			robot.AddComponent<Renderer>();
			robot.AddComponent<CALLEMEXMyRotate>();
			Make("Controls", null).AddComponent<CALLEMEXNoSceneControl>();
			CALLEMEXNoSceneControl.GetPath("Robot");
		} else {
			GameObject arCamera = Make("ARCamera", null);
			arCamera.AddComponent<VuforiaBehaviour>();
			arCamera.AddComponent<CALLEMEXConfig>().offScreen = args.Contains("offscreen");
			arCamera.AddComponent<CALLEMEXFocusMode>();
			GameObject emptyParent = Make("EmptyParent", null);
			ImageTarget("Cat", CALLEMEXTrackableEventHandler.SCENEMODE.SCENE, emptyParent);
			ImageTarget("Dog", CALLEMEXTrackableEventHandler.SCENEMODE.NOSCENE, emptyParent);
			GameObject word = Make("Hello", null);
			word.AddComponent<WordBehaviour>();
			word.AddComponent<WireframeTrackableEventHandler>();
			GameObject text = Make("HelloText", word);
			text.AddComponent<Renderer>();
			text.AddComponent<Collider>();
			text.AddComponent<WireframeBehaviour>();
		}
		EngineLoop.Frame();
	}

	static GameObject Make(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent?.transform;
		return go;
	}

	public static void ImageTarget(string name, CALLEMEXTrackableEventHandler.SCENEMODE mode, GameObject emptyParent)
	{
		GameObject target = Make(name, null);
		target.AddComponent<TrackableBehaviour>();
		GameObject model = Make(name + "Model", target);
		CALLEMEXOffScreenManage manage = model.AddComponent<CALLEMEXOffScreenManage>();
		manage.mode = mode;
		manage.emptyParent = emptyParent;
		manage.mySource = model.AddComponent<AudioSource>();
		manage.myClip = new AudioClip();
		model.AddComponent<Animation>();
		model.AddComponent<Renderer>();
		model.AddComponent<Collider>();
		model.AddComponent<CALLEMEXMyRotate>();
		target.AddComponent<CALLEMEXTrackableEventHandler>().offScreenManage = manage;
	}

	// Applies one command, then runs one frame (frame N runs N; show runs none).
	public static void Command(string line)
	{
		string[] words = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		switch (words.FirstOrDefault()) {
			case "status":
				GameObject.Find(words[1]).GetComponent<TrackableBehaviour>().ReportStatus(Enum.Parse<TrackableBehaviour.Status>(words[2]));
				break;
			case "tap":
				Input.tap = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
				break;
			case "key":
				Input.keys.Add(Enum.Parse<KeyCode>(words[1]));
				break;
			case "drag":
				Input.touches.Add(new Touch { tapCount = 1, phase = TouchPhase.Moved, deltaPosition = new Vector2(float.Parse(words[1]), float.Parse(words[2])) });
				break;
			case "pinch":
				Pinch(float.Parse(words[1]), TouchPhase.Began);
				EngineLoop.Frame();
				Pinch(float.Parse(words[2]), TouchPhase.Moved);
				break;
			case "pause":
			case "resume":
				VuforiaBehaviour.Instance?.OnApplicationPause(words[0] == "pause");
				break;
			case "send":
				GameObject.Find(words[1]).SendMessage(words[2], words.ElementAtOrDefault(3));
				break;
			case "frame":
				frames = int.Parse(words[1]);
				break;
			case "show":
				Show();
				return;
			default:
				Console.WriteLine("commands: status TARGET STATUS, tap X Y, key Escape|Home, drag DX DY, pinch FROM TO, pause, resume, send OBJECT METHOD [TEXT], frame N, show");
				return;
		}
		for (int i = 0; i < frames; i++) {
			EngineLoop.Frame();
		}
	}

	static void Pinch(float apart, TouchPhase secondPhase)
	{
		Input.touches.Add(new Touch { tapCount = 1, phase = TouchPhase.Moved, position = new Vector2((Screen.width - apart) / 2, Screen.height / 2) });
		Input.touches.Add(new Touch { tapCount = 1, phase = secondPhase, position = new Vector2((Screen.width + apart) / 2, Screen.height / 2) });
	}

	static void Show()
	{
		foreach (GameObject go in GameObject.all) {
			Transform t = go.transform;
			string line = string.Format("{0}: parent {1}, position {2} (world {3}), rotation {4}, scale {5}", go.name, t.parent ? t.parent.name : "-", t.localPosition, t.position, t.rotation, t.localScale);
			foreach (Renderer renderer in go.GetComponents<Renderer>()) {
				line += renderer.enabled ? ", shown" : ", hidden";
			}
			foreach (Animation animation in go.GetComponents<Animation>()) {
				line += animation.isPlaying ? ", animation playing" : ", animation stopped";
			}
			foreach (AudioSource audio in go.GetComponents<AudioSource>()) {
				line += audio.isPlaying ? ", audio playing" : ", audio stopped";
			}
			Console.WriteLine(line);
		}
		Console.WriteLine("buttons: " + string.Join(", ", GUI.drawn));
	}
}

using System;
using System.IO;
using System.Linq;
using Android;
using UnityEngine;
using Vuforia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads a scene as the start does and feeds it the start's commands.
public class SceneTests
{
	StringWriter output = new StringWriter();

	public SceneTests()
	{
		Console.SetOut(output);
	}

	static void Run(string scene, params string[] commands)
	{
		Program.Load(scene.Split(' '));
		foreach (string command in commands) {
			Program.Command(command);
		}
	}

	static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	// Shown, animation playing, audio playing.
	static string State(string model)
	{
		GameObject go = Find(model);
		return string.Join(" ", go.GetComponent<Renderer>().enabled, go.GetComponent<Collider>().enabled, go.GetComponent<Animation>().isPlaying, go.GetComponent<AudioSource>().isPlaying);
	}

	string[] Printed(params string[] prefixes)
	{
		return output.ToString().Split('\n').Where(l => prefixes.Any(l.StartsWith)).ToArray();
	}

	[Fact]
	public void FoundRestoresThePoseShowsAndPlays()
	{
		Run("ar", "drag 10 0", "pinch 100 150", "status Cat TRACKED");
		Transform model = Find("CatModel").transform;
		Assert.Equal("Cat", model.parent.name);
		Assert.Equal(Quaternion.identity.ToString(), model.rotation.ToString());
		Assert.Equal(new Vector3(1f, 1f, 1f), model.localScale);
		Assert.Equal("True True True True", State("CatModel"));
		Assert.Equal(WrapMode.Loop, Find("CatModel").GetComponent<Animation>().wrapMode);
	}

	[Fact]
	public void LostHidesAtStartAndStopsAfterASighting()
	{
		Run("ar");
		Assert.Equal("False False False False", State("CatModel"));
		Run("ar", "status Cat DETECTED", "status Cat NOT_FOUND");
		Assert.Equal("False False False False", State("CatModel"));
	}

	[Fact]
	public void OffScreenKeepsTheLostModelPlayingUnderEmptyParent()
	{
		Run("ar offscreen", "status Cat TRACKED", "pinch 100 150", "status Cat NOT_FOUND");
		Transform model = Find("CatModel").transform;
		Assert.Equal("EmptyParent", model.parent.name);
		Assert.Equal(new Vector3(200f, 200f, 100f), model.parent.position);
		Assert.Equal(new Vector3(-0.25f, 0f, -0.25f), model.localPosition);
		Assert.Equal(Quaternion.Euler(315f, 90f, 90f).ToString(), model.rotation.ToString());
		Assert.Equal(new Vector3(1f, 1f, 1f), model.localScale);
		Assert.Equal("True True True True", State("CatModel"));
		Assert.Equal(new[] { "tracker: TextTracker Stop", "tracker: ObjectTracker Stop", "tracker: TextTracker Start", "tracker: ObjectTracker Start" }, Printed("tracker"));
	}

	[Fact]
	public void ARepeatedLossDoesNothing()
	{
		Run("ar offscreen", "status Cat TRACKED", "status Cat NOT_FOUND", "status Cat NOT_FOUND");
		Assert.Equal("EmptyParent", Find("CatModel").transform.parent.name);
		Assert.Equal("True True True True", State("CatModel"));
		Assert.Equal(4, Printed("tracker").Length);
	}

	[Fact]
	public void WithoutConfigOffScreenStaysOff()
	{
		EngineLoop.Load();
		CALLEMEXOffScreenGlobal.offScreenManageGlobal = null;
		new GameObject("ARCamera");
		Program.ImageTarget("Cat", CALLEMEXTrackableEventHandler.SCENEMODE.SCENE, new GameObject("EmptyParent"));
		EngineLoop.Frame();
		Program.Command("status Cat TRACKED");
		Program.Command("status Cat NOT_FOUND");
		Assert.Equal("Cat", Find("CatModel").transform.parent.name);
		Assert.Equal("False False False False", State("CatModel"));
	}

	[Fact]
	public void ANewTargetReturnsTheLiveModelToItsOwnTarget()
	{
		Run("ar offscreen", "status Cat TRACKED", "status Cat NOT_FOUND", "status Dog TRACKED");
		Assert.Equal("Cat", Find("CatModel").transform.parent.name);
		Assert.Equal("False False False False", State("CatModel"));
		Assert.Equal("Dog", Find("DogModel").transform.parent.name);
		Assert.True(Find("DogModel").GetComponent<Renderer>().enabled);
		Run("ar offscreen", "status Cat TRACKED", "status Dog TRACKED", "status Cat NOT_FOUND");
		Assert.Equal("Cat", Find("CatModel").transform.parent.name);
		Program.Command("status Cat TRACKED");
		Assert.False(Find("DogModel").GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void SceneLessModeDrawsWalkAndStop()
	{
		Run("ar", "status Dog TRACKED");
		Assert.Equal("True True False False", State("DogModel"));
		Assert.Equal(4, GUI.drawn.Count);
		Program.Command("tap 900 1600");
		Assert.Equal("True True True True", State("DogModel"));
		Program.Command("tap 900 1800");
		Assert.Equal("True True False False", State("DogModel"));
		Program.Command("status Dog NOT_FOUND");
		Assert.Equal(2, GUI.drawn.Count);
	}

	[Fact]
	public void PhotoWritesAScreenSizedJpegAndNotifiesTheHost()
	{
		string folder = Directory.CreateTempSubdirectory().FullName;
		Environment.SetEnvironmentVariable("PHOTO_DIR", folder);
		Run("ar", "tap 990 70", "frame 1");
		Assert.Empty(GUI.drawn);
		string path = Path.Combine(folder, "1.jpg");
		Assert.Equal("notifyPhotos " + path, HostActivity.current.calls.Last());
		byte[] jpeg = File.ReadAllBytes(path);
		int frame = Enumerable.Range(0, jpeg.Length - 1).First(i => jpeg[i] == 0xFF && jpeg[i + 1] == 0xC0);
		Assert.Equal(new byte[] { 0xFF, 0xD8 }, jpeg.Take(2));
		Assert.Equal(1920, jpeg[frame + 5] << 8 | jpeg[frame + 6]);
		Assert.Equal(1080, jpeg[frame + 7] << 8 | jpeg[frame + 8]);
		Program.Command("frame 1");
		Assert.Equal(2, GUI.drawn.Count);
	}

	[Fact]
	public void ShareHandsThePhotoToTheHost()
	{
		Environment.SetEnvironmentVariable("PHOTO_DIR", Directory.CreateTempSubdirectory().FullName);
		Run("ar", "tap 70 70", "frame 1");
		string call = HostActivity.current.calls.Last();
		Assert.StartsWith("getUnityTargetShare ", call);
		Assert.True(File.Exists(call.Substring("getUnityTargetShare ".Length)));
		Program.Command("frame 1");
		Assert.Equal(2, GUI.drawn.Count);
	}

	[Fact]
	public void BackAndHomeSendQuitAFrameLater()
	{
		foreach (string key in new[] { "Escape", "Home" }) {
			Run("ar", "key " + key);
			Assert.DoesNotContain("getMessageFromUnity3d 1 quit", HostActivity.current.calls);
			Program.Command("frame 1");
			Assert.Contains("getMessageFromUnity3d 1 quit", HostActivity.current.calls);
		}
	}

	[Fact]
	public void StartUpInitialisesTheCameraAndKeepsAutofocus()
	{
		Run("ar", "pause", "resume");
		Assert.Equal(new[] { "host: unityInitialize ", "camera: Init CAMERA_DEFAULT", "camera: Start", "camera: SetFocusMode FOCUS_MODE_CONTINUOUSAUTO", "camera: SetFocusMode FOCUS_MODE_CONTINUOUSAUTO" }, Printed("host", "camera"));
		Program.Command("send ARCamera UnBind");
		Program.Command("resume");
		Assert.Equal(2, Printed("camera: SetFocusMode").Length);
	}

	[Fact]
	public void TheHostClosesAndOpensTheCamera()
	{
		Run("ar");
		output.GetStringBuilder().Clear();
		Program.Command("send ARCamera CloseCameraDevice");
		Program.Command("send ARCamera OpenCameraDevice back again");
		Assert.Equal("camera: Stop\ncamera: Deinit\ncamera: Start\nback again\n", output.ToString().Replace("\r", ""));
	}

	[Fact]
	public void DragTurnsAndPinchScalesWithinItsRules()
	{
		Run("model", "drag 10 0", "pinch 100 150");
		Transform robot = Find("Robot").transform;
		Assert.Equal(Quaternion.Euler(0f, -10f, 0f).ToString(), robot.rotation.ToString());
		Assert.Equal(new Vector3(1.5f, 1.5f, 1.5f), robot.localScale);
		Run("model", "pinch 100 30");
		Assert.Equal(new Vector3(1f, 1f, 1f), Find("Robot").transform.localScale);
		Input.touches.Add(new Touch { tapCount = 2, deltaPosition = new Vector2(10f, 0f) });
		Program.Command("frame 1");
		Assert.Equal(Quaternion.identity.ToString(), Find("Robot").transform.rotation.ToString());
	}

	[Fact]
	public void ModelSceneWalksAndStops()
	{
		Run("model", "tap 900 1600");
		Animation animation = Find("Robot").GetComponent<Animation>();
		Assert.True(animation.isPlaying);
		Assert.Equal(WrapMode.Loop, animation.wrapMode);
		Program.Command("tap 900 1800");
		Assert.False(animation.isPlaying);
	}

	[Fact]
	public void WordTargetTurnsItsTextOnAndOff()
	{
		Run("ar", "status Hello DETECTED");
		GameObject text = Find("HelloText");
		Assert.True(text.GetComponent<Renderer>().enabled && text.GetComponent<Collider>().enabled && text.GetComponent<WireframeBehaviour>().enabled);
		Program.Command("status Hello NOT_FOUND");
		Assert.False(text.GetComponent<Renderer>().enabled || text.GetComponent<Collider>().enabled || text.GetComponent<WireframeBehaviour>().enabled);
		Assert.Equal(new[] { "Trackable Hello lost", "Trackable Hello found", "Trackable Hello lost" }, Printed("Trackable"));
	}

	[Fact]
	public void ExtendedTrackingIsFoundForModelsButLostForWords()
	{
		Run("ar", "status Hello TRACKED", "status Hello EXTENDED_TRACKED", "status Cat EXTENDED_TRACKED");
		Assert.False(Find("HelloText").GetComponent<Renderer>().enabled);
		Assert.True(Find("CatModel").GetComponent<Renderer>().enabled);
	}
}

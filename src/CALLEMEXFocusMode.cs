/*
 * Draws the AR screen's IMGUI controls and connects them to the Android host activity and to the
 * Vuforia camera. Clicking share or photo sets a pressed flag plus the one-shot anti_shake flag.
 * The next OnGUI pass then starts a coroutine that reads the rendered frame, writes a JPEG to a
 * path the activity returns, and passes that path back to the activity. The pressed flag is
 * cleared at the end, and the buttons stay hidden while it is set. Start calls Bind, which hooks
 * Vuforia's init, start and pause callbacks to initialize the camera and keep continuous autofocus
 * on, and back or Home sends a quit message to the activity.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using Vuforia;
using System;

public class CALLEMEXFocusMode : MonoBehaviour
{
	/// <summary>
	/// Ratio of the real screen to the 720x1280 design size, set in Awake; every button rect and
	/// the font size are multiplied by it.
	/// </summary>
	private float m_fScaleWidth ;			// 界面上的缩放比率
	private float m_fScaleHeight ;		// 界面上的缩放比率
	private float m_fScreenWidth=720;		// 实际设计的界面宽度
	private float m_fScreenHeight=1280;
	private GUIStyle myButtonStyle;	//自定义按钮样式

	/// <summary>
	/// Set when the photo or share button is clicked and cleared only at the end of its coroutine;
	/// while either is true the buttons are not drawn.
	/// </summary>
	private bool  shotPressed;		//截图按钮状态
	private bool  sharePressed;		//分享按钮状态
	/// <summary>
	/// One-shot guard: OnGUI runs several times per frame, once per GUI event, so this is cleared
	/// the first time a coroutine starts to keep the same press from starting another.
	/// </summary>
	private bool anti_shake;

	void Awake()
	{
		// Float division because the design sizes are floats; e.g. a 1080x1920 screen gives 1.5
		// for both, so a 100x80 design button becomes 150x120 px.
		m_fScaleWidth =  Screen.width/m_fScreenWidth;
		m_fScaleHeight =  Screen.height/m_fScreenHeight;
	}

	// Use this for initialization
	void Start ()
	{
		Debug.Log("focus mode");

		Bind();
		shotPressed=false;
		sharePressed=false;
		anti_shake = false;
	}


	void TrigerFocus(){
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Unity reports the Android back key as KeyCode.Escape; the quit message reaches the
		// activity a frame later through sendOrderToAndroid.
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home)){
			StartCoroutine(sendOrderToAndroid(CALLEMEXOffScreenGlobal.MESSAGE_QUIT,"quit"));
		}
	}

	void OnGUI(){
			if(!shotPressed && !sharePressed){
				// The style is rebuilt on every call because GUI.skin can only be used inside
				// OnGUI; the font is 22 at design size, e.g. 33 at scale 1.5.
				myButtonStyle = new GUIStyle(GUI.skin.button);
				myButtonStyle.fontSize = Mathf.RoundToInt(22f*m_fScaleWidth);

				if (GUI.Button(new Rect(10,10,100*m_fScaleWidth,80*m_fScaleHeight), "分享",myButtonStyle)){
					sharePressed=true;
					anti_shake = true;
				}
				
				//截图按钮
				if (GUI.Button(new Rect(Screen.width-10-100*m_fScaleWidth,10,100*m_fScaleWidth,80*m_fScaleHeight), "拍照",myButtonStyle)){
					shotPressed=true;
					anti_shake = true;
				}

				// RepeatButton reports true on every OnGUI pass while held, so play or stop is
				// called repeatedly; play does not restart audio that is already playing.
				if(CALLEMEXOffScreenGlobal.noSceneGUI){
					if (GUI.RepeatButton(new Rect(Screen.width-10-150*m_fScaleWidth,Screen.height-10-240*m_fScaleHeight,100*m_fScaleWidth,80*m_fScaleHeight),"行走",myButtonStyle)){
						CALLEMEXOffScreenGlobal.offScreenManageGlobal.play();

					}
					if (GUI.RepeatButton(new Rect(Screen.width-10-150*m_fScaleWidth,Screen.height-10-80*m_fScaleHeight,100*m_fScaleWidth,80*m_fScaleHeight),"停止",myButtonStyle)){
						CALLEMEXOffScreenGlobal.offScreenManageGlobal.stop();

					}
				}
			}else{
				// Runs on the first OnGUI pass after the click, when the buttons are already no
				// longer drawn, so the captured frame shows no controls.
				if(shotPressed && anti_shake){
					anti_shake = false;
					StartCoroutine(ScreenShot());
				}

				if(sharePressed && anti_shake){
					anti_shake = false;
					StartCoroutine(ScreenShare());
					
				}
			}
	}
	/** 截屏，并保存图片 */
	IEnumerator ScreenShot()
	{
		Debug.Log("StartRecognition");
		
		// ReadPixels copies from the current render target, so waiting for the end of the frame
		// lets the whole frame, GUI included, finish rendering first.
		yield return new WaitForEndOfFrame();
		Rect rect = new Rect(0,0,Screen.width,Screen.height);
		var screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24,false);
		screenShot.ReadPixels(rect, 0, 0);
		screenShot.Apply();
		
		byte[] bytes = screenShot.EncodeToJPG();
		// A new texture is allocated for each capture, so it is destroyed as soon as its JPEG
		// bytes are taken.
		Destroy(screenShot);
		//保存到sd卡
		string path="";
		// The save location comes from the host activity's getPath method. The bytes are written
		// there, and the path is then passed to notifyPhotos.
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")){
				path=jo.Call<String>("getPath", string.Empty);
			}
		}
		File.WriteAllBytes(path, bytes);
		// Clearing the flag here lets the buttons reappear from the next OnGUI pass.
		shotPressed=false;

		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")){
				jo.Call("notifyPhotos",path);
			}
		}

		Debug.Log(string.Format("截屏了一张图片: {0}", path));
	}

	/** 	调用分享	*/
	IEnumerator ScreenShare()
	{
		// Same capture and save steps as ScreenShot; only the final activity call differs, and
		// sharePressed is cleared after the share request rather than before it.
		yield return new WaitForEndOfFrame();
		Rect rect = new Rect(0,0,Screen.width,Screen.height);
		var screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24,false);
		screenShot.ReadPixels(rect, 0, 0);
		screenShot.Apply();
		
		byte[] bytes = screenShot.EncodeToJPG();
		Destroy(screenShot);
		
		
		string path="";
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")){
				path=jo.Call<String>("getPath", string.Empty);
			}
		}
		File.WriteAllBytes(path, bytes);
		
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")){
				jo.Call("getUnityTargetShare",path);
			}
		}
		sharePressed=false;
		
		Debug.Log(string.Format("截屏了一张图片: {0}", path));
	}

	/** 向Android发送命令 */
	IEnumerator sendOrderToAndroid(int orderId, string msg){

		// Waits one frame before calling into the activity, e.g. with MESSAGE_QUIT (1) and "quit"
		// from Update.
		yield return null;
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")){
				jo.Call("getMessageFromUnity3d",orderId,msg);
			}
		}
	}

	//绑定事件
	public void Bind(){
		// Nothing is registered when no VuforiaBehaviour instance exists; UnBind passes the same
		// three methods so these registrations can be removed.
		VuforiaAbstractBehaviour vba = VuforiaBehaviour.Instance;
		
		if (vba){
			vba.RegisterVuforiaInitializedCallback(OnVuforiaInitialized);
			vba.RegisterVuforiaStartedCallback(EnableContinuousAutoFocus);		
			vba.RegisterOnPauseCallback(OnPause);	
		}
	}
	
	public void UnBind(){
		VuforiaAbstractBehaviour vba = VuforiaBehaviour.Instance;
		if(vba){
			vba.UnregisterVuforiaInitializedCallback(OnVuforiaInitialized);
			vba.UnregisterVuforiaStartedCallback(EnableContinuousAutoFocus);	
			vba.UnregisterOnPauseCallback(OnPause);	
		}
	}

	/** 	关闭camera	*/
	public void CloseCameraDevice(){
		// Stop comes before Deinit, the reverse of the Init in OnVuforiaInitialized followed by
		// the Start in OpenCameraDevice.
		CameraDevice.Instance.Stop();
		CameraDevice.Instance.Deinit();
	}

	/**	开启camera	*/
	public void OpenCameraDevice(string str){
		CameraDevice.Instance.Start();

		Debug.Log(str);
	}
	
	private void EnableContinuousAutoFocus(){
		Debug.Log("VuforiaStartedCallback");
		// Runs once Vuforia has started; OnPause reapplies the same mode on each resume.
		CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
	}
	
	private void OnPause(bool pause){
		if(!pause){
			CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
		}
	}
	
	private void OnVuforiaInitialized(){
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")){
				// The activity is told first, and the default camera is initialized after it.
				jo.Call("unityInitialize",string.Empty);
			}
		}
		CameraDevice.Instance.Init(CameraDevice.CameraDirection.CAMERA_DEFAULT);
		Debug.Log("VuforiaInitializedCallback");
		
	}
	
	
	private void stopTracker(){
		// Each tracker type is checked because GetTracker returns null for a tracker that has not
		// been initialized.
		if(TrackerManager.Instance.GetTracker<MarkerTracker>()!=null){
			TrackerManager.Instance.GetTracker<MarkerTracker>().Stop();
		}
		if(TrackerManager.Instance.GetTracker<TextTracker>()!=null){
			TrackerManager.Instance.GetTracker<TextTracker>().Stop();
		}
		if(TrackerManager.Instance.GetTracker<ObjectTracker>()!=null){
			TrackerManager.Instance.GetTracker<ObjectTracker>().Stop();
		}
	}
	
	/// <summary>
	/// Mirror of stopTracker, starting the same three tracker types where present.
	/// </summary>
	private void startTracker(){
		if(TrackerManager.Instance.GetTracker<MarkerTracker>()!=null){
			TrackerManager.Instance.GetTracker<MarkerTracker>().Start();
		}
		if(TrackerManager.Instance.GetTracker<TextTracker>()!=null){
			TrackerManager.Instance.GetTracker<TextTracker>().Start();
		}
		if(TrackerManager.Instance.GetTracker<ObjectTracker>()!=null){
			TrackerManager.Instance.GetTracker<ObjectTracker>().Start();
		}
	}



}

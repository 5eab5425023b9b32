/*
 * Shows walk and stop buttons that loop or stop the Animation on an object looked up by the name
 * stored through the static GetPath.
 */
using UnityEngine;

public class CALLEMEXNoSceneControl : MonoBehaviour
{
	/// <summary>
	/// Static, so one value is shared by all instances; GameObject.Find resolves it again on every
	/// button event instead of caching the result.
	/// </summary>
	private static string path;
	private float m_fScaleWidth ;			// 界面上的缩放比率
	private float m_fScaleHeight ;		// 界面上的缩放比率ui
	private float m_fScreenWidth=720;		// 实际设计的界面宽度
	private float m_fScreenHeight=1280;
	private GameObject  gObject;


	public static void GetPath(string path1){
		path=path1;
	}

	void Awake()
	{
		m_fScaleWidth =  Screen.width/m_fScreenWidth;
		m_fScaleHeight =  Screen.height/m_fScreenHeight;
	}
	
	void OnGUI(){
		GUIStyle myButtonStyle=new GUIStyle(GUI.skin.button);
		myButtonStyle.fontSize = Mathf.RoundToInt(22f*m_fScaleWidth);

		if (GUI.RepeatButton(new Rect(Screen.width-10-150*m_fScaleWidth,Screen.height-10-240*m_fScaleHeight,100*m_fScaleWidth,80*m_fScaleHeight),"行走",myButtonStyle)){
			RandomAction();
		}
		if (GUI.RepeatButton(new Rect(Screen.width-10-150*m_fScaleWidth,Screen.height-10-80*m_fScaleHeight,100*m_fScaleWidth,80*m_fScaleHeight),"停止",myButtonStyle)){
			RandomActionStop();
		}
	}

	void RandomAction(){
		gObject=GameObject.Find(path);
		Animation anim=gObject.GetComponent<Animation>();
		if(anim!=null){
			anim.wrapMode=WrapMode.Loop;
			// StopAll halts any other playing clip first, and Loop keeps the default clip
			// repeating until RandomActionStop runs.
			anim.Play(PlayMode.StopAll);
		}
	}
	
	void RandomActionStop(){
		gObject=GameObject.Find(path);
		Animation anim=gObject.GetComponent<Animation>();
		if(anim!=null){
			anim.Stop();
		}
	}


}

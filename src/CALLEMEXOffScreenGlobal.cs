/*
 * Static state read by CALLEMEXFocusMode: the quit message id, the walk/stop button switch, and
 * the target of those buttons.
 */
using UnityEngine;


public class CALLEMEXOffScreenGlobal : MonoBehaviour{

	//外界和AR进行交互的变量
	public const int MESSAGE_QUIT = 1;

	public static bool noSceneGUI =false;   //是否是非AR加载展示3D单模型的场景

	public static CALLEMEXOffScreenManage offScreenManageGlobal=null;
	
}

/*
 * Controls one displayed model. play and stop drive its audio source and each Animation component
 * on this object. show and hide toggle every renderer and collider under its parent, so the whole
 * parent subtree appears or disappears together. The parent and a stored target parent can be read
 * and changed, and OffScreenTransform holds a position, rotation and scale set in the Inspector.
 */
using UnityEngine;

public class CALLEMEXOffScreenManage : MonoBehaviour
{
	public CALLEMEXTrackableEventHandler.SCENEMODE mode;
	public AudioClip myClip;
	public AudioSource mySource;
	public GameObject emptyParent;
	private GameObject targetParent;
	public OffScreenTransform offScreenTranform;

	public GameObject getParent(){
		return transform.parent.gameObject;
	}

	public GameObject getEmptyParent(){
		return emptyParent;
	}

	public void setParent(GameObject go){
		transform.parent = go.transform;
	}

	public void setTargetParent(GameObject go){
		targetParent = go;
	}

	public GameObject getTargetParent(){
		return targetParent;
	}

	//播放动画和声音
	public void play(){
		GameObject go = gameObject;
		if(go!=null){
			// Audio plays only when both the source and the clip are set, and is not restarted
			// while it plays; stop needs only the source.
			if(mySource!=null && myClip!=null && !mySource.isPlaying){
				mySource.clip = myClip;
				mySource.GetComponent<AudioSource>().Play();
			}
			Animation[] anims = go.GetComponents<Animation>();
			foreach(Animation anim in anims){
				if(anim!=null){
					// Loop keeps each clip repeating until stop is called; GetComponents looks
					// only at this object, not its children.
					anim.wrapMode = WrapMode.Loop;
					anim.Play();
				}
			}
		}
	}

	//停止动画和声音
	public void stop(){
		GameObject go = gameObject;
		if(go!=null){
			if(mySource!=null){
				// Stops the source whatever clip it currently holds.
				mySource.GetComponent<AudioSource>().Stop();
			}
			Animation[] anims = go.GetComponents<Animation>();
			foreach(Animation anim in anims){
				if(anim!=null){
					anim.Stop();
				}
			}
		}
	}

	public void show(){
		GameObject parent = getParent();
		// Passing true includes inactive children, so objects activated later already have the
		// state set here.
		Renderer[] rendererComponents = parent.GetComponentsInChildren<Renderer>(true);
		Collider[] colliderComponents = parent.GetComponentsInChildren<Collider>(true);
		foreach(Renderer component in rendererComponents){
			component.enabled = true;
		}
		foreach(Collider component in colliderComponents){
			component.enabled = true;
		}
	}

	public void hide(){
		GameObject parent = getParent();
		Renderer[] rendererComponents = parent.GetComponentsInChildren<Renderer>(true);
		Collider[] colliderComponents = parent.GetComponentsInChildren<Collider>(true);
		foreach(Renderer component in rendererComponents){
			component.enabled = false;
		}
		foreach(Collider component in colliderComponents){
			component.enabled = false;
		}
	}

	/// <summary>
	/// Serializable so the three vectors appear and are saved in the Inspector as part of this
	/// component.
	/// </summary>
	[System.Serializable]
	public class OffScreenTransform
	{
		public Vector3 Postion;
		public Vector3 Rotation;
		public Vector3 Scale;
	}
}

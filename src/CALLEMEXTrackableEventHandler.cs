/*
 * Reacts to Vuforia tracking changes for one target by showing, hiding and moving a character
 * object that belongs to offScreenManage. A single static slot,
 * CALLEMEXOffScreenGlobal.offScreenManageGlobal, holds whichever manager is current.
 * OnTrackingFound and OnTrackingLost act only on that slot, so callers set it before each call and
 * clear or keep it afterwards. On a found status, any current character is hidden and returned to
 * its target parent, and this one is restored to the pose saved in Start. On a loss with
 * off-screen mode enabled, the character is moved to an empty parent and shown at a fixed pose
 * while the trackers are restarted.
 */
using UnityEngine;
using Vuforia;

public class CALLEMEXTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
    #region PRIVATE_MEMBER_VARIABLES
    /// <summary>
    /// SCENE plays the character when shown and stops it when hidden; NOSCENE toggles the shared
    /// noSceneGUI flag instead.
    /// </summary>
    public enum SCENEMODE
    {
        SCENE,
        NOSCENE
    };

    private TrackableBehaviour mTrackableBehaviour;
    private GameObject arCamera;
    /// <summary>
    /// startFlag stays true until the first non-found status arrives; foundFlag is true from a
    /// found status until the next handled loss.
    /// </summary>
    private bool startFlag;
    private bool foundFlag;
    private Transform target;
    /// <summary>
    /// The local position, scale and world rotation saved in Start are reapplied on every found
    /// status.
    /// </summary>
    private Vector3 position;
    private Vector3 scale;
    private Quaternion origrotation;
    private GameObject cartoonObj;
    
    #endregion // PRIVATE_MEMBER_VARIABLES

    public CALLEMEXOffScreenManage offScreenManage;
    /// <summary>
    /// Read from the ARCamera config; stays false when that component is absent.
    /// </summary>
    private bool offScreen;

    #region UNITY_MONOBEHAVIOUR_METHODS

    void Start()
    {
		Debug.Log ("event start");
        startFlag = true;
        foundFlag = false;
        // Start needs offScreenManage assigned, because its GameObject becomes target.
        cartoonObj = offScreenManage.gameObject;
        offScreenManage.setTargetParent(this.gameObject);
        
        // Needs an object named ARCamera in the scene.
        arCamera = GameObject.Find("ARCamera");
        CALLEMEXConfig configScript = arCamera.GetComponent<CALLEMEXConfig>();
        if (configScript != null)
        {
            offScreen = configScript.isOffScreen();
        }
        
        
        target = cartoonObj.transform;
        if (target != null)
        {
            scale = target.localScale;
            origrotation = target.rotation;
            position = target.localPosition;
        }
        
        // Registration comes last, so callbacks only arrive after the saved pose and flags are
        // set.
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
    }
    void Update(){}
    #endregion // UNITY_MONOBEHAVIOUR_METHODS
    
    
    #region PUBLIC_METHODS
    
    /// <summary>
    /// Implementation of the ITrackableEventHandler function called when the
    /// tracking state changes.
    /// </summary>
    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
        {
            Debug.Log("found");
            // When the slot already holds a manager, which may be this one, it is hidden and sent
            // back to its own target parent before this manager claims the slot.
            if (CALLEMEXOffScreenGlobal.offScreenManageGlobal != null)
            {
                this.OnTrackingLost();
                CALLEMEXOffScreenGlobal.offScreenManageGlobal.setParent(CALLEMEXOffScreenGlobal.offScreenManageGlobal.getTargetParent());
                CALLEMEXOffScreenGlobal.offScreenManageGlobal = null;
            }
            // The reparenting must come before the pose is restored, so the local values apply
            // relative to this target.
            offScreenManage.setParent(this.gameObject);
			target.rotation = origrotation;
			target.localScale = scale;
			target.localPosition = position;
            CALLEMEXOffScreenGlobal.offScreenManageGlobal = offScreenManage;
            OnTrackingFound();
            foundFlag = true;
        }
        else
        {
            // The first non-found status hides this character once. The slot is borrowed only for
            // that call, so OnTrackingLost acts on this manager.
            if (startFlag)
            {
                Debug.Log("startflag");
                startFlag = false;
                CALLEMEXOffScreenGlobal.offScreenManageGlobal = offScreenManage;
                this.OnTrackingLost();
                CALLEMEXOffScreenGlobal.offScreenManageGlobal = null;
            }
            
            // Only a real loss after a sighting hides the character or moves it on screen;
            // repeated lost statuses do nothing, and neither does a loss once another character
            // holds the shared slot.
            if (foundFlag && (CALLEMEXOffScreenGlobal.offScreenManageGlobal == null || CALLEMEXOffScreenGlobal.offScreenManageGlobal == offScreenManage))
            {
                foundFlag = false;
                CALLEMEXOffScreenGlobal.offScreenManageGlobal = offScreenManage;
                this.OnTrackingLost();
                CALLEMEXOffScreenGlobal.offScreenManageGlobal = null;
                if (offScreen)
                {
                	// stop target recognition
                	stopTracker();
                	
                	// track through screen
                	offScreenManage.setParent(offScreenManage.getEmptyParent());
            		// The empty parent goes to a fixed world point. The character gets a fixed
            		// local offset, its saved scale, and a rotation of Euler (315, 90, 90)
            		// degrees.
            		offScreenManage.getParent().transform.position = new Vector3(200f,200f,100f);
            		target.localScale = scale;
            		target.localPosition = new Vector3(-0.25f, 0f, -0.25f);
            		target.rotation = Quaternion.Euler(315f, 90f, 90f);
                    // The slot is left holding this manager, so a later found status on any target
                    // hides this character first.
                    CALLEMEXOffScreenGlobal.offScreenManageGlobal = offScreenManage;
                    OnTrackingFound();      
                    
                    // recover target recognition
                    startTracker();   
                    
                }
            }
        }
        
    }
    
    /// <summary>
    /// Stops each tracker type that exists and skips any type that is not present; startTracker
    /// restarts the same types.
    /// </summary>
    private void stopTracker(){
    	if(TrackerManager.Instance.GetTracker<MarkerTracker>() != null){
			TrackerManager.Instance.GetTracker<MarkerTracker>().Stop();
		}
    	
    	if (TrackerManager.Instance.GetTracker<TextTracker>() != null){
			TrackerManager.Instance.GetTracker<TextTracker>().Stop();
		}
		
    	if (TrackerManager.Instance.GetTracker<ObjectTracker>() != null){
			TrackerManager.Instance.GetTracker<ObjectTracker>().Stop();
		}
	}
	
	private void startTracker(){
    	if(TrackerManager.Instance.GetTracker<MarkerTracker>() != null){
			TrackerManager.Instance.GetTracker<MarkerTracker>().Start();
		}
    	
    	if (TrackerManager.Instance.GetTracker<TextTracker>() != null){
			TrackerManager.Instance.GetTracker<TextTracker>().Start();
		}
		
    	if (TrackerManager.Instance.GetTracker<ObjectTracker>() != null){
			TrackerManager.Instance.GetTracker<ObjectTracker>().Start();// Start target mode
		}
	}
    #endregion // PUBLIC_METHODS
    
    
    
    #region PRIVATE_METHODS


    /// <summary>
    /// Reads the shared slot, so it must be set before the call.
    /// </summary>
    private void OnTrackingFound()
    {
        CALLEMEXOffScreenGlobal.offScreenManageGlobal.show();
        SCENEMODE sceneMode = CALLEMEXOffScreenGlobal.offScreenManageGlobal.mode;
        switch (sceneMode)
        {
            case SCENEMODE.SCENE:
                CALLEMEXOffScreenGlobal.offScreenManageGlobal.play();
                break;
            case SCENEMODE.NOSCENE:
                CALLEMEXOffScreenGlobal.noSceneGUI = true;
                break;
        }
        
    }
    
    /// <summary>
    /// Both modes stop the character; NOSCENE also clears the noSceneGUI flag.
    /// </summary>
    private void OnTrackingLost()
    {
        CALLEMEXOffScreenGlobal.offScreenManageGlobal.hide();
        SCENEMODE sceneMode = CALLEMEXOffScreenGlobal.offScreenManageGlobal.mode;
        switch (sceneMode)
        {
            case SCENEMODE.SCENE:
                CALLEMEXOffScreenGlobal.offScreenManageGlobal.stop();
                break;
            case SCENEMODE.NOSCENE:
                CALLEMEXOffScreenGlobal.noSceneGUI = false;
                CALLEMEXOffScreenGlobal.offScreenManageGlobal.stop();
                break;
        }
        
    }
    #endregion // PRIVATE_METHODS
    
}

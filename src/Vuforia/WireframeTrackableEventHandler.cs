/*
 * Shows or hides everything under a Vuforia trackable as tracking is found or lost, by enabling or
 * disabling the renderers, colliders and WireframeBehaviour components in its subtree.
 */
using UnityEngine;

namespace Vuforia
{
	public class WireframeTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
	{
		
		private TrackableBehaviour mTrackableBehaviour;

		void Start()
		{
			mTrackableBehaviour = GetComponent<TrackableBehaviour>();
			// With no TrackableBehaviour on the same object nothing is registered, and this
			// handler is never called.
			if (mTrackableBehaviour)
			{
				mTrackableBehaviour.RegisterTrackableEventHandler(this);
			}
		}

		public void OnTrackableStateChanged(
								TrackableBehaviour.Status previousStatus,
								TrackableBehaviour.Status newStatus)
		{
			// Only DETECTED and TRACKED count as found; any other status hides the content.
			if (newStatus == TrackableBehaviour.Status.DETECTED ||
				newStatus == TrackableBehaviour.Status.TRACKED )			
            {
				OnTrackingFound();
			}
			else
			{
				OnTrackingLost();
			}
		}

		private void OnTrackingFound()
		{
			// Passing true includes this object and inactive children, so content activated later
			// is already in the right state.
			Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
			Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
			WireframeBehaviour[] wireframeBehaviour = GetComponentsInChildren<WireframeBehaviour>(true);
			
			foreach (Renderer component in rendererComponents)
			{
				component.enabled = true;
			}
			
			foreach (Collider component in colliderComponents)
			{
				component.enabled = true;
			}

			foreach (WireframeBehaviour component in wireframeBehaviour)
			{
				component.enabled = true;
			}
			
			Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
		}

		private void OnTrackingLost()
		{
			Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
			Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
			WireframeBehaviour[] wireframeBehaviour = GetComponentsInChildren<WireframeBehaviour>(true);
			
			foreach (Renderer component in rendererComponents)
			{
				component.enabled = false;
			}
			
			foreach (Collider component in colliderComponents)
			{
				component.enabled = false;
			}

			foreach (WireframeBehaviour component in wireframeBehaviour)
			{
				component.enabled = false;
			}
			
			Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");

		}
	}
}

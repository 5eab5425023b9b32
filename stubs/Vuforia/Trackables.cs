// Stand-in for the AR SDK's targets: the start reports what the camera sees with ReportStatus.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Vuforia
{
	public interface ITrackableEventHandler
	{
		void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
	}

	public class TrackableBehaviour : MonoBehaviour
	{
		public enum Status { NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

		Status status = Status.NOT_FOUND;
		List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

		public string TrackableName { get { return name; } }

		public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
		{
			handlers.Add(handler);
			handler.OnTrackableStateChanged(status, status);
		}

		public void ReportStatus(Status newStatus)
		{
			Status previousStatus = status;
			status = newStatus;
			foreach (ITrackableEventHandler handler in handlers.ToList()) {
				handler.OnTrackableStateChanged(previousStatus, newStatus);
			}
		}
	}

	public abstract class WordAbstractBehaviour : TrackableBehaviour
	{
	}

	public class WireframeBehaviour : MonoBehaviour
	{
	}
}

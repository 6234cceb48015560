using UnityEngine;

// The camera that looks at a scenario, and what drags it.
public class CommonBaseComponents : MonoBehaviour
{
	public Camera battleCamera;
	/// <summary>
	/// The tutorial disables this object's UIDragPinchZoomCamera to hold the camera still.
	/// </summary>
	public GameObject battleCameraDrag;
}

// Stand-in for tk2dCamera (2D Toolkit plug-in), not the real tk2d. Holds the settings the code sets.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	[SerializeField] tk2dCameraSettings cameraSettings = new tk2dCameraSettings();

	public int nativeResolutionWidth = 960;
	public int nativeResolutionHeight = 640;

	public float ZoomFactor { get; set; } = 1f;

	public tk2dCameraSettings CameraSettings { get { return cameraSettings; } }
}

// Stand-in for tk2dCameraSettings (2D Toolkit plug-in), not the real tk2d.
using System;

[Serializable]
public class tk2dCameraSettings
{
	public enum OrthographicType
	{
		PixelsPerMeter,
		OrthographicSize
	}

	public enum OrthographicOrigin
	{
		BottomLeft,
		Center
	}

	public OrthographicType orthographicType = OrthographicType.PixelsPerMeter;
	public float orthographicPixelsPerMeter = 100f;
	public OrthographicOrigin orthographicOrigin = OrthographicOrigin.Center;
}

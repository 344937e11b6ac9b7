/*
 * Maps the main camera's width-to-height ratio to a DeviceAspectRatio bucket by testing thresholds
 * from widest to narrowest.
 */
using UnityEngine;


public class AspectRatio {

	public static DeviceAspectRatio GetAspectRatio()
	{
		float _ratio = Camera.main.aspect;

		// The first matching threshold wins, so 2.0 gives 18x9, 1.78 gives 16x9 and 1.5 gives 3x2;
		// anything below 1.24, such as a portrait 0.56, falls back to 16x9.
		if (_ratio > 1.9f)
		{
			return DeviceAspectRatio.ratio_18x9;
		}
		if (_ratio >= 1.776f)
		{
			return DeviceAspectRatio.ratio_16x9;
		}
		if (_ratio >= 1.76f)
		{
			return DeviceAspectRatio.ratio_71x40;
		}
		if (_ratio >= 1.7f)
		{
			return DeviceAspectRatio.ratio_17x10;
		}
		if (_ratio >= 1.66f)
		{
			return DeviceAspectRatio.ratio_5x3;
		}
		if (_ratio >= 1.59f)
		{
			return DeviceAspectRatio.ratio_16x10;
		}
		if (_ratio >= 1.45f)
		{
			return DeviceAspectRatio.ratio_3x2;
		}
		if (_ratio >= 1.33f)
		{
			return DeviceAspectRatio.ratio_4x3;
		}
		if (_ratio >= 1.24f)
		{
			return DeviceAspectRatio.ratio_5x4;
		}

		return DeviceAspectRatio.ratio_16x9;
	}
}

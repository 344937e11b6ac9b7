/*
 * Shows a frame rate four times per second, measured only while the game speed is exactly 1.
 * Frames and time are summed until the sum passes 0.25 s. For example, 16 frames in 0.2656 s give
 * 60, and the 0.0156 s past the window carries into the next sum.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSCounter : MonoBehaviour {

	public Text fpsTextMesh;

	private int _frameCount;
	private float _dt;
	private float _fps;
	private float _updateRate = 4f;  // 4 updates per sec.

	private void Update() {
		MeasureFps();
	}

	private void MeasureFps() {
		if (GameplayData.instance.GetGameSpeed() == 1.0f) {
			_frameCount++;
			_dt += Time.deltaTime;
			if (_dt > 1.0f/_updateRate) {
				_fps = _frameCount / _dt ;
				_frameCount = 0;
				_dt -= 1.0f/_updateRate;
				DisplayFPS(_fps);
			}	
		}
	}

	private void DisplayFPS(float value) {
		int castedValue = (int)value;
		fpsTextMesh.text = castedValue.ToString();
	}

}

using UnityEngine;
using System.Collections;

public class CameraTwoKeyAnimator : MonoBehaviour {

	public Camera giftCamera;
	
	public Vector3 key1Position;
	public float key1Zoom;
	
	public Vector3 key2Position;
	public float key2Zoom;
	

	
	public void Animate(){
		
		StartCoroutine(Animating_Coroutine());
	}
	
	
	void Awake(){
		
		KeyApply(key1Position, key1Zoom);
	}
	
	
	/// <summary>
	/// Eases toward the second key; each frame closes a fraction of the remaining gap, 4 times
	/// deltaTime.
	/// </summary>
	IEnumerator Animating_Coroutine(){
		
		Vector3 _deltaPos = key2Position - key1Position;
		float _deltaZoom = key2Zoom - key1Zoom;
		
		float _t = 0;
		
		// Lerp only approaches 1 and its last steps can round away, so the second key is set at
		// once from 0.999 on.
		while (_t < 0.999f){
			
			_t = Mathf.Lerp(_t, 1, Time.deltaTime*4);
			
			KeyApply(key1Position + _deltaPos*_t, key1Zoom + _deltaZoom*_t);
			
			yield return null;
		}
		KeyApply(key2Position, key2Zoom);
		
		yield return null;
	}
	
	
	void KeyApply(Vector3 _position, float _zoom){
		
		giftCamera.transform.position = _position;
		giftCamera.orthographicSize = _zoom;
	}
	
}

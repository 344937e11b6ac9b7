/*
 * Moves the gift camera between two keys, each a position and an orthographic size. Awake snaps
 * the camera to key 1. Animate starts a coroutine that blends both values linearly to key 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GiftCameraAnimator : MonoBehaviour {
    public Camera giftCamera;

    public Vector3 key1Position;
    public float key1Zoom;
    public Vector3 key2Position;
    public float key2Zoom;

    public void Animate(){
        StartCoroutine(Animating_Coroutine());
    }

    private void Awake(){
        KeyApply(key1Position, key1Zoom);
    }

    private IEnumerator Animating_Coroutine(){
        // The deltas are taken once at the start, so changing the keys mid-blend has no effect on
        // this run.
        var _deltaPos = key2Position - key1Position;
        var _deltaZoom = key2Zoom - key1Zoom;
        var _t = 0f;

        while (_t < 1) {
            // The blend takes about 1/6 second; the last step is clamped so it rests on key 2.
            _t = Mathf.Clamp01(_t + Time.deltaTime * 6);
            // Linear blend: at t = 0.5 with zooms 5 and 3, the size is 5 + (-2 × 0.5) = 4.
            KeyApply(key1Position + _deltaPos*_t, key1Zoom + _deltaZoom*_t);
            yield return null;
        }

        yield return null;
    }

    private void KeyApply(Vector3 _position, float _zoom){
        giftCamera.transform.position = _position;
        // orthographicSize only changes what is seen if the camera is orthographic.
        giftCamera.orthographicSize = _zoom;
    }
}

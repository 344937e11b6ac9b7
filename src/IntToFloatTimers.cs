/*
 * Compares a countdown in frames with a countdown in seconds while W is held, logging when each
 * reaches zero; S restarts both from the Inspector durations.
 */
using UnityEngine;
using System;

public class IntToFloatTimers : MonoBehaviour {

    public int intDuration;
    public float floatDuration;

    int _intTimer;
    float _floatTimer;

    // Use this for initialization
    void Start () {
        // At the 60 fps target an intDuration of 120 and a floatDuration of 2.0 should finish
        // together; slower frames delay only the int timer.
        Application.targetFrameRate = 60;

        ResetTimers();
    }

    void ResetTimers()
    {
        _intTimer = intDuration;
        _floatTimer = floatDuration;
    }
	
	// Update is called once per frame
	void Update () {
        
        if(Input.GetKey(KeyCode.W))
        {
            if(_intTimer > 0)
            {
                _intTimer --;
                if(_intTimer <= 0)
                {
                    Debug.Log("Int Finished " + DateTime.Now.Millisecond);
                }
            }
            if(_floatTimer > 0)
            {
                _floatTimer -= Time.deltaTime;
                if(_floatTimer <= 0)
                {
                    Debug.Log("Float Finished " + DateTime.Now.Millisecond);
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            ResetTimers();
        }

    }
}

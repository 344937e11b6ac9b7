/*
 * Attaches an empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;
using ProBuilder2.Common;

public class Micropattern : MonoBehaviour
{
	void Start ()
    {
	
	}
	
	void Update ()
    {
	
	}
}

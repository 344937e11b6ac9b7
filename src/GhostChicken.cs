/*
 * Removes this chicken's whole game object when called.
 */
using UnityEngine;

public class GhostChicken : MonoBehaviour
{
	public void DestroyChicken()
	{
		Destroy(gameObject);
	}
}

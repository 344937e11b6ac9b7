/*
 * Moves this transform to the spot that matches the sliding store's current item.
 * CoinsStoreChicken can then follow it.
 */
using UnityEngine;

public class CoinsStoreChickenTarget : MonoBehaviour {

	public SlidingStore store;
	public Transform[] targets;

	public void ChangeTarget () {
		int _index = store.GetCurrentIndex ();
		// The index is checked against store.items. targets therefore needs at least as many
		// entries as the store has items.
		if (_index > -1 && _index < store.items.Length)
			transform.position=targets[_index].position;
	}

	void Start () {
		
	}
	
	void Update () {
	
	}
}

using UnityEngine;

namespace CylaLin{
public class LevelsStoreCamera : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake by whichever instance woke last; nothing clears it when that object is
	/// destroyed.
	/// </summary>
	public static LevelsStoreCamera instance;

	public Animation shakeAnimation;

	void Awake () {
		
		instance = this;
		
	}// end Awake

	public void ShakeCamera(){
		
		// Stopping first lets the clip restart from its beginning when a shake arrives while one
		// is still playing.
		shakeAnimation.Stop();
		shakeAnimation.Play( "strong" );
		
	}//end ShakeCamera

}//end class

}//end CylaLin

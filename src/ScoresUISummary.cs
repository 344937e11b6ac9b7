/*
 * Shows the current and top score texts with a short popup. Initialize stores the values. After a
 * 0.1 s wait, the Start coroutine writes them to the labels, activates the animated object, aligns
 * the labels and plays the popup clip. Initialize must run before that wait ends, or the labels
 * get null text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScoresUISummary : MonoBehaviour
{
   public TextMesh topLabel;
    public TextMesh currentLabel;
    public AlignWithTextMeshTwoPoint alignComponent;
    public Animation animationComponent;

    private string topValue;
    private string currentValue;

	public void Initialize(string _currentScore, string _topScore){
		ClearFontInfo();
		topValue = _topScore;
        currentValue = _currentScore;
	}

    private void Start(){
        StartCoroutine(Coroutine_ShowScores());
    }

    private IEnumerator Coroutine_ShowScores()
    {
        yield return new WaitForSeconds(0.1f);
        topLabel.text = topValue;
        currentLabel.text = currentValue;
        // Activated before Play, because an Animation on an inactive object does not play.
        animationComponent.gameObject.SetActive(true);
        // Aligns after both texts are set, so the alignment uses the new text.
        alignComponent.Align();
        animationComponent.Play("popup_short");
        yield return null;
    }

    private void ClearFontInfo(){
		topLabel.font.characterInfo = null;
	}
}

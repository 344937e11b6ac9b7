/*
 * Shows the live score on a TextMesh, plays its hop animation and spawns the end-of-round summary.
 * The first awakened instance becomes the static instance; later ones stay in the scene but are
 * not reachable through it.
 */
using UnityEngine;

public class ScoresUI : MonoBehaviour
{
    public Transform pivotForScoresSummary;

    public static ScoresUI instance;

    public TextMesh textComponent;
    public Animation shakeAnimationComponent;

    public GameObject ScoreSummary;

    void Awake()
    {
        Singleton();
    }

    void Singleton()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void SetScoreLabel(string _value)
    {
        textComponent.text = _value;
    }

    public void Shake()
    {
        shakeAnimationComponent.Play("hop");
    }

    public void Reset()
    {
        textComponent.text = "0";
    }

    public void Hide()
    {
        textComponent.GetComponent<MeshRenderer>().enabled = false;
    }

	public void InstantiateSummary(string _current, string _top)
	{
		// The summary is parented to the pivot with zero local rotation and position and a uniform
		// scale of 6.88, then receives the score and top score strings.
		GameObject obj = Instantiate(ScoreSummary, pivotForScoresSummary);
		obj.transform.localEulerAngles = Vector3.zero;
		obj.transform.localPosition = Vector3.zero;

		float scale = 6.880f;

		obj.transform.localScale = new Vector3(scale, scale, scale);

		ScoresUISummary summary = obj.GetComponent<ScoresUISummary>();

		summary.Initialize(_current, _top);
	}
}

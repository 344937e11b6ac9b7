/*
 * Reveals a screen's navigation widgets in a staggered order. Awake hides all five objects. A
 * coroutine started in Start shows the page label and both arrows after 0.2 seconds, then the home
 * button and coins label 0.1 seconds later, and finally destroys its own object.
 */
using UnityEngine;
using System.Collections;

public class ArcadeChainActivator : MonoBehaviour
{
    public GameObject homeButton;
    public GameObject coinsLabel;
    public GameObject numberOfPagesLabel;
    public GameObject leftArrow;
    public GameObject rightArrow;

    void Awake ()
    {
        HideAll();
    }

    void HideAll ()
    {
        homeButton.SetActive(false);
        coinsLabel.SetActive(false);
        numberOfPagesLabel.SetActive(false);
        leftArrow.SetActive(false);
        rightArrow.SetActive(false);
    }

    void Start ()
    {
        StartCoroutine(Coroutine_ChainActivation());
    }

    IEnumerator Coroutine_ChainActivation ()
    {
        yield return new WaitForSeconds(0.2f);

        numberOfPagesLabel.SetActive(true);
        leftArrow.SetActive(true);
        rightArrow.SetActive(true);

        yield return new WaitForSeconds(0.1f);
        homeButton.SetActive(true);
        coinsLabel.SetActive(true);

        Destroy(this.gameObject);
        yield return null;
    }
}

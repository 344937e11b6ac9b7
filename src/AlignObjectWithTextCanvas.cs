/*
 * Centers a row made of the text, a gap of interval and an image of imageWidth on the x of
 * alignRectTransform, once in Awake; call Align again after the text changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlignObjectWithTextCanvas : MonoBehaviour {

    bool runtimeSetup;

    public RectTransform alignRectTransform;
    public Text text;
    public Image image;
    public float imageWidth;
    public float interval;

    private void Awake() {
        Align();
    }

    public void Align()
    {
        float width = text.preferredWidth * text.rectTransform.localScale.x;
        Vector2 alignAnchorsPosition = alignRectTransform.anchoredPosition;

        float allWidth = interval + width + imageWidth;

        // Example: preferred width 100 at scale 1, interval 10, imageWidth 40 and anchor x 0 give
        // allWidth 150, text x -25 (spanning -75 to 25) and image x 55 (spanning 35 to 75); y
        // values are kept.
        text.rectTransform.anchoredPosition = new Vector2(alignAnchorsPosition.x - allWidth/2 + width / 2, text.rectTransform.anchoredPosition.y);
        image.rectTransform.anchoredPosition = new Vector2(alignAnchorsPosition.x + allWidth/2 - imageWidth/2, image.rectTransform.anchoredPosition.y);

    }

}

/*
 * Adds a child Text named "Underline" stretched over this object's rect. It copies font, size,
 * colour, alignment and overflow from the Text on this object, then fills the child with enough
 * underscores to cover the source text's preferred size.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 不要将此脚步挂载到text上，建议在编写好text文字后，将此脚步挂载到text的子物体中，有多余的划线可以将RectTransform中的width设置为0
/// </summary>
public class Underline : MonoBehaviour {

	// Use this for initialization
	void Start () {

		Text lineText = this.GetComponent<Text>();
        // Inside Start, the local name gameObject refers to this new Text, not to the component's
        // own object.
        Text gameObject = new GameObject("Underline").AddComponent<Text>();
        gameObject.transform.SetParent(this.transform, false);
        gameObject.rectTransform.anchorMax = Vector2.one;
        gameObject.rectTransform.anchorMin = Vector2.zero;
        gameObject.rectTransform.offsetMax = Vector2.zero;
        gameObject.rectTransform.offsetMin = Vector2.zero;
        gameObject.fontSize = lineText.fontSize;
        gameObject.font = lineText.font;
        gameObject.color = lineText.color;
        gameObject.alignment = lineText.alignment;
        gameObject.horizontalOverflow = lineText.horizontalOverflow;
        gameObject.verticalOverflow = lineText.verticalOverflow;

        gameObject.text = "_";
        // Example: preferred text 100 × 60 and one underscore 12 × 30 give 9 per row over 2 rows,
        // so 18 underscores.
        int heightNumber = Mathf.CeilToInt(lineText.preferredHeight / gameObject.preferredHeight);
        int widthNumber = Mathf.CeilToInt(lineText.preferredWidth / gameObject.preferredWidth);

        gameObject.text = null;
        // All underscores go into one string without line breaks, so how they fill the rect
        // depends on the copied overflow settings.
        for (int i = 0; i < heightNumber; i++)
        {
            for (int j = 0; j < widthNumber; j++)
            {
                gameObject.text += "_";
            }
        }
    }

}

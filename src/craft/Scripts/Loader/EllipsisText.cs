/*
 * Trims a Text's string until it fits maxLineCount wrapped lines plus the ellipsis, and rechecks
 * in LateUpdate whenever the string differs from the last result.
 */
using UnityEngine;
using UnityEngine.UI;
 
/// <summary>
/// アタッチすると指定されたテキストで省略する
/// </summary>
[RequireComponent(typeof(Text))]
public class EllipsisText : MonoBehaviour
{
    private Text text;
    private RectTransform rectTransform;
    private string prevText = string.Empty;
    public string ellipsis = "...";
    public int maxLineCount = 1;
 
    void Awake()
    {
        text = GetComponent<Text>();
        rectTransform = (RectTransform)transform;
    }
    void LateUpdate()
    {
        if (prevText.Equals(text.text) == false) CheckEllipsisText();
    }
 
    //指定されたテキストで省略する
    void CheckEllipsisText()
    {
        if (string.IsNullOrEmpty(text.text)) return;
        if (rectTransform.rect.size.Equals(Vector2.zero)) return;
        // An early return leaves prevText unchanged, so a Text not yet laid out is retried on the
        // next frame.
        int lineCount = Mathf.Min(maxLineCount, text.cachedTextGenerator.lineCount);
        if (lineCount < 1) return;
        TextGenerationSettings settings = text.GetGenerationSettings(rectTransform.rect.size);
        settings.verticalOverflow = VerticalWrapMode.Overflow;
        settings.horizontalOverflow = HorizontalWrapMode.Wrap;
        TextGenerator textGenerator = new TextGenerator();
        string val = text.text;
        textGenerator.Populate(val, settings);
        if (textGenerator.lineCount > maxLineCount)
        {
            // Example: with maxLineCount 1, a two-line string loses one character per pass until
            // it plus "..." fits on one line.
            while (textGenerator.lineCount > maxLineCount && val.Length > 0)
            {
                val = val.Substring(0, val.Length - 1);
                textGenerator.Populate(val + ellipsis, settings);
            }
            text.text = val + ellipsis;
        }
        prevText = text.text;
    }
}

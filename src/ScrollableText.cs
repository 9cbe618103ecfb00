/*
 * Keeps a scrolling log in a UI Text: each appended message is split on newlines, wrapped to a
 * character width derived from the rect and font size, indented on continuation lines, put in a
 * color tag and added to the text. Update recomputes the width every frame, so wrapping follows
 * the current rect size. messages keeps every formatted line so far, while nowMessage holds only
 * the batch from the latest Append and is reused between calls. The rect height is set to one
 * scaled line per stored line, never fewer than pageCount lines.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ScrollableText : MonoBehaviour
{
    public Text textCompoment;
    public int widthCharLimit;
    public Vector2 rectSize;
    public Scrollbar scrollbar;

    public List<string> messages = new List<string>();
    public List<string> nowMessage = new List<string>();
    public int pageCount = 10;
    public int heightLineCountLimit = 2;
    public Vector2 fontSizeScale = Vector2.one;
    public string colorFormat = "<color={0}>{1}</color>";
    // Use this for initialization
    void Start()
    {
        ClearMessage();
    }
    void Update()
    {
        CaculateLimitValues();
    }
    [ContextMenu("CaculateLimitValues")]
    void CaculateLimitValues()
    {
        rectSize = textCompoment.rectTransform.rect.size;
        // Example: a 300-wide rect, font size 20 and scale x 0.5 give 300 / 10 = 30 characters per
        // line.
        widthCharLimit = (int)(rectSize.x / (textCompoment.fontSize * fontSizeScale.x));
        heightLineCountLimit = (int)(rectSize.y / (textCompoment.fontSize * fontSizeScale.y));
    }
    public float GetTargetHeight(int count)
    {
        // Example: 10 lines at font size 20 and scale y 1 give a height of 200.
        return (count) * (textCompoment.fontSize * fontSizeScale.y);
    }
    [ContextMenu("ClearMessage")]
    public void ClearMessage()
    {
        if (scrollbar != null)
            scrollbar.value = 1;
        messages.Clear();
        nowMessage.Clear();
        textCompoment.text = string.Empty;
        // After clearing, the text rect goes back to one page of pageCount lines.
        textCompoment.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, GetTargetHeight(pageCount));
    }
    public void Append(string message)
    {
        Append(message, Color.white);
    }

    public void Append(string messageStr, Color targetColor)
    {
        splitMessage(messageStr, targetColor);
        messages.AddRange(nowMessage);
        // The rect grows one line height per stored line once messages outnumber pageCount.
        textCompoment.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, GetTargetHeight(Mathf.Max(pageCount, messages.Count)));
        textCompoment.text += GetAddShowMessage();
    }

    public string GetAddShowMessage()
    {
        // The leading newline puts each batch on its own line after the previous text; the first
        // batch and an empty one add none, so every line of the text is counted in messages.
        string result = nowMessage.Count == 0 || string.IsNullOrEmpty(textCompoment.text) ? string.Empty : "\n";
        for (int i = 0; i < nowMessage.Count; i++)
        {
            result += nowMessage[i];
            if (i != nowMessage.Count - 1)
                result += "\n";
        }
        return result;
    }

    public string GetColorHexString(Color32 targetColor)
    {
        string result = "#" +
            TenToHex(targetColor.r) +
            TenToHex(targetColor.g) +
            TenToHex(targetColor.b) +
            TenToHex(targetColor.a);
        return result;
    }
    public string TenToHex(byte target)
    {

        int temp = target;
        string digit = "0123456789ABCDEF";
        // Builds two hex digits, low then high; 200 gives 200 % 16 = 8 and 200 / 16 = 12, so "C8".
        string result = string.Empty + digit[temp % 16];
        temp = temp / 16;
        result = digit[temp % 16] + result;

        return result;
    }
    List<string> splitMessage(string sourceStr, Color32 targetColor)
    {
        nowMessage.Clear();
        if (!string.IsNullOrEmpty(sourceStr))
        {
            var brStringList = sourceStr.Split('\n');
            for (int i = 0; i < brStringList.Length; i++)
            {
                // Trailing whitespace is dropped, so blank or whitespace-only lines add nothing to
                // nowMessage.
                var message = brStringList[i].TrimEnd();
                bool tabFlag = false;
                // Example with a limit of 5: "abcdefghijk" becomes "abcde", "    fghij" and "
                // k"; a limit of 0 turns wrapping off.
                while (widthCharLimit > 0 && message.Length > widthCharLimit)
                {
                    nowMessage.Add(GetStringLine(message.Substring(0, widthCharLimit), tabFlag));
                    message = message.Substring(widthCharLimit);
                    tabFlag = true;
                }
                if (message.Length > 0)
                    nowMessage.Add(GetStringLine(message, tabFlag));
            }
            if (nowMessage.Count > 0)
            {
                var colorHexString = GetColorHexString(targetColor);
                for (int i = 0; i < nowMessage.Count; i++)
                {
                    // Every line gets its own color tag, so a wrapped message stays colored line
                    // by line.
                    nowMessage[i] = string.Format(colorFormat, colorHexString, nowMessage[i]);
                }
            }
        }
        return nowMessage;
    }

    static string GetStringLine(string current, bool addTab)
    {
        return addTab ? "    " + current : current;
    }
}

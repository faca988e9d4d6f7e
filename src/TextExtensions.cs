/*
 * Changes only the alpha of a UI Text color by copying the Color struct, editing it and assigning
 * it back.
 */
using UnityEngine;
using UnityEngine.UI;
 
public static class TextExtensions {
    public static void SetAlpha(this Text text, float alpha) {
        var tempColor = text.color;
        tempColor.a = alpha;
        text.color = tempColor;
    }
}

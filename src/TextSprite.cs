/*
 * Caches this object's TextMeshPro in Awake so SetText can replace its text.
 */
using TMPro;
using UnityEngine;

public class TextSprite : MonoBehaviour
{
    protected TextMeshPro _textMeshPro;
    private void Awake()
    {
        _textMeshPro = GetComponent<TextMeshPro>();

    }
    public void SetText(string str)
    {
        _textMeshPro.text = str;
    }
}

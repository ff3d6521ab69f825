using System;
using UnityEngine;

/// <summary>
/// A text label: shows the text that it is sent.
/// </summary>
[Serializable]
public class TextLabel : MonoBehaviour
{
    public string text;

    public virtual void setText(string value)
    {
        text = value;
    }
}

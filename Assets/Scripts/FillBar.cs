using System;
using UnityEngine;

/// <summary>
/// A fill bar: shows the fill value, 0 to 1, that it is sent.
/// </summary>
[Serializable]
public class FillBar : MonoBehaviour
{
    public float fillValue;

    public virtual void setFillValue(float value)
    {
        fillValue = value;
    }
}

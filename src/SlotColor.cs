/*
 * Colours of a costume slot: its outline, and its inside when the costume is owned or not.
 */
using System;
using UnityEngine;

[Serializable]
public class SlotColor
{
    public Color outlineColor;
    public Color insideHaveColor;
    public Color insideHaveNotColor;
}

/*
 * Enumerates three horizontal alignment options: center, right and left.
 */
using UnityEngine;

public enum HorizontalAlignment
{
    Center,
    Right,
    Left
}

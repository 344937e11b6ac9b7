/*
 * Enumerates two alignments, Right and Left, of an object relative to text.
 */
using UnityEngine;

public enum ObjectToTextAlignment
{
    Right,
    Left
}

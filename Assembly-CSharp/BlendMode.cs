/*
 * Declares six named blend options, Copy through Blend, valued 0 to 5.
 */
using UnityEngine;

public enum BlendMode {
    Copy,
    Multiply,
    MultiplyDouble,
    Add,
    AddSmoooth,
    Blend,
}

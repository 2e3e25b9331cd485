/*
 * Declares the handler signature for highlighting events, taking state and zWrite flags.
 */
#pragma warning disable 0168, 0219

using UnityEngine;

public delegate void HighlightingEventHandler(bool state, bool zWrite);

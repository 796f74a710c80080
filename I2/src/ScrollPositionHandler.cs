/*
 * Callback receiving a scroller, a Vector2 value and a float scroll position.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;

public delegate void ScrollPositionHandler(EnhancedScroller scroller, Vector2 value, float scrollPosition);

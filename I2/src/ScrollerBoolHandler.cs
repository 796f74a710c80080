/*
 * Callback receiving a scroller together with a single bool value.
 */
using EnhancedUI.EnhancedScroller;

public delegate void ScrollerBoolHandler(EnhancedScroller scroller, bool value);

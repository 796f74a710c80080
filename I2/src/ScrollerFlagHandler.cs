/*
 * Same shape as ScrollerBoolHandler, but a separate, non-convertible delegate type.
 */
using EnhancedUI.EnhancedScroller;

public delegate void ScrollerFlagHandler(EnhancedScroller scroller, bool value);

/*
 * Callback receiving one EnhancedScroller cell view, with no return value.
 */
using EnhancedUI.EnhancedScroller;

public delegate void CellViewSelectHandler(EnhancedScrollerCellView cellView);

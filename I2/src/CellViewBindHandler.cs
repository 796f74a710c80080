/*
 * Callback taking one EnhancedScrollerCellView and returning nothing.
 */
using EnhancedUI.EnhancedScroller;

public delegate void CellViewBindHandler(EnhancedScrollerCellView cellView);

/*
 * Void callback whose only argument is an EnhancedScrollerCellView instance.
 */
using EnhancedUI.EnhancedScroller;

public delegate void CellViewRecycleHandler(EnhancedScrollerCellView cellView);

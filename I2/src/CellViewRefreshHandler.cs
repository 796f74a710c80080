/*
 * Single-parameter cell-view callback; separate type from the other cell-view delegates.
 */
using EnhancedUI.EnhancedScroller;

public delegate void CellViewRefreshHandler(EnhancedScrollerCellView cellView);

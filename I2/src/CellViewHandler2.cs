/*
 * Callback taking a cell view; not interchangeable with same-signature delegate types.
 */
using EnhancedUI.EnhancedScroller;

public delegate void CellViewHandler2(EnhancedScrollerCellView cellView);

/*
 * Callback receiving a scroller, a cell index, a data index and that cell's view.
 */
using EnhancedUI.EnhancedScroller;

public delegate void CellOffsetHandler(EnhancedScroller scroller, int cellIndex, int dataIndex, EnhancedScrollerCellView cellView);

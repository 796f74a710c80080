/*
 * Data-source contract for an EnhancedScroller: cell count, the size of each data index, and the
 * view for a data and cell index.
 */
using EnhancedUI.EnhancedScroller;

public interface ICellDataSource : IEnhancedScrollerDelegate
{
	int GetNumberOfCells(EnhancedScroller scroller);

	float GetCellViewSize(EnhancedScroller scroller, int dataIndex);

	EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
}

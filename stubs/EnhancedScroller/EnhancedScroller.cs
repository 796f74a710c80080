// Stand-in for EnhancedScroller (EnhancedUI.EnhancedScroller.EnhancedScroller): a vertical list view
// that asks its delegate for the cell count, sizes and views, shows the cells that fit in its
// RectTransform height at the current scroll position, and recycles the views that leave it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    // What the scroller asks its data source.
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScroller : MonoBehaviour
    {
        /// <summary>
        /// Only immediate exists in this stub, so every jump lands at once; the library also offers
        /// animated tween types.
        /// </summary>
        public enum TweenType { immediate }

        public enum LoopJumpDirection { Closest }

        public enum SnapJumpType { Closest }

        // The most cell views shown at once, whatever the height.
        private const int MaxActiveCells = 64;

        [NonSerialized] private IEnhancedScrollerDelegate _delegate;
        [NonSerialized] private bool _reloadData;
        [NonSerialized] private float _scrollPosition;
        [NonSerialized] private readonly List<float> _cellSizes = new List<float>();
        [NonSerialized] private readonly List<EnhancedScrollerCellView> _activeCellViews = new List<EnhancedScrollerCellView>();
        [NonSerialized] private readonly List<EnhancedScrollerCellView> _recycledCellViews = new List<EnhancedScrollerCellView>();
        [NonSerialized] private Transform _container;
        [NonSerialized] private Transform _recycledContainer;
        [NonSerialized] private int _startIndex;
        [NonSerialized] private int _endIndex = -1;

        // The data source. Setting it reloads the data on the next frame.
        public IEnhancedScrollerDelegate Delegate
        {
            get { return _delegate; }
            set
            {
                _delegate = value;
                _reloadData = true;
            }
        }

        // Pixels scrolled from the top, between 0 and the content height minus the view height.
        public float ScrollPosition
        {
            get { return _scrollPosition; }
            set
            {
                _scrollPosition = Mathf.Clamp(value, 0f, ScrollSize);
                UpdateActiveCells();
            }
        }

        private float ViewportSize
        {
            get
            {
                RectTransform rt = transform as RectTransform;
                // Only the vertical height of the RectTransform counts in this stub; the library
                // can also scroll horizontally.
                return rt != null ? Mathf.Max(0f, rt.rect.height) : 0f;
            }
        }

        private float ScrollSize
        {
            get
            {
                float total = 0f;
                foreach (float s in _cellSizes) total += s;
                return Mathf.Max(0f, total - ViewportSize);
            }
        }

        private void Update()
        {
            if (_reloadData) ReloadData();
        }

        // Asks the delegate again for everything, recycles all views and shows the top of the list.
        public void ReloadData()
        {
            _reloadData = false;
            RecycleAll();
            _cellSizes.Clear();
            int count = _delegate == null ? 0 : _delegate.GetNumberOfCells(this);
            for (int i = 0; i < count; i++) _cellSizes.Add(_delegate.GetCellViewSize(this, i));
            _scrollPosition = 0f;
            UpdateActiveCells();
        }

        // Scrolls so that the point at cellOffset (0 top, 1 bottom) of the cell sits at scrollerOffset
        // (0 top, 1 bottom) of the view; tweens are immediate.
        public void JumpToDataIndex(int dataIndex, float scrollerOffset = 0, float cellOffset = 0, bool useSpacing = true,
            TweenType tweenType = TweenType.immediate, float tweenTime = 0f, Action jumpComplete = null,
            LoopJumpDirection loopJumpDirection = LoopJumpDirection.Closest, bool forceCalculateRange = false)
        {
            if (_reloadData) ReloadData();
            if (_cellSizes.Count > 0)
            {
                int index = Mathf.Clamp(dataIndex, 0, _cellSizes.Count - 1);
                // This stub ignores useSpacing, tweenTime and loopJumpDirection, so no spacing
                // enters the position and jumpComplete runs right after the jump. In the library,
                // jumpComplete runs when its tween ends.
                float position = CellStart(index) - scrollerOffset * ViewportSize + cellOffset * _cellSizes[index];
                ScrollPosition = position;
            }
            if (jumpComplete != null) jumpComplete();
        }

        public void JumpToDataIndex(int dataIndex, float scrollerOffset, float cellOffset, bool useSpacing,
            TweenType tweenType, float tweenTime, Action jumpComplete, SnapJumpType snapJumpType, bool forceCalculateRange)
        {
            JumpToDataIndex(dataIndex, scrollerOffset, cellOffset, useSpacing, tweenType, tweenTime, jumpComplete,
                LoopJumpDirection.Closest, forceCalculateRange);
        }

        // A recycled view made from the same prefab, or a new copy of the prefab.
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            if (cellPrefab == null) return null;
            EnsureContainers();
            for (int i = 0; i < _recycledCellViews.Count; i++)
            {
                EnhancedScrollerCellView recycled = _recycledCellViews[i];
                if (recycled == null) continue;
                // When the prefab's identifier is empty, this stub falls back to matching the
                // prefab the view was made from; the library matches recycled views by
                // cellIdentifier alone.
                bool same = string.IsNullOrEmpty(cellPrefab.cellIdentifier)
                    ? recycled.sourcePrefab == cellPrefab
                    : recycled.cellIdentifier == cellPrefab.cellIdentifier;
                if (!same) continue;
                _recycledCellViews.RemoveAt(i);
                recycled.transform.SetParent(_container, false);
                return recycled;
            }
            GameObject go = UnityEngine.Object.Instantiate(cellPrefab.gameObject, _container);
            EnhancedScrollerCellView cellView = go.GetComponent<EnhancedScrollerCellView>();
            if (cellView == null) return null;
            go.name = string.IsNullOrEmpty(cellPrefab.cellIdentifier) ? cellPrefab.gameObject.name : cellPrefab.cellIdentifier;
            cellView.cellIdentifier = cellPrefab.cellIdentifier;
            cellView.sourcePrefab = cellPrefab;
            return cellView;
        }

        private EnhancedScrollerCellView ActiveCellView(int dataIndex)
        {
            foreach (EnhancedScrollerCellView cellView in _activeCellViews)
                if (cellView != null && cellView.dataIndex == dataIndex) return cellView;
            return null;
        }

        private float CellStart(int index)
        {
            float offset = 0f;
            for (int i = 0; i < index; i++) offset += _cellSizes[i];
            return offset;
        }

        // Shows the cells that overlap the view, keeping the views of cells still shown.
        private void UpdateActiveCells()
        {
            int start = 0;
            int end = -1;
            if (_cellSizes.Count > 0)
            {
                float top = _scrollPosition;
                float bottom = _scrollPosition + ViewportSize;
                float offset = 0f;
                start = _cellSizes.Count - 1;
                for (int i = 0; i < _cellSizes.Count; i++)
                {
                    if (offset + _cellSizes[i] > top)
                    {
                        start = i;
                        break;
                    }
                    offset += _cellSizes[i];
                }
                end = start;
                offset += _cellSizes[start];
                while (end + 1 < _cellSizes.Count && offset < bottom && end - start + 1 < MaxActiveCells)
                {
                    end++;
                    offset += _cellSizes[end];
                }
            }
            _startIndex = start;
            _endIndex = end;

            foreach (EnhancedScrollerCellView cellView in _activeCellViews.ToArray())
                if (cellView == null || cellView.dataIndex < start || cellView.dataIndex > end) Recycle(cellView);

            for (int i = start; i <= end; i++)
            {
                if (ActiveCellView(i) != null) continue;
                EnhancedScrollerCellView cellView = _delegate.GetCellView(this, i, i);
                if (cellView == null) continue;
                EnsureContainers();
                cellView.transform.SetParent(_container, false);
                if (!cellView.gameObject.activeSelf) cellView.gameObject.SetActive(true);
                // This stub has no looping, so cellIndex always equals dataIndex; in the library's
                // loop mode the two differ.
                cellView.dataIndex = i;
                cellView.cellIndex = i;
                cellView.active = true;
                _activeCellViews.Add(cellView);
            }
            _activeCellViews.Sort((a, b) => a.dataIndex.CompareTo(b.dataIndex));
            Layout();
        }

        // Places the shown views top to bottom in the container, which moves up by the scroll position.
        private void Layout()
        {
            if (_container == null) return;
            _container.localPosition = new Vector3(0f, _scrollPosition, 0f);
            for (int i = 0; i < _activeCellViews.Count; i++)
            {
                EnhancedScrollerCellView cellView = _activeCellViews[i];
                cellView.transform.SetSiblingIndex(i);
                cellView.transform.localPosition = new Vector3(0f, -CellStart(cellView.dataIndex), 0f);
                RectTransform rt = cellView.transform as RectTransform;
                if (rt != null) rt.sizeDelta = new Vector2(rt.sizeDelta.x, _cellSizes[cellView.dataIndex]);
            }
        }

        private void Recycle(EnhancedScrollerCellView cellView)
        {
            _activeCellViews.Remove(cellView);
            if (cellView == null) return;
            cellView.active = false;
            cellView.transform.SetParent(_recycledContainer, false);
            _recycledCellViews.Add(cellView);
        }

        private void RecycleAll()
        {
            EnsureContainers();
            foreach (EnhancedScrollerCellView cellView in _activeCellViews.ToArray()) Recycle(cellView);
        }

        // The cells sit under a "Container" child; recycled ones under an inactive "Recycled Cells" child.
        private void EnsureContainers()
        {
            if (_container == null)
            {
                GameObject go = new GameObject("Container");
                go.transform.SetParent(transform, false);
                _container = go.transform;
            }
            if (_recycledContainer == null)
            {
                GameObject go = new GameObject("Recycled Cells");
                go.transform.SetParent(transform, false);
                go.SetActive(false);
                _recycledContainer = go.transform;
            }
        }
    }
}

/*
 * A named record with a sort key, label, note and an active flag. The flag's setter notifies
 * activeChanged only when the value really changes. RecordComparer orders records by SortKey, then
 * by Name.
 */
using System.Collections.Generic;

public class SelectableRecord
{
    public class RecordComparer : IComparer<SelectableRecord>
    {
        /// <summary>
        /// Records with keys "a" and "b" sort by key alone, while two records with key "a" fall
        /// back to Name, so "x" comes before "y". x's SortKey, and its Name when the keys tie, must
        /// not be null, or the call throws.
        /// </summary>
        public int Compare(SelectableRecord x, SelectableRecord y)
        {
            int result = x.SortKey.CompareTo(y.SortKey);
            if (result == 0)
            {
                return x.Name.CompareTo(y.Name);
            }
            return result;
        }
    }

    public string Name;

    public string SortKey;

    public string Label;

    public string Note;

    public BoolHandler activeChanged;

    private bool isActive;

    public bool IsActive
    {
        get
        {
            return isActive;
        }
        set
        {
            if (isActive != value)
            {
                isActive = value;
                if (activeChanged != null)
                {
                    activeChanged.Invoke(isActive);
                }
            }
        }
    }
}

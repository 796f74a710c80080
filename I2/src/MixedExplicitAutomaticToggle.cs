/// <summary>
/// A list entry's toggle whose navigation is automatic inside the list and stops at its ends: the
/// list marks its first and last entries.
/// </summary>
public class MixedExplicitAutomaticToggle : UnityEngine.UI.Toggle
{
    public bool first;
    public bool last;
}

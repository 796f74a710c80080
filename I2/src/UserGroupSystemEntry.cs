/// <summary>
/// Pairs an ItemSource with its own active flag; the property raises ActiveChanged only when the
/// value changes.
/// </summary>
public class UserGroupSystemEntry {
    public ItemSource Game;
    bool isActive;
    public SelectionHandler ActiveChanged;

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

                if (ActiveChanged != null)
                    ActiveChanged(isActive);
            }
        }
    }

    public UserGroupSystemEntry(ItemSource game, bool active)
    {
        Game = game;
        // The field is written directly, so setting the starting state raises no ActiveChanged.
        isActive = active;
    }

    public UserGroupSystemEntry() { }
}

/// <summary>
/// Holds a field's key, label, hint, list items and three observed values: Text, Toggled and State.
/// Each setter stores a new value and calls its handler with it only when the value actually
/// changes. Assigning an equal value does nothing, and a null handler is skipped.
/// </summary>
public class TextFieldModel
{
    public string Key;

    public string Label;

    public System.Collections.Generic.List<ListEntry> Items;

    public string Hint;

    /// <summary>
    /// Handlers run synchronously inside the setter after the field is updated, so a handler that
    /// reads the property sees the new value.
    /// </summary>
    public StringHandler TextChanged;

    public BoolHandler ToggleChanged;

    public BoolHandler StateChanged;

    public string Text
    {
        get
        {
            return text;
        }
        set
        {
            // String != compares contents, so assigning an equal string is silent, while a change
            // from null to "" does raise TextChanged.
            if (text != value)
            {
                text = value;
                if (TextChanged != null) TextChanged(text);
            }
        }
    }

    private string text;

    public bool Toggled
    {
        get
        {
            return toggled;
        }
        set
        {
            if (toggled != value)
            {
                toggled = value;
                if (ToggleChanged != null) ToggleChanged(toggled);
            }
        }
    }

    private bool toggled;

    public bool State
    {
        get
        {
            return state;
        }
        set
        {
            if (state != value)
            {
                state = value;
                if (StateChanged != null) StateChanged(state);
            }
        }
    }

    private bool state;
}

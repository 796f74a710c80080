using UnityEngine.UI;

/// <summary>
/// Puts a stored value into a control without firing its listeners, so showing a setting does not
/// save it again.
/// </summary>
public static class UiValueSetter
{
    public static void SetValue(Toggle toggle, bool value)
    {
        toggle.SetIsOnWithoutNotify(value);
    }

    public static void SetValue(Slider slider, float value)
    {
        slider.SetValueWithoutNotify(value);
    }

    public static void SetValue(InputField inputField, string value)
    {
        inputField.SetTextWithoutNotify(value);
    }

    public static void SetValue(InputField inputField, int value)
    {
        inputField.SetTextWithoutNotify(value.ToString());
    }
}

/*
 * Selects a TMP_Dropdown option by its text. A matching option is selected without raising
 * onValueChanged, while unmatched text falls back to index 0 through the notifying value setter.
 */
using System.Linq;
using TMPro;

public static class DropdownExtensions
{
    public static void SetDropdownValueByText(this TMP_Dropdown dropdown, string optionText)
    {
        int selectionIndex = dropdown.options.FindIndex((d) => d.text.Equals(optionText));
        // No option has this text, so a blank option is appended if the list has fewer than two,
        // which gives index 1 to step through.
        if (selectionIndex < 0)
        {
            bool addedOption = false;
            if (dropdown.options.Count < 2)
            {
                addedOption = true;
                dropdown.options.Add(new TMP_Dropdown.OptionData
                {
                    image = null,
                    text = ""
                });
            }
            // Moving silently to 1 first makes the assignment of 0 a real change, so the value
            // setter raises onValueChanged for it.
            dropdown.SetValueWithoutNotify(1);
            dropdown.value = 0;
            if (addedOption)
            {
                // The temporary blank option is removed again, so the caller's option list ends up
                // as it was.
                dropdown.options.RemoveAt(1);
            }
        }
        else
        {
            dropdown.SetValueWithoutNotify(selectionIndex);
        }
    }
}

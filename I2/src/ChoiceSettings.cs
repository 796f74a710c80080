/// <summary>
/// Describes one dialog for ModalWindow.Choice; Button1 must be set, while Button2, Button3 and
/// Toggles may be null.
/// </summary>
public class ChoiceSettings
{
    public string Title;

    public string Message;

    public MessageIcon Icon;

    public string[] Toggles;

    public ChoiceButton Button1;

    public ChoiceButton Button2;

    public ChoiceButton Button3;
}

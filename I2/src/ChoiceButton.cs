/// <summary>
/// Holds the label text that ModalWindow.Choice shows on one dialog button.
/// </summary>
public class ChoiceButton
{
    public string Label;
}

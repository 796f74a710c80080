/// <summary>
/// Five public string fields, used as items by TextFieldModel.Items.
/// </summary>
public class ListEntry
{
    public string Code;

    public string Caption;

    public string Detail;

    public string Extra;

    public string Note;
}

/// <summary>
/// Stores three strings, FirstValue, SecondValue and ThirdValue, in the fields id, filter and name.
/// The only constructor takes all three in that order, and the properties accept any value, null
/// included.
/// </summary>
public class StringTriple
{
    private string id;

    private string filter;

    private string name;

    public string FirstValue
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }

    public string SecondValue
    {
        get
        {
            return filter;
        }
        set
        {
            filter = value;
        }
    }

    public string ThirdValue
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    public StringTriple(string _id, string _filter, string _name)
    {
        FirstValue = _id;
        SecondValue = _filter;
        ThirdValue = _name;
    }
}

/// <summary>
/// Holds twelve integers, each in its own private field and read or written through a property
/// named by its position, First through Twelfth. The properties add no checks or events, so any int
/// value, negative ones included, is stored as given. One constructor fills all twelve slots from
/// its arguments in order, and the other sets all twelve to zero.
/// </summary>
public class IntRecord
{
    /// <summary>
    /// The fields are declared in the same order as the properties that expose them: sortPriority
    /// backs First, and so on through unrecommendedButIncludedPriority, which backs Twelfth.
    /// Callers see only the ordinal names, so this pairing is the only link between a slot's
    /// position and its field name.
    /// </summary>
    private int sortPriority;

    private int unsupportedPriority;

    private int unavailablePriority;

    private int partialPriority;

    private int incorrectCountPriority;

    private int missingNamePriority;

    private int missingCategoryPriority;

    private int missingOSPriority;

    private int missingDevicePriority;

    private int missingHashInformationPriority;

    private int recommendedButNotIncludedPriority;

    private int unrecommendedButIncludedPriority;

    public int First
    {
        get
        {
            return sortPriority;
        }
        set
        {
            sortPriority = value;
        }
    }

    public int Second
    {
        get
        {
            return unsupportedPriority;
        }
        set
        {
            unsupportedPriority = value;
        }
    }

    public int Third
    {
        get
        {
            return unavailablePriority;
        }
        set
        {
            unavailablePriority = value;
        }
    }

    public int Fourth
    {
        get
        {
            return partialPriority;
        }
        set
        {
            partialPriority = value;
        }
    }

    public int Fifth
    {
        get
        {
            return incorrectCountPriority;
        }
        set
        {
            incorrectCountPriority = value;
        }
    }

    public int Sixth
    {
        get
        {
            return missingNamePriority;
        }
        set
        {
            missingNamePriority = value;
        }
    }

    public int Seventh
    {
        get
        {
            return missingCategoryPriority;
        }
        set
        {
            missingCategoryPriority = value;
        }
    }

    public int Eighth
    {
        get
        {
            return missingOSPriority;
        }
        set
        {
            missingOSPriority = value;
        }
    }

    public int Ninth
    {
        get
        {
            return missingDevicePriority;
        }
        set
        {
            missingDevicePriority = value;
        }
    }

    /// <summary>
    /// Tenth is backed by missingHashInformationPriority, Eleventh by
    /// recommendedButNotIncludedPriority and Twelfth by unrecommendedButIncludedPriority. Counting
    /// the properties is the reliable way to find a slot.
    /// </summary>
    public int Tenth
    {
        get
        {
            return missingHashInformationPriority;
        }
        set
        {
            missingHashInformationPriority = value;
        }
    }

    public int Eleventh
    {
        get
        {
            return recommendedButNotIncludedPriority;
        }
        set
        {
            recommendedButNotIncludedPriority = value;
        }
    }

    public int Twelfth
    {
        get
        {
            return unrecommendedButIncludedPriority;
        }
        set
        {
            unrecommendedButIncludedPriority = value;
        }
    }

    /// <summary>
    /// Arguments follow property order, so the first argument goes to First and the twelfth to
    /// Twelfth. All twelve are int, so swapping two arguments still compiles and quietly stores the
    /// values in the wrong slots.
    /// </summary>
    public IntRecord(int _sortPriority, int _unsupportedPriority, int _unavailablePriority, int _partialPriority, int _incorrectCountPriority, int _missingNamePriority, int _missingCategoryPriority, int _missingOSPriority, int _missingDevicePriority, int _missingHashInformationPriority, int _recommendedButNotIncludedPriority, int _unrecommendedButIncludedPriority)
    {
        // Each value is assigned through its setter rather than straight to the field. The setters
        // store the value unchanged, so the result is the same either way.
        First = _sortPriority;
        Second = _unsupportedPriority;
        Third = _unavailablePriority;
        Fourth = _partialPriority;
        Fifth = _incorrectCountPriority;
        Sixth = _missingNamePriority;
        Seventh = _missingCategoryPriority;
        Eighth = _missingOSPriority;
        Ninth = _missingDevicePriority;
        Tenth = _missingHashInformationPriority;
        Eleventh = _recommendedButNotIncludedPriority;
        Twelfth = _unrecommendedButIncludedPriority;
    }

    /// <summary>
    /// A new int field already starts at 0, so these assignments only make the all-zero starting
    /// state explicit.
    /// </summary>
    public IntRecord()
    {
        First = 0;
        Second = 0;
        Third = 0;
        Fourth = 0;
        Fifth = 0;
        Sixth = 0;
        Seventh = 0;
        Eighth = 0;
        Ninth = 0;
        Tenth = 0;
        Eleventh = 0;
        Twelfth = 0;
    }
}

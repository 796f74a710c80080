// Stand-in for I2 Localization's specialization manager (named CodecBase in the scripts): the
// platform variants a text can carry and which variant stands in for a missing one.
using System.Collections.Generic;

public class CodecBase
{
    protected string[] mSpecializations;
    protected Dictionary<string, string> mSpecializationsFallbacks;

    public virtual void InitializeSpecializations()
    {
        mSpecializations = new string[] { "Any", "PC", "Touch", "Controller", "VR", "XBox", "PS4", "PS5", "Switch", "OculusVR", "ViveVR", "GearVR", "Android", "IOS" };
        mSpecializationsFallbacks = new Dictionary<string, string>(System.StringComparer.Ordinal)
        {
            { "XBox", "Controller" }, { "PS4", "Controller" }, { "PS5", "Controller" }, { "Switch", "Controller" },
            { "OculusVR", "VR" }, { "ViveVR", "VR" }, { "GearVR", "VR" },
            { "Android", "Touch" }, { "IOS", "Touch" },
        };
    }

    // The program runs as a desktop application.
    public virtual string GetCurrentSpecialization()
    {
        if (mSpecializations == null) InitializeSpecializations();
        return "PC";
    }

    // The variant to try when a text has none for this one; "Any" ends the chain.
    public virtual string GetFallbackSpecialization(string specialization)
    {
        if (mSpecializationsFallbacks == null) InitializeSpecializations();
        string fallback;
        if (specialization != null && mSpecializationsFallbacks.TryGetValue(specialization, out fallback)) return fallback;
        return "Any";
    }
}

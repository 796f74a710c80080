/// <summary>
/// Extension that translates a MaterialColor value into a hard-coded GUID string, one literal per
/// handled member. The switch covers twenty members, from mg_none through mg_septenary, and each
/// literal is exactly the identifier callers receive for that color. Editing a literal therefore
/// changes what every caller gets. The result comes only from the matching case, with no lookup
/// table or parsing.
/// </summary>
public static class ColorIdExtensions
{
    /// <summary>
    /// Called as color.GetGuid(). The string is returned in the hyphenated 8-4-4-4-12 form and is
    /// not converted to a System.Guid here.
    /// </summary>
    public static string GetGuid(this MaterialColor entry)
    {
        switch (entry)
        {
            case MaterialColor.mg_none: return "3c5eea8b-53cb-498c-be00-affcec5a4a36";
            case MaterialColor.mg_background_color: return "32c3e091-a304-4749-b935-302ecc3c2ac3";
            case MaterialColor.mg_background_transparent_color: return "14d54faa-2ec4-4fd4-aa10-36571bebf42d";
            case MaterialColor.mg_surface_0_color: return "82f73d18-52e9-4e26-ba3e-e982860cb8f7";
            case MaterialColor.mg_surface_50_color: return "0a71d799-f925-4cde-825d-8af7e285eb7d";
            case MaterialColor.mg_surface_100_color: return "ebfbedc3-dfee-403a-aa1f-55d7040cdbec";
            case MaterialColor.mg_surface_200_color: return "6d7c5d09-bcf1-4cc5-9462-8daf4b3bd74a";
            case MaterialColor.mg_surface_300_color: return "82027b67-9c2d-4b16-ae7c-84bed934f1d6";
            case MaterialColor.mg_surface_400_color: return "13c2fd50-c334-4deb-885a-121bc173bd11";
            case MaterialColor.mg_surface_500_color: return "5f72ff7d-2912-4b5b-b38e-91aba5a58538";
            case MaterialColor.mg_surface_600_color: return "16f63e38-89fa-4802-ad6e-3e909e638c92";
            case MaterialColor.mg_primary_0_color: return "febb91d8-fd1c-44bc-96ce-ae4661d31b04";
            case MaterialColor.mg_primary_500_color: return "ae3378cf-6dba-459f-b688-a0b0a8a27165";
            case MaterialColor.mg_secondary_500_color: return "2180c2fe-8d0f-40b9-9673-8c63eb0c67ea";
            case MaterialColor.mg_ternary_100_color: return "072c393d-8bb7-4c6e-b32e-2e1f74687808";
            case MaterialColor.mg_ternary_300_color: return "6c5d3fe4-4fa8-4a38-8ec5-12cd55a7550b";
            case MaterialColor.mg_quaternary_500_color: return "d81fb2d7-de8e-4255-b88a-43c36e7d9b2c";
            case MaterialColor.mg_quinary_500_color: return "506c97d7-ef45-464c-b461-090be6b299e3";
            case MaterialColor.mg_senary: return "0c729f55-9981-49a3-9d01-c0f38ebef145";
            case MaterialColor.mg_septenary: return "b3933fbb-96eb-48fd-b516-8b5779453a51";
            // A MaterialColor member without a case here still compiles, but calling GetGuid on it
            // throws at runtime with parameter name entry and the offending value.
            default: throw new System.ArgumentOutOfRangeException("entry", entry, null);
        }
    }
}

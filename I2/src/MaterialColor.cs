/// <summary>
/// Color slots numbered from zero in declared order; mg_none is 0, so a default-initialized value
/// reads mg_none. Inserting or reordering members changes the numeric values of the ones after it.
/// </summary>
public enum MaterialColor
{
	mg_none,
	mg_background_color,
	mg_background_transparent_color,
	mg_surface_0_color,
	mg_surface_50_color,
	mg_surface_100_color,
	mg_surface_200_color,
	mg_surface_300_color,
	mg_surface_400_color,
	mg_surface_500_color,
	mg_surface_600_color,
	mg_primary_0_color,
	mg_primary_500_color,
	mg_secondary_500_color,
	mg_ternary_100_color,
	mg_ternary_300_color,
	mg_quaternary_500_color,
	mg_quinary_500_color,
	mg_senary,
	mg_septenary
}

/*
 * Two ways to rotate the sun and moon transforms, each with an inspector tooltip.
 */
using UnityEngine;

public enum SunMoonRotationMode
{
	[Tooltip("This option sets a simple rotation for the sun and moon transforms. Best for performance.")]
	Simple,
	[Tooltip("This option sets a realistic astronomical coordinate for the sun and moon transforms.")]
	Realistic
}

/*
 * Three field attributes that carry float bounds as public data for a Unity property drawer to
 * read; each field may carry at most one of each kind.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field, Inherited=true, AllowMultiple=false)]
public class MinValueAttribute : PropertyAttribute
{
	public float Min;

	public MinValueAttribute(float min)
	{
		this.Min = min;
	}
}

[AttributeUsage(AttributeTargets.Field, Inherited=true, AllowMultiple=false)]
public class MaxValueAttribute : PropertyAttribute
{
	public float Max;

	public MaxValueAttribute(float max)
	{
		this.Max = max;
	}
}

[AttributeUsage(AttributeTargets.Field, Inherited=true, AllowMultiple=false)]
public class MinMaxRangeAttribute : PropertyAttribute
{
	public float Min;

	public float Max;

	/// <summary>
	/// Stores both bounds as given; nothing checks that min is below max.
	/// </summary>
	public MinMaxRangeAttribute(float min, float max)
	{
		this.Min = min;
		this.Max = max;
	}
}

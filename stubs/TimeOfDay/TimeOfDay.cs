// Stand-in for the Time of Day package (TOD_Sky and its components): the sky keeps its world
// position and the date and hour of its cycle; TOD_Time moves the cycle on over simulated time
// while ProgressTime is set. Nothing is rendered. TOD_Components and TOD_Billboard are the
// program's own files.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TOD_CycleParameters
{
    public float Hour = 12f;
    public int Day = 1;
    public int Month = 3;
    public int Year = 2000;

    // Moves the clock on by the given hours, rolling over into the next days, months and years.
    internal void AddHours(float hours)
    {
        Hour += hours;
        if (Hour < 24f) return;
        int days = (int)Math.Floor(Hour / 24f);
        Hour -= days * 24f;
        int year = Math.Max(1, Math.Min(9999, Year));
        int month = Math.Max(1, Math.Min(12, Month));
        int day = Math.Max(1, Math.Min(DateTime.DaysInMonth(year, month), Day));
        DateTime date = new DateTime(year, month, day).AddDays(days);
        Year = date.Year;
        Month = date.Month;
        Day = date.Day;
    }
}

[Serializable]
public class TOD_WorldParameters
{
    public float Latitude;
    public float Longitude;
    public float UTC;
}

// What TOD_Sky.Components gives: the sky's companion components.
public class TOD_SkyComponents
{
    private readonly TOD_Sky sky;

    internal TOD_SkyComponents(TOD_Sky sky) { this.sky = sky; }

    public TOD_Time Time => sky.TimeComponent();
    public TOD_Time TimeObject => sky.TimeComponent();
}

public class TOD_Sky : MonoBehaviour
{
    private static readonly List<TOD_Sky> instances = new List<TOD_Sky>();

    public TOD_CycleParameters Cycle = new TOD_CycleParameters();
    public TOD_WorldParameters World = new TOD_WorldParameters();

    // The sky enabled last.
    public static TOD_Sky Instance
    {
        get
        {
            instances.RemoveAll(s => s == null);
            return instances.Count > 0 ? instances[instances.Count - 1] : null;
        }
    }

    public TOD_SkyComponents Components => new TOD_SkyComponents(this);

    internal TOD_Time TimeComponent()
    {
        TOD_Time t = GetComponent<TOD_Time>();
        if (t == null) t = gameObject.AddComponent<TOD_Time>();
        return t;
    }

    private void OnEnable()
    {
        instances.Remove(this);
        instances.Add(this);
    }

    private void OnDisable()
    {
        instances.Remove(this);
    }
}

public class TOD_Time : MonoBehaviour
{
    // Minutes of simulated time for a full day.
    public float DayLengthInMinutes = 1440f;

    public bool ProgressTime = true;

    private void Update()
    {
        if (!ProgressTime || DayLengthInMinutes <= 0f) return;
        TOD_Sky sky = GetComponent<TOD_Sky>();
        if (sky == null) sky = TOD_Sky.Instance;
        if (sky == null) return;
        sky.Cycle.AddHours(Time.deltaTime * 24f / (DayLengthInMinutes * 60f));
    }
}

public class TOD_Animation : MonoBehaviour
{
}

public class TOD_Camera : MonoBehaviour
{
}

public class TOD_Rays : MonoBehaviour
{
}

public class TOD_Scattering : MonoBehaviour
{
}

public class TOD_Shadows : MonoBehaviour
{
}

// Stand-in for the Time of Day package (TOD_Sky and its components): the sky keeps its world
// position and the date and hour of its cycle; TOD_Time moves the cycle on over simulated time
// while ProgressTime is set. Nothing is rendered. The package's TOD_Components ships as the
// program's copy (I2/src/TOD_Components.cs), built into this assembly (Stubs.csproj) so that
// TOD_Sky.Components can give it; TOD_Billboard is the program's own file.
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

[RequireComponent(typeof(TOD_Components))]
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

    // The sky's components (its time controller among them), found when it is enabled.
    public TOD_Components Components { get; private set; }

    private void OnEnable()
    {
        Components = GetComponent<TOD_Components>();
        Components.Initialize();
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

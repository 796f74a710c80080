using System;
using UnityEngine;

/// <summary>
/// Licence state read by GameManager and the themes. This program holds no licence and makes
/// none: it reports unlicensed (not expired), so only the Base theme runs.
/// </summary>
public class LicenseManager : MonoBehaviour
{
    public static LicenseManager instance;

    // Licensed.
    public bool FCFBLGJFDPO => false;

    // Licence expired.
    public bool HENBAIGDDKO => false;

    // Expiry date of the licence.
    public DateTime CAJAFJHJPFJ => DateTime.MinValue;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }
}

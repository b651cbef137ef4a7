using UnityEngine;

/// <summary>
/// Saved progress of the modes played through UFE.
/// </summary>
public static class UFEGameConstants
{
    public static int getKnockoutMatchNumber()
    {
        return PlayerPrefs.GetInt("KnockoutMatchNumber", 0);
    }
}

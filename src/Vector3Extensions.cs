using System.Globalization;
using UnityEngine;

public static class Vector3Extensions
{
    /// <summary>
    /// Coordinates are written with two decimals and a dot whatever the culture, so 3.14159 becomes
    /// "3.14" and finer precision is lost on save.
    /// </summary>
    public static StringPosition ToStringPosition(this Vector3 pos)
    {
        return new StringPosition
        {
            x = pos.x.ToString("F2", CultureInfo.InvariantCulture),
            y = pos.y.ToString("F2", CultureInfo.InvariantCulture),
            z = pos.z.ToString("F2", CultureInfo.InvariantCulture)
        };
    }
}

using System;

/// <summary>
/// A position saved as text, one string a coordinate.
/// </summary>
[Serializable]
public struct StringPosition
{
    public string x;
    public string y;
    public string z;
}

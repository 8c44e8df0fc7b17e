using System;
using System.Collections.Generic;

/// <summary>
/// One entry of EnumDictionary: the enum as an int and its values.
/// </summary>
[Serializable]
public struct EnumIntPair
{
    public int Key;
    public List<int> Values;
}

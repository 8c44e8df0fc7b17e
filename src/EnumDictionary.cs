using System;
using System.Collections.Generic;

/// <summary>
/// A dictionary from an enum to lists of ints, as pairs, since JsonUtility cannot save dictionaries.
/// </summary>
[Serializable]
public struct EnumDictionary
{
    public List<EnumIntPair> Dict;
}

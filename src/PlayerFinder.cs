using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

/// <summary>
/// Finds the player classes that the menu's dropdowns offer.
/// </summary>
public static class PlayerFinder
{
    /// <summary>
    /// The concrete classes of the assembly that implement T, ordered by name.
    /// </summary>
    public static IEnumerable<Type> GetTypesWithInterface<T>(Assembly assembly)
    {
        return assembly.GetTypes()
            .Where(type => type.IsClass && !type.IsAbstract && typeof(T).IsAssignableFrom(type))
            .OrderBy(type => type.Name);
    }

    public static List<string> GetClassNamesFromTypes(IEnumerable<Type> types)
    {
        return types.Select(type => type.Name).ToList();
    }
}

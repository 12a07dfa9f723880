using System;
using System.Collections.Generic;

/// <summary>
/// The lists the managers give out (cards, equipment, guardians …): a new list of the source's
/// items that _predicate does not remove, sorted by _comparison when one is given.
/// </summary>
public static class FilteredList
{
    public static List<T> Select<T>(IEnumerable<T> _source, Predicate<T> _predicate, Comparison<T> _comparison)
    {
        List<T> list = new List<T>(_source);
        if (_predicate != null)
        {
            list.RemoveAll(_predicate);
        }
        if (_comparison != null)
        {
            list.Sort(_comparison);
        }
        return list;
    }
}

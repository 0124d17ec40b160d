/*
 * Dictionary keyed first by T1, then by T2.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    /// <summary>
    /// Reading an unknown outer key stores and returns a new empty inner dictionary instead of
    /// throwing, so map[a][b] = c needs no setup.
    /// </summary>
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            if (!ContainsKey(key))
                Add(key, new Dictionary<T2, T3>());
            Dictionary<T2, T3> _dictonary;
            TryGetValue(key, out _dictonary);
            return _dictonary;
        }
    }

    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> _dictionary;

        TryGetValue(key1, out _dictionary);

        return _dictionary != null && _dictionary.ContainsKey(key2);
    }
}

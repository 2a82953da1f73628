/*
 * Stores values under two keys as an outer dictionary of inner dictionaries, so d[a][b] reaches a
 * value and ContainsKey(a, b) tests for the pair.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> dictionary;
        // A missing key1 leaves dictionary null, which gives false without touching key2.
        base.TryGetValue(key1, out dictionary);

        if (dictionary == null) return false;
        return dictionary.ContainsKey(key2);
    }

    // Returns the inner dictionary for the key, creating it if it does not exist yet.
    public Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            // Any read through this indexer adds an empty inner dictionary for an unknown key and
            // raises Count. Use the two-key ContainsKey for lookups that shouldn't add entries.
            if (!ContainsKey(key))
            {
                Add(key, new Dictionary<T2, T3>());
            }
            Dictionary<T2, T3> dictionary;
            TryGetValue(key, out dictionary);
            return dictionary;
        }        
    }    
}

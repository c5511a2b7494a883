/*
 * Two-level dictionary mapping an outer key to an inner dictionary of values.
 */
using System.Collections.Generic;
public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    /// <summary>
    /// This indexer hides the base one and only has a getter; reading a missing outer key adds an
    /// empty inner dictionary, so every read also creates the entry.
    /// </summary>
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            if (!base.ContainsKey(key))
            {
                base.Add(key, new Dictionary<T2, T3>());
            }
            TryGetValue(key, out Dictionary<T2, T3> result);
            return result;
        }
    }
    /// <summary>
    /// Checks both keys without creating an inner dictionary when the outer key is missing.
    /// </summary>
    public bool ContainsKey(T1 key1, T2 key2)
    {
        TryGetValue(key1, out Dictionary<T2, T3> keyValuePairs);
        if (keyValuePairs == null)
        {
            return false;
        }
        return keyValuePairs.ContainsKey(key2);
    }

}

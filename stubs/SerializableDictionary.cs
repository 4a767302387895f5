// Replacement for the serializable dictionary that LocalizationManager's MyDictionary derives from:
// a plain dictionary, read through its indexer.
[System.Serializable]
public class SerializableDictionary<TKey, TValue> : System.Collections.Generic.Dictionary<TKey, TValue> { }

// Stands in for GH_IO.Serialization (Grasshopper's document archive): a flat keyed store that keeps what is written and reads it back.
using System.Collections.Generic;

namespace GH_IO.Serialization
{
    public interface GH_IWriter
    {
        void SetInt32(string itemName, int itemValue);
    }

    public interface GH_IReader
    {
        bool TryGetInt32(string itemName, ref int value);
    }

    /// <summary>One archive chunk: what a writer stores, a reader finds.</summary>
    public class GH_Chunk : GH_IWriter, GH_IReader
    {
        private readonly Dictionary<string, object> _items = new Dictionary<string, object>();

        public void SetInt32(string itemName, int itemValue) => _items[itemName] = itemValue;

        public bool TryGetInt32(string itemName, ref int value) => TryGet(itemName, ref value);

        private bool TryGet<T>(string itemName, ref T value)
        {
            if (!_items.TryGetValue(itemName, out var o) || !(o is T t)) return false;
            value = t;
            return true;
        }
    }
}

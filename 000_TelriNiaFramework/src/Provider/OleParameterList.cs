using System.Collections;
using System.Collections.Generic;
using System.Data.OleDb;

namespace TelriNia.Framework.Provider
{
    /// <summary>
    /// Ordered list of OLE DB parameters. OLE DB binds by position, so the insertion order is the
    /// binding order.
    /// </summary>
    public class OleParameterList : IEnumerable<OleDbParameter>
    {
        private class Item
        {
            public string Name;
            public OleDbType Type;
            public OleDbParameter Parameter;
        }

        private readonly List<Item> items = new List<Item>();

        public OleDbParameter Add(string name, OleDbType type)
        {
            Item item = new Item { Name = name, Type = type, Parameter = new OleDbParameter(name, type) };
            items.Add(item);
            return item.Parameter;
        }

        /// <summary>
        /// Removes the parameters with this name; a leading '@' is ignored on both sides.
        /// </summary>
        public void RemoveAt(string name)
        {
            string key = name.TrimStart('@');
            items.RemoveAll(i => string.Equals(i.Name.TrimStart('@'), key, System.StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Adds a copy of every parameter to the command, in list order.
        /// </summary>
        internal void CopyTo(OleDbCommand command)
        {
            foreach (Item item in items)
            {
                command.Parameters.Add(item.Name, item.Type).Value = item.Parameter.Value;
            }
        }

        public IEnumerator<OleDbParameter> GetEnumerator()
        {
            foreach (Item item in items)
            {
                yield return item.Parameter;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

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
        private readonly List<OleDbParameter> items = new List<OleDbParameter>();

        public OleDbParameter Add(string name, OleDbType type)
        {
            OleDbParameter parameter = new OleDbParameter(name, type);
            items.Add(parameter);
            return parameter;
        }

        /// <summary>
        /// Removes the parameters with this name; a leading '@' is ignored on both sides.
        /// </summary>
        public void RemoveAt(string name)
        {
            string key = name.TrimStart('@');
            items.RemoveAll(p => string.Equals(p.ParameterName.TrimStart('@'), key, System.StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Adds a copy of every parameter to the command, in list order.
        /// </summary>
        internal void CopyTo(OleDbCommand command)
        {
            foreach (OleDbParameter parameter in items)
            {
                command.Parameters.Add(parameter.ParameterName, parameter.OleDbType).Value = parameter.Value;
            }
        }

        public IEnumerator<OleDbParameter> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

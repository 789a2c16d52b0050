// Stands in for the Jet OLE DB provider (System.Data.OleDb): the work goes to SQLite through Mono.Data.Sqlite.
using System.Collections.Generic;

namespace System.Data.OleDb
{
    /// <summary>
    /// The command's parameters in binding order: as with Jet, names are ignored and each
    /// placeholder takes the next parameter.
    /// </summary>
    public sealed class OleDbParameterCollection
    {
        private readonly List<OleDbParameter> items = new List<OleDbParameter>();

        public int Count
        {
            get { return items.Count; }
        }

        public OleDbParameter this[int index]
        {
            get { return items[index]; }
        }

        public OleDbParameter Add(string name, OleDbType type)
        {
            OleDbParameter parameter = new OleDbParameter(name, type);
            items.Add(parameter);
            return parameter;
        }
    }
}

/*
 * Holds a list of favorite servers as a DataSet with one typed table whose rows carry an address,
 * a port and a name. The table's constructor declares the three columns. Rows are added through
 * the table and read back through the row's typed getters. The getters look columns up by the same
 * names the constructor declares, so a rename has to change both places.
 */
using System.Data;

namespace RockPaperScissors.GCInterface
{
    /// <summary>
    /// Favorite servers, kept as XML.
    /// </summary>
    public class ServerData : DataSet
    {
        private readonly ServerDataTableDataTable m_ServerDataTable = new ServerDataTableDataTable();

        public ServerData()
        {
            DataSetName = "ServerData";
            Tables.Add(m_ServerDataTable);
        }

        public ServerDataTableDataTable ServerDataTable
        {
            get { return m_ServerDataTable; }
        }

        public class ServerDataTableDataTable : TypedTable<ServerDataTableRow>
        {
            /// <summary>
            /// The factory hands the DataTable a way to build ServerDataTableRow objects, so every
            /// row in Rows is of that type and the casts in TypedTable hold.
            /// </summary>
            public ServerDataTableDataTable() : base("ServerDataTable", aBuilder => new ServerDataTableRow(aBuilder))
            {
                Columns.Add("IPAdress", typeof(string));
                Columns.Add("PortNumber", typeof(int));
                Columns.Add("Name", typeof(string));
            }

            public ServerDataTableRow AddServerDataTableRow(string aIPAdress, int aPortNumber, string aName)
            {
                // Values are positional and follow the column order: address, port, name.
                return AddRow(aIPAdress, aPortNumber, aName);
            }

            public void RemoveServerDataTableRow(ServerDataTableRow aRow)
            {
                Rows.Remove(aRow);
            }
        }

        public class ServerDataTableRow : DataRow
        {
            internal ServerDataTableRow(DataRowBuilder aBuilder) : base(aBuilder)
            {
            }

            public string IPAdress
            {
                // A column left unset holds DBNull, and the cast then throws, so each row needs
                // all three values.
                get { return (string)this["IPAdress"]; }
            }

            public int PortNumber
            {
                get { return (int)this["PortNumber"]; }
            }

            public string Name
            {
                get { return (string)this["Name"]; }
            }
        }
    }
}

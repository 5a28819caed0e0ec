/*
 * Buddies is a DataSet holding one table, BuddiesTable, with a single string column, Name. The
 * table gets its rows through the builder lambda passed to TypedTable, so each row is a
 * BuddiesTableRow with a typed Name.
 */
using System.Data;

namespace RockPaperScissors.GCInterface
{
    /// <summary>
    /// Buddies' player names, kept as XML.
    /// </summary>
    public class Buddies : DataSet
    {
        private readonly BuddiesTableDataTable m_BuddiesTable = new BuddiesTableDataTable();

        public Buddies()
        {
            DataSetName = "Buddies";
            // Adding the table to Tables is what makes it part of the set; without this it would
            // stay standalone.
            Tables.Add(m_BuddiesTable);
        }

        public BuddiesTableDataTable BuddiesTable
        {
            get { return m_BuddiesTable; }
        }

        public class BuddiesTableDataTable : TypedTable<BuddiesTableRow>
        {
            public BuddiesTableDataTable() : base("BuddiesTable", aBuilder => new BuddiesTableRow(aBuilder))
            {
                Columns.Add("Name", typeof(string));
            }

            public BuddiesTableRow AddBuddiesTableRow(string aName)
            {
                return AddRow(aName);
            }

            public void RemoveBuddiesTableRow(BuddiesTableRow aRow)
            {
                Rows.Remove(aRow);
            }
        }

        public class BuddiesTableRow : DataRow
        {
            internal BuddiesTableRow(DataRowBuilder aBuilder) : base(aBuilder)
            {
            }

            public string Name
            {
                // The cell is cast directly, so a row whose Name holds DBNull throws
                // InvalidCastException here.
                get { return (string)this["Name"]; }
            }
        }
    }
}

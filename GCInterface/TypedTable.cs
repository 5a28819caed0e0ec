/*
 * Gives a DataTable typed rows: a subclass passes a factory that builds its TRow from a
 * DataRowBuilder. The count, the indexer and AddRow return rows already cast to TRow.
 */
using System;
using System.Data;

namespace RockPaperScissors.GCInterface
{
    /// <summary>
    /// The part that every hand-written typed table shares: rows of type TRow, counted and
    /// indexed.
    /// </summary>
    public abstract class TypedTable<TRow> : DataTable where TRow : DataRow
    {
        private readonly Func<DataRowBuilder, TRow> m_RowFactory;

        protected TypedTable(string aName, Func<DataRowBuilder, TRow> aRowFactory) : base(aName)
        {
            m_RowFactory = aRowFactory;
        }

        public int Count
        {
            get { return Rows.Count; }
        }

        public TRow this[int aIndex]
        {
            get { return (TRow)Rows[aIndex]; }
        }

        protected TRow AddRow(params object[] aValues)
        {
            return (TRow)Rows.Add(aValues);
        }

        protected override Type GetRowType()
        {
            return typeof(TRow);
        }

        /// <summary>
        /// DataTable creates every row through this override, so each row is built by the factory.
        /// That is what makes the TRow casts in the indexer and in AddRow hold.
        /// </summary>
        protected override DataRow NewRowFromBuilder(DataRowBuilder aBuilder)
        {
            return m_RowFactory(aBuilder);
        }
    }
}

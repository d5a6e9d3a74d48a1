namespace OzTiVoGrabber
{
    using System;
    using System.Collections;
    using System.Data;

    /// <summary>
    /// Typed data set of the Foxtel channel list: one FoxtelChannel row per channel, written to
    /// and read from the channel list XML file.
    /// </summary>
    public class FoxtelChannelDataSet : DataSet
    {
        private FoxtelChannelDataTable tableFoxtelChannel;

        public FoxtelChannelDataSet()
        {
            this.DataSetName = "FoxtelChannelDataSet";
            this.tableFoxtelChannel = new FoxtelChannelDataTable();
            this.Tables.Add(this.tableFoxtelChannel);
        }

        /// <summary>
        /// Reads the channel list; the rows read count as unchanged, so only edits made after
        /// the read are changes.
        /// </summary>
        public new XmlReadMode ReadXml(string fileName)
        {
            XmlReadMode readMode = base.ReadXml(fileName);
            this.AcceptChanges();
            return readMode;
        }

        public FoxtelChannelDataTable FoxtelChannel
        {
            get { return this.tableFoxtelChannel; }
        }

        /// <summary>
        /// The columns keep this order, since the readers of the written file take the elements
        /// by position.
        /// </summary>
        public class FoxtelChannelDataTable : DataTable, IEnumerable
        {
            public FoxtelChannelDataTable()
            {
                this.TableName = "FoxtelChannel";
                this.Columns.Add("Number", typeof(int));
                this.Columns.Add("Description", typeof(string));
                this.Columns.Add("Code", typeof(string));
                this.Columns.Add("TimeOffset", typeof(double)).DefaultValue = 0.0;
                this.Columns.Add("Enable", typeof(bool)).DefaultValue = false;
            }

            public IEnumerator GetEnumerator()
            {
                return this.Rows.GetEnumerator();
            }

            protected override DataTable CreateInstance()
            {
                return new FoxtelChannelDataTable();
            }

            protected override Type GetRowType()
            {
                return typeof(FoxtelChannelRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new FoxtelChannelRow(builder);
            }
        }

        public class FoxtelChannelRow : DataRow
        {
            internal FoxtelChannelRow(DataRowBuilder builder) : base(builder)
            {
            }

            public double TimeOffset
            {
                get { return (double)this["TimeOffset"]; }
                set { this["TimeOffset"] = value; }
            }

            public bool IsTimeOffsetNull()
            {
                return this.IsNull("TimeOffset");
            }
        }
    }
}

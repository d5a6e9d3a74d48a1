namespace OzTiVoGrabber
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Displays a data table controlling the mapping between Foxtel channel
    /// numbers and the equivalent TiVo channel codes
    /// </summary>
    public partial class ChannelConfigForm : Form
    {
        /// <summary>
        /// Initializes the form
        /// </summary>
        public ChannelConfigForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Attempts to load the channel XML file named in the settings.
        /// </summary>
        /// <param name="sender">The ChannelConfigForm.</param>
        /// <param name="e">Event data.</param>
        private void ChannelConfigForm_Load(object sender, EventArgs e)
        {
            // Attempt to load the data into the displayed grid
            try
            {
                // ReadXml merges into the designer-created typed table, so the column definitions
                // already exist before the file is read; a missing or malformed file lands in the
                // catch and leaves the grid empty.
                // Mono's grid mishandles rows added after binding while it lets the user add rows.
                this.foxtelChannelDataGridView.AllowUserToAddRows = false;
                this.foxtelChannelDataSet.ReadXml(Properties.Settings.Default.FoxtelChannelFileName);

                // If any rows have a NULL time offset then reset to zero
                FoxtelChannelDataSet.FoxtelChannelDataTable dt = (FoxtelChannelDataSet.FoxtelChannelDataTable)this.foxtelChannelDataSet.Tables["FoxtelChannel"];
                foreach (FoxtelChannelDataSet.FoxtelChannelRow dr in dt)
                {
                    // TimeOffset is nullable in the file, and a null would show as a blank cell in
                    // the offset column, so it is normalised to zero here.
                    if (dr.IsTimeOffsetNull())
                    {
                        dr.TimeOffset = 0;
                    }
                }
                // The zeroed offsets count as read, so closing asks to save only after an edit.
                dt.AcceptChanges();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to validate " + Properties.Settings.Default.FoxtelChannelFileName + "\n\n" + ex.Message, "OzTiVoGrabber");
            }

            this.foxtelChannelDataGridView.AllowUserToAddRows = true;
        }

        /// <summary>
        /// Provides the opportunity to save any changes to the XML file when
        /// dialog form closes.
        /// </summary>
        /// <param name="sender">The ChannelConfigForm.</param>
        /// <param name="e">Event data.</param>
        private void ChannelConfigForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // If any rows were changed / added / removed then prompt the user to save them
            if (this.foxtelChannelDataSet.HasChanges())
            {
                // Only Yes and No are offered; choosing No discards the edits.
                DialogResult dr = MessageBox.Show("Do you wish to save the changes?", "OzTiVoGrabber", MessageBoxButtons.YesNo);

                if (dr == DialogResult.Yes)
                {
                    // Attempt to save the data into the XML file
                    try
                    {
                        // Writes the whole data set back over the same settings-named file, not
                        // just the changed rows.
                        this.foxtelChannelDataSet.WriteXml(Properties.Settings.Default.FoxtelChannelFileName);
                    }
                    catch (Exception ex)
                    {
                        // A failed write is reported and the form stays open with the edits.
                        MessageBox.Show("Unable to validate " + Properties.Settings.Default.FoxtelChannelFileName + "\n\n" + ex.Message, "OzTiVoGrabber");
                        e.Cancel = true;
                    }
                }
            }
        }
    }
}

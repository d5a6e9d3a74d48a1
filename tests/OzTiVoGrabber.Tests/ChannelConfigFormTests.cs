/*
 * Drives the channel configuration form through its real controls. Each test writes a channel
 * list, shows the form, reads or edits the grid, and then closes the form while a timer answers
 * any confirmation dialog that the close raises. The checks follow the data from the list file
 * into the grid and the bound table, and back to the file on save. They also cover a failed save
 * keeping the form open, and a close with nothing changed leaving the file untouched.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace OzTiVoGrabber.Tests
{
    public class ChannelConfigFormTests : FormTest
    {
        /// <summary>Closes the form, giving the answer to any question; tells whether one was asked.</summary>
        private static bool Close(Form form, DialogResult answer)
        {
            bool asked = false;
            // A question shown while closing runs a modal loop on this thread, so only a WinForms
            // timer tick can answer it; every open form other than this one is taken to be that
            // question.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                {
                    asked = true;
                    open.DialogResult = answer;
                }
            };
            timer.Start();
            form.Close();
            // If no question was shown, Close returns before any tick has run, so asked stays
            // false; disposing the timer here stops it answering a later close.
            timer.Dispose();
            return asked;
        }

        /// <summary>The values of the grid's own rows, less the new row.</summary>
        private static object[][] GridValues(DataGridView grid)
        {
            // The grid ends in an empty new row for adding entries, whose values would otherwise
            // appear in the result.
            return grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray()).ToArray();
        }

        [Fact]
        public void Load_FillsTheGridFromTheChannelList_WithAMissingOffsetAsZero_AndOneEditChangesOneRow()
        {
            WriteChannelList("101,Ay,A-CH,,true", "102,Bee,B-CH,1.5,false");
            using (ChannelConfigForm form = new ChannelConfigForm())
            {
                form.Show();
                DataGridView grid = Field<DataGridView>(form, "foxtelChannelDataGridView");
                // The empty offset of 101 shows as 0.0, and each column keeps its type: int id,
                // string name and code, double offset and bool enabled.
                Assert.Equal(new[] { new object[] { 101, "Ay", "A-CH", 0.0, true }, new object[] { 102, "Bee", "B-CH", 1.5, false } }, GridValues(grid));

                // Type a new offset for 102, then move to the other row, as a user does
                grid.CurrentCell = grid.Rows[1].Cells[3];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "1";
                // Moving to another row ends the edit and pushes the typed 1 into the bound row,
                // so only row 102's offset changes in the table.
                grid.CurrentCell = grid.Rows[0].Cells[0];

                DataTable table = Field<FoxtelChannelDataSet>(form, "foxtelChannelDataSet").Tables["FoxtelChannel"];
                Assert.Equal(new[] { new object[] { 101, "Ay", "A-CH", 0.0, true }, new object[] { 102, "Bee", "B-CH", 1.0, false } },
                    table.Rows.Cast<DataRow>().Select(r => r.ItemArray).ToArray());

                // A list that cannot be written keeps the form open with the edit
                File.Delete(ChannelListPath);
                // A directory at the list's path makes the save fail, so the close is cancelled
                // despite the Yes answer.
                Directory.CreateDirectory(ChannelListPath);
                Assert.True(Close(form, DialogResult.Yes));
                Assert.True(form.Visible);
                Directory.Delete(ChannelListPath);
                // With the directory gone, the same Yes answer saves the list and the form closes.
                Close(form, DialogResult.Yes);
                Assert.False(form.Visible);
            }
            Assert.Contains("<TimeOffset>1</TimeOffset>", File.ReadAllText(ChannelListPath));
        }

        [Fact]
        public void Close_WithNothingChanged_AsksNothingAndLeavesTheFile()
        {
            WriteChannelList("101,Ay,A-CH,0,true", "102,Bee,B-CH,-2,false");
            byte[] before = File.ReadAllBytes(ChannelListPath);
            using (ChannelConfigForm form = new ChannelConfigForm())
            {
                form.Show();
                // No dialog opens, and the byte comparison below shows the list was not rewritten.
                Assert.False(Close(form, DialogResult.No));
            }
            Assert.Equal(before, File.ReadAllBytes(ChannelListPath));
        }
    }
}

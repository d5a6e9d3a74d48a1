using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace OzTiVoGrabber.Tests
{
    public class ChannelConfigFormTests : FormTest
    {
        /// <summary>Closes the form, answering No to any question; tells whether one was asked.</summary>
        private static bool CloseAnsweringNo(Form form)
        {
            bool asked = false;
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                {
                    asked = true;
                    open.DialogResult = DialogResult.No;
                }
            };
            timer.Start();
            form.Close();
            timer.Dispose();
            return asked;
        }

        [Fact]
        public void Load_FillsTheGridFromTheChannelList_WithAMissingOffsetAsZero()
        {
            WriteChannelList("101,Ay,A-CH,,true", "102,Bee,B-CH,1.5,false");
            using (ChannelConfigForm form = new ChannelConfigForm())
            {
                form.Show();
                // The rows that the grid is bound to; Mono's grid, when it lets the user add rows,
                // draws one bound row fewer.
                DataGridView grid = Field<DataGridView>(form, "foxtelChannelDataGridView");
                CurrencyManager rows = (CurrencyManager)form.BindingContext[grid.DataSource, grid.DataMember];
                object[][] values = rows.List.Cast<DataRowView>().Where(r => !r.IsNew).Select(r => grid.Columns.Cast<DataGridViewColumn>()
                    .Select(c => r[c.DataPropertyName]).ToArray()).ToArray();
                Assert.Equal(new[] { new object[] { 101, "Ay", "A-CH", 0.0, true }, new object[] { 102, "Bee", "B-CH", 1.5, false } }, values);
                CloseAnsweringNo(form);
            }
        }

        [Fact]
        public void Close_WithNothingChanged_AsksNothingAndLeavesTheFile()
        {
            WriteChannelList("101,Ay,A-CH,0,true", "102,Bee,B-CH,-2,false");
            byte[] before = File.ReadAllBytes(ChannelListPath);
            using (ChannelConfigForm form = new ChannelConfigForm())
            {
                form.Show();
                Assert.False(CloseAnsweringNo(form));
            }
            Assert.Equal(before, File.ReadAllBytes(ChannelListPath));
        }
    }
}

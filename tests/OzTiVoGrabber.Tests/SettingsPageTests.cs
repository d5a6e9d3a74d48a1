/*
 * Drives the grabber's setup page through its controls, against a database holding four cards and
 * a stored schedule time. The tests check three things: that stored settings load into the
 * controls and save back, that a Go run builds and imports the guide from a local listings server,
 * and that check boxes enable and disable the controls that depend on them. Each test opens the
 * page with ShowPage, reads and sets controls by field name with Field, and presses buttons with
 * Click. StoreSetting and StoredSetting work on the same settings the page loads and saves, so
 * whatever is stored before ShowPage is what the page shows.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SetupTv.Sections;
using TvDatabase;
using TvLibrary.Interfaces;
using Xunit;

namespace OzTiVoGrabber.Tests
{
    public class SettingsPageTests : FormTest
    {
        public SettingsPageTests()
        {
            // Only the enabled analog cards, Analog one and Analog two, are expected in the card
            // combo; the disabled analog card and the DVB-T card are left out, so a stored card
            // index of 1 names Analog two.
            Card.Add("Analog one", "a1", true, CardType.Analog);
            Card.Add("Analog off", "a2", false, CardType.Analog);
            Card.Add("Digital", "d1", true, CardType.DvbT);
            Card.Add("Analog two", "a3", true, CardType.Analog);
            // The schedule time is kept under its own key and is expected back in the time picker
            // as 04:30, both on first load and after a save.
            StoreSetting("ozTiVoGrabberRemoteScheduleTime", "04:30:00");
        }

        [Fact]
        public void Activation_ShowsStoredSettings_AndSaveStoresWhatIsRead()
        {
            StoreSetting("ForceDownload", "true");
            StoreSetting("ImportTVGuide", "false");
            StoreSetting("DaysToGrab", "3");
            StoreSetting("UseSchedule", "false");
            StoreSetting("ProxyServer", "proxy.example");
            StoreSetting("assignChannelstoAllCards", "false");
            StoreSetting("assignToCardIndex", "1");
            StoreSetting("OzTiVoGrabberVideoSource", "4");
            StoreSetting("OzTiVoGrabberAudioSource", "2");

            OzTiVoGrabberSetup page = ShowPage();
            ComboBox cards = Field<ComboBox>(page, "comboAssignToCard");
            Assert.Equal(new[] { "Analog one", "Analog two" }, cards.Items.Cast<Card>().Select(c => c.Name).ToArray());
            Assert.Equal(1, cards.SelectedIndex);
            Assert.True(Field<CheckBox>(page, "checkForceDownload").Checked);
            Assert.False(Field<CheckBox>(page, "checkBoxImportTVGuide").Checked);
            Assert.Equal(3, Field<NumericUpDown>(page, "numericDaystoGrab").Value);
            // UseSchedule set to false is expected to disable the whole scheduling group, not just
            // its check box.
            Assert.False(Field<GroupBox>(page, "groupScheduling").Enabled);
            Assert.Equal("proxy.example", Field<TextBox>(page, "txtProxyServer").Text);
            Assert.Equal(4, Field<ComboBox>(page, "comboBoxVideoSource").SelectedIndex);
            Assert.Equal(2, Field<ComboBox>(page, "comboBoxAudioSource").SelectedIndex);
            Assert.Equal(new TimeSpan(4, 30, 0), Field<DateTimePicker>(page, "dateTimeToGrabAt").Value.TimeOfDay);

            Field<ComboBox>(page, "comboBoxVideoSource").SelectedIndex = 7;
            Field<ComboBox>(page, "comboBoxAudioSource").SelectedIndex = 5;
            Field<NumericUpDown>(page, "numericDaystoGrab").Value = 5;
            Field<CheckBox>(page, "checkForceDownload").Checked = false;
            // Save writes the controls back, so the reopened page must show the changed values.
            // Settings that were not touched, such as the card index and the grab time, must
            // survive the round trip unchanged.
            Click(page, "buttonSave");

            Assert.Equal("7", StoredSetting("OzTiVoGrabberVideoSource"));
            Assert.Equal("5", StoredSetting("OzTiVoGrabberAudioSource"));
            page = ShowPage();
            Assert.Equal(7, Field<ComboBox>(page, "comboBoxVideoSource").SelectedIndex);
            Assert.Equal(5, Field<ComboBox>(page, "comboBoxAudioSource").SelectedIndex);
            Assert.Equal(5, Field<NumericUpDown>(page, "numericDaystoGrab").Value);
            Assert.False(Field<CheckBox>(page, "checkForceDownload").Checked);
            Assert.Equal(1, Field<ComboBox>(page, "comboAssignToCard").SelectedIndex);
            Assert.Equal(new TimeSpan(4, 30, 0), Field<DateTimePicker>(page, "dateTimeToGrabAt").Value.TimeOfDay);

            // A stored card index past the cards found leaves the first card chosen and the rest loaded
            StoreSetting("assignToCardIndex", "2");
            page = ShowPage();
            Assert.Equal(0, Field<ComboBox>(page, "comboAssignToCard").SelectedIndex);
            // The video source still reading 7 shows that loading went on past the out-of-range
            // card index.
            Assert.Equal(7, Field<ComboBox>(page, "comboBoxVideoSource").SelectedIndex);
        }

        /// <summary>Clicks Go and waits for the run to end; gives the progress text.</summary>
        private static string Go(OzTiVoGrabberSetup page)
        {
            Click(page, "buttonDownload");
            // PumpUntil is given Go's enabled state as its end condition, so this returns only
            // once the run has enabled the button again.
            PumpUntil(() => Field<Button>(page, "buttonDownload").Enabled);
            return Field<TextBox>(page, "progressText").Text;
        }

        [Fact]
        public void Go_BuildsAndImportsTheGuide_AndWithBuildUncheckedWritesNone()
        {
            // Channel B has a one-hour offset and A has none; the server below has only day 0 for
            // each of them.
            WriteChannelList("1,Ay,A-CH,0,true", "2,Bee,B-CH,1,true");
            using (ListingsServer server = new ListingsServer())
            {
                server.Add("A-CH", 0);
                server.Add("B-CH", 0);
                // Points the grabber at the local server; WorkDirTest restores the previous
                // address on dispose.
                Properties.Settings.Default.BaseUri = server.BaseUri;
                OzTiVoGrabberSetup page = ShowPage();
                Field<CheckBox>(page, "checkRemoveDownloadedFilesAfterImport").Checked = true;
                Field<TextBox>(page, "txtProxyPort").Text = "40000";
                // The run touches the page's controls on the page's thread alone
                Control.CheckForIllegalCrossThreadCalls = true;
                try
                {
                    Assert.Equal("Done.", Go(page));
                }
                finally
                {
                    // The flag is static for the whole process, so it is reset in finally even
                    // when the run throws, leaving later tests unaffected.
                    Control.CheckForIllegalCrossThreadCalls = false;
                }

                Assert.True(File.Exists(GuidePath));
                Channel b = Channel.ListAll().Single(c => c.ExternalId == "B-CH");
                Assert.Equal(2, b.ReferringProgram().Count);
                // B's offset of 1 moves its first programme from the served 10:00 to 11:00.
                Assert.Equal(11, b.ReferringProgram()[0].StartTime.Hour);
                Assert.Equal(2, Channel.ListAll().Single(c => c.ExternalId == "A-CH").ReferringProgram().Count);
                // Remove downloaded files after import was checked, so the cache folder is
                // expected to be empty after the run.
                Assert.Empty(Directory.GetFiles(Path.Combine(WorkDir, "cache")));

                File.Delete(GuidePath);
                // Unchecking build also unchecks import, as CheckBoxInterlocks shows, so this run
                // must write no guide file yet still report Done.
                Field<CheckBox>(page, "checkBoxBuildTVGuide").Checked = false;
                Assert.Equal("Done.", Go(page));
                Assert.False(File.Exists(GuidePath));

                // With no analog card to choose the run imports all the same
                TvBusinessLayer.Clear();
                // The clear also drops stored settings, so the schedule time is stored again
                // before the page is reopened.
                StoreSetting("ozTiVoGrabberRemoteScheduleTime", "04:30:00");
                page = ShowPage();
                Assert.Equal("Done.", Go(page));
                Assert.Equal(2, Channel.ListAll().Single(c => c.ExternalId == "A-CH").ReferringProgram().Count);

                // A run that fails says so
                File.Delete(ChannelListPath);
                // Without the channel list the run cannot go on, and the progress text is expected
                // to start with the error prefix.
                Assert.StartsWith("Error: ", Go(page));
            }
        }

        [Fact]
        public void CheckBoxInterlocks()
        {
            OzTiVoGrabberSetup page = ShowPage();
            CheckBox build = Field<CheckBox>(page, "checkBoxBuildTVGuide");
            CheckBox import = Field<CheckBox>(page, "checkBoxImportTVGuide");
            // Unchecking build both unchecks and disables import; checking it again only
            // re-enables import.
            build.Checked = false;
            Assert.False(import.Checked);
            Assert.False(import.Enabled);
            build.Checked = true;
            Assert.True(import.Enabled);

            CheckBox allCards = Field<CheckBox>(page, "checkBoxAssignToAllCards");
            // Assigning to all cards disables both the single-card check box and its combo, and
            // clearing it enables them again.
            allCards.Checked = true;
            Assert.False(Field<CheckBox>(page, "checkBoxAssignToCard").Enabled);
            Assert.False(Field<ComboBox>(page, "comboAssignToCard").Enabled);
            allCards.Checked = false;
            Assert.True(Field<CheckBox>(page, "checkBoxAssignToCard").Enabled);
            Assert.True(Field<ComboBox>(page, "comboAssignToCard").Enabled);

            CheckBox schedule = Field<CheckBox>(page, "checkEnableSchedule");
            // The schedule check box alone decides whether the scheduling group is enabled.
            schedule.Checked = false;
            Assert.False(Field<GroupBox>(page, "groupScheduling").Enabled);
            schedule.Checked = true;
            Assert.True(Field<GroupBox>(page, "groupScheduling").Enabled);
        }
    }
}

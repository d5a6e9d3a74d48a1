/*
 * Exercises the server side of the plug-in against the in-memory host: importing a guide into
 * channels, tuning details, card maps and programmes; the service plug-in's response to the power
 * scheduler's EPG event and to its own minute timer; and the wake-up time it reports. Each test
 * starts with four cards added in the constructor, one disabled analog, one digital and two
 * enabled analog, and a channel list in which C-CH is disabled. A fake EPG handler registered with
 * GlobalServiceProvider records the standby requests, and Dispose removes it again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TvDatabase;
using TvEngine;
using TvEngine.PowerScheduler.Handlers;
using TvEngine.PowerScheduler.Interfaces;
using TvLibrary.Interfaces;
using Xunit;

namespace OzTiVoGrabber.Tests
{
    public class ServerTests : FormTest
    {
        /// <summary>The power scheduler's EPG handler: records the standby requests it gets.</summary>
        private class EpgHandler : IEpgHandler
        {
            /// <summary>
            /// Appended under a lock in SetStandbyAllowed, so calls arriving from more than one
            /// thread do not interleave.
            /// </summary>
            public readonly List<bool> StandbyAllowed = new List<bool>();

            public event EPGScheduleHandler EPGScheduleDue;

            public bool Registered
            {
                // Lets the tests see that StartedAll subscribes to the event and Stop
                // unsubscribes.
                get { return EPGScheduleDue != null; }
            }

            public void RaiseEPGScheduleDue()
            {
                EPGScheduleDue();
            }

            public void SetStandbyAllowed(object handler, bool allowed, int timeout)
            {
                lock (StandbyAllowed)
                {
                    StandbyAllowed.Add(allowed);
                }
            }
        }

        private readonly Card analog1;
        private readonly Card analog2;

        public ServerTests()
        {
            // Card ids are stored.Count + 1, so on an empty store these are cards 1 to 4, and
            // analog1 and analog2 get 3 and 4.
            Card.Add("Analog off", "a0", false, CardType.Analog);
            Card.Add("Digital", "d1", true, CardType.DvbT);
            analog1 = Card.Add("Analog one", "a1", true, CardType.Analog);
            analog2 = Card.Add("Analog two", "a2", true, CardType.Analog);
            // Each row holds a list id, name, channel code, offset in hours and enabled flag.
            WriteChannelList("101,Ay,A-CH,0,true", "102,Bee,B-CH,0,true", "103,Sea,C-CH,0,false");
        }

        public override void Dispose()
        {
            // The provider is a process-wide singleton, so without this the handler registered
            // here would still be in place for the next test.
            GlobalServiceProvider.Instance.Remove<IEpgHandler>();
            base.Dispose();
        }

        private void WriteGuide()
        {
            string today = DateTime.Now.ToString("yyyyMMdd");
            // Each channel code gets a channel element and one programme from 20:00 to 21:00 today
            // in +1000, C-CH included.
            File.WriteAllText(GuidePath, "<?xml version=\"1.0\"?>\n<tv>\n" + string.Concat(new[] { "A-CH", "B-CH", "C-CH" }.Select(code =>
                "<channel id=\"" + code + "\"><display-name lang=\"en\">" + code + "</display-name></channel>\n"
                + "<programme start=\"" + today + "200000 +1000\" stop=\"" + today + "210000 +1000\" channel=\"" + code + "\"><title>Show</title></programme>\n")) + "</tv>\n");
        }

        private static int[] MappedCards(Channel channel)
        {
            // Sorted, so the comparisons do not depend on the order in which maps were stored.
            return ChannelMap.ListAll().Where(m => m.IdChannel == channel.IdChannel).Select(m => m.IdCard).OrderBy(id => id).ToArray();
        }

        private static Channel Named(string name)
        {
            // Single throws unless exactly one channel has the name, so every lookup also checks
            // that no duplicate was added.
            return new TvBusinessLayer().GetChannelsByName(name).Single();
        }

        [Fact]
        public void ProcessTVGuide_AddsMissingChannels_MapsThemToAnalogCards_AndImportsTheGuide()
        {
            // A-CH exists beforehand with an empty external id; its single programme below can
            // only be imported if the run reuses this channel and gives it the external id A-CH,
            // which the importer matches on.
            Channel existing = new TvBusinessLayer().AddNewChannel("A-CH");
            WriteGuide();
            new OzTiVoGrabber().processTVGuide(false, false, true, true, true, true, false, -1, 0, 0);

            Channel b = Named("B-CH");
            Assert.Same(existing, Named("A-CH"));
            Assert.Equal("B-CH", b.ExternalId);
            Assert.Equal("Bee", b.DisplayName);
            // B-CH gets one tuning detail, whose number 102 is its id in the channel list.
            Assert.Equal(new[] { 102 }, b.ReferringTuningDetail().Select(d => d.ChannelNumber));
            // Only the enabled analog cards, 3 and 4, are mapped: card 1 is disabled and card 2 is
            // digital.
            Assert.Equal(new[] { analog1.IdCard, analog2.IdCard }, MappedCards(b));
            Assert.Equal(new[] { analog1.IdCard, analog2.IdCard }, MappedCards(existing));
            Assert.Single(b.ReferringProgram());
            Assert.Single(existing.ReferringProgram());
            // C-CH is disabled in the list, so no channel is added for it even though the guide
            // has one.
            Assert.Empty(new TvBusinessLayer().GetChannelsByName("C-CH"));

            // A second run keeps the channels' tuning details, and a missing guide fails the import.
            File.Delete(GuidePath);
            // Loading the deleted guide fails, and the FileNotFoundException passes up through
            // processTVGuide.
            Assert.Throws<FileNotFoundException>(() => new OzTiVoGrabber().processTVGuide(false, false, true, true, true, true, false, -1, 0, 0));
            Assert.Equal(new[] { 102 }, b.ReferringTuningDetail().Select(d => d.ChannelNumber));

            // With deleteExistingChannels the channels are replaced; assigned to one card alone,
            // that card keeps the map and the other analog card loses it.
            new OzTiVoGrabber().processTVGuide(true, true, true, true, false, false, true, analog2.IdCard, 0, 0);
            // Deleting a channel also drops its tuning details, maps and programmes, and the new
            // B-CH gets a fresh id from the channel counter.
            Assert.DoesNotContain(existing, TvDatabase.Channel.ListAll());
            Assert.NotEqual(b.IdChannel, Named("B-CH").IdChannel);
            Assert.Equal(new[] { analog2.IdCard }, MappedCards(Named("B-CH")));
            Assert.Equal(new[] { analog2.IdCard }, MappedCards(Named("A-CH")));

            Channel a = Named("A-CH");
            // A map to analog1 is added by hand, and the next run, which assigns channels to
            // analog2 alone, must remove it.
            new TvBusinessLayer().MapChannelToCard(analog1, a, false).Persist();
            new OzTiVoGrabber().processTVGuide(false, false, true, true, false, false, true, analog2.IdCard, 0, 0);
            Assert.Equal(new[] { analog2.IdCard }, MappedCards(a));
        }

        [Fact]
        public void EPGScheduleDue_RunsTheGrabWithTheCardChosenOnTheSettingsPage_AndHoldsOffStandby()
        {
            using (ListingsServer server = new ListingsServer())
            {
                server.Add("A-CH", 0);
                server.Add("B-CH", 0);
                // Settings.Default is shared by the process; pointing BaseUri at the local server
                // makes the grab download from it.
                Properties.Settings.Default.BaseUri = server.BaseUri;
                StoreSetting("ozTiVoGrabberRemoteScheduleTime", "04:30:00");
                SetupTv.Sections.OzTiVoGrabberSetup page = ShowPage();
                Field<CheckBox>(page, "checkBoxAssignToAllCards").Checked = false;
                // The check on B-CH's maps below shows that index 1 in the combo selects analog2.
                Field<ComboBox>(page, "comboAssignToCard").SelectedIndex = 1;
                Field<CheckBox>(page, "checkRemoveDownloadedFilesAfterImport").Checked = true;
                Click(page, "buttonSave");
                // Stored after the save so the page does not overwrite them; the plug-in reads the
                // video source back on Start, as the check on its videoSource field shows.
                StoreSetting("ProxyServerPort", "40000");
                StoreSetting("OzTiVoGrabberVideoSource", "4");

                EpgHandler epgHandler = new EpgHandler();
                GlobalServiceProvider.Instance.Add<IEpgHandler>(epgHandler);
                OzTiVoGrabberServicePlugin plugin = new OzTiVoGrabberServicePlugin();
                plugin.Start(null);
                // The subscription to EPGScheduleDue exists only after StartedAll, which follows
                // Start as it would in the host.
                plugin.StartedAll();
                Assert.True(epgHandler.Registered);

                epgHandler.RaiseEPGScheduleDue();
                // The grab runs apart from the raising call, so messages are pumped until both
                // standby calls arrive: false as the grab starts, true when it ends.
                PumpUntil(() => epgHandler.StandbyAllowed.Count == 2);
                Assert.Equal(new[] { false, true }, epgHandler.StandbyAllowed);
                Assert.True(File.Exists(GuidePath));
                Assert.Equal(4, Field<int>(plugin, "videoSource"));
                Assert.Equal(2, Named("A-CH").ReferringProgram().Count);
                Assert.Equal(new[] { analog2.IdCard }, MappedCards(Named("B-CH")));
                // The cache is empty because downloaded files are removed after import, as set on
                // the page.
                Assert.Empty(Directory.GetFiles(Path.Combine(WorkDir, "cache")));

                // A plug-in started with Build unchecked imports without writing a guide.
                File.Delete(GuidePath);
                Field<CheckBox>(page, "checkBoxBuildTVGuide").Checked = false;
                Click(page, "buttonSave");
                epgHandler = new EpgHandler();
                GlobalServiceProvider.Instance.Add<IEpgHandler>(epgHandler);
                plugin = new OzTiVoGrabberServicePlugin();
                plugin.Start(null);
                plugin.StartedAll();
                epgHandler.RaiseEPGScheduleDue();
                PumpUntil(() => epgHandler.StandbyAllowed.Count == 2);
                Assert.False(File.Exists(GuidePath));

                // A failed run is logged, and a stopped plug-in no longer answers the EPG schedule
                File.Delete(ChannelListPath);
                StringWriter output = new StringWriter();
                TextWriter stdout = Console.Out;
                // The grab may log from another thread, so writes go through a synchronized
                // wrapper; Log prints to the console, which is why its lines land in output.
                Console.SetOut(TextWriter.Synchronized(output));
                try
                {
                    epgHandler.RaiseEPGScheduleDue();
                    // The count goes from 2 to 4, so a failed run still makes both standby calls
                    // and allows standby again afterwards.
                    PumpUntil(() => epgHandler.StandbyAllowed.Count == 4);
                }
                finally
                {
                    Console.SetOut(stdout);
                }
                Assert.Contains("download and import failed", output.ToString());
                plugin.Stop();
                Assert.False(epgHandler.Registered);
            }
        }

        [Fact]
        public void MinuteTimer_RunsTheGrabAtTheStoredScheduleTime()
        {
            using (ListingsServer server = new ListingsServer())
            {
                server.Add("A-CH", 0);
                Properties.Settings.Default.BaseUri = server.BaseUri;
                // The timer ticks a minute after Start: start early enough in a minute that
                // the tick falls in the next one.
                while (DateTime.Now.Second > 50)
                {
                    System.Threading.Thread.Sleep(500);
                }
                // Seconds are set to 00 for the next minute: started at 10:15:20, the setting is
                // 10:16:00 and the tick a minute later falls within 10:16.
                StoreSetting("ozTiVoGrabberRemoteScheduleTime", DateTime.Now.AddMinutes(1).ToString("HH:mm:00", CultureInfo.InvariantCulture));
                EpgHandler epgHandler = new EpgHandler();
                GlobalServiceProvider.Instance.Add<IEpgHandler>(epgHandler);
                new OzTiVoGrabberServicePlugin().Start(null);
                // A plug-in stopped again does not run
                OzTiVoGrabberServicePlugin stopped = new OzTiVoGrabberServicePlugin();
                stopped.Start(null);
                // If this stopped plug-in also ran, StandbyAllowed would hold four entries and the
                // check below would fail.
                stopped.Stop();

                PumpUntil(() => epgHandler.StandbyAllowed.Contains(true));
                Assert.Equal(new[] { false, true }, epgHandler.StandbyAllowed);
                Assert.True(File.Exists(GuidePath));
                Assert.Equal(2, Named("A-CH").ReferringProgram().Count);
            }
        }

        [Fact]
        public void WakeupTime_IsNoneWithTheScheduleOff_ElseTheNextScheduleTimeLessAMinute()
        {
            OzTiVoGrabberImportWakeupHandler handler = new OzTiVoGrabberImportWakeupHandler();
            DateTime now = DateTime.Now;
            // past is halfway from midnight to now and ahead is halfway from now to the next
            // midnight, both in whole seconds, so past has gone today and ahead is still to come;
            // at 10:00:00 they are 05:00:00 and 17:00:00.
            TimeSpan past = TimeSpan.FromSeconds((int)(now.TimeOfDay.TotalSeconds / 2));
            TimeSpan ahead = TimeSpan.FromSeconds((int)((now.TimeOfDay.TotalSeconds + 86400) / 2));
            StoreSetting("ozTiVoGrabberRemoteScheduleTime", new DateTime(2000, 1, 1).Add(past).ToString("HH:mm:ss", CultureInfo.InvariantCulture));
            // UseSchedule is not stored yet, so no wake-up is asked for.
            Assert.Equal(DateTime.MaxValue, handler.GetNextWakeupTime(now));

            StoreSetting("UseSchedule", "true");
            // A time already gone today gives tomorrow's, one minute early: at 10:00 with past
            // 05:00, that is tomorrow at 04:59.
            Assert.Equal(now.Date.AddDays(1).Add(past).AddMinutes(-1), handler.GetNextWakeupTime(now));
            StoreSetting("ozTiVoGrabberRemoteScheduleTime", new DateTime(2000, 1, 1).Add(ahead).ToString("HH:mm:ss", CultureInfo.InvariantCulture));
            Assert.Equal(now.Date.Add(ahead).AddMinutes(-1), handler.GetNextWakeupTime(now));
            // A time stored with an earlier day's date
            StoreSetting("ozTiVoGrabberRemoteScheduleTime", new DateTime(2000, 1, 1).Add(ahead).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            // Only the time of day counts, so the year-2000 date gives the same 16:59 today for an
            // ahead of 17:00.
            Assert.Equal(now.Date.Add(ahead).AddMinutes(-1), handler.GetNextWakeupTime(now));
        }
    }
}

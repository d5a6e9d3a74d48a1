// Example host: stands in for the TV server and its setup program. It does the host's part and
// no more: records the cards, registers a power scheduler EPG handler, starts the plug-in, asks
// the wake-up handler for its time, and shows the plug-in's settings page.
using System;
using System.Windows.Forms;
using TvDatabase;
using TvEngine;
using TvEngine.PowerScheduler.Handlers;
using TvEngine.PowerScheduler.Interfaces;
using TvLibrary.Interfaces;

namespace ExampleHost
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            // The plug-in reads plugins\FoxtelChannels.xml and writes its cache and guide here.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;

            Card.Add("Analog capture card", "analog-0", true, CardType.Analog);
            Card.Add("Digital tuner card", "dvbt-0", true, CardType.DvbT);
            GlobalServiceProvider.Instance.Add<IEpgHandler>(new EpgHandler());

            OzTiVoGrabberServicePlugin plugin = new OzTiVoGrabberServicePlugin();
            plugin.Start(new Controller());
            plugin.StartedAll();
            Console.WriteLine("host: next wake-up time {0}", new OzTiVoGrabberImportWakeupHandler().GetNextWakeupTime(DateTime.Now));

            SetupTv.SectionSettings setup = plugin.Setup;
            Form form = new Form();
            form.Text = plugin.Name + " " + plugin.Version;
            form.ClientSize = setup.Size;
            setup.Dock = DockStyle.Fill;
            form.Controls.Add(setup);
            form.Shown += delegate { setup.OnSectionActivated(); };
            form.FormClosed += delegate { plugin.Stop(); };
            Application.Run(form);
        }

        private class Controller : TvControl.IController
        {
        }

        /// <summary>
        /// The power scheduler's EPG handler: prints each standby request it gets.
        /// </summary>
        private class EpgHandler : IEpgHandler
        {
            public event EPGScheduleHandler EPGScheduleDue;

            public void SetStandbyAllowed(object handler, bool allowed, int timeout)
            {
                Console.WriteLine("host: {0} sets standby allowed {1} for {2} s", handler.GetType().Name, allowed, timeout);
            }
        }
    }
}

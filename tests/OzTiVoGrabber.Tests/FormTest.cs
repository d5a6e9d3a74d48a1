using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SetupTv.Sections;

namespace OzTiVoGrabber.Tests
{
    /// <summary>
    /// Shows the project's forms and pages on the test thread, with Windows Forms' own
    /// synchronization context so that background workers report back to it.
    /// </summary>
    public abstract class FormTest : WorkDirTest
    {
        private readonly Form window = new Form();

        protected FormTest()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        public override void Dispose()
        {
            window.Dispose();
            base.Dispose();
        }

        /// <summary>Shows a new settings page as the setup program does, and activates it.</summary>
        protected OzTiVoGrabberSetup ShowPage()
        {
            OzTiVoGrabberSetup page = new OzTiVoGrabberSetup();
            window.Controls.Clear();
            window.Controls.Add(page);
            window.Show();
            page.OnSectionActivated();
            return page;
        }

        /// <summary>A private control of a form or page, by its field name.</summary>
        protected static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        /// <summary>Clicks a button of a form or page, by its field name.</summary>
        protected static void Click(object owner, string button)
        {
            Field<Button>(owner, button).PerformClick();
        }

        protected static void PumpUntil(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.Elapsed > TimeSpan.FromSeconds(150))
                {
                    throw new TimeoutException();
                }
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        protected static void StoreSetting(string tag, string value)
        {
            TvDatabase.Setting setting = new TvDatabase.TvBusinessLayer().GetSetting(tag, "");
            setting.Value = value;
            setting.Persist();
        }

        protected static string StoredSetting(string tag)
        {
            return new TvDatabase.TvBusinessLayer().GetSetting(tag, null).Value;
        }
    }
}

/*
 * A TV Server plugin that runs the guide download and import on a background worker, started
 * either by a one-minute timer when the clock reaches a stored time of day or by PowerScheduler's
 * EPG-due event. Start reads the settings from the server database once into fields, arms the
 * timer and wires the worker; StartedAll registers for the PowerScheduler event, and Stop undoes
 * both. Each run disallows standby, builds the guide if enabled, picks a target card, hands
 * everything to the grabber's processTVGuide and optionally deletes cached downloads; the
 * completion handler re-allows standby. IsBusy checks keep runs from overlapping.
 */
using System;
using System.Web;
using System.IO;
using System.Threading;
using System.Timers;
using System.ComponentModel;
using System.IO.Compression;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Windows.Forms;
using TvControl;
using TvDatabase;
using Log = TvLibrary.Log.Log;
using OzTiVoGrabber;
using Properties = OzTiVoGrabber.Properties;

namespace TvEngine
{
    public class OzTiVoGrabberServicePlugin : ITvServerPlugin, ITvServerPluginStartedAll
    {
        /// <summary>
        /// Ticks every minute from Start until Stop; without a SynchronizingObject its Elapsed
        /// handler runs on a thread-pool thread.
        /// </summary>
        private System.Timers.Timer _minuteTimer = new System.Timers.Timer();
        /// <summary>
        /// One worker is reused for every run; RunWorkerAsync throws while a run is active, which
        /// is why both triggers check IsBusy first.
        /// </summary>
        public BackgroundWorker ozTiVoGrabberWorker = new BackgroundWorker();

        private string ozTiVoUserName;
        private string ozTiVoPassWord;

        private bool forceDownload;
        private bool buildTVGuide;
        private bool importTVGuide;
        private bool removeDownloadedFilesAfterImport;
        private bool clearChannelEPGData;
        private bool addMissingChannels;
        private bool assignExternalIDsToChannel;
        private bool updateMPExternalChannels;
        /// <summary>
        /// Position among enabled analog cards chosen in setup, not a card id; the default -1
        /// matches no card.
        /// </summary>
        private int assignToCardIndex;
        private int daystoGrab;
        /// <summary>
        /// Day count passed to CreateTVGuide on every run, whichever trigger started it.
        /// </summary>
        private int daystoGrabOnSchedule;
        private bool assignChannelstoAllCards;
        private bool assignChannelToCard;
        private bool useSchedule;
        private bool useSTBChannelNumbers;
        private bool iEProxy;
        private bool plaintextPassword;
        private string proxyServer;
        private int proxyPort;
        private string proxyUserName;
        private string proxyPassWord;
        private int videoSource;
        private int audioSource;

        #region ITvServerPlugin members

        public string Name
        {
            get
            {
                return "OzTiVoGrabber";
            }
        }

        public string Version
        {
            get
            {
                return "1.2.0.0";
            }
        }

        public string Author
        {
            get
            {
                return "obrovan";
            }
        }

        public bool MasterOnly
        {
            get
            {
                return true; // indicates that this plugin should only run on the master server
            }
        }

        /// <summary>
        /// Settings are read only here, so changes made in setup take effect on the next Start. The
        /// timer is enabled before its handler is attached and before settings and worker are
        /// ready; the first tick comes a minute later.
        /// </summary>
        public void Start(IController controller)
        {
            Log.WriteFile("plugin: OzTiVoGrabber started");
            _minuteTimer.Interval = 1000 * 60 * 1; //one minute 
            _minuteTimer.Enabled = true;

            _minuteTimer.Elapsed += new ElapsedEventHandler(_minuteTimer_Elapsed);
            retrieveSettings();
            initializeOzTiVoGrabberWorker();
        }

        public void Stop()
        {
            Log.WriteFile("plugin: OzTiVoGrabber stopped");
            // Start enables the timer and attaches its handler again, and StartedAll registers again.
            _minuteTimer.Enabled = false;
            _minuteTimer.Elapsed -= new ElapsedEventHandler(_minuteTimer_Elapsed);
            // Detaches the same handler StartedAll attached (delegates compare by target and
            // method), so a later Start and StartedAll do not leave two subscriptions.
            if ((TvLibrary.Interfaces.GlobalServiceProvider.Instance.IsRegistered<TvEngine.PowerScheduler.Interfaces.IEpgHandler>()))
                TvLibrary.Interfaces.GlobalServiceProvider.Instance.Get<TvEngine.PowerScheduler.Interfaces.IEpgHandler>().EPGScheduleDue -= new TvEngine.PowerScheduler.Interfaces.EPGScheduleHandler(EPGScheduleDue);
        }

        public SetupTv.SectionSettings Setup
        {
            get
            {
                return new SetupTv.Sections.OzTiVoGrabberSetup();
            }
        }
        /// <summary>
        /// Wires the worker's three events; Start calls it after retrieveSettings so DoWork sees
        /// the loaded fields.
        /// </summary>
        private void initializeOzTiVoGrabberWorker()
        {
            ozTiVoGrabberWorker.WorkerReportsProgress = true;
            ozTiVoGrabberWorker.WorkerSupportsCancellation = true;
            ozTiVoGrabberWorker.DoWork += new DoWorkEventHandler(ozTiVoGrabberWorker_DoWork);
            ozTiVoGrabberWorker.ProgressChanged += new ProgressChangedEventHandler(ozTiVoGrabberWorker_ProgressChanged);
            ozTiVoGrabberWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ozTiVoGrabberWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// Runs after every run, failed or not: an exception thrown by doMPImport arrives as
        /// e.Error and is only logged, and standby is re-allowed either way, pairing with
        /// SetStandbyAllowed(false) at the top of DoWork.
        /// </summary>
        private void ozTiVoGrabberWorker_RunWorkerCompleted(Object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
                Log.WriteFile("plugin: OzTiVoGrabber - download and import failed: {0}", e.Error.Message);
            SetStandbyAllowed(true);
        }
        private void ozTiVoGrabberWorker_ProgressChanged(Object Sender, ProgressChangedEventArgs e)
        {

        }

        /// <summary>
        /// Matches only hour and minute, ignoring the stored date, so with the one-minute interval
        /// a run starts during the matching minute each day. Unlike the other settings, the
        /// schedule time is re-read from the database on every tick, defaulting to 06:30 today and
        /// parsed from text by DateTimeConverter with the current culture. useSchedule false stops
        /// timer runs but not PowerScheduler ones.
        /// </summary>
        private void _minuteTimer_Elapsed(Object sender, ElapsedEventArgs e)
        {
            TvBusinessLayer layer = new TvBusinessLayer();
            DateTime scheduleTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 6, 30, 0);
            string MPScheduledTime = layer.GetSetting("ozTiVoGrabberRemoteScheduleTime", scheduleTime.ToString()).Value;
            DateTime myDT = (DateTime)TypeDescriptor.GetConverter(new DateTime(1990, 5, 6)).ConvertFrom(MPScheduledTime);
           
            DateTime myDtNow = DateTime.Now;

            if (myDtNow.Hour == myDT.Hour && myDtNow.Minute == myDT.Minute && useSchedule)
            {
                Log.WriteFile(@"plugin: OzTiVoGrabber - it's now time to run download and import.");
                if (!ozTiVoGrabberWorker.IsBusy) { ozTiVoGrabberWorker.RunWorkerAsync(); }   
            }
        }

        /// <summary>
        /// Raised by PowerScheduler's EPG handler once StartedAll has registered it; it ignores
        /// useSchedule and skips the run if one is already in progress.
        /// </summary>
        private void EPGScheduleDue()
        {
            if (!ozTiVoGrabberWorker.IsBusy) { ozTiVoGrabberWorker.RunWorkerAsync(); }
        }
        #endregion


        #region private members

        /// <summary>
        /// Any failure here leaves the remaining fields at their defaults, and is logged.
        /// </summary>
        private void retrieveSettings()
        {
            try
            {
                TvBusinessLayer layer = new TvBusinessLayer();
                Setting setting;

                setting = layer.GetSetting("ozTiVoGrabber");
                ozTiVoUserName = layer.GetSetting("OzTiVoUserName", "").Value;
                ozTiVoPassWord = layer.GetSetting("OzTiVoPassword", "").Value;
                // Booleans are true only for the exact lowercase text "true"; any other stored
                // text, such as "True", reads as false.
                forceDownload = (layer.GetSetting("ForceDownload", "false").Value == "true");
                buildTVGuide = (layer.GetSetting("BuildTVGuide", "true").Value == "true");
                importTVGuide = (layer.GetSetting("ImportTVGuide", "true").Value == "true");
                removeDownloadedFilesAfterImport = (layer.GetSetting("RemoveDownloadedFilesAfterImport", "false").Value == "true");
                clearChannelEPGData = (layer.GetSetting("ResetChannelEPGData", "true").Value == "true");
                addMissingChannels = (layer.GetSetting("addMissingChannels", "true").Value == "true");
                assignExternalIDsToChannel = (layer.GetSetting("assignExternalIdsToChannel", "true").Value == "true");
                updateMPExternalChannels = (layer.GetSetting("UpdateExternalMPChannels", "true").Value == "true");
                assignChannelstoAllCards = (layer.GetSetting("assignChannelstoAllCards", "true").Value == "true");
                assignChannelToCard = (layer.GetSetting("AssignToCard", "true").Value == "true");
                // Convert.ToInt16 throws on values outside short range, which ends the whole
                // settings read; the proxy port takes any int.
                assignToCardIndex = Convert.ToInt16(layer.GetSetting("assignToCardIndex", "-1").Value);
                daystoGrab = Convert.ToInt16(layer.GetSetting("DaysToGrab", "1").Value);
                daystoGrabOnSchedule = Convert.ToInt16(layer.GetSetting("DaysToGrabOnSchedule", "1").Value);
                useSchedule = (layer.GetSetting("UseSchedule", "true").Value == "true");
                useSTBChannelNumbers = (layer.GetSetting("UseSTBChannelNumbersInMP", "true").Value == "true");
                iEProxy = (layer.GetSetting("UseIEProxy", "true").Value == "true");
                plaintextPassword = (layer.GetSetting("UsePlaintextPassword", "true").Value == "true");
                proxyServer = layer.GetSetting("ProxyServer", "").Value;
                proxyPort = Convert.ToInt32(layer.GetSetting("ProxyServerPort", "8080").Value);
                proxyUserName = layer.GetSetting("ProxyUserName", "").Value;
                proxyPassWord = layer.GetSetting("ProxyPassWord", "").Value;
                videoSource = Convert.ToInt16(layer.GetSetting("OzTiVoGrabberVideoSource", "1").Value);
                audioSource = Convert.ToInt16(layer.GetSetting("OzTiVoGrabberAudioSource", "0").Value);
                
            }
            catch (Exception ex)
            {
                //something nasty happened
                Log.WriteFile("plugin: OzTiVoGrabber - error reading settings: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Called for each Status event the grabber raises; the event data is ignored and the only
        /// effect is pumping pending window messages.
        /// </summary>
        private void ozTiVoGrabber_Status(object sender, OzTiVoGrabber.OzTiVoGrabber.StatusEventArgs e)
        {
            Application.DoEvents();
        }

        /// <summary>
        /// Runs on the worker's thread. Standby is blocked before the import starts and stays
        /// blocked until RunWorkerCompleted lifts it, even if doMPImport throws.
        /// </summary>
        private void ozTiVoGrabberWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SetStandbyAllowed(false);
            doMPImport();
        }

        private void doMPImport()
        {
            // A new grabber is created per run, so no grabber object carries state from one run to
            // the next.
            OzTiVoGrabber.OzTiVoGrabber oztivograbber = new OzTiVoGrabber.OzTiVoGrabber();

            oztivograbber.Status += new OzTiVoGrabber.OzTiVoGrabber.StatusEventHandler(ozTiVoGrabber_Status);
            // File names, base URI and log name come from Properties.Settings defaults, while
            // credentials, proxy details and flags come from the database-backed fields read in
            // retrieveSettings.
            string FoxtelChannelFileName = Properties.Settings.Default.FoxtelChannelFileName;
            string BaseUri = Properties.Settings.Default.BaseUri;
            string TVGuideFileName = Properties.Settings.Default.TVGuideFileName;            
            string LogFileName = Properties.Settings.Default.LogFileName;
            string MPFilename = "tvguide.xml";
            MPFilename = (Directory.GetCurrentDirectory() + "\\" + MPFilename);
            
            // When buildTVGuide is false no download happens and the rest of the run still goes
            // ahead.
            if (buildTVGuide)
            oztivograbber.CreateTVGuide(FoxtelChannelFileName, BaseUri, ozTiVoUserName, ozTiVoPassWord, iEProxy, TVGuideFileName, forceDownload, daystoGrabOnSchedule, LogFileName, plaintextPassword, proxyServer, proxyUserName, proxyPassWord, proxyPort);
            
            // assignToCardIndex is the settings page's index into its list of enabled analog
            // cards; processTVGuide takes the IdCard of that card.
            int cardId = -1;
            int analogCardIndex = 0;
            foreach (Card card in Card.ListAll())
            {
                // && short-circuits, so the counter advances only for enabled analog cards: with
                // enabled cards analog A, DVB B, analog C and assignToCardIndex 1, A takes index
                // 0, B is skipped without incrementing, C takes index 1 and its IdCard is chosen.
                // The post-increment lets at most one card match; no match leaves cardId at -1.
                if (card.Enabled && RemoteControl.Instance.Type(card.IdCard).ToString().ToLower().Contains("analog") && analogCardIndex++ == assignToCardIndex)
                {
                    cardId = card.IdCard;
                }
            }

            oztivograbber.processTVGuide(clearChannelEPGData, clearChannelEPGData, addMissingChannels, true, importTVGuide, assignChannelstoAllCards, assignChannelToCard, cardId, videoSource, audioSource);

            // Deletes files from the cache folder under the working directory only after
            // processTVGuide has returned.
            if (removeDownloadedFilesAfterImport)
            {
                Utils.RemoveDownloadedFiles();
            }
        }

        #endregion

        /// <summary>
        /// Runs from StartedAll rather than Start. Registration is logged either way; without the
        /// handler only the minute timer starts runs.
        /// </summary>
        private void RegisterForEPGSchedule()
        {
            if ((TvLibrary.Interfaces.GlobalServiceProvider.Instance.IsRegistered<TvEngine.PowerScheduler.Interfaces.IEpgHandler>()))
            {
                TvEngine.PowerScheduler.Interfaces.IEpgHandler epgHandler = TvLibrary.Interfaces.GlobalServiceProvider.Instance.Get<TvEngine.PowerScheduler.Interfaces.IEpgHandler>();
                if (epgHandler != null)
                {
                    epgHandler.EPGScheduleDue += new TvEngine.PowerScheduler.Interfaces.EPGScheduleHandler(EPGScheduleDue);
                    TvLibrary.Log.Log.Debug("OzTiVoGrabber: registered with PowerScheduler EPG handler");
                    return;
                }
            }
            TvLibrary.Log.Log.Debug("OzTiVoGrabber: NOT registered with PowerScheduler EPG handler");
        }

        /// <summary>
        /// Does nothing without a registered IEpgHandler. The last argument is the timeout in
        /// seconds: 60 * 60 = 3600, the hour the log line states.
        /// </summary>
        private void SetStandbyAllowed(bool allowed)
        {
            if ((TvLibrary.Interfaces.GlobalServiceProvider.Instance.IsRegistered<TvEngine.PowerScheduler.Interfaces.IEpgHandler>()))
            {
                TvLibrary.Log.Log.Debug("plugin:OzTiVoGrabber: Telling PowerScheduler standby is allowed: {0}, timeout is one hour", allowed);
                TvLibrary.Interfaces.GlobalServiceProvider.Instance.Get<TvEngine.PowerScheduler.Interfaces.IEpgHandler>().SetStandbyAllowed(this, allowed, 60 * 60);
            }
        }

        #region ITvServerPluginStartedAll Members

        /// <summary>
        /// Called once all plugins have started; only the PowerScheduler registration happens here,
        /// since Start already set up the timer.
        /// </summary>
        public void StartedAll()
        {
            RegisterForEPGSchedule();
        }

        #endregion
    }
}

// Stand-in for the TV server host: its plug-in interfaces, remote control, XMLTV importer,
// power scheduler interfaces and the setup program's section base class.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using TvDatabase;
using TvLibrary.Interfaces;

namespace TvControl
{
    /// <summary>
    /// Unlike the host's XMLTVImport, Import ignores backgroundDelay, showProgress and
    /// importChannels, adds no channels, and reads only the first 14 characters of each time,
    /// dropping its zone offset.
    /// </summary>
    public interface IController
    {
    }

    public class RemoteControl
    {
        internal static Dictionary<int, CardType> cardTypes = new Dictionary<int, CardType>();
        private static readonly RemoteControl instance = new RemoteControl();

        public static RemoteControl Instance
        {
            get { return instance; }
        }

        public CardType Type(int idCard)
        {
            return cardTypes[idCard];
        }
    }
}

namespace TvEngine
{
    public interface ITvServerPlugin
    {
        string Name { get; }
        string Version { get; }
        string Author { get; }
        bool MasterOnly { get; }
        void Start(TvControl.IController controller);
        void Stop();
        SetupTv.SectionSettings Setup { get; }
    }

    public interface ITvServerPluginStartedAll
    {
        void StartedAll();
    }

    public class XMLTVImport
    {
        public XMLTVImport(int backgroundDelay)
        {
        }

        /// <summary>
        /// Stores each programme of the XMLTV file on the channel whose ExternalId is the
        /// programme's channel attribute; programmes of other channels are skipped.
        /// </summary>
        public bool Import(string fileName, bool showProgress, bool importChannels)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            foreach (XmlElement programme in doc.GetElementsByTagName("programme"))
            {
                Channel channel = Channel.ListAll().FirstOrDefault(c => c.ExternalId == programme.GetAttribute("channel"));
                if (channel == null)
                {
                    continue;
                }
                XmlNode title = programme["title"];
                new Program(channel.IdChannel, ParseTime(programme.GetAttribute("start")),
                    ParseTime(programme.GetAttribute("stop")), title == null ? "" : title.InnerText).Persist();
            }
            return true;
        }

        private static DateTime ParseTime(string xmltvTime)
        {
            return DateTime.ParseExact(xmltvTime.Substring(0, 14), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
        }
    }
}

namespace TvEngine.PowerScheduler.Interfaces
{
    public delegate void EPGScheduleHandler();

    public interface IEpgHandler
    {
        event EPGScheduleHandler EPGScheduleDue;
        void SetStandbyAllowed(object handler, bool allowed, int timeout);
    }

    public interface IWakeupHandler
    {
        DateTime GetNextWakeupTime(DateTime earliestWakeupTime);
        string HandlerName { get; }
    }
}

namespace SetupTv
{
    public class SectionSettings : System.Windows.Forms.UserControl
    {
        public virtual void OnSectionActivated()
        {
        }

        public virtual void OnSectionDeActivated()
        {
        }
    }
}

// Stand-in for the TV server host: its channel database, kept in memory for the life of the
// process. Each change that it stores is printed as one line on standard output.
using System;
using System.Collections.Generic;
using TvLibrary.Implementations;
using TvLibrary.Interfaces;

namespace TvDatabase
{
    /// <summary>
    /// Records live only in static lists and a dictionary shared by the whole process, with no
    /// database behind them as the host has. They therefore outlast any one caller until
    /// TvBusinessLayer.Clear empties them, and channel ids come from a counter that Clear leaves
    /// running.
    /// </summary>
    public class Setting
    {
        internal static Dictionary<string, Setting> stored = new Dictionary<string, Setting>();

        public Setting(string tag, string value)
        {
            Tag = tag;
            Value = value;
        }

        public string Tag { get; private set; }
        public string Value { get; set; }

        public void Persist()
        {
            stored[Tag] = this;
            Console.WriteLine("stand-in: setting {0} = {1}", Tag, Value);
        }
    }

    public class Channel
    {
        private static int nextId = 1;
        internal static List<Channel> stored = new List<Channel>();

        /// <summary>
        /// Only isRadio, isTv, externalId and displayName are kept; the host's Channel also stores
        /// the viewing counts, EPG-grab flag and time, sort order and guide visibility passed here.
        /// </summary>
        public Channel(bool isRadio, bool isTv, int timesWatched, DateTime totalTimeWatched, bool grabEpg,
            DateTime lastGrabTime, int sortOrder, bool visibleInGuide, string externalId, string displayName)
        {
            IsRadio = isRadio;
            IsTv = isTv;
            ExternalId = externalId;
            DisplayName = displayName;
            Name = displayName;
        }

        public int IdChannel { get; private set; }
        public string Name { get; set; }
        public bool IsRadio { get; set; }
        public bool IsTv { get; set; }
        public string DisplayName { get; set; }
        public string ExternalId { get; set; }

        public static IList<Channel> ListAll()
        {
            return stored.ToArray();
        }

        public void Persist()
        {
            if (IdChannel == 0)
            {
                IdChannel = nextId++;
                stored.Add(this);
            }
            Console.WriteLine("stand-in: channel {0} '{1}' (display name '{2}', external id '{3}')", IdChannel, Name, DisplayName, ExternalId);
        }

        public void Delete()
        {
            stored.Remove(this);
            TuningDetail.stored.RemoveAll(d => d.IdChannel == IdChannel);
            ChannelMap.stored.RemoveAll(m => m.IdChannel == IdChannel);
            Program.stored.RemoveAll(p => p.IdChannel == IdChannel);
            Console.WriteLine("stand-in: channel {0} '{1}' deleted", IdChannel, Name);
        }

        public IList<TuningDetail> ReferringTuningDetail()
        {
            return TuningDetail.stored.FindAll(d => d.IdChannel == IdChannel);
        }

        public IList<Program> ReferringProgram()
        {
            return Program.stored.FindAll(p => p.IdChannel == IdChannel);
        }
    }

    public class TuningDetail
    {
        internal static List<TuningDetail> stored = new List<TuningDetail>();

        public TuningDetail(int idChannel, string name, int channelNumber, int channelType)
        {
            IdChannel = idChannel;
            Name = name;
            ChannelNumber = channelNumber;
            ChannelType = channelType;
        }

        public int IdChannel { get; private set; }
        public string Name { get; private set; }
        public int ChannelNumber { get; set; }
        public int ChannelType { get; set; }

        public void Persist()
        {
            if (!stored.Contains(this))
            {
                stored.Add(this);
            }
            Console.WriteLine("stand-in: tuning detail '{0}' of channel {1}: number {2}, type {3}", Name, IdChannel, ChannelNumber, ChannelType);
        }
    }

    public class Card
    {
        internal static List<Card> stored = new List<Card>();

        public int IdCard { get; private set; }
        public string Name { get; private set; }
        public string DevicePath { get; private set; }
        public bool Enabled { get; private set; }

        public static IList<Card> ListAll()
        {
            return stored.ToArray();
        }

        /// <summary>
        /// Records a card as the host would when it finds one; its type is what RemoteControl reports.
        /// </summary>
        public static Card Add(string name, string devicePath, bool enabled, CardType type)
        {
            Card card = new Card();
            card.IdCard = stored.Count + 1;
            card.Name = name;
            card.DevicePath = devicePath;
            card.Enabled = enabled;
            stored.Add(card);
            TvControl.RemoteControl.cardTypes[card.IdCard] = type;
            Console.WriteLine("stand-in: card {0} '{1}' ({2}, enabled {3})", card.IdCard, name, type, enabled);
            return card;
        }
    }

    public class ChannelMap
    {
        internal static List<ChannelMap> stored = new List<ChannelMap>();

        public ChannelMap(int idChannel, int idCard)
        {
            IdChannel = idChannel;
            IdCard = idCard;
        }

        public int IdChannel { get; private set; }
        public int IdCard { get; private set; }

        public static IList<ChannelMap> ListAll()
        {
            return stored.ToArray();
        }

        public void Persist()
        {
            if (!stored.Contains(this))
            {
                stored.Add(this);
                Console.WriteLine("stand-in: channel {0} mapped to card {1}", IdChannel, IdCard);
            }
        }

        public void Remove()
        {
            if (stored.Remove(this))
            {
                Console.WriteLine("stand-in: channel {0} unmapped from card {1}", IdChannel, IdCard);
            }
        }
    }

    public class Program
    {
        internal static List<Program> stored = new List<Program>();

        public Program(int idChannel, DateTime startTime, DateTime endTime, string title)
        {
            IdChannel = idChannel;
            StartTime = startTime;
            EndTime = endTime;
            Title = title;
        }

        public int IdChannel { get; private set; }
        public DateTime StartTime { get; private set; }
        public DateTime EndTime { get; private set; }
        public string Title { get; private set; }

        public void Persist()
        {
            stored.Add(this);
            Console.WriteLine("stand-in: programme '{0}' on channel {1} from {2:yyyy-MM-dd HH:mm} to {3:HH:mm}", Title, IdChannel, StartTime, EndTime);
        }
    }

    public class TvBusinessLayer
    {
        /// <summary>
        /// Forgets everything stored, as a host started afresh would.
        /// </summary>
        public static void Clear()
        {
            Setting.stored.Clear();
            Channel.stored.Clear();
            TuningDetail.stored.Clear();
            Card.stored.Clear();
            ChannelMap.stored.Clear();
            Program.stored.Clear();
            TvControl.RemoteControl.cardTypes.Clear();
        }

        public Setting GetSetting(string tag)
        {
            return GetSetting(tag, "");
        }

        public Setting GetSetting(string tag, string defaultValue)
        {
            Setting setting;
            return Setting.stored.TryGetValue(tag, out setting) ? setting : new Setting(tag, defaultValue);
        }

        public IList<Channel> GetChannelsByName(string name)
        {
            return Channel.stored.FindAll(c => c.Name == name);
        }

        public Channel AddNewChannel(string name)
        {
            Channel channel = new Channel(false, true, 0, DateTime.MinValue, true, DateTime.MinValue, 0, true, "", name);
            channel.Persist();
            return channel;
        }

        public TuningDetail AddTuningDetails(Channel channel, AnalogChannel tuning)
        {
            // Only the analog tuning's name and channel number are kept, with channel type 0,
            // whereas the host also stores its frequency, country, sources and other tuning
            // values.
            TuningDetail detail = new TuningDetail(channel.IdChannel, tuning.Name, tuning.ChannelNumber, 0);
            detail.Persist();
            return detail;
        }

        public void RemoveAllPrograms(int idChannel)
        {
            int removed = Program.stored.RemoveAll(p => p.IdChannel == idChannel);
            Console.WriteLine("stand-in: {0} programmes of channel {1} removed", removed, idChannel);
        }

        /// <summary>
        /// Cards come back in the order they were added, since this stub keeps no priority to sort
        /// by.
        /// </summary>
        public IList<Card> ListAllEnabledCardsOrderedByPriority()
        {
            return Card.stored.FindAll(c => c.Enabled);
        }

        /// <summary>
        /// epgOnly is ignored here, unlike the host, which records it on the map.
        /// </summary>
        public ChannelMap MapChannelToCard(Card card, Channel channel, bool epgOnly)
        {
            ChannelMap map = ChannelMap.stored.Find(m => m.IdCard == card.IdCard && m.IdChannel == channel.IdChannel);
            return map ?? new ChannelMap(channel.IdChannel, card.IdCard);
        }
    }
}

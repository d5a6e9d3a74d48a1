/*
 * Builds a merged XMLTV-style guide file from a channel list. Enabled channels are read from an
 * XML file, and for each one a gzipped EPG file is downloaded per day into a cache folder and
 * decompressed. The programme elements from those files are then copied into one output document.
 * CreateTVGuide runs these three stages in order and passes the cached file paths between them in
 * a SortedDictionary keyed by channel, so output follows the channel Name order set by CompareTo.
 * The Status event reports per-channel progress both there and in processTVGuide. processTVGuide
 * separately reads plugins\FoxtelChannels.xml to create, update and card-map channels through the
 * TvDatabase layer, then optionally imports tvguide.xml.
 */
namespace OzTiVoGrabber
{

    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.IO;
    using System.Xml;
    using System.Net;
    using System.Windows.Forms;

    public class OzTiVoGrabber
    {
        #region private
        /// <summary>
        /// Cache files are named Name_yyyy-MM-dd plus XmlFileExt. The downloaded copy adds
        /// GzipFileExt, giving Name_&lt;date&gt;.xml.gz for the server request and
        /// Name_&lt;date&gt;.xml after decompression.
        /// </summary>
        private const string GzipFileExt = ".gz";
        private const string XmlFileExt = ".xml";
        #endregion private

        #region public
        /// <summary>
        /// Each stage wraps its failure in an ApplicationException with a stage-specific message
        /// and the original as inner exception. The outer catch logs it and does not rethrow, so a
        /// caller learns of failure only through the log.
        /// </summary>
        public void CreateTVGuide(string foxtelChannelFileName, string baseUri,
            string ozTiVoUserName, string ozTiVoPassword, bool useAuthenticatedProxy,
            string tvGuideFileName, bool forceDownload, int daysToGrab,
            string logFilePath, bool usePlaintextPassword, string proxyServer,
            string proxyUserName, string proxyPassWord, int proxyPort)
        {
            // Captured before any stage runs, so the elapsed time logged in the finally block
            // covers reading the channel list, all downloads and guide writing, whether or not a
            // stage failed.
            DateTime startTime = DateTime.Now;
            try
            {
                List<FoxtelChannel> foxtelChannels;
                try
                {
                    foxtelChannels = GetFoxtelChannels(foxtelChannelFileName);
                    Utils.WriteLog("found " + foxtelChannels.Count + " channels in " + foxtelChannelFileName);
                }
                catch (Exception te)
                {
                    throw new ApplicationException("Error reading foxtel channel list", te);
                }

                SortedDictionary<FoxtelChannel, List<string>> epgFilePathsLookup;
                try
                {
                    // Channels that end up with no usable EPG file for any day are absent from
                    // this lookup, so they get no channel element in the guide.
                    epgFilePathsLookup =
                        DownloadEpgFiles(foxtelChannels, baseUri, ozTiVoUserName, ozTiVoPassword,
                           forceDownload, daysToGrab, usePlaintextPassword, proxyServer, proxyUserName,
                           proxyPassWord, proxyPort);

                }
                catch (Exception te)
                {
                    throw new ApplicationException("Error downloading EPG files.", te);
                }
                try
                {
                    // Writes nothing at all when the lookup is empty, leaving any existing guide
                    // file at tvGuideFileName unchanged.
                    CreateTVGuideFile(epgFilePathsLookup, tvGuideFileName);
                }
                catch (Exception te)
                {
                    throw new ApplicationException("Error creating TV guide file.", te);
                }
                Utils.WriteLog("Processing successful");
            }
            catch (Exception e)
            {
                Utils.WriteLog("Errors occurred during processing");
                Utils.WriteLog(ExceptionHandler.ExceptionMessage(e));
            }
            finally
            {
                DateTime endTime = DateTime.Now;
                Utils.WriteLog("End time: " + Utils.CreateTimeStamp(endTime));
                // Math.Round to zero decimals rounds half to even, so a 20-second run logs 0
                // minutes and a 2.5-minute run logs 2.
                Utils.WriteLog("Elapsed time: " + Math.Round((endTime - startTime).TotalMinutes, 0) + " minutes");
            }
        }

        /// <summary>
        /// Reads a plain-text channel list one line at a time, keeping each line that
        /// GetFoxtelChannel accepts. Rejected lines such as comments and blanks are skipped without
        /// logging.
        /// </summary>
        private List<FoxtelChannel> GetFoxtelChannels_fromtxtfile(string foxtelChannelFileName)
        {
            List<FoxtelChannel> foxtelChannels = new List<FoxtelChannel>();

            using (StreamReader sr = new StreamReader(foxtelChannelFileName))
            {
                string foxtelChannelsLine;
                while ((foxtelChannelsLine = sr.ReadLine()) != null)
                {
                    FoxtelChannel foxtelChannel = GetFoxtelChannel(foxtelChannelsLine);
                    if (foxtelChannel != null)
                    {
                        Utils.WriteLog("Adding Foxtel channel: " + foxtelChannel);
                        foxtelChannels.Add(foxtelChannel);
                    }
                }
            }

            return foxtelChannels;
        }

        /// <summary>
        /// Parses "number,title,name,offset" into a channel, returning null when a line is blank,
        /// starts with an apostrophe after trimming, or does not split into exactly four fields. It
        /// also returns null when the number is not an int, the offset is not a double, or the name
        /// is empty once whitespace is removed. For example "12,Some Title,AB C,-1.5" gives No 12,
        /// Title "Some Title", Name "ABC", OffsetBy -1.5, while a title containing a comma yields
        /// five fields and is rejected.
        /// </summary>
        private FoxtelChannel GetFoxtelChannel(string foxtelChannelLine)
        {
            if (foxtelChannelLine != null && foxtelChannelLine.Trim() != ""
                    && !foxtelChannelLine.Trim().StartsWith("'"))
            {
                string[] foxtelChannelStr = foxtelChannelLine.Split(',');
                if (foxtelChannelStr != null && foxtelChannelStr.Length == 4)
                {
                    int foxtelChannelNo;
                    double foxtelChannelOffsetBy;
                    // Removing every whitespace character matters because Name becomes part of
                    // cache file names, the guide's channel id and the sort key.
                    string foxtelChannelName = System.Text.RegularExpressions.Regex.Replace(foxtelChannelStr[2], @"\s", "");
                    // int.TryParse tolerates surrounding spaces. double.TryParse uses the current
                    // culture, so the decimal separator for the offset follows the machine's
                    // regional settings.
                    if (int.TryParse(foxtelChannelStr[0], out foxtelChannelNo) &&
                        double.TryParse(foxtelChannelStr[3], out foxtelChannelOffsetBy)
                        && (foxtelChannelName != ""))
                    {
                        return new FoxtelChannel(foxtelChannelNo, foxtelChannelStr[1],
                            foxtelChannelName, foxtelChannelOffsetBy);
                    }
                }
            }

            return null;
        }

        //----------------------------------------------------------------------------------------------
        // Get Foxtel Channels, from xml file
        //----------------------------------------------------------------------------------------------
        private List<FoxtelChannel> GetFoxtelChannels(string foxtelChannelFileName)
        {
            // Only elements whose fifth child reads true are turned into channels. Each is
            // re-joined into the comma line format, so the same validation as the text format
            // applies.
            List<FoxtelChannel> foxtelChannels = new List<FoxtelChannel>();

            XmlDocument doc = new XmlDocument();
            doc.Load(foxtelChannelFileName);
            // GetElementsByTagName matches FoxtelChannel elements at any depth in the document, in
            // document order.
            XmlNodeList NodeList = doc.GetElementsByTagName("FoxtelChannel");

            String foxtelChannel;
            foreach (XmlNode FoxtelChannelNode in NodeList)
            {
                // Children are taken by position, not by element name, so each FoxtelChannel must
                // list number, title, name, offset and use flag in that order. With fewer than
                // five children the missing node is null, and reading uselist throws.
                // CreateTVGuide reports that as an error reading the channel list.
                XmlNode number = FoxtelChannelNode.ChildNodes[0];
                XmlNode title = FoxtelChannelNode.ChildNodes[1];
                XmlNode channelname = FoxtelChannelNode.ChildNodes[2];
                XmlNode offset = FoxtelChannelNode.ChildNodes[3];
                XmlNode uselist = FoxtelChannelNode.ChildNodes[4];

                // Convert.ToBoolean accepts "true" or "false" in any case with surrounding
                // whitespace. Any other text throws a FormatException, which aborts the whole
                // channel list rather than skipping one channel.
                if (Convert.ToBoolean(uselist.InnerText))
                {
                    // A comma inside any of these texts changes the field count, so
                    // GetFoxtelChannel returns null and the channel is dropped without a log
                    // entry.
                    foxtelChannel = number.InnerText + ",";
                    foxtelChannel = foxtelChannel + title.InnerText + ",";
                    foxtelChannel = foxtelChannel + channelname.InnerText + ",";
                    foxtelChannel = foxtelChannel + offset.InnerText;

                    FoxtelChannel foxtelchannelObj = GetFoxtelChannel(foxtelChannel);
                    if (foxtelchannelObj != null)
                    {
                        foxtelChannels.Add(foxtelchannelObj);
                    }
                }
            }

            return foxtelChannels;
        }

        /// <summary>
        /// Downloads each channel's files in list order, raising Status before each channel's
        /// downloads start. Two channels with the same Name compare equal, so the second Add throws
        /// ArgumentException and fails the whole download stage.
        /// </summary>
        private SortedDictionary<FoxtelChannel, List<string>> DownloadEpgFiles(List<FoxtelChannel> foxtelChannels, string baseUri,
            string ozTiVoUserName, string ozTiVoPassword, bool forceDownload, int daysToGrab, bool usePlaintextPassword,
            string proxyServer, string proxyUserName, string proxyPassWord, int proxyPort
            )
        {
            int foxtelChannelsActioned = 0;
            SortedDictionary<FoxtelChannel, List<string>> epgFilePathsLookup = new SortedDictionary<FoxtelChannel, List<string>>();

            foreach (FoxtelChannel foxtelChannel in foxtelChannels)
            {
                Utils.WriteLog("Downloading EPG files for Foxtel channel: " + foxtelChannel);
                foxtelChannelsActioned++;
                // The float cast avoids integer division: with 8 channels, the third gives 3/8*100
                // = 37.5, truncated to 37. Because it is raised before downloading, 100 is
                // reported as the last channel starts.
                int progresspercent = (int)((float)foxtelChannelsActioned / foxtelChannels.Count * 100);
                Utils.WriteLog("Progress:  " + progresspercent);
                OnStatus(foxtelChannel.Title, progresspercent);

                List<string> epgFilePaths =
                    DownloadChannelEpgFiles(foxtelChannel, baseUri, ozTiVoUserName, ozTiVoPassword,
                        forceDownload, daysToGrab, usePlaintextPassword, proxyServer,
                        proxyUserName, proxyPassWord, proxyPort);

                if (epgFilePaths.Count > 0) epgFilePathsLookup.Add(foxtelChannel, epgFilePaths);
            }

            return epgFilePathsLookup;
        }

        /// <summary>
        /// Returns the decompressed .xml paths for today and the following days, daysToGrab days in
        /// all, so zero or a negative value yields an empty list. Days that fail to download or
        /// decompress are left out, so the list can be shorter than daysToGrab.
        /// </summary>
        private List<string> DownloadChannelEpgFiles(FoxtelChannel foxtelChannel, string baseUri, string ozTiVoUserName,
            string ozTiVoPassword, bool forceDownload, int daysToGrab,
            bool usePlaintextPassword,
            string proxyServer, string proxyUserName, string proxyPassWord, int proxyPort)
        {
            List<string> epgFilePaths = new List<string>();
            // The cache lives under the process's current working directory, so it moves if the
            // program is started from a different folder.
            string epgFolder = Environment.CurrentDirectory + "\\cache";


            if (!Directory.Exists(epgFolder))
            {
                Directory.CreateDirectory(epgFolder);
            }

            for (int dayNo = 0; dayNo < daysToGrab; dayNo++)
            {
                // Uses the local clock, so the date in each file name is the machine's local date
                // plus dayNo days.
                DateTime dateToGrab = DateTime.Now.AddDays(dayNo);

                string epgFileName = $"{foxtelChannel.Name}_{dateToGrab.ToString(@"yyyy-MM-dd")}{XmlFileExt}";
                string epgZipFileName = $"{epgFileName}{GzipFileExt}";
                bool epgFileExists = File.Exists(epgFolder + @"\" + epgFileName);
                bool epgZipFileExists = File.Exists(epgFolder + @"\" + epgZipFileName);

                // Equivalent to forceDownload || !(both files exist). A day is served from cache
                // only when both the .gz and the .xml are already present; if either is missing,
                // both are fetched again.
                if (forceDownload || (!forceDownload && !(epgZipFileExists && epgFileExists)))
                {
                    try
                    {
                        // DownloadFile logs and absorbs its own errors and returns a byte count
                        // that is ignored here. A failed download therefore surfaces only when
                        // decompression meets a missing or partial .gz, which the catch below logs
                        // before skipping that day.
                        DownloadFile(baseUri + "/" + epgZipFileName, epgFolder, epgZipFileName,
                            ozTiVoUserName, ozTiVoPassword, usePlaintextPassword,
                            proxyServer, proxyUserName, proxyPassWord, proxyPort);
                        ZipUtil.DecompressFile(epgFolder + @"\" + epgZipFileName, epgFolder + @"\" + epgFileName);

                        Utils.WriteLog("EPG file (downloaded & decompressed): " + epgZipFileName);
                        // The path recorded is the decompressed .xml, which is what
                        // CreateTVGuideFile loads.
                        epgFilePaths.Add(epgFolder + @"\" + epgFileName);
                    }
                    catch (Exception ex)
                    {
                        Utils.WriteLog("failed decompressing file " + epgZipFileName + " - " + ex.Message);
                    }
                }
                else if (!forceDownload && epgZipFileExists && epgFileExists)
                {
                    Utils.WriteLog("EPG file (cached): " + epgZipFileName);
                    epgFilePaths.Add(epgFolder + @"\" + epgFileName);
                }
            }

            return epgFilePaths;
        }

        /// <summary>
        /// Streams the response into fileFolder\fileName and returns the number of bytes written,
        /// or 0 when anything fails. Failures are logged rather than thrown.
        /// </summary>
        private long DownloadFile(String uri, String fileFolder, String fileName, String ozTiVoUserName,
            String ozTiVoPassword, bool usePlaintextPassword,
            String proxyServer, String proxyUserName, String proxyPassWord, int proxyPort
            )
        {
            long totalBytesRead = 0;
            Byte[] buffer = new Byte[4096];

            if (!Directory.Exists(fileFolder))
            {
                Directory.CreateDirectory(fileFolder);
            }
            try
            {
                HttpWebRequest getRequest = (HttpWebRequest)WebRequest.Create(uri);
                getRequest.Method = "GET";

                // Server credentials are attached only when both user name and password are
                // non-empty. A null value throws here and is caught below like any other download
                // failure.
                if (ozTiVoUserName.Length > 0 && ozTiVoPassword.Length > 0)
                {
                    getRequest.Credentials = new NetworkCredential(ozTiVoUserName, ozTiVoPassword);
                }
                // Asks the request's default proxy which proxy serves this URI. When the
                // destination is bypassed, GetProxy returns the destination itself, so the
                // Contains checks below mean "a proxy is in use".
                Uri proxyUri = getRequest.Proxy.GetProxy(new Uri(uri));

                // When a proxy is in use and plaintext proxy credentials are not requested, the
                // proxy is authenticated with the credentials of the account running the process.
                if (!proxyUri.AbsoluteUri.Contains(uri) && !usePlaintextPassword)
                {
                    getRequest.Proxy = new WebProxy(proxyUri);
                    getRequest.Proxy.Credentials = CredentialCache.DefaultCredentials;
                }
                else if (!proxyUri.AbsoluteUri.Contains(uri) && usePlaintextPassword)
                {
                    getRequest.Proxy = new WebProxy(proxyUri);
                    if (proxyUserName.Contains(@"\"))
                    {
                        string[] tmpusername = proxyUserName.Split('\\');
                        NetworkCredential myCredentials = new NetworkCredential(tmpusername[1], proxyPassWord, tmpusername[0]);
                        getRequest.Proxy.Credentials = myCredentials;
                    }
                    else
                    {
                        NetworkCredential myCredentials = new NetworkCredential(proxyUserName, proxyPassWord);
                        getRequest.Proxy.Credentials = myCredentials;
                    }
                }
                using (var response = (HttpWebResponse)getRequest.GetResponse())
                {
                    using (var responseStream = response.GetResponseStream())
                    {
                        Utils.WriteLog("Reponse code for " + getRequest.RequestUri + " : " + response.StatusDescription);
                        // FileMode.Create truncates any existing cached .gz, so an interrupted
                        // transfer leaves a partial file behind.
                        using (var destinationStream = new FileStream(fileFolder + @"\" + fileName, FileMode.Create))
                        {
                            int bytesRead;
                            // Copies in 4096-byte chunks until Read returns 0 at end of stream.
                            while ((bytesRead = responseStream.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                totalBytesRead += bytesRead;
                                destinationStream.Write(buffer, 0, bytesRead);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.WriteLog("failed downloading file - " + ex.Message);
            }

            return totalBytesRead;
        }


        /// <summary>
        /// For each channel, in Name order, writes one channel element whose id is the Name and
        /// whose display-name is the Title. The programme elements from that channel's day files
        /// follow, in day order.
        /// </summary>
        private void CreateTVGuideFile(SortedDictionary<FoxtelChannel, List<string>> epgFilePathsLookup, string tvGuideFileName)
        {
            if (epgFilePathsLookup.Count > 0)
            {
                using (XmlTextWriter tvguidefilewriter = new XmlTextWriter(tvGuideFileName, Encoding.UTF8))
                {
                    tvguidefilewriter.Formatting = Formatting.Indented;
                    tvguidefilewriter.WriteStartDocument();
                    tvguidefilewriter.WriteStartElement("tv");
                    // The root element and its generator attribute are written before any channel,
                    // and are closed only after the loop, so every channel and programme sits
                    // inside one tv element.
                    tvguidefilewriter.WriteAttributeString("generator-info-name", "Wktivoguide v5");

                    foreach (KeyValuePair<FoxtelChannel, List<string>> channelEntry in epgFilePathsLookup)
                    {
                        FoxtelChannel foxtelChannel = channelEntry.Key;
                        List<string> epgFilePaths = channelEntry.Value;

                        tvguidefilewriter.WriteStartElement("channel");
                        tvguidefilewriter.WriteAttributeString("id", foxtelChannel.Name);
                        tvguidefilewriter.WriteStartElement("display-name");
                        tvguidefilewriter.WriteAttributeString("lang", "en");
                        tvguidefilewriter.WriteString(foxtelChannel.Title);
                        tvguidefilewriter.WriteEndElement();
                        tvguidefilewriter.WriteEndElement();

                        foreach (string epgFilePath in epgFilePaths)
                        {
                            XmlDocument epgDoc = new XmlDocument();
                            // With no resolver, DTDs and other external resources referenced by
                            // the downloaded files are not fetched while loading.
                            epgDoc.XmlResolver = null;
                            epgDoc.Load(epgFilePath);

                            XmlNodeList programNodes = epgDoc.GetElementsByTagName("programme");

                            foreach (XmlNode programNode in programNodes)
                            {
                                // A zero offset leaves times as downloaded. Otherwise start and
                                // stop are both passed through Utils.GetNewProgramTime with the
                                // channel's OffsetBy. A programme missing either attribute gets a
                                // null attribute here, which throws and fails the guide-writing
                                // stage.
                                if (foxtelChannel.OffsetBy != 0)
                                {
                                    programNode.Attributes["start"].Value =
                                        Utils.GetNewProgramTime(programNode.Attributes["start"].Value, foxtelChannel.OffsetBy);
                                    programNode.Attributes["stop"].Value =
                                        Utils.GetNewProgramTime(programNode.Attributes["stop"].Value, foxtelChannel.OffsetBy);
                                }

                                // Overwriting the channel attribute makes every programme refer to
                                // the channel id written above, whatever id the source file used.
                                programNode.Attributes["channel"].Value = foxtelChannel.Name;

                                // WriteTo serialises the modified in-memory node, so the time and
                                // channel changes above appear in the output while the downloaded
                                // .xml on disk stays unchanged.
                                programNode.WriteTo(tvguidefilewriter);
                            }
                        }
                    }

                    tvguidefilewriter.WriteEndElement();
                    tvguidefilewriter.WriteEndDocument();
                }
            }
        }

        /// <summary>
        /// An immutable channel record whose ordering and identity as a dictionary key depend only
        /// on Name. Two channels with different numbers but the same Name are treated as the same
        /// key.
        /// </summary>
        private class FoxtelChannel : IComparable<FoxtelChannel>
        {
            private int no;
            private string title;
            private string name;
            private double offsetBy;

            public FoxtelChannel(int no, string title, string name, double offsetBy)
            {
                this.no = no;
                this.title = title;
                this.name = name;
                this.offsetBy = offsetBy;
            }

            public int No
            {
                get { return this.no; }
            }

            public string Title
            {
                get { return this.title; }
            }

            public string Name
            {
                get { return this.name; }
            }

            public double OffsetBy
            {
                get { return this.offsetBy; }
            }

            #region IComparable Members

            public int CompareTo(FoxtelChannel foxtelChannel)
            {
                // string.CompareTo compares using the current culture. A null argument throws.
                return name.CompareTo(foxtelChannel.Name);
            }

            #endregion

            public override string ToString()
            {
                // Used for the "Adding" and "Downloading" log lines, so every field appears in the
                // log.
                return string.Format("No: {0} Title: {1} Name: {2} OffsetBy: {3}", no, title, name, offsetBy);
            }
        }

        #region ProgressBar updates
        /// <summary>
        /// Carries the text shown for the current item and an integer percentage, computed by the
        /// callers as a truncated 0 to 100 value.
        /// </summary>
        public class StatusEventArgs : EventArgs
        {
            private string status;
            private int percentComplete;

            public StatusEventArgs(string status, int percentComplete)
            {
                this.status = status;
                this.percentComplete = percentComplete;
            }

            public string Status
            {
                get { return this.status; }
            }

            public int PercentComplete
            {
                get { return this.percentComplete; }
            }
        }

        public delegate void StatusEventHandler(object sender, StatusEventArgs e);

        public event StatusEventHandler Status;

        /// <summary>
        /// Raised synchronously on whichever thread is running the grab or database processing;
        /// handlers run before the next channel starts. With no subscribers it does nothing.
        /// </summary>
        protected virtual void OnStatus(string status, int percentComplete)
        {
            if (Status != null)
            {
                Status(this, new StatusEventArgs(status, percentComplete));
            }
        }
        #endregion ProgressBar updates
        #endregion public

        #region "TvDaemon processing"
        /// <summary>
        /// Processes each entry in plugins\FoxtelChannels.xml, a path relative to the current
        /// directory. Enabled entries are looked up by channel code; the method then ensures an
        /// analog tuning detail, optionally deletes or clears, adds missing channels, sets external
        /// ids and maps cards, in that order. It then optionally imports tvguide.xml. cardId only
        /// matters when assignChannelstoAllCards is false and assignChannelToCard is true.
        /// </summary>
        internal void processTVGuide(bool deleteExistingChannels, bool clearExistingEPG, bool addMissingChannels,
            bool assignExternalIdsToChannel, bool importTVGuide, bool assignChannelstoAllCards, bool assignChannelToCard,
            int cardId, int videoSource, int audioSource)
        {
            Utils.WriteLog("options were - ");
            Utils.WriteLog("delete existing channels - " + deleteExistingChannels);
            Utils.WriteLog("clear epg data for each channel (superseeded by deleteExistingChannels) - " + clearExistingEPG);
            Utils.WriteLog("add missing channels - " + addMissingChannels);
            Utils.WriteLog("assign External ID's to channel - " + assignExternalIdsToChannel);
            Utils.WriteLog("import TV Guide - " + importTVGuide);
            Utils.WriteLog("assign Channels to all cards - " + assignChannelstoAllCards);
            Utils.WriteLog("assign channels card - " + assignChannelToCard);
            Utils.WriteLog("assign to card no - " + cardId);
            Utils.WriteLog("video source - " + videoSource);
            Utils.WriteLog("audio source - " + audioSource);

            int channelsActioned = 0;

            Utils.WriteLog("Updating external EPG data");

            XmlDocument doc = new XmlDocument();
            doc.Load("plugins\\FoxtelChannels.xml");
            XmlNodeList NodeList = doc.GetElementsByTagName("FoxtelChannel");

            TvDatabase.TvBusinessLayer layer = new TvDatabase.TvBusinessLayer();

            foreach (XmlNode FoxtelChannelNode in NodeList)
            {
                channelsActioned++;
                // Progress counts every FoxtelChannel node, including disabled ones, so it reaches
                // 100 on the last node even if that node is skipped.
                int progresspercent = (int)((float)channelsActioned / NodeList.Count * 100);
                // Same positional layout as GetFoxtelChannels: [0] number used as channel order,
                // [1] display description, [2] code used as the channel name and external id, [4]
                // use flag.
                XmlNode ChannelOrder = FoxtelChannelNode.ChildNodes[0];
                XmlNode ChannelCode = FoxtelChannelNode.ChildNodes[2];
                XmlNode ChannelDesc = FoxtelChannelNode.ChildNodes[1];
                XmlNode ChannelUse = FoxtelChannelNode.ChildNodes[4];
                Utils.WriteLog("Progress:  " + progresspercent + "% - channel code: " + ChannelCode.InnerText +
                    " - channel description: " + ChannelDesc.InnerText);
                OnStatus(ChannelDesc.InnerText, progresspercent);

                if (Convert.ToBoolean(ChannelUse.InnerText))
                {
                    // get the channel from the TV database by name
                    IList<TvDatabase.Channel> channels = layer.GetChannelsByName(ChannelCode.InnerText);
                    TvDatabase.Channel channel = null;
                    // check if channel exits; of several with the same name the first is used
                    if (channels.Count >= 1)
                    {
                        // Looked up by name a second time; when several channels share the code,
                        // only the first returned is processed.
                        channel = layer.GetChannelsByName(ChannelCode.InnerText)[0];
                    }
                    else
                    {
                        channel = null;
                    }

                    TvLibrary.CountryCollection countries = new TvLibrary.CountryCollection();

                    TvDatabase.TuningDetail detail = null;
                    // An existing channel keeps the analog tuning detail of an earlier run; one is
                    // added only when it has none, before any delete option is checked.
                    if (channel != null)
                    {
                        // Only tuning details with ChannelType 0 are considered. If several exist,
                        // the last one enumerated is kept.
                        foreach (TvDatabase.TuningDetail channelDetail in channel.ReferringTuningDetail())
                        {
                            if (channelDetail.ChannelType == 0) detail = channelDetail;
                        }
                    }
                    if (channel != null && detail == null)
                    {
                        TvLibrary.Implementations.AnalogChannel tuning = new TvLibrary.Implementations.AnalogChannel();
                        tuning.IsTv = true;
                        tuning.IsRadio = false;
                        tuning.Name = ChannelCode.InnerText;
                        tuning.ChannelNumber = channel.IdChannel;
                        tuning.Country = countries.Countries[11];
                        tuning.TunerSource = DirectShowLib.TunerInputType.Antenna;
                        tuning.VideoSource = (TvLibrary.Implementations.AnalogChannel.VideoInputType)videoSource;
                        tuning.AudioSource = (TvLibrary.Implementations.AnalogChannel.AudioInputType)audioSource;
                        tuning.Frequency = 0;
                        tuning.IsVCRSignal = false;
                        detail = layer.AddTuningDetails(channel, tuning);
                    }

                    // Setting channel and detail to null makes the later steps treat the code as
                    // missing. The channel is re-created only when addMissingChannels is also set;
                    // otherwise clear, external id and card steps are all skipped for it.
                    if (deleteExistingChannels)
                    {
                        // delete channel if required
                        if (channel != null)
                        {
                            // delete channel
                            channel.Delete();
                            channel = null;
                            detail = null;
                        }
                    }

                    // Runs only for a channel that survived the delete step, so with
                    // deleteExistingChannels on, clearing has no effect.
                    if (channel != null && clearExistingEPG)
                    {
                        // delete epg data
                        layer.RemoveAllPrograms(channel.IdChannel);
                    }

                    // The new channel is persisted before its tuning detail is built, so IdChannel
                    // is available for ChannelNumber. The detail is then created with the same
                    // settings used for existing channels.
                    if (channel == null && addMissingChannels)
                    {
                        // add channel
                        channel = layer.AddNewChannel(ChannelCode.InnerText);
                        channel.IsTv = true;
                        channel.DisplayName = ChannelDesc.InnerText;
                        channel.Persist();

                        TvLibrary.Implementations.AnalogChannel tuning = new TvLibrary.Implementations.AnalogChannel();
                        tuning.IsTv = true;
                        tuning.IsRadio = false;
                        tuning.Name = ChannelCode.InnerText;
                        tuning.ChannelNumber = channel.IdChannel;
                        tuning.Country = countries.Countries[11];
                        tuning.TunerSource = DirectShowLib.TunerInputType.Antenna;
                        tuning.VideoSource = (TvLibrary.Implementations.AnalogChannel.VideoInputType)videoSource;
                        tuning.AudioSource = (TvLibrary.Implementations.AnalogChannel.AudioInputType)audioSource;
                        tuning.Frequency = 0;
                        tuning.IsVCRSignal = false;

                        if (detail == null)
                        {
                            detail = layer.AddTuningDetails(channel, tuning);
                        }
                        detail.Persist();
                    }

                    // detail is non-null here because every path that leaves channel set also sets
                    // or creates a tuning detail. ChannelOrder must hold an integer, or
                    // Convert.ToInt32 throws and ends the whole run.
                    if (channel != null && assignExternalIdsToChannel)
                    {
                        // set the ExternalId
                        channel.ExternalId = ChannelCode.InnerText;
                        detail.ChannelNumber = Convert.ToInt32(ChannelOrder.InnerText);
                        detail.ChannelType = 0;
                        channel.Persist();
                        detail.Persist();
                    }

                    if (channel != null && (assignChannelstoAllCards || assignChannelToCard))
                    {
                        // now assign channel to card
                        Dictionary<string, TvLibrary.Interfaces.CardType> cardMapping = new Dictionary<string, TvLibrary.Interfaces.CardType>();
                        // Cards come back enabled only, ordered by priority. Each card's type is
                        // read from the running control instance, and only those whose type name
                        // contains "analog" in any case are touched.
                        IList<TvDatabase.Card> cards = layer.ListAllEnabledCardsOrderedByPriority();
                        foreach (TvDatabase.Card card in cards)
                        {
                            cardMapping[card.DevicePath] = TvControl.RemoteControl.Instance.Type(card.IdCard);
                            String cardinputtype = "";
                            if (cardMapping.ContainsKey(card.DevicePath)) { cardinputtype = cardMapping[card.DevicePath].ToString(); }

                            if (cardinputtype.ToLower().Contains("analog"))
                            {
                                // With all cards selected, every analog card is mapped. Otherwise
                                // only the card whose IdCard equals cardId is mapped, and for each
                                // other analog card a map is obtained through MapChannelToCard and
                                // then removed.
                                if (assignChannelstoAllCards)
                                {
                                    TvDatabase.ChannelMap map = layer.MapChannelToCard(card, channel, false);
                                    map.Persist();
                                }
                                else if (!assignChannelstoAllCards && card.IdCard == cardId)
                                {
                                    TvDatabase.ChannelMap map = layer.MapChannelToCard(card, channel, false);
                                    map.Persist();
                                }
                                else if (!assignChannelstoAllCards && card.IdCard != cardId)
                                {
                                    TvDatabase.ChannelMap map = layer.MapChannelToCard(card, channel, false);
                                    map.Remove();
                                }
                            }
                        }
                    }
                }
            }

            // Runs once, after every channel entry has been processed. tvguide.xml is resolved
            // against the current directory. Unlike CreateTVGuide, an import error is logged and
            // then rethrown to the caller.
            if (importTVGuide)
            {
                try
                {
                    Utils.WriteLog("importing tvguide.xml");
                    string xmlFile = "tvguide.xml";
                    TvEngine.XMLTVImport import = new TvEngine.XMLTVImport(10);
                    import.Import(xmlFile, false, false);
                }
                catch (Exception ex)
                {
                    Utils.WriteLog("error importing tvguide.xml - " + ex.Message);
                    throw;
                }
            }
        }
        #endregion "TvDaemon processing"

    }
}

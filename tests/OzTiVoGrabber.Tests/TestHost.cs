/*
 * Gives each test its own temporary working directory and an empty database, and undoes both on
 * dispose. It also supplies helpers that write the channel list and build matching listings and
 * day-file names, plus a local HTTP server that serves those listings gzipped. A test writes a
 * channel list, adds each channel's day to a ListingsServer, then sets the settings' BaseUri to
 * the server's address. The server only answers the names DayFile builds, so a run finds a
 * channel's day only if its request uses the same name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

// The code under test uses the current directory and the stand-in's static data.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OzTiVoGrabber.Tests
{
    /// <summary>
    /// A fresh working directory holding plugins\FoxtelChannels.xml, and a stand-in host with no data.
    /// </summary>
    public abstract class WorkDirTest : IDisposable
    {
        /// <summary>
        /// Captured at construction so Dispose can restore the directory and the listings address a
        /// test changes.
        /// </summary>
        private readonly string previousDirectory = Environment.CurrentDirectory;
        private readonly string previousBaseUri = Properties.Settings.Default.BaseUri;
        /// <summary>
        /// A fresh GUID in the name keeps each test's folder apart from any other folder in the
        /// temp path.
        /// </summary>
        protected readonly string WorkDir = Path.Combine(Path.GetTempPath(), "oztivo-" + Guid.NewGuid().ToString("N"));

        protected WorkDirTest()
        {
            Directory.CreateDirectory(Path.Combine(WorkDir, "plugins"));
            // Switching the current directory makes plugins, the guide and the cache resolve
            // inside this folder.
            Environment.CurrentDirectory = WorkDir;
            TvDatabase.TvBusinessLayer.Clear();
        }

        public virtual void Dispose()
        {
            Environment.CurrentDirectory = previousDirectory;
            Properties.Settings.Default.BaseUri = previousBaseUri;
            // Runs after the previous directory is restored, so WorkDir is no longer current; the
            // recursive delete removes the channel list, guide and cache a run left behind.
            Directory.Delete(WorkDir, true);
        }

        /// <summary>Writes the channel list; each channel is "number,description,code,offset,enable".</summary>
        protected void WriteChannelList(params string[] channels)
        {
            StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" standalone=\"yes\"?>\n<FoxtelChannelDataSet>\n");
            foreach (string channel in channels)
            {
                // Fields are split on every comma and all five must be present, so a description
                // holding a comma would shift the rest. For example, "2,Bee,B-CH,1,true" gives
                // number 2, code B-CH and offset 1.
                string[] f = channel.Split(',');
                xml.AppendFormat("  <FoxtelChannel>\n    <Number>{0}</Number>\n    <Description>{1}</Description>\n    <Code>{2}</Code>\n", f[0], f[1], f[2]);
                // An empty fourth field leaves TimeOffset out entirely, as in "3,Cee,C-CH,,true".
                if (f[3] != "")
                {
                    xml.AppendFormat("    <TimeOffset>{0}</TimeOffset>\n", f[3]);
                }
                xml.AppendFormat("    <Enable>{0}</Enable>\n  </FoxtelChannel>\n", f[4]);
            }
            File.WriteAllText(ChannelListPath, xml.Append("</FoxtelChannelDataSet>\n").ToString());
        }

        protected string ChannelListPath
        {
            get { return Path.Combine(WorkDir, "plugins", "FoxtelChannels.xml"); }
        }

        protected string GuidePath
        {
            get { return Path.Combine(WorkDir, "tvguide.xml"); }
        }

        /// <summary>XMLTV for one day of a channel: programmes at 10:00 and 11:00.</summary>
        public static string Listings(string code, DateTime day)
        {
            // Both programmes carry a +1000 zone and the same channel attribute whatever the code;
            // only the titles differ per code.
            string d = day.ToString("yyyyMMdd");
            return "<?xml version=\"1.0\"?>\n<tv>\n"
                + "<programme start=\"" + d + "100000 +1000\" stop=\"" + d + "110000 +1000\" channel=\"src\"><title>" + code + " news</title></programme>\n"
                + "<programme start=\"" + d + "110000 +1000\" stop=\"" + d + "120000 +1000\" channel=\"src\"><title>" + code + " film</title></programme>\n"
                + "</tv>\n";
        }

        public static string DayFile(string code, int dayNo)
        {
            // Builds code_yyyy-MM-dd.xml.gz from today plus dayNo, so Add and a later run agree on
            // the name only while they fall on the same day.
            return code + "_" + DateTime.Now.AddDays(dayNo).ToString("yyyy-MM-dd") + ".xml.gz";
        }
    }

    /// <summary>
    /// A listings server on 127.0.0.1 that answers a GET for a known file with its gzipped
    /// listings, and 404 otherwise.
    /// </summary>
    public sealed class ListingsServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        public readonly string BaseUri;

        public ListingsServer()
        {
            // Binding port 0 lets the system pick a free port, which is read and then released so
            // HttpListener can take it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUri = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(BaseUri + "/");
            listener.Start();
            // A background thread, so a GetContext still waiting does not keep the test process
            // alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>Serves that day's listings for the code.</summary>
        public void Add(string code, int dayNo)
        {
            MemoryStream gz = new MemoryStream();
            // The GZipStream is disposed before ToArray so the compressed tail is written into the
            // memory stream.
            using (GZipStream zip = new GZipStream(gz, CompressionMode.Compress))
            {
                byte[] xml = Encoding.UTF8.GetBytes(WorkDirTest.Listings(code, DateTime.Now.AddDays(dayNo)));
                zip.Write(xml, 0, xml.Length);
            }
            // Locked because Serve reads the table on its own thread while a test may be adding to
            // it.
            lock (files)
            {
                // The leading slash matches the request's AbsolutePath, such as
                // /A-CH_yyyy-MM-dd.xml.gz.
                files["/" + WorkDirTest.DayFile(code, dayNo)] = gz.ToArray();
            }
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // Once Dispose closes the listener, GetContext throws, and the return ends
                    // this thread.
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                byte[] body;
                lock (files)
                {
                    files.TryGetValue(context.Request.Url.AbsolutePath, out body);
                }
                // An unknown path gets 404 with an empty body; a known one gets 200 and its
                // gzipped bytes.
                context.Response.StatusCode = body == null ? 404 : 200;
                if (body != null)
                {
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            // Closing the listener stops the serving loop and frees the port.
            listener.Close();
        }
    }
}

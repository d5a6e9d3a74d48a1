/*
 * Runs the guide builder against a local listings server and checks the merged XMLTV output it
 * writes, both fresh and rebuilt from cached downloads. It also round-trips a file through gzip
 * compression and tests small helpers: copying the guide into the configured directory, an
 * assembly name that resolves to nothing, and a launched process with large output. Paths are
 * relative, so files land in the test's working directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace OzTiVoGrabber.Tests
{
    public class GuideTests : WorkDirTest
    {
        private static void CreateTVGuide(string baseUri, bool forceDownload, int daysToGrab)
        {
            // Only the base URI, the forcing of downloads and the number of days vary between
            // calls, so repeated runs in a test build the same guide.
            new OzTiVoGrabber().CreateTVGuide("plugins\\FoxtelChannels.xml", baseUri, "", "", true, "tvguide.xml",
                forceDownload, daysToGrab, "plugins/OzTiVoGrabber.log", false, "", "", "", 8080);
        }

        private XmlDocument LoadGuide()
        {
            XmlDocument guide = new XmlDocument();
            guide.Load(GuidePath);
            return guide;
        }

        [Fact]
        public void CreateTVGuide_MergesEnabledChannelsWithOffsets_AndReusesTheCache()
        {
            // The list is out of id order, C-CH is disabled and B-CH has a 1.5-hour offset, yet
            // the guide must list A-CH before B-CH and leave C-CH out.
            WriteChannelList("2,Bee,B-CH,1.5,true", "1,Ay,A-CH,0,true", "3,Sea,C-CH,0,false");
            using (ListingsServer server = new ListingsServer())
            {
                server.Add("A-CH", 0);
                server.Add("A-CH", 1);
                server.Add("B-CH", 0);
                server.Add("C-CH", 0);
                server.Add("C-CH", 1);
                CreateTVGuide(server.BaseUri, false, 2);
                // The server is gone before the loop, so the second pass cannot download and must
                // build the guide from the cache.
                server.Dispose();

                for (int run = 0; run < 2; run++)
                {
                    XmlDocument guide = LoadGuide();
                    string[] channels = guide.SelectNodes("/tv/channel/@id").Cast<XmlNode>().Select(n => n.Value).ToArray();
                    Assert.Equal(new[] { "A-CH", "B-CH" }, channels);
                    Assert.Equal(4, guide.SelectNodes("/tv/programme[@channel='A-CH']").Count);
                    XmlNodeList b = guide.SelectNodes("/tv/programme[@channel='B-CH']");
                    Assert.Equal(2, b.Count);
                    string today = DateTime.Now.ToString("yyyyMMdd");
                    // A-CH, which has no offset, starts at 10:00; B-CH's first show at 11:30 is
                    // that same 10:00 moved by its 1.5 hours, still in +1000.
                    Assert.Equal(today + "113000 +1000", b[0].Attributes["start"].Value);
                    Assert.Equal(today + "123000 +1000", b[0].Attributes["stop"].Value);
                    Assert.Equal(today + "100000 +1000", guide.SelectSingleNode("/tv/programme[@channel='A-CH']/@start").Value);

                    // The second run has no server: the guide comes from the cached files.
                    File.Delete(GuidePath);
                    CreateTVGuide(server.BaseUri, false, 2);
                }
            }
        }

        [Fact]
        public void CompressFile_ThenDecompressFile_GivesBackTheSameBytes()
        {
            byte[] data = new byte[10000];
            new Random(7).NextBytes(data);
            File.WriteAllBytes("data.bin", data);
            ZipUtil.CompressFile("data.bin", "data.bin.gz");
            ZipUtil.DecompressFile("data.bin.gz", "copy.bin");
            Assert.Equal(data, File.ReadAllBytes("copy.bin"));
            // Random bytes barely compress, so this only shows the .gz differs in length from the
            // input.
            Assert.NotEqual(data.Length, new FileInfo("data.bin.gz").Length);

            Assert.Throws<FileNotFoundException>(() => ZipUtil.CompressFile("missing.bin", "x.gz"));
            Assert.Throws<FileNotFoundException>(() => ZipUtil.DecompressFile("missing.gz", "x.bin"));
        }

        [Fact]
        public void Utils_CopiesTheGuideToTheSetDirectory_ResolvesNoUnknownAssembly_AndReadsALaunchedProgramsOutput()
        {
            File.WriteAllText("tvguide.xml", "<tv/>");
            // The setting is process-wide, so it is put back to xmltv in finally for the tests
            // that follow.
            Properties.Settings.Default.XMLTVDirectory = "epg";
            try
            {
                Assert.True(Utils.copyTVGuideFileToXMLTVDirectory(WorkDir));
            }
            finally
            {
                Properties.Settings.Default.XMLTVDirectory = "xmltv";
            }
            Assert.Equal("<tv/>", File.ReadAllText(Path.Combine(WorkDir, "epg", "tvguide.xml")));

            // Returning null tells the runtime that this handler cannot supply the named assembly.
            Assert.Null(Utils.currentDomain_AssemblyResolve(null, new ResolveEventArgs("Missing.resources, Version=1.0.0.0, Culture=en, PublicKeyToken=null")));

            // More output than a pipe holds
            Utils.openApplication("sh", "-c \"head -c 200000 /dev/zero; head -c 200000 /dev/zero >&2; touch done\"");
            // The child writes 200000 bytes to each of stdout and stderr before creating done, so
            // done appears only if both streams are drained; the loop waits up to 100 × 100 ms =
            // 10 s.
            for (int wait = 0; wait < 100 && !File.Exists("done"); wait++)
            {
                System.Threading.Thread.Sleep(100);
            }
            Assert.True(File.Exists("done"));
        }
    }
}

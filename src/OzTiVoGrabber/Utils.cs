/*
 * Static helpers for the grabber: timestamped logging, copying the built guide into a data
 * directory's XMLTV folder, launching a process, checking the channel XML loads, resolving
 * referenced assemblies, deleting cached downloads and shifting guide times. Most paths combine
 * the working directory with a value from Properties.Settings.Default, so results depend on where
 * the process was started. Most helpers report through WriteLog, which reopens the log file on
 * every call.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using System.Reflection;
using System.Security.Permissions;

namespace OzTiVoGrabber
{
    class Utils
    {
        public static int getOSVersion()
        {
            OperatingSystem osInfo = Environment.OSVersion;
            Version vinfo = osInfo.Version;
            return vinfo.Major;
        }
        /// <summary>
        /// Target is mpDataDirectory\XMLTVDirectory\TVGuideFileName, and the source is
        /// TVGuideFileName resolved against the working directory. A successful copy returns true;
        /// any exception from creating, deleting or copying is logged and gives false. The WriteLog
        /// call before the try is outside the catch.
        /// </summary>
        public static bool copyTVGuideFileToXMLTVDirectory(string mpDataDirectory)
        {
            Utils.WriteLog("Copying TVGuide.xml to XMLTV Directory");
            string XMLtvDirectory = Properties.Settings.Default.XMLTVDirectory;
            string TVGuideFileName = Properties.Settings.Default.TVGuideFileName;
            
            try
            {
                if (!Directory.Exists(mpDataDirectory + @"\" + XMLtvDirectory))
                {
                    WriteLog(mpDataDirectory + " directory doesnt exist.. creating it");
                    Directory.CreateDirectory(mpDataDirectory + @"\" + XMLtvDirectory);
                }
                // File.Copy without an overwrite flag throws if the target exists, so an existing
                // guide is deleted first; both branches then copy the same way.
                if (File.Exists(mpDataDirectory + @"\" + XMLtvDirectory + @"\" + TVGuideFileName))
                {
                    Utils.WriteLog("File exists. Deleting.");
                    File.Delete(mpDataDirectory + @"\" + XMLtvDirectory + @"\" + TVGuideFileName);
                    Utils.WriteLog("Copying File.");
                    File.Copy(Properties.Settings.Default.TVGuideFileName, mpDataDirectory + @"\" + XMLtvDirectory + @"\" + TVGuideFileName);
                    return true;
                }
                else
                {
                    Utils.WriteLog("Copying File.");
                    File.Copy(Properties.Settings.Default.TVGuideFileName, mpDataDirectory + @"\" + XMLtvDirectory + @"\" + TVGuideFileName);
                    return true;
                }                
            }
            catch
            {
                Utils.WriteLog("Error Copying/deleting TVGuide.xml file to XMLTV directory");
                return false;
            }            
        }
        /// <summary>
        /// Output is redirected and read without being kept, so the process never blocks on a full
        /// pipe; it is not awaited, a start failure is only logged, and "Launched" is logged either way.
        /// </summary>
        public static void openApplication(string programToLaunch, string arguments) 
        {
            WriteLog("Starting new process - " + programToLaunch);
            try
            {
                Process p = new Process();
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.FileName = programToLaunch;
                p.StartInfo.Arguments = arguments;
                p.Start();
                p.BeginOutputReadLine();
                p.BeginErrorReadLine();
            }
            catch (Exception ex)
            {
                WriteLog("failed to launch process - " + ex.Message);
            }
            WriteLog("Launched " + programToLaunch);
        }
        /// <summary>
        /// ExpandEnvironmentVariables leaves undefined variables as written, so the literal
        /// %PROCESSOR_ARCHITECTURE% comes back if it is not set.
        /// </summary>
        private static string getCPUArchitecture()
        {
            return Environment.ExpandEnvironmentVariables("%PROCESSOR_ARCHITECTURE%");
        }
        /// <summary>
        /// Valid means only that DataSet.ReadXml accepted the file into the typed dataset; on any
        /// exception the user sees a message box with the file name and error, and false is
        /// returned.
        /// </summary>
        public static bool validateFoxtelChannelXMLFile()
        {
            WriteLog("validating foxtel channel xml file");
            try
            {
                FoxtelChannelDataSet ds = new FoxtelChannelDataSet();
                ds.ReadXml(Properties.Settings.Default.FoxtelChannelFileName);
                WriteLog("validates OK");
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to validate " + Properties.Settings.Default.FoxtelChannelFileName + "\n\n" + ex.Message, "OzTiVoGrabber");
                WriteLog("unable to validate file");
                return false;
            }
        }
        /// <summary>
        /// Opens the log in append mode, writes one line and closes it on every call, so earlier
        /// entries are already on disk if the process stops later. The path is the working
        /// directory plus LogFileName, and an exception from opening or writing reaches the caller.
        /// </summary>
        public static void WriteLog(string text)
        {
            StreamWriter streamWriter = new StreamWriter(Environment.CurrentDirectory + "\\" + Properties.Settings.Default.LogFileName, true);
            streamWriter.WriteLine(string.Format("{0}: {1}", CreateTimeStamp(DateTime.Now), text));
            streamWriter.Flush();
            streamWriter.Close();
        }
        /// <summary>
        /// Day, month and two-digit year, then the current culture's long time; the '/' in the
        /// custom format becomes the culture's date separator.
        /// </summary>
        public static string CreateTimeStamp(DateTime dateTime)
        {
            return dateTime.ToString("dd/MM/yy") + " " + dateTime.ToLongTimeString();
        }
        public static System.Reflection.Assembly currentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string assemblyPath = "";
            Assembly ExecutingAssembly = Assembly.GetExecutingAssembly();
            AssemblyName[] AssemblyReferences = ExecutingAssembly.GetReferencedAssemblies();
            foreach (AssemblyName asmName in AssemblyReferences)
            {
                // Compare to check which version of DLL is required by our application
                if (asmName.FullName.Substring(0, asmName.FullName.IndexOf(",")) == args.Name.Substring(0, args.Name.IndexOf(",")))
                {
                    // A drive root already ends with a backslash, so one is added only when
                    // missing.
                    assemblyPath = Directory.GetCurrentDirectory();
                    if (!assemblyPath.EndsWith(@"\"))
                        assemblyPath += @"\";
                    // Finding the exact path of the version of DLL
                    assemblyPath = assemblyPath + args.Name.Substring(0, args.Name.IndexOf(",")) + ".dll";
                    break;
                }
            }
            // If nothing matched, assemblyPath is still empty: this handler cannot resolve the name.
            if (assemblyPath == "")
                return null;
            return Assembly.LoadFrom(assemblyPath);
        }

        /// <summary>
        /// Deletes the EPG files downloaded into the cache folder under the current directory.
        /// </summary>
        public static void RemoveDownloadedFiles()
        {
            string epgFolder = Environment.CurrentDirectory + "\\cache";
            if (Directory.Exists(epgFolder))
            {
                // Only files directly in cache are deleted; subfolders stay, and an exception from
                // File.Delete stops the loop with the remaining files left in place.
                foreach (string epgFile in Directory.GetFiles(epgFolder))
                {
                    WriteLog("Deleting downloaded file " + epgFile);
                    File.Delete(epgFile);
                }
            }
        }

        public static void ReOrderChannels()
        {
        }
        /// <summary>
        /// Strictly later: at exactly timeToRun it still returns false.
        /// </summary>
        static public bool Checktime(DateTime timeToRun)
        {
            if (DateTime.Now > timeToRun)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Shifts the 14-digit yyyyMMddHHmmss start by offsetBy hours, turned into minutes so
        /// fractions work: offset 1.5 adds 90 minutes, so 10:30:00 becomes 12:00:00, rolling the
        /// date past midnight. Everything from character 14 on, such as a " +0000" suffix, is
        /// appended unchanged. Input shorter than 14 characters throws from Substring, and
        /// non-digits throw FormatException.
        /// </summary>
        static public string GetNewProgramTime(string programTime, double offsetBy)
        {
            //20090108103000 +0000
            long programLong = long.Parse(programTime.Substring(0, 14));
            DateTime programDate = DateTime.ParseExact(programTime.Substring(0, 14), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            string rest = programTime.Substring(14);
            programDate = programDate.AddMinutes(offsetBy * 60);
            return programDate.ToString("yyyyMMddHHmmss") + rest;
        }
    }
}

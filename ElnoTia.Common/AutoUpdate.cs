/*
 * Reads an update manifest XML, compares the versions it lists with the running version, and hands
 * off to an external updater program. CheckForUpdates drives the flow on a worker task: LoadXML
 * fills the shared UpdateRequest and the LatestVersion and PreviousVersion properties,
 * UpdateAvailable compares them, and on the user's consent LoadUpdater passes the request to the
 * updater and exits the application. Until LoadXML has run, or the properties are set from
 * outside, the version checks report nothing available and the latest and previous versions format
 * as empty strings. Events let callers react as versions are read, as a status is known and just
 * before exit.
 */
using NLog;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Reflection;
using System.Diagnostics;

namespace ElnoTia.Common
{
    public class AutoUpdate
    {
        /// <summary>
        /// Raised by LoadXML, only when the manifest holds a non-blank value for that version.
        /// </summary>
        public event EventHandler<Version> PreviousVersionSet;
        public event EventHandler<Version> LatestVersionSet;
        public event EventHandler<bool> Exiting;
        /// <summary>
        /// Carries true when an update exists but prompting is disabled, false when a user-started
        /// check finds none.
        /// </summary>
        public event EventHandler<bool> UpdateStatusSet;

        public Version LatestVersion { get; set; }
        public Version PreviousVersion { get; set; }

        private static Logger logger = LogManager.GetCurrentClassLogger();
        private string XmlPath = string.Empty;
        private Version CurrentVersion = null;
        /// <summary>
        /// Created empty by the constructor, filled by LoadXML and completed and serialized by
        /// LoadUpdater, so LoadXML must run before LoadUpdater.
        /// </summary>
        private UpdateRequest Request = null;
        /// <summary>
        /// Comes from the constructor and is shown in error dialogs; it is separate from
        /// Request.SupportNumber, which is read from the manifest.
        /// </summary>
        private string SupportNumber = string.Empty;
        public AutoUpdate(string xmlPath, Version currentVersion, string supportNumber)
        {
            XmlPath = xmlPath;
            CurrentVersion = currentVersion;
            SupportNumber = supportNumber;
            Request = new UpdateRequest();
        }

        private void LoadXML()
        {
            try
            {
                logger.Debug("LoadXML {0}", XmlPath);
                var doc = XDocument.Load(XmlPath);
                var root = doc.Element("Updater");

                // Each of these elements must exist, since a missing one makes .Value throw; the
                // exception is logged and rethrown to the caller.
                Request.AppName = root.Element("AppName").Value;
                logger.Debug("appName=" + Request.AppName);
                Request.ExeName = root.Element("ExeName").Value;
                logger.Debug("exeName=" + Request.ExeName);
                // Taken from the running entry assembly's folder rather than from the manifest.
                Request.AppPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                logger.Debug("appPath=" + Request.AppPath);
                Request.DownloadPath = root.Element("DownloadPath").Value;
                logger.Debug("downloadPath=" + Request.DownloadPath);
                Request.SupportNumber = root.Element("SupportNumber").Value;
                logger.Debug("supportNumber=" + Request.SupportNumber);
                Request.ConfigPath = root.Element("ConfigPath").Value;
                logger.Debug("configPath=" + Request.ConfigPath);
                Request.BackupFolderName = root.Element("BackupFolderName").Value;
                logger.Debug("backupFolderName=" + Request.BackupFolderName);
                Request.UpdaterPath = root.Element("UpdaterPath").Value;
                logger.Debug("updaterPath=" + Request.UpdaterPath);

                var latestVersion = root.Element("LatestVersion").Value;
                logger.Debug("latestVersion=" + latestVersion);
                // A blank value leaves the property and its event untouched; a value such as
                // "2.1.0" becomes Version 2.1.0, and a malformed one throws.
                if (!string.IsNullOrWhiteSpace(latestVersion))
                {
                    LatestVersion = new Version(latestVersion);
                    LatestVersionSet?.Invoke(this, LatestVersion);
                }

                var previousVersion = root.Element("PreviousVersion").Value;
                logger.Debug("previousVersion=" + previousVersion);
                if (!string.IsNullOrWhiteSpace(previousVersion))
                {
                    PreviousVersion = new Version(previousVersion);
                    PreviousVersionSet?.Invoke(this, PreviousVersion);
                }                
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// userCheck decides whether a "no update" result is reported to the user; allowUpdate
        /// false only raises UpdateStatusSet instead of prompting. Errors are caught here and shown
        /// with the support number.
        /// </summary>
        public async void CheckForUpdates(bool userCheck = false, bool allowUpdate = true)
        {
            await Task.Run(() =>
            {
                try
                {
                    logger.Debug("CheckForUpdates");
                    LoadXML();
                    if (UpdateAvailable())
                    {
                        if (allowUpdate)
                        {
                            var dialogResult = MessageBox.Show(string.Format("Version {0} is available, update now?", GetLatestVersionFormatted()), "Update Available", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (dialogResult == DialogResult.Yes)
                                LoadUpdater(LatestVersion);
                        } else
                        {
                            UpdateStatusSet?.Invoke(this, true);
                        }
                    }
                    else if (userCheck)
                    {
                        UpdateStatusSet?.Invoke(this, false);
                        MessageBox.Show("You are running the latest version", "Check for Update", MessageBoxButtons.OK);
                    }
                    logger.Debug("CheckForUpdates complete");
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                    MessageBox.Show(string.Format("{0}{1}{1}Please contact support at {2}", ex.Message, Environment.NewLine, SupportNumber), "Check for Updates", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            });
        }

        public void LoadUpdater(Version version)
        {
            try
            {
                logger.Debug("LoadUpdater {0}", version.ToString());
                // The updater program name is fixed; only its folder comes from the manifest.
                var updaterPath = Path.Combine(Request.UpdaterPath, "AutoUpdate.exe");
                if (!File.Exists(updaterPath))
                    throw new Exception(string.Format("Cannot find GameClockUpdater at '{0}'", updaterPath));

                // For version 2.1.0 the updater is told to use "2.1.0.zip".
                Request.ZipFileName = version.ToString() + ".zip";
                // The request goes as JSON, then UTF-8 bytes, then Base64, so it travels as one
                // command-line argument; the Base64 alphabet has no spaces or quotes.
                var requestBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Request)));
                logger.Debug("Serialized request: {0}", requestBase64);

                var startInfo = new ProcessStartInfo(updaterPath);
                startInfo.WindowStyle = ProcessWindowStyle.Normal;
                startInfo.Arguments = requestBase64;
                Process.Start(startInfo);
                logger.Debug("LoadUpdater complete, exiting application");
                // Subscribers hear about the exit before Application.Exit runs.
                Exiting?.Invoke(this, true);
                Application.Exit();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw ex;
            }
        }

        public bool UpdateAvailable()
        {
            // Both versions must be known and the latest strictly newer: 2.1 against 2.0.5 gives
            // true, equal versions give false.
            return LatestVersion != null && CurrentVersion != null
                ? (LatestVersion > CurrentVersion)
                : false;
        }

        public bool PreviousVersionAvailable()
        {
            return PreviousVersion != null && PreviousVersion < CurrentVersion;
        }

        public string GetCurrentVersionFormatted()
        {
            return GetFormattedVersion(CurrentVersion);
        }

        public string GetLatestVersionFormatted()
        {
            return LatestVersion != null ? GetFormattedVersion(LatestVersion) : "";
        }

        public string GetPreviousVersionFormatted()
        {
            return PreviousVersion != null ? GetFormattedVersion(PreviousVersion) : "";
        }

        /// <summary>
        /// A null argument falls back to CurrentVersion; ToString keeps only the components that
        /// were given, so 2.1 prints as "2.1".
        /// </summary>
        private string GetFormattedVersion(Version version = null)
        {
            return version != null
                ? version.ToString()
                : CurrentVersion.ToString();
        }
    }
}

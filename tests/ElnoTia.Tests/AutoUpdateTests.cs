/*
 * Tests the update helper from several sides: the request's zip path, loading a settings file
 * through CheckForUpdates, the version comparisons, and launching the updater process.
 * LoadSettings writes a settings file into a fresh temporary folder and subscribes to the version
 * events. It then waits, with a timeout, for UpdateStatusSet(true) instead of assuming the event
 * has fired by the time CheckForUpdates returns. The launch test puts a shell script named
 * AutoUpdate.exe in that same folder, because the settings point UpdaterPath there.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using ElnoTia.Common;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ElnoTia.Tests
{
    public class AutoUpdateTests
    {
        /// <summary>
        /// This is the upper bound for waiting on events and on the launched script's output, so a
        /// missing result fails the test instead of hanging it.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(20);

        /// <summary>
        /// The cases show that a trailing slash on DownloadPath is not doubled and a missing one is
        /// added. An empty path or an empty file name gives an empty string, not a partial path.
        /// </summary>
        [Theory]
        [InlineData("dl/", "1.2.zip", "dl/1.2.zip")]
        [InlineData("dl", "1.2.zip", "dl/1.2.zip")]
        [InlineData("", "1.2.zip", "")]
        [InlineData("dl", "", "")]
        public void ZipFilePathJoinsDownloadPathAndZipFileName(string downloadPath, string zipFileName, string expected)
        {
            var request = new UpdateRequest { DownloadPath = downloadPath, ZipFileName = zipFileName };
            Assert.Equal(expected, request.ZipFilePath);
        }

        // Writes a settings file whose UpdaterPath is its own folder, then loads it through
        // CheckForUpdates(allowUpdate: false), which raises UpdateStatusSet(true) for a newer version.
        private static AutoUpdate LoadSettings(string folder, Action<string, Version> seen)
        {
            var xmlPath = Path.Combine(folder, "Updater.xml");
            File.WriteAllText(xmlPath, "<Updater><AppName>App</AppName><ExeName>App.exe</ExeName>"
                + "<DownloadPath>http://localhost/dl</DownloadPath><SupportNumber>555-0100</SupportNumber>"
                + "<ConfigPath>App.config</ConfigPath><BackupFolderName>Backup</BackupFolderName>"
                + "<UpdaterPath>" + folder + "</UpdaterPath>"
                + "<LatestVersion>1.3.0</LatestVersion><PreviousVersion>1.1.0</PreviousVersion></Updater>");
            // The current version 1.2.0 sits between the file's previous 1.1.0 and latest 1.3.0,
            // so both UpdateAvailable and PreviousVersionAvailable should be true afterwards.
            var update = new AutoUpdate(xmlPath, new Version(1, 2, 0), "555-0199");
            var status = new ManualResetEventSlim();
            update.LatestVersionSet += (sender, version) => seen("latest", version);
            update.PreviousVersionSet += (sender, version) => seen("previous", version);
            update.UpdateStatusSet += (sender, available) => { if (available) status.Set(); };
            update.CheckForUpdates(userCheck: false, allowUpdate: false);
            // Wait returns false on timeout, which turns a missing event into an assertion failure
            // with this message.
            Assert.True(status.Wait(Timeout), "UpdateStatusSet was not raised");
            return update;
        }

        private static string NewFolder()
        {
            // A GUID in "N" format (no hyphens) makes each folder unique, so tests never share
            // settings files or updater scripts.
            var folder = Path.Combine(Path.GetTempPath(), "ElnoTia.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void CheckForUpdatesLoadsTheSettingsAndReportsANewerVersion()
        {
            var seen = new StringBuilder();
            var update = LoadSettings(NewFolder(), (name, version) => seen.Append(name + "=" + version + ";"));

            // The expected text shows that LatestVersionSet fires before PreviousVersionSet, and
            // that each version prints with three parts because the file gives three.
            Assert.Equal("latest=1.3.0;previous=1.1.0;", seen.ToString());
            Assert.True(update.UpdateAvailable());
            Assert.True(update.PreviousVersionAvailable());
            Assert.Equal("1.3.0", update.GetLatestVersionFormatted());
            Assert.Equal("1.1.0", update.GetPreviousVersionFormatted());
            Assert.Equal("1.2.0", update.GetCurrentVersionFormatted());

            // This folder holds only the settings file and no updater executable, so LoadUpdater
            // is expected to throw a plain Exception whose message starts with "Cannot find".
            var error = Assert.Throws<Exception>(() => update.LoadUpdater(update.LatestVersion));
            Assert.StartsWith("Cannot find", error.Message);
        }

        [Fact]
        public void VersionRulesNeedKnownVersionsAndAStrictlyNewerLatest()
        {
            // Without loaded settings there is no latest or previous version, so both checks are
            // false and the formatted strings are empty, not null.
            var update = new AutoUpdate("unused.xml", new Version(1, 2), "555-0199");
            Assert.False(update.UpdateAvailable());
            Assert.False(update.PreviousVersionAvailable());
            Assert.Equal("", update.GetLatestVersionFormatted());
            Assert.Equal("", update.GetPreviousVersionFormatted());

            // Equal versions are not enough: 1.2 as latest against a current 1.2 is no update, and
            // a previous of 1.2 does not count as available either.
            update.LatestVersion = new Version(1, 2);
            update.PreviousVersion = new Version(1, 2);
            Assert.False(update.UpdateAvailable());
            Assert.False(update.PreviousVersionAvailable());

            // With a null current version, even a higher latest and a lower previous report
            // nothing.
            var unknownCurrent = new AutoUpdate("unused.xml", null, "555-0199")
            {
                LatestVersion = new Version(2, 0),
                PreviousVersion = new Version(1, 0)
            };
            Assert.False(unknownCurrent.UpdateAvailable());
            Assert.False(unknownCurrent.PreviousVersionAvailable());
        }

        [Fact]
        public void LoadUpdaterStartsTheUpdaterWithTheEncodedRequestAndExits()
        {
            var folder = NewFolder();
            var updater = Path.Combine(folder, "AutoUpdate.exe");
            var recorded = Path.Combine(folder, "argument.txt");
            // The fake updater writes its first argument to a .part file and then renames it, so
            // the polling loop never reads a half-written file; this needs a POSIX shell and
            // chmod.
            File.WriteAllText(updater, "#!/bin/sh\nprintf %s \"$1\" > \"" + recorded + ".part\" && mv \"" + recorded + ".part\" \"" + recorded + "\"\n");
            Process.Start("chmod", "+x " + updater).WaitForExit();
            var update = LoadSettings(folder, (name, version) => { });
            var exiting = false;
            update.Exiting += (sender, value) => exiting = value;

            update.LoadUpdater(new Version(1, 3, 0));

            // This assertion runs straight after the call, so Exiting must be raised before
            // LoadUpdater returns.
            Assert.True(exiting);
            var watch = Stopwatch.StartNew();
            // The script runs as a separate process, so the test checks for the file every 50 ms
            // until it appears or the timeout passes.
            while (!File.Exists(recorded) && watch.Elapsed < Timeout)
                Thread.Sleep(50);
            // The single argument is Base64 of UTF-8 JSON. ZipFileName is expected to be the
            // version plus ".zip", joined to the download path with one slash.
            var request = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(File.ReadAllText(recorded))));
            Assert.Equal("App", (string)request["AppName"]);
            Assert.Equal(folder, (string)request["UpdaterPath"]);
            Assert.Equal("1.3.0.zip", (string)request["ZipFileName"]);
            Assert.Equal("http://localhost/dl/1.3.0.zip", (string)request["ZipFilePath"]);
        }
    }
}

/*
 * Holds the settings an update run needs as settable strings and builds the zip archive's full
 * path from the download folder and file name.
 */
using System;

namespace ElnoTia.Common
{
    public class UpdateRequest
    {
        public string AppName { get; set; }
        public string ExeName { get; set; }
        public string AppPath { get; set; }
        public string DownloadPath { get; set; }
        public string ZipFileName { get; set; }
        public string ConfigPath { get; set; }
        public string BackupFolderName { get; set; }
        public string UpdaterPath { get; set; }
        public string SupportNumber { get; set; }

        public string ZipFilePath
        {
            get
            {
                try
                {
                    if (!string.IsNullOrWhiteSpace(DownloadPath) && !string.IsNullOrWhiteSpace(ZipFileName))
                    {
                        // A slash is added only when the folder lacks one, so "dl" and "a.zip"
                        // give "dl/a.zip" and "dl/" gives no double slash.
                        return DownloadPath + (DownloadPath.EndsWith("/") ? "" : "/") + ZipFileName;
                    }
                    // Either part being null, empty or whitespace gives an empty string, not null.
                    return "";
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }


    }
}

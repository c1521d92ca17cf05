// Example host for the libraries: prints the scoreboard fields of each GSIS cumulative
// statistics file named on the command line, then checks for updates from a plain window.
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ElnoTia.Common;
using GSISDataInterface;

namespace Example
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            foreach (var path in args)
            {
                // The whole file is read into memory, and a missing path throws out of Main before
                // the update check.
                var info = new StatXMLInfo(new GSISFile { Contents = File.ReadAllText(path) });
                Console.WriteLine(path);
                // Reflection prints every public property of StatXMLInfo, so a new property shows
                // up without changing this loop.
                foreach (var property in typeof(StatXMLInfo).GetProperties())
                    Console.WriteLine("  {0}: {1}", property.Name, property.GetValue(info));
            }

            // The running assembly's version goes both to the updater and into the window title.
            var version = Assembly.GetExecutingAssembly().GetName().Version;
            // Updater.xml is looked for in the application's base directory, not the working
            // directory.
            var updater = new AutoUpdate(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Updater.xml"), version, "555-0100");
            updater.LatestVersionSet += (sender, latest) => Console.WriteLine("LatestVersionSet: {0}", latest);
            updater.PreviousVersionSet += (sender, previous) => Console.WriteLine("PreviousVersionSet: {0}", previous);
            updater.UpdateStatusSet += (sender, available) => Console.WriteLine("UpdateStatusSet: {0}", available);
            updater.Exiting += (sender, exiting) => Console.WriteLine("Exiting");

            var window = new Form { Text = "Example " + version };
            // The check starts only once the window is shown, on the UI thread after the message
            // loop is running.
            window.Shown += (sender, e) => updater.CheckForUpdates(true);
            Application.Run(window);
        }
    }
}

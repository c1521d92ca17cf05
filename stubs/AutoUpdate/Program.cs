// Stand-in for the separate updater program AutoUpdate.exe, which is outside this project.
// It decodes the request that AutoUpdate.LoadUpdater hands it (Base64, then UTF-8 JSON) and
// prints it; it downloads and installs nothing.
using System;
using System.Text;
using Newtonsoft.Json.Linq;

namespace AutoUpdate
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: AutoUpdate.exe <Base64 JSON update request>");
                return 1;
            }
            var request = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(args[0])));
            Console.WriteLine("AutoUpdate stand-in received this update request:");
            foreach (var property in request.Properties())
                Console.WriteLine("  {0}: {1}", property.Name, property.Value);
            return 0;
        }
    }
}

using System;
using System.IO;
using Autodesk.Revit.UI;

namespace JalleLin.Tests
{
    /// <summary>
    /// Runs a command the way the host example does, on a fresh copy of the sample files.
    /// </summary>
    static class Session
    {
        public static readonly string Resources = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "Resources");

        /// <summary>Copies stubs/samples into a new folder and returns that folder.</summary>
        public static string Samples()
        {
            string samples = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "stubs", "samples");
            string dir = Path.Combine(Path.GetTempPath(), "jallelin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (string file in Directory.GetFiles(samples))
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            return dir;
        }

        public static Result Run(string commandClass, string document, User user, out string message)
        {
            using (user)
                return RevitHost.Host.Run(commandClass, document, out message);
        }
    }
}

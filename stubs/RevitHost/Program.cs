// Stand-in for the host (Revit) itself: sets up a session and runs one add-in command. Not the real host.
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RevitHost
{
    public static class Host
    {
        /// <summary>Usage: RevitHost &lt;command class&gt; [document]. Release from REVIT_VERSION (default 2024).</summary>
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 1 || args.Length > 2)
            {
                Console.Error.WriteLine("Usage: RevitHost <command class> [document]");
                return 2;
            }
            Result result;
            string message;
            try { result = Run(args[0], args.Length > 1 ? args[1] : null, out message); }
            catch (Exception e) { Console.Error.WriteLine("Error: " + e.Message); return 1; }
            Console.WriteLine("Result: " + result);
            Console.WriteLine("Message: " + message);
            // The host goes on running after a command; a moment lets work the command queued finish.
            System.Threading.Thread.Sleep(1000);
            return result == Result.Succeeded ? 0 : 1;
        }

        /// <summary>Starts a session, opens the document (if any) as the active one and runs the command's Execute.</summary>
        public static Result Run(string commandClass, string documentPath, out string message)
        {
            string release = Environment.GetEnvironmentVariable("REVIT_VERSION");
            var application = new Autodesk.Revit.ApplicationServices.Application(string.IsNullOrEmpty(release) ? "2024" : release);
            var uiApplication = new UIApplication(application);
            if (!string.IsNullOrEmpty(documentPath)) uiApplication.OpenAndActivateDocument(documentPath);

            Type type = typeof(JalleLin.Command).Assembly.GetType(commandClass)
                ?? throw new ArgumentException("No command class " + commandClass + " in the add-in.");
            var command = (IExternalCommand)Activator.CreateInstance(type, true);
            message = "";
            return command.Execute(new ExternalCommandData(uiApplication), ref message, new ElementSet());
        }
    }
}

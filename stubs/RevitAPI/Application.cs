// Stand-in for the host's (Revit's) API, written for this project; not the real Autodesk API.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
        internal static Application Running;
        internal readonly List<Document> Open = new List<Document>();
        internal Document Active;

        /// <summary>Host side: the session, running the given release (e.g. "2024").</summary>
        public Application(string versionNumber)
        {
            if (!int.TryParse(versionNumber, out _)) throw new ArgumentException("The release must be a number such as 2024.");
            VersionNumber = versionNumber;
            Running = this;
        }

        public string VersionNumber { get; }
        public string SharedParametersFilename { get; set; } = "";

        /// <summary>Reads the file named by SharedParametersFilename; null when that is empty or missing.</summary>
        public DefinitionFile OpenSharedParameterFile()
        {
            if (string.IsNullOrEmpty(SharedParametersFilename) || !File.Exists(SharedParametersFilename)) return null;
            return DefinitionFile.Read(SharedParametersFilename);
        }

        /// <summary>Returns the document already open for that path, else reads the file.</summary>
        public Document OpenDocumentFile(string fileName)
        {
            string full = Path.GetFullPath(fileName);
            var doc = Open.FirstOrDefault(d => string.Equals(d.PathName, full, StringComparison.OrdinalIgnoreCase));
            if (doc == null) Open.Add(doc = new Document(this, full));
            return doc;
        }
    }
}

// Stand-in for the host's (Revit's) API, written for this project; not the real Autodesk API.
// Shared-parameter files use the host's documented tab-separated text format:
//   # comments, *META/META (version), *GROUP/GROUP (id, name),
//   *PARAM/PARAM (guid, name, datatype, datacategory, group id, visible, description, usermodifiable, hidewhennovalue).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Autodesk.Revit.DB
{
    public class ExternalDefinitionCreationOptions
    {
        public ExternalDefinitionCreationOptions(string name, ParameterType parameterType) { Name = name; Type = parameterType; }
        internal string Name;
        internal ParameterType Type;
        public Guid GUID { get; set; } = Guid.Empty;
        public bool UserModifiable { get; set; } = true;
    }

    public class ExternalDefinition : Definition
    {
        internal string name, Category = "", Description = "";
        internal ParameterType Type;
        internal bool Visible = true, Modifiable = true, HideWhenNoValue;
        public override string Name => name;
        public override ParameterType ParameterType => Type;
        /// <summary>A file definition is bound to no built-in group.</summary>
        public override BuiltInParameterGroup ParameterGroup => BuiltInParameterGroup.INVALID;
        public Guid GUID { get; internal set; }
        public bool UserModifiable => Modifiable;
    }

    public class DefinitionFile
    {
        internal readonly string Path;
        internal readonly List<DefinitionGroup> GroupList = new List<DefinitionGroup>();
        internal DefinitionFile(string path) { Path = path; Groups = new DefinitionGroups(this); }
        public DefinitionGroups Groups { get; }

        static string B(bool b) => b ? "1" : "0";

        internal void Write()
        {
            var o = new List<string> { "# This is a Revit shared parameter file.", "# Do not edit manually.",
                "*META\tVERSION\tMINVERSION", "META\t2\t1", "*GROUP\tID\tNAME" };
            o.AddRange(GroupList.Select(g => "GROUP\t" + g.Id + "\t" + g.Name));
            o.Add("*PARAM\tGUID\tNAME\tDATATYPE\tDATACATEGORY\tGROUP\tVISIBLE\tDESCRIPTION\tUSERMODIFIABLE\tHIDEWHENNOVALUE");
            foreach (var g in GroupList)
                foreach (ExternalDefinition d in g.Definitions)
                    o.Add(string.Join("\t", "PARAM", d.GUID.ToString(), d.Name, Spec.Of(d.Type).Word, d.Category, g.Id.ToString(),
                        B(d.Visible), d.Description, B(d.Modifiable), B(d.HideWhenNoValue)));
            File.WriteAllLines(Path, o, Encoding.Unicode);
        }

        /// <summary>Reads a shared-parameter file; an empty file gives an empty definition file.</summary>
        internal static DefinitionFile Read(string path)
        {
            var file = new DefinitionFile(path);
            var lines = File.ReadAllLines(path).Where(l => l.Trim() != "" && !l.StartsWith("#")).ToList();
            if (lines.Count == 0) return file;
            if (!lines.Any(l => l.StartsWith("META\t"))) throw new InvalidDataException("Not a shared parameter file: " + path);
            var byId = new Dictionary<int, DefinitionGroup>();
            foreach (var l in lines)
            {
                string[] f = l.Split('\t');
                if (f[0] == "GROUP" && f.Length >= 3 && int.TryParse(f[1], out int gid) && !byId.ContainsKey(gid))
                    file.GroupList.Add(byId[gid] = new DefinitionGroup(file, gid, f[2]));
                else if (f[0] == "PARAM" && f.Length >= 6 && Guid.TryParse(f[1], out Guid guid) && Spec.OfWord(f[3]) != null
                         && int.TryParse(f[5], out int pg) && byId.ContainsKey(pg))
                    byId[pg].Definitions.List.Add(new ExternalDefinition
                    {
                        GUID = guid, name = f[2], Type = Spec.OfWord(f[3]).Type, Category = f[4],
                        Visible = f.Length <= 6 || f[6] != "0", Description = f.Length > 7 ? f[7] : "",
                        Modifiable = f.Length <= 8 || f[8] != "0", HideWhenNoValue = f.Length > 9 && f[9] == "1",
                    });
                else if (!(l.StartsWith("*") || (f[0] == "META" && f.Length >= 3)))
                    throw new InvalidDataException("Not a shared parameter file line: " + l);
            }
            return file;
        }
    }

    public class DefinitionGroups : IEnumerable<DefinitionGroup>
    {
        readonly DefinitionFile file;
        internal DefinitionGroups(DefinitionFile owner) { file = owner; }
        /// <summary>The group of that name, or null.</summary>
        public DefinitionGroup this[string name] => file.GroupList.FirstOrDefault(g => g.Name == name);
        public DefinitionGroup Create(string name)
        {
            if (this[name] != null) throw new ArgumentException("A group named " + name + " already exists.");
            var g = new DefinitionGroup(file, file.GroupList.Select(x => x.Id).DefaultIfEmpty(0).Max() + 1, name);
            file.GroupList.Add(g);
            file.Write();
            return g;
        }
        public IEnumerator<DefinitionGroup> GetEnumerator() => file.GroupList.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class DefinitionGroup
    {
        internal readonly int Id;
        internal DefinitionGroup(DefinitionFile file, int id, string name) { Id = id; Name = name; Definitions = new Definitions(file); }
        public string Name { get; }
        public Definitions Definitions { get; }
    }

    public class Definitions : IEnumerable<Definition>
    {
        readonly DefinitionFile file;
        internal readonly List<ExternalDefinition> List = new List<ExternalDefinition>();
        internal Definitions(DefinitionFile owner) { file = owner; }
        /// <summary>The definition of that name in this group, or null.</summary>
        public Definition this[string name] => List.FirstOrDefault(d => d.Name == name);
        public Definition Create(ExternalDefinitionCreationOptions options)
        {
            if (string.IsNullOrEmpty(options.Name) || this[options.Name] != null)
                throw new ArgumentException("The name is empty or a definition named " + options.Name + " already exists in the group.");
            Spec.Of(options.Type);
            var d = new ExternalDefinition
            {
                name = options.Name, Type = options.Type, Modifiable = options.UserModifiable,
                GUID = options.GUID == Guid.Empty ? Guid.NewGuid() : options.GUID,
            };
            List.Add(d);
            file.Write();
            return d;
        }
        public IEnumerator<Definition> GetEnumerator() => List.Cast<Definition>().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

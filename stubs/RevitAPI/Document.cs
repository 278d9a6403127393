// Stand-in for the host's (Revit's) API, written for this project; not the real Autodesk API.
//
// STAND-IN DOCUMENT FORMAT (.rfa family, .rvt/.rte project; see stubs/FORMAT.md): UTF-8 text, one item a line,
// '#' lines and blank lines ignored, fields separated by '|' and trimmed:
//   document: family|project           first item
//   release: 2024                      second item; Save writes the running release
//   category: Lighting Fixtures        family category
//   type: DL-100                       a family type; the first is current after opening; empty name = " "
//   param: id | name | guid|none | ParameterType | StorageType | BuiltInParameterGroup | instance|type
//          | modifiable|locked | DisplayUnitType|- | formula (rest of line, empty = none); built-in ids < 0
//   value: type | parameter name | value   Double: internal units (feet...) or "600 mm"; Integer, ElementId:
//          an integer (Yes/No 1|0); String: the rest of the line
//   element: id | Family|FamilySymbol|FamilyInstance|Material|View3D | name [| category] [| template]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.Revit.ApplicationServices;

namespace Autodesk.Revit.DB
{
    public class Document
    {
        internal readonly Application App;
        internal bool IsFamily, Modified, Closed;
        internal string Release, CategoryName;
        internal List<FamilyType> Types = new List<FamilyType>();
        internal List<FamilyParameter> Params = new List<FamilyParameter>();
        internal List<Element> Elements = new List<Element>();
        internal FamilyType Current;
        internal Transaction OpenTransaction;

        internal Document(Application app, string path)
        {
            App = app;
            PathName = Path.GetFullPath(path);
            string[] lines = File.ReadAllLines(PathName);
            if (int.Parse(ReadRelease(lines)) > int.Parse(app.VersionNumber))
                throw new InvalidOperationException("The file was saved in a later release: " + PathName);
            Read(lines);
        }

        public Application Application => App;
        public string PathName { get; }
        public string Title => Path.GetFileNameWithoutExtension(PathName);
        public bool IsFamilyDocument => IsFamily;
        public FamilyManager FamilyManager => IsFamily ? new FamilyManager(this) : null;
        public Family OwnerFamily => IsFamily
            ? new Family { Id = new ElementId(-1), Name = Title, FamilyCategory = new Category(CategoryName ?? "") } : null;

        public Element GetElement(ElementId id) => id == null ? null : Elements.FirstOrDefault(e => e.Id.Equals(id));

        public ICollection<ElementId> Delete(ElementId elementId) => Delete(new List<ElementId> { elementId });

        /// <summary>Deletes family parameters (by their id) or elements; built-in parameters cannot be deleted.</summary>
        public ICollection<ElementId> Delete(ICollection<ElementId> elementIds)
        {
            RequireTransaction();
            var done = new List<ElementId>();
            foreach (var id in elementIds)
            {
                var p = Params.FirstOrDefault(x => x.Id.Equals(id));
                var e = GetElement(id);
                if (p == null && e == null) throw new ArgumentException("The element " + id + " does not exist in the document.");
                if (p != null && p.Id.IntegerValue < 0) throw new ArgumentException("The built-in parameter " + p.Name + " cannot be deleted.");
                if (p != null) { Params.Remove(p); foreach (var t in Types) t.Values.Remove(p.Id.IntegerValue); }
                else Elements.Remove(e);
                done.Add(id);
            }
            Modified = true;
            // Returns only the ids passed in. Revit's Delete also lists the dependent elements it
            // removed along with them.
            return done;
        }

        public void Save()
        {
            if (Closed) throw new InvalidOperationException("The document is closed.");
            if (OpenTransaction != null) throw new InvalidOperationException("The document has an open transaction; it cannot be saved.");
            Release = App.VersionNumber;
            File.WriteAllLines(PathName, Write());
            Modified = false;
        }

        /// <summary>Closes the document, saving it first when it was changed.</summary>
        public bool Close()
        {
            if (Closed) throw new InvalidOperationException("The document is already closed.");
            if (App.Active == this) throw new InvalidOperationException("The active document may not be closed from the API.");
            if (OpenTransaction != null) throw new InvalidOperationException("The document has an open transaction.");
            if (Modified) Save();
            Closed = true;
            App.Open.Remove(this);
            return true;
        }

        internal void RequireTransaction()
        {
            // This stub throws a plain InvalidOperationException, while Revit throws
            // ModificationOutsideTransactionException, which derives from it. A catch for that
            // derived type therefore never fires here.
            if (OpenTransaction == null)
                throw new InvalidOperationException("Modification of the document is forbidden. Typical cause is that there is no open transaction (Transaction.Start).");
            Modified = true;
        }

        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        static IEnumerable<(int n, string key, string rest)> Items(string[] lines)
        {
            for (int i = 0; i < lines.Length; i++)
            {
                string l = lines[i].Trim();
                if (l.Length == 0 || l.StartsWith("#")) continue;
                int c = l.IndexOf(':');
                if (c < 0) throw new InvalidDataException("Line " + (i + 1) + ": expected 'key: value'.");
                yield return (i + 1, l.Substring(0, c).Trim(), l.Substring(c + 1).Trim());
            }
        }

        /// <summary>Checks the header and returns the saved release; throws on anything else.</summary>
        internal static string ReadRelease(string[] lines)
        {
            var items = Items(lines).Take(2).ToList();
            if (items.Count < 2 || items[0].key != "document" || (items[0].rest != "family" && items[0].rest != "project")
                || items[1].key != "release" || !int.TryParse(items[1].rest, out _))
                throw new InvalidDataException("Not a stand-in document.");
            return items[1].rest;
        }

        internal void Read(string[] lines)
        {
            Release = ReadRelease(lines);
            CategoryName = null;
            Types = new List<FamilyType>(); Params = new List<FamilyParameter>(); Elements = new List<Element>();
            foreach (var (n, key, rest) in Items(lines))
            {
                try
                {
                    string[] f = rest.Split(new[] { '|' }, key == "param" ? 10 : key == "value" ? 3 : 5).Select(x => x.Trim()).ToArray();
                    switch (key)
                    {
                        case "document": IsFamily = rest == "family"; break;
                        case "release": break;
                        case "category": CategoryName = rest; break;
                        case "type": Types.Add(new FamilyType(rest == "" ? " " : rest)); break;
                        case "param":
                            var p = new FamilyParameter
                            {
                                Id = new ElementId(int.Parse(f[0], Inv)), Name = f[1],
                                Guid = f[2] == "none" ? (Guid?)null : new Guid(f[2]),
                                PType = (ParameterType)Enum.Parse(typeof(ParameterType), f[3]),
                                Storage = (StorageType)Enum.Parse(typeof(StorageType), f[4]),
                                Group = (BuiltInParameterGroup)Enum.Parse(typeof(BuiltInParameterGroup), f[5]),
                                Instance = f[6] == "instance" ? true : f[6] == "type" ? false : throw new FormatException("instance or type"),
                                Modifiable = f[7] == "modifiable",
                                Unit = f[8] == "-" ? DisplayUnitType.DUT_UNDEFINED : (DisplayUnitType)Enum.Parse(typeof(DisplayUnitType), f[8]),
                                FormulaText = f.Length > 9 && f[9] != "" ? f[9] : null,
                            };
                            if (Params.Any(x => x.Id.Equals(p.Id) || x.Name == p.Name)) throw new FormatException("duplicate parameter");
                            Params.Add(p);
                            break;
                        case "value":
                            var t = Types.First(x => x.Name == (f[0] == "" ? " " : f[0]));
                            var q = Params.First(x => x.Name == f[1]);
                            t.Values[q.Id.IntegerValue] = ParseValue(q, f[2]);
                            break;
                        case "element":
                            Element e;
                            switch (f[1])
                            {
                                case "Family": e = new Family(); break;
                                case "FamilySymbol": e = new FamilySymbol { IsType = true }; break;
                                case "FamilyInstance": e = new FamilyInstance(); break;
                                case "Material": e = new Material(); break;
                                case "View3D": e = new View3D { IsTemplate = f.Length > 4 && f[4] == "template" }; break;
                                default: throw new FormatException("unknown element class " + f[1]);
                            }
                            e.Id = new ElementId(int.Parse(f[0], Inv)); e.Name = f[2];
                            e.CategoryName = f.Length > 3 && f[3] != "" ? f[3] : null;
                            if (e is Family fam) fam.FamilyCategory = new Category(e.CategoryName ?? "");
                            Elements.Add(e);
                            break;
                        default: throw new FormatException("unknown item '" + key + "'");
                    }
                }
                catch (Exception ex) when (!(ex is InvalidDataException))
                {
                    throw new InvalidDataException("Line " + n + " of " + PathName + ": " + ex.Message, ex);
                }
            }
            Current = Types.FirstOrDefault();
        }

        static object ParseValue(FamilyParameter p, string text)
        {
            switch (p.Storage)
            {
                case StorageType.Double:
                    return double.TryParse(text, NumberStyles.Float, Inv, out double d) ? d : UnitUtils.Parse(text, p.Unit);
                case StorageType.Integer: return int.Parse(text, Inv);
                case StorageType.ElementId: return new ElementId(int.Parse(text, Inv));
                default: return text;
            }
        }

        internal List<string> Write()
        {
            var o = new List<string> { "document: " + (IsFamily ? "family" : "project"), "release: " + Release };
            if (CategoryName != null) o.Add("category: " + CategoryName);
            o.AddRange(Types.Select(t => "type: " + t.Name.Trim()));
            foreach (var p in Params)
                o.Add(string.Join(" | ", "param: " + p.Id, p.Name, p.Guid?.ToString() ?? "none", p.PType, p.Storage, p.Group,
                    p.Instance ? "instance" : "type", p.Modifiable ? "modifiable" : "locked",
                    p.Unit == DisplayUnitType.DUT_UNDEFINED ? "-" : p.Unit.ToString(), p.FormulaText ?? ""));
            foreach (var t in Types)
                foreach (var p in Params)
                    if (t.Values.TryGetValue(p.Id.IntegerValue, out object v))
                        o.Add(string.Join(" | ", "value: " + t.Name.Trim(), p.Name, v is double d ? d.ToString("R", Inv) : v.ToString()));
            foreach (var e in Elements)
                o.Add(string.Join(" | ", "element: " + e.Id, e.GetType().Name, e.Name, e.CategoryName ?? "",
                    e is View3D v3 && v3.IsTemplate ? "template" : "").TrimEnd(' ', '|'));
            return o;
        }
    }
}

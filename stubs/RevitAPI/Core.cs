// Stand-in for the host's (Revit's) API, written for this project; not the real Autodesk API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using static Autodesk.Revit.DB.DisplayUnitType;
using ST = Autodesk.Revit.DB.StorageType;

namespace Autodesk.Revit.DB
{
    public enum StorageType { None, Integer, Double, String, ElementId }
    public enum BuiltInCategory { INVALID = -1, OST_LightingFixtures = -2001120 }
    public enum ParameterType { Invalid, Text, Integer, Number, Length, Area, Volume, Angle, URL, Material, YesNo, FamilyType }
    public enum DisplayUnitType { DUT_UNDEFINED = -2, DUT_GENERAL = 0, DUT_METERS, DUT_CENTIMETERS, DUT_MILLIMETERS, DUT_DECIMAL_FEET, DUT_DECIMAL_INCHES, DUT_SQUARE_METERS, DUT_CUBIC_METERS, DUT_DECIMAL_DEGREES }
    public enum BuiltInParameterGroup
    {
        INVALID = -1, PG_CONSTRAINTS, PG_CONSTRUCTION, PG_DATA, PG_ELECTRICAL_LIGHTING, PG_GENERAL, PG_GEOMETRY,
        PG_GRAPHICS, PG_IDENTITY_DATA, PG_LIGHT_PHOTOMETRICS, PG_MATERIALS, PG_TEXT
    }

    public class ElementId
    {
        public ElementId(int id) { IntegerValue = id; }
        public int IntegerValue { get; }
        public override string ToString() => IntegerValue.ToString(CultureInfo.InvariantCulture);
        public override bool Equals(object o) => o is ElementId e && e.IntegerValue == IntegerValue;
        public override int GetHashCode() => IntegerValue;
    }

    /// <summary>A data type by its type id; two ids with the same text are equal.</summary>
    public class ForgeTypeId
    {
        public ForgeTypeId(string typeId) { TypeId = typeId ?? ""; }
        public string TypeId { get; }
        public override string ToString() => TypeId;
        public override bool Equals(object o) => o is ForgeTypeId f && f.TypeId == TypeId;
        public override int GetHashCode() => TypeId.GetHashCode();
    }

    /// <summary>One row per data type: enum member, shared-parameter file word, type id, storage, default display unit.</summary>
    internal sealed class Spec
    {
        public ParameterType Type; public string Word, TypeId; public StorageType Storage; public DisplayUnitType Unit;
        static Spec S(ParameterType t, string id, StorageType s, DisplayUnitType u = DisplayUnitType.DUT_UNDEFINED)
            => new Spec { Type = t, Word = t.ToString().ToUpperInvariant(), TypeId = "autodesk.spec" + id, Storage = s, Unit = u };
        static readonly Spec[] All =
        {
            S(ParameterType.Text, ":spec.string-2.0.0", ST.String),
            S(ParameterType.Integer, ":spec.int64-2.0.0", ST.Integer),
            S(ParameterType.Number, ":spec.double-2.0.0", ST.Double, DUT_GENERAL),
            S(ParameterType.Length, ".aec:length-2.0.0", ST.Double, DUT_MILLIMETERS),
            S(ParameterType.Area, ".aec:area-2.0.0", ST.Double, DUT_SQUARE_METERS),
            S(ParameterType.Volume, ".aec:volume-2.0.0", ST.Double, DUT_CUBIC_METERS),
            S(ParameterType.Angle, ".aec:angle-2.0.0", ST.Double, DUT_DECIMAL_DEGREES),
            S(ParameterType.URL, ".string:url-2.0.0", ST.String),
            S(ParameterType.Material, ".reference:material-2.0.0", ST.ElementId),
            S(ParameterType.YesNo, ":spec.bool-1.0.0", ST.Integer),
            S(ParameterType.FamilyType, ".reference:familytype-1.0.0", ST.ElementId),
        };
        public static Spec Of(ParameterType t) => All.FirstOrDefault(s => s.Type == t) ?? throw new ArgumentException("Unsupported parameter type " + t);
        public static Spec OfWord(string w) => All.FirstOrDefault(s => s.Word == w || s.TypeId == w);
    }

    public static class UnitUtils
    {
        // factor: display units per internal unit (feet, square feet, cubic feet, radians)
        static readonly Dictionary<DisplayUnitType, (double f, string[] sym)> units = new Dictionary<DisplayUnitType, (double, string[])>
        {
            [DUT_GENERAL] = (1, new string[0]),
            [DUT_MILLIMETERS] = (304.8, new[] { "mm" }),
            [DUT_CENTIMETERS] = (30.48, new[] { "cm" }),
            [DUT_METERS] = (0.3048, new[] { "m" }),
            [DUT_DECIMAL_FEET] = (1, new[] { "ft", "'" }),
            [DUT_DECIMAL_INCHES] = (12, new[] { "in", "\"" }),
            [DUT_SQUARE_METERS] = (0.09290304, new[] { "m²", "m2" }),
            [DUT_CUBIC_METERS] = (0.028316846592, new[] { "m³", "m3" }),
            [DUT_DECIMAL_DEGREES] = (180 / Math.PI, new[] { "°", "deg" }),
        };

        static double Factor(DisplayUnitType u) =>
            units.TryGetValue(u, out var x) ? x.f : throw new ArgumentException("The display unit " + u + " is not valid here.");

        public static double ConvertFromInternalUnits(double value, DisplayUnitType displayUnit) => value * Factor(displayUnit);
        /// <summary>
        /// In Revit ConvertToInternalUnits is public; this stub keeps it internal, so add-in code
        /// cannot call it.
        /// </summary>
        internal static double ConvertToInternalUnits(double value, DisplayUnitType displayUnit) => value / Factor(displayUnit);

        static bool IsLength(DisplayUnitType u) => u >= DUT_METERS && u <= DUT_DECIMAL_INCHES;

        /// <summary>Parses "300", "300 mm", "0.3m", "1'": a bare number is in the display unit.</summary>
        internal static double Parse(string text, DisplayUnitType displayUnit)
        {
            var m = Regex.Match((text ?? "").Trim(), @"^([-+]?[0-9]*[.,]?[0-9]+(?:[eE][-+]?[0-9]+)?)\s*(\S*)$");
            if (!m.Success) throw new ArgumentException("The value \"" + text + "\" is not a valid number.");
            string num = m.Groups[1].Value;
            if (!double.TryParse(num, NumberStyles.Float, CultureInfo.CurrentCulture, out double v))
                v = double.Parse(num.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
            var unit = displayUnit;
            if (m.Groups[2].Value != "")
            {
                unit = units.FirstOrDefault(p => p.Value.sym.Contains(m.Groups[2].Value)).Key;
                bool same = unit == displayUnit || (IsLength(unit) && IsLength(displayUnit));
                if (!units[unit].sym.Contains(m.Groups[2].Value) || !same)
                    throw new ArgumentException("The unit \"" + m.Groups[2].Value + "\" does not fit this parameter.");
            }
            return ConvertToInternalUnits(v, unit);
        }
    }

    public class Category
    {
        internal Category(string name)
        {
            Name = name;
            // Only "Lighting Fixtures" gets a built-in id here and every other name gets -1,
            // whereas each Revit category carries its own id.
            Id = new ElementId((int)(name == "Lighting Fixtures" ? BuiltInCategory.OST_LightingFixtures : BuiltInCategory.INVALID));
        }
        public string Name { get; }
        public ElementId Id { get; }
    }

    public class Element
    {
        internal string CategoryName;
        internal bool IsType;
        public ElementId Id { get; internal set; }
        public virtual string Name { get; internal set; }
    }
    public class Family : Element { public Category FamilyCategory { get; internal set; } }
    public class FamilySymbol : Element { }
    public class FamilyInstance : Element { }
    public class Material : Element { }
    public class View3D : Element { public bool IsTemplate { get; internal set; } }

    public abstract class ElementFilter { internal abstract bool Passes(Element e); }
    public class ElementIsElementTypeFilter : ElementFilter
    {
        readonly bool inverted;
        public ElementIsElementTypeFilter(bool inverted) { this.inverted = inverted; }
        internal override bool Passes(Element e) => e.IsType != inverted;
    }
    public class LogicalOrFilter : ElementFilter
    {
        readonly ElementFilter a, b;
        public LogicalOrFilter(ElementFilter filter1, ElementFilter filter2) { a = filter1; b = filter2; }
        internal override bool Passes(Element e) => a.Passes(e) || b.Passes(e);
    }

    public class FilteredElementCollector : IEnumerable<Element>
    {
        readonly Document doc;
        readonly List<Func<Element, bool>> filters = new List<Func<Element, bool>>();
        public FilteredElementCollector(Document document) { doc = document; }
        public FilteredElementCollector OfClass(Type type) { filters.Add(e => type.IsInstanceOfType(e)); return this; }
        public FilteredElementCollector OfCategory(BuiltInCategory category)
        {
            filters.Add(e => e.CategoryName != null && new Category(e.CategoryName).Id.IntegerValue == (int)category);
            return this;
        }
        public FilteredElementCollector WherePasses(ElementFilter filter) { filters.Add(filter.Passes); return this; }
        public IEnumerator<Element> GetEnumerator()
        {
            if (filters.Count == 0)
                throw new InvalidOperationException("The collector has no filter applied.");
            return doc.Elements.Where(e => filters.All(f => f(e))).ToList().GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// Revit's ElementSet and CategorySet are collections with members such as Insert and Size;
    /// these stubs have no members at all.
    /// </summary>
    public class ElementSet { }
    public class CategorySet { }

    public enum TransactionStatus { Uninitialized, Started, RolledBack, Committed }

    public class Transaction : IDisposable
    {
        readonly Document doc;
        string name;
        List<string> snapshot;
        TransactionStatus status = TransactionStatus.Uninitialized;
        public Transaction(Document document) { doc = document; }
        public Transaction(Document document, string name) : this(document) { this.name = name; }
        public TransactionStatus GetStatus() => status;
        public TransactionStatus Start() => Start(name);
        public TransactionStatus Start(string transactionName)
        {
            if (string.IsNullOrEmpty(transactionName)) throw new InvalidOperationException("The transaction has no name.");
            if (status == TransactionStatus.Started) throw new InvalidOperationException("The transaction has already been started.");
            if (doc.OpenTransaction != null) throw new InvalidOperationException("Another transaction is already open in the document.");
            name = transactionName;
            snapshot = doc.Write();
            doc.OpenTransaction = this;
            return status = TransactionStatus.Started;
        }
        public TransactionStatus Commit()
        {
            End();
            return status = TransactionStatus.Committed;
        }
        public TransactionStatus RollBack()
        {
            End();
            string current = doc.Current?.Name;
            doc.Read(snapshot.ToArray());
            doc.Current = doc.Types.FirstOrDefault(t => t.Name == current) ?? doc.Current;
            return status = TransactionStatus.RolledBack;
        }
        void End()
        {
            if (status != TransactionStatus.Started) throw new InvalidOperationException("The transaction has not been started.");
            doc.OpenTransaction = null;
        }
        public void Dispose() { if (status == TransactionStatus.Started) RollBack(); }
    }

    public class BasicFileInfo
    {
        BasicFileInfo() { }
        /// <summary>The release the file was saved in, e.g. "2024".</summary>
        public string Format { get; private set; }
        public bool IsSavedInLaterVersion { get; private set; }
        public static BasicFileInfo Extract(string file)
        {
            string release;
            try { release = Document.ReadRelease(System.IO.File.ReadAllLines(file)); }
            catch (Exception) { throw new Exception("Failed to extract basic file information."); }
            var running = ApplicationServices.Application.Running?.VersionNumber ?? release;
            return new BasicFileInfo { Format = release, IsSavedInLaterVersion = int.Parse(release) > int.Parse(running) };
        }
    }
}

// Stand-in for the host's (Revit's) API, written for this project; not the real Autodesk API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public abstract class Definition
    {
        public abstract string Name { get; }
        public abstract ParameterType ParameterType { get; }
        public abstract BuiltInParameterGroup ParameterGroup { get; }
        public ForgeTypeId GetDataType() => new ForgeTypeId(Spec.Of(ParameterType).TypeId);
    }

    public class InternalDefinition : Definition
    {
        readonly FamilyParameter p;
        internal InternalDefinition(FamilyParameter parameter) { p = parameter; }
        public override string Name => p.Name;
        public override ParameterType ParameterType => p.PType;
        public override BuiltInParameterGroup ParameterGroup => p.Group;
    }

    public class FamilyParameter
    {
        internal string Name, FormulaText;
        internal Guid? Guid;
        internal ParameterType PType;
        internal StorageType Storage;
        internal BuiltInParameterGroup Group;
        internal bool Instance, Modifiable;
        internal DisplayUnitType Unit;

        public ElementId Id { get; internal set; }
        public Definition Definition => new InternalDefinition(this);
        public bool IsShared => Guid.HasValue;
        public Guid GUID => Guid ?? throw new InvalidOperationException("The parameter " + Name + " is not a shared parameter.");
        public StorageType StorageType => Storage;
        public bool IsInstance => Instance;
        public string Formula => FormulaText;
        public bool IsDeterminedByFormula => FormulaText != null;
        public bool UserModifiable => Modifiable;
        public DisplayUnitType DisplayUnitType => Unit;
    }

    public class FamilyType
    {
        internal readonly Dictionary<int, object> Values = new Dictionary<int, object>();
        internal FamilyType(string name) { Name = name; }
        public string Name { get; }

        object Get(FamilyParameter p, StorageType s) => p.Storage == s && Values.TryGetValue(p.Id.IntegerValue, out object v) ? v : null;
        public double? AsDouble(FamilyParameter familyParameter) => (double?)Get(familyParameter, StorageType.Double);
        public int? AsInteger(FamilyParameter familyParameter) => (int?)Get(familyParameter, StorageType.Integer);
        public string AsString(FamilyParameter familyParameter) => (string)Get(familyParameter, StorageType.String);
        public ElementId AsElementId(FamilyParameter familyParameter) => (ElementId)Get(familyParameter, StorageType.ElementId);

        /// <summary>The value as shown to the user: doubles in the parameter's display unit, rounded, without a unit symbol.</summary>
        public string AsValueString(FamilyParameter familyParameter)
        {
            if (!Values.TryGetValue(familyParameter.Id.IntegerValue, out object v)) return null;
            if (v is double d) return Math.Round(UnitUtils.ConvertFromInternalUnits(d, familyParameter.Unit), 6).ToString(CultureInfo.CurrentCulture);
            return v.ToString();
        }
    }

    public class FamilyParameterSet : IEnumerable
    {
        readonly List<FamilyParameter> items;
        internal FamilyParameterSet(List<FamilyParameter> list) { items = list.ToList(); }
        public FamilyParameterSetIterator ForwardIterator() => new FamilyParameterSetIterator(items);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class FamilyParameterSetIterator : IEnumerator
    {
        readonly IList items; int i = -1;
        internal FamilyParameterSetIterator(IList list) { items = list; }
        public object Current => items[i];
        public bool MoveNext() => ++i < items.Count || (i = items.Count) < 0;
        public void Reset() { i = -1; }
    }

    public class FamilyTypeSet : IEnumerable
    {
        readonly List<FamilyType> items;
        internal FamilyTypeSet(List<FamilyType> list) { items = list.ToList(); }
        public FamilyTypeSetIterator ForwardIterator() => new FamilyTypeSetIterator(items);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class FamilyTypeSetIterator : IEnumerator
    {
        readonly IList items; int i = -1;
        internal FamilyTypeSetIterator(IList list) { items = list; }
        public object Current => items[i];
        public bool MoveNext() => ++i < items.Count || (i = items.Count) < 0;
        public void Reset() { i = -1; }
    }

    /// <summary>A view on a family document; each Document.FamilyManager call gives a fresh one.</summary>
    public class FamilyManager : IDisposable
    {
        Document d;
        internal FamilyManager(Document document) { d = document; }
        Document Doc => d ?? throw new ObjectDisposedException(nameof(FamilyManager));
        public void Dispose() { d = null; }

        public FamilyTypeSet Types => new FamilyTypeSet(Doc.Types);
        public FamilyParameterSet Parameters => new FamilyParameterSet(Doc.Params);
        public IList<FamilyParameter> GetParameters() => Doc.Params.ToList();

        public FamilyType CurrentType
        {
            get => Doc.Current;
            set
            {
                if (value == null || !Doc.Types.Contains(value)) throw new ArgumentException("The type does not belong to this family.");
                Doc.RequireTransaction();
                Doc.Current = value;
            }
        }

        FamilyParameter Check(FamilyParameter p, StorageType s)
        {
            if (p == null || !Doc.Params.Contains(p)) throw new ArgumentException("The parameter does not belong to this family.");
            if (p.Storage != s) throw new ArgumentException("The storage type of " + p.Name + " is " + p.Storage + ", not " + s + ".");
            if (p.FormulaText != null) throw new InvalidOperationException("The parameter " + p.Name + " is determined by a formula.");
            if (Doc.Current == null) throw new InvalidOperationException("The family has no current type.");
            Doc.RequireTransaction();
            return p;
        }

        void Put(FamilyParameter p, object v) => Doc.Current.Values[p.Id.IntegerValue] = v;

        public void Set(FamilyParameter familyParameter, double value) => Put(Check(familyParameter, StorageType.Double), value);
        public void Set(FamilyParameter familyParameter, string value) => Put(Check(familyParameter, StorageType.String), value ?? "");
        public void Set(FamilyParameter familyParameter, ElementId value) => Put(Check(familyParameter, StorageType.ElementId), value);
        public void Set(FamilyParameter familyParameter, int value)
        {
            Check(familyParameter, StorageType.Integer);
            if (familyParameter.PType == ParameterType.YesNo && value != 0 && value != 1)
                throw new ArgumentException("A Yes/No parameter takes 0 or 1.");
            Put(familyParameter, value);
        }

        /// <summary>Parses text such as "300", "300 mm" or "0.3 m"; a bare number is in the parameter's display unit.</summary>
        public void SetValueString(FamilyParameter familyParameter, string value)
            => Put(Check(familyParameter, StorageType.Double), UnitUtils.Parse(value, familyParameter.Unit));

        /// <summary>
        /// Any non-empty text is stored as the formula without being parsed or checked against the
        /// parameter's type. Revit throws ArgumentException for a formula it cannot evaluate.
        /// </summary>
        public void SetFormula(FamilyParameter familyParameter, string formula)
        {
            if (familyParameter == null || !Doc.Params.Contains(familyParameter)) throw new ArgumentException("The parameter does not belong to this family.");
            Doc.RequireTransaction();
            familyParameter.FormulaText = string.IsNullOrEmpty(formula) ? null : formula;
        }

        /// <summary>Adds a shared parameter from a shared-parameter file definition, with a new positive id.</summary>
        public FamilyParameter AddParameter(ExternalDefinition familyDefinition, BuiltInParameterGroup parameterGroup, bool isInstance)
        {
            if (familyDefinition == null) throw new ArgumentNullException(nameof(familyDefinition));
            if (Doc.Params.Any(x => x.Name == familyDefinition.Name || x.Guid == familyDefinition.GUID))
                throw new ArgumentException("A parameter named " + familyDefinition.Name + " or with the same GUID is already in the family.");
            Doc.RequireTransaction();
            var spec = Spec.Of(familyDefinition.ParameterType);
            var p = new FamilyParameter
            {
                Id = new ElementId(Math.Max(0, Doc.Params.Select(x => x.Id.IntegerValue).Concat(Doc.Elements.Select(e => e.Id.IntegerValue))
                    .DefaultIfEmpty(0).Max()) + 1),
                Name = familyDefinition.Name, Guid = familyDefinition.GUID, PType = spec.Type, Storage = spec.Storage,
                Group = parameterGroup, Instance = isInstance, Modifiable = familyDefinition.UserModifiable, Unit = spec.Unit,
            };
            Doc.Params.Add(p);
            return p;
        }
    }
}

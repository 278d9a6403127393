/*
 * Plain data holder for one existing parameter's details: identity, formula state, owning family
 * and type, storage type and group.
 */
using Autodesk.Revit.DB;

public class ExistingParam
{
    public string GUID { get; set; }
    public string Name { get; set; }
    public string ParamFormula { get; set; }
    public bool Modifiable { get; set; }
    public bool DeterminedByFormula { get; set; }
    public string FamilyName { get; set; }
    public string FamilyType { get; set; }
    public string ParameterType { get; set; }
    public BuiltInParameterGroup ParamGroup { get; set; }
}

using Autodesk.Revit.DB;

/// <summary>
/// Plain record of one parameter found in a family, with its value and binding; it holds no logic.
/// </summary>
public class ExistingSharedParam
{
    public string GUID { get; set; }
    public string Name { get; set; }
    public ElementId ElemID { get; set; }
    public ParameterType DataType { get; set; }
    public bool Modifiable { get; set; }
    public ElementId CatGroup { get; set; }
    public string FamilyName { get; set; }
    public BuiltInParameterGroup ParamGroup { get; set; }
    public string ParamValue { get; set; }
    public string ParamFormula { get; set; }
    public string ParamBinding { get; set; }
}

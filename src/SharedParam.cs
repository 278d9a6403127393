using Autodesk.Revit.DB;

/// <summary>
/// Plain record of one definition read from a shared-parameter file; it holds no logic.
/// </summary>
public class SharedParam
{
    public string Name { get; set; }
    public string GUID { get; set; }
    public ForgeTypeId DataType { get; set; }
    public bool Modifiable { get; set; }
    public BuiltInParameterGroup ParamGroup { get; set; }
}

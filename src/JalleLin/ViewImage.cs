using System.Reflection;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JalleLin
{
    /// <summary>
    /// The About button: names the add-in, its maker and the assembly's version.
    /// </summary>
    [Transaction(TransactionMode.ReadOnly)]
    public class ViewImage : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            TaskDialog d = new TaskDialog("About");
            d.MainInstruction = "Add Shared Parameters";
            d.MainContent = "Brightline Studio\nVersion " + Assembly.GetExecutingAssembly().GetName().Version;
            d.Show();
            return Result.Succeeded;
        }
    }
}

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JalleLin
{
    /// <summary>
    /// Named by APP for its buttons: they stay available with or without an open document.
    /// </summary>
    public class ZeroDocState : IExternalCommandAvailability
    {
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }
    }
}

/*
 * Read-only command that sends Ctrl+F4 as keystrokes from a thread-pool thread, so Execute returns
 * without waiting for the keys to be delivered.
 */
using System;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using System.Threading;
using Autodesk.Revit.UI.Events;


namespace JalleLin
{
    [Transaction(TransactionMode.ReadOnly)]
    [Regeneration(RegenerationOption.Manual)]

    class CmdCloseDocument : IExternalCommand
    {
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            Document doc = commandData.Application.ActiveUIDocument.Document;
            //Close revit document
            ThreadPool.QueueUserWorkItem(CloseDocProc);
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        public static void CloseDocProc(object stateInfo)
        {
            try
            {
                // SendWait sends Ctrl+F4 to the focused window and waits until it has been
                // processed.
                SendKeys.SendWait("^{F4}");
            }
            catch (Exception ex)
            {
                // Errors are shown from the pool thread, because nothing waits on it.
                MessageBox.Show(ex.Message);
            }
        }

    }
}

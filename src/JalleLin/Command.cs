/*
 * Entry command for the Add Shared Parameters button: it accepts only Revit 2022, 2023 and 2024,
 * opens and activates a template shipped with the add-in for that release, then shows
 * AddSharedParametersForm modally. The template path is rebuilt from the first three segments of
 * the add-in's Resources path plus a fixed ApplicationPlugins bundle path. A missing template or
 * an unsupported release ends with Result.Failed before the form appears, and any exception's
 * message is handed back through message.
 */
using System;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using Autodesk.Revit.DB.Analysis;
using System.Windows.Forms;
using Autodesk.Revit.UI.Selection;

namespace JalleLin
{
    [Transaction(TransactionMode.Manual)]
    public class Command : IExternalCommand
    {
        public static Autodesk.Revit.ApplicationServices.Application revitApplication;
        // Questa è la proprietà pubblica ProductVersion
        public string ProductVersion
        {
            // This is empty until Execute has run.
            get { return version; }
        }

        public string version = "";
        public Command()
        {
        }

        public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            Result res;


            // VersionNumber is the release year as text, and it is compared below by exact string
            // match.
            version = commandData.Application.Application.VersionNumber;
            
            try
            {
                // Any other release gets a dialog and Result.Failed before anything is opened.
                if (version != "2022" && version != "2023" && version != "2024")                
                {
                    TaskDialog d = new TaskDialog("Unsupported Version.");
                    d.MainInstruction = "This application is not supported in Revit " + version;
                    d.Show();

                    return Result.Failed;
                }


                System.IO.FileInfo fileInfo_ = new System.IO.FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);

                string projectPath = Path.Combine(fileInfo_.Directory.Parent.FullName + @"\Resources\");

                // sN splits the Resources path on backslashes, and the template path keeps
                // segments 0 to 2. Example: C:\A\B\C\D\Resources\ gives
                // C:\A\B\ApplicationPlugins\JalleLin_22+.bundle\....
                string[] sN = projectPath.Split('\\');

                // All three releases use the same bundle folder, each with its own template file
                // name.
                if (version == "2022")
                {
                    string path = sN[0] + @"\" + sN[1] + @"\" + sN[2] + @"\ApplicationPlugins\JalleLin_22+.bundle\Contents\Resources\DefaultGBRENU_22.rte";
                    if (File.Exists(path))
                    {
                        // The template is opened in this session as the active document; the
                        // form then works on it.
                        commandData.Application.OpenAndActivateDocument(path);
                    }
                    else
                    {
                        // A missing template stops the command with Result.Failed, and the form is
                        // not shown.
                        string mssage = "The default template: \n" + path + "\nis missing!";
                        MessageBox.Show(mssage, "Add Shared Parameters", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        res = Result.Failed;
                        return res;
                    }
                }

                if (version == "2023")
                {
                    string path = sN[0] + @"\" + sN[1] + @"\" + sN[2] + @"\ApplicationPlugins\JalleLin_22+.bundle\Contents\Resources\DefaultGBRENU_23.rte";
                    if (File.Exists(path))
                    {
                        commandData.Application.OpenAndActivateDocument(path);
                    }
                    else
                    {
                        string mssage = "The default template: \n" + path + "\nis missing!";
                        MessageBox.Show(mssage, "Add Shared Parameters", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        res = Result.Failed;
                        return res;
                    }
                }

                if (version == "2024")
                {
                    string path = sN[0] + @"\" + sN[1] + @"\" + sN[2] + @"\ApplicationPlugins\JalleLin_22+.bundle\Contents\Resources\Default_I_ENU_24.rte";
 
                    if (File.Exists(path))
                    {
                        commandData.Application.OpenAndActivateDocument(path);
                    }
                    else
                    {
                        string mssage = "The default template: \n" + path + "\nis missing!";
                        MessageBox.Show(mssage, "Add Shared Parameters", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        res = Result.Failed;
                        return res;
                    }
                }

                // The form receives commandData and runs modally; Succeeded is returned whatever
                // the dialog result, and using disposes the form after it closes.
                using (AddSharedParametersForm rp = new AddSharedParametersForm(commandData))
                {
                    rp.ShowDialog();
                    res = Result.Succeeded;
                }
            }
            catch (Exception exception)
            {
                // The exception text goes back through message so Revit can report it with the
                // failure.
                message = exception.Message;
                res = Result.Failed;
            }
            return res;
        }

    }
}

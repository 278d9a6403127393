/*
 * Revit application entry point that adds this add-in's buttons to a ribbon tab at startup,
 * reusing an existing Tools panel on that tab when one is found. PbtnCreation adds the push button
 * that runs Command, and IbtnCreation adds the About button that runs ViewImage. Both bind their
 * command and availability classes by full type name and load a large icon from the Resources
 * folder. Shutdown does nothing.
 */
using System;
using Autodesk.Revit.UI;
using System.Reflection;
using System.Windows.Media.Imaging;
using System.IO;

namespace JalleLin
{
    public class APP : IExternalApplication
    {
        /// <summary>
        /// The loop looks for a Tools panel on the tab; if the lookup throws, the catch treats the
        /// tab as missing and creates it.
        /// </summary>
        public Result OnStartup(UIControlledApplication application)
        {
            String tabName = "Brightline Studio";
            RibbonPanel RSPPanel = null;
            try
            {
                foreach (RibbonPanel panel in application.GetRibbonPanels(tabName))
                {
                    if (panel.Name == "Tools")
                    {
                        RSPPanel = panel;
                        // A separator divides the existing Tools buttons from the one added here.
                        RSPPanel.AddSeparator();
                        break;
                    }
                }
            }
            catch
            {
                application.CreateRibbonTab(tabName);
            }
            // With no Tools panel, both the Tools and Information panels are created; an existing
            // Tools panel only receives the Add button, without About.
            if (RSPPanel == null) 
            {
                PbtnCreation(application.CreateRibbonPanel(tabName, "Tools"));
                IbtnCreation(application.CreateRibbonPanel(tabName, "Information"));

            }
            else PbtnCreation(RSPPanel);
            return Result.Succeeded;
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }

        public void PbtnCreation(RibbonPanel RSPPanel)
        {
            string TabTripoloAssembly = Assembly.GetExecutingAssembly().Location;
            // The command class is bound by its full type name through the assembly path, so
            // renaming or moving JalleLin.Command breaks the button.
            PushButtonData btnData = new PushButtonData("ASP_Push", " Add Shared Parameters", TabTripoloAssembly, "JalleLin.Command");
            // Revit resolves this availability class by name, so the string must match a class in
            // this assembly.
            btnData.AvailabilityClassName = "JalleLin.ZeroDocState";
            PushButton btn_R = RSPPanel.AddItem(btnData) as PushButton;
            btn_R.ToolTip = "Add Shared Parameters to multiple families";

            FileInfo assemblyFile = new FileInfo(Assembly.GetExecutingAssembly().Location);
            // The icon is loaded from the Resources folder beside the assembly directory's parent.
            string pngPath = Path.Combine(assemblyFile.Directory.Parent.FullName + @"\Resources\LogoIN.png");
            Uri pngUri = new Uri(pngPath);
            BitmapImage pngBitmap = new BitmapImage(pngUri);
            btn_R.LargeImage = pngBitmap;
        }

        public void IbtnCreation(RibbonPanel RSPPanel)
        {
            string TabTripoloAssembly = Assembly.GetExecutingAssembly().Location;
            // The About button runs JalleLin.ViewImage and uses the same availability class.
            PushButtonData btnData = new PushButtonData("Info_Push", " About ", TabTripoloAssembly, "JalleLin.ViewImage");
            btnData.AvailabilityClassName = "JalleLin.ZeroDocState";
            PushButton btn_I = RSPPanel.AddItem(btnData) as PushButton;
            btn_I.ToolTip = "Information";

            FileInfo assemblyFile = new FileInfo(Assembly.GetExecutingAssembly().Location);
            string pngPath = Path.Combine(assemblyFile.Directory.Parent.FullName + @"\Resources\PuntoInt.png");
            Uri pngUri = new Uri(pngPath);
            BitmapImage pngBitmap = new BitmapImage(pngUri);
            btn_I.LargeImage = pngBitmap;
        }
    }
}

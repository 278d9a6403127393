// Stand-in for the host's (Revit's) API, written for this project; not the real Autodesk API.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Manual, ReadOnly }
    public enum RegenerationOption { Manual }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { Mode = mode; }
        public TransactionMode Mode { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RegenerationAttribute : Attribute
    {
        public RegenerationAttribute(RegenerationOption option) { Option = option; }
        public RegenerationOption Option { get; }
    }
}

namespace Autodesk.Revit.UI
{
    public enum Result { Succeeded, Failed, Cancelled }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommandAvailability
    {
        bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories);
    }

    public class ExternalCommandData
    {
        /// <summary>Host side: the data handed to a command.</summary>
        public ExternalCommandData(UIApplication application) { Application = application; }
        public UIApplication Application { get; }
    }

    public class UIApplication
    {
        /// <summary>Host side: the UI session around an application.</summary>
        public UIApplication(Autodesk.Revit.ApplicationServices.Application application) { Application = application; }
        public Autodesk.Revit.ApplicationServices.Application Application { get; }
        public UIDocument ActiveUIDocument => Application.Active == null ? null : new UIDocument(Application.Active);

        /// <summary>Host side: opens the file (or takes it if open) and makes it the active document.</summary>
        public UIDocument OpenAndActivateDocument(string fileName)
        {
            Application.Active = Application.OpenDocumentFile(fileName);
            return ActiveUIDocument;
        }
    }

    public class UIDocument
    {
        internal UIDocument(Document document) { Document = document; }
        public Document Document { get; }
    }

    public enum TaskDialogResult { Close }

    /// <summary>Shown as a message box: title, main instruction and content.</summary>
    public class TaskDialog
    {
        public TaskDialog(string title) { Title = title; }
        public string Title { get; }
        public string MainInstruction { get; set; }
        public string MainContent { get; set; }
        public TaskDialogResult Show()
        {
            string text = string.Join("\n\n", new[] { MainInstruction, MainContent }.Where(s => !string.IsNullOrEmpty(s)));
            System.Windows.Forms.MessageBox.Show(text, Title);
            return TaskDialogResult.Close;
        }
        public static TaskDialogResult Show(string title, string mainInstruction)
            => new TaskDialog(title) { MainInstruction = mainInstruction }.Show();
    }

    public class UIControlledApplication
    {
        readonly Dictionary<string, List<RibbonPanel>> tabs = new Dictionary<string, List<RibbonPanel>>();

        /// <summary>Host side: the application as seen at start-up.</summary>
        public UIControlledApplication() { }

        public void CreateRibbonTab(string tabName)
        {
            if (string.IsNullOrEmpty(tabName) || tabs.ContainsKey(tabName)) throw new ArgumentException("The tab " + tabName + " already exists or has no name.");
            tabs[tabName] = new List<RibbonPanel>();
        }

        public List<RibbonPanel> GetRibbonPanels(string tabName)
            => tabs.TryGetValue(tabName ?? "", out var p) ? p.ToList() : throw new ArgumentException("The tab " + tabName + " does not exist.");

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            // No check for a panel of the same name already in the tab, so a second panel with
            // that name is simply added. Revit rejects a panel name that is already used in the
            // tab.
            var panels = tabs.TryGetValue(tabName ?? "", out var p) ? p : throw new ArgumentException("The tab " + tabName + " does not exist.");
            var panel = new RibbonPanel(panelName);
            panels.Add(panel);
            return panel;
        }
    }

    public class RibbonPanel
    {
        readonly List<RibbonItem> items = new List<RibbonItem>();
        internal RibbonPanel(string name) { Name = name; }
        public string Name { get; }
        public IList<RibbonItem> GetItems() => items.ToList();
        /// <summary>
        /// Does nothing in this stub: GetItems shows no separator. Revit places a separator line
        /// between the items on the panel.
        /// </summary>
        public void AddSeparator() { }
        public RibbonItem AddItem(RibbonItemData itemData)
        {
            // Only push-button data is accepted; anything else fails this cast with
            // InvalidCastException. Revit also builds other item kinds from their RibbonItemData,
            // such as pulldown and split buttons.
            var item = new PushButton((PushButtonData)itemData);
            items.Add(item);
            return item;
        }
    }

    public abstract class RibbonItemData
    {
        internal RibbonItemData(string name, string text) { Name = name; Text = text; }
        public string Name { get; }
        public string Text { get; set; }
    }

    public class PushButtonData : RibbonItemData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text)
        {
            AssemblyName = assemblyName; ClassName = className;
        }
        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
        public string AvailabilityClassName { get; set; }
    }

    public abstract class RibbonItem
    {
        internal RibbonItem(string name, string text) { Name = name; ItemText = text; }
        public string Name { get; }
        public string ItemText { get; set; }
        public string ToolTip { get; set; }
    }

    public class PushButton : RibbonItem
    {
        internal PushButton(PushButtonData d) : base(d.Name, d.Text)
        {
            AssemblyName = d.AssemblyName; ClassName = d.ClassName; AvailabilityClassName = d.AvailabilityClassName;
        }
        public string AssemblyName { get; }
        public string ClassName { get; }
        /// <summary>
        /// Only copied from the data; nothing here ever loads this class or calls
        /// IsCommandAvailable. In Revit the named class decides whether the button is enabled.
        /// </summary>
        public string AvailabilityClassName { get; }
        public System.Windows.Media.ImageSource LargeImage { get; set; }
    }
}

// The add-in imports these namespaces without using any of their types; each holds one internal marker type.
namespace Autodesk.Revit.UI.Selection { internal static class NamespaceMarker { } }
namespace Autodesk.Revit.UI.Events { internal static class NamespaceMarker { } }
namespace Autodesk.Revit.DB.Structure { internal static class NamespaceMarker { } }
namespace Autodesk.Revit.DB.Analysis { internal static class NamespaceMarker { } }
namespace Autodesk.Revit.DB.Visual { internal static class NamespaceMarker { } }
namespace Autodesk.Revit.DB.ExtensibleStorage { internal static class NamespaceMarker { } }

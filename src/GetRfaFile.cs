/*
 * Lets the user pick Revit family files, opens each into the Revit application, and fills the
 * calling window's grids and label from them. SelectFamilyFiles runs its own dialog loop for the
 * Add window and tracks the parameter groups found in any file (anyGroup) and in every file
 * (everyGroup, narrowed through the per-file temp list). The two BrowseRfaFiles overloads share
 * OpenFamilyFiles, which fills docRfa and nameRfa, and then build their window's grid from those
 * lists. Each picker stores the folder it last used in Resources\rfaPath.txt and writes the chosen
 * path into FileNameRef. Documents opened here stay in docRfa until the next pick clears the list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.ApplicationServices;
using JalleLin;

internal class GetRfaFile
{
    /// <summary>
    /// Path of the last family handled; it is set once per opened file, so after a multi-file pick
    /// it holds the last one.
    /// </summary>
    public string nomeFileRfa = "";
    /// <summary>
    /// Number of files chosen in the dialog, including any that are later refused or fail to open.
    /// </summary>
    public int numFileRfa;
    /// <summary>
    /// Opened family documents in pick order; nothing here closes them, and they are replaced only
    /// when the next pick clears the list.
    /// </summary>
    public List<Document> docRfa = new List<Document>();
    /// <summary>
    /// Full paths of the picked families; OpenFamilyFiles adds a path only after its document
    /// opened, which keeps it index-aligned with docRfa.
    /// </summary>
    public List<string> nameRfa = new List<string>();
    /// <summary>
    /// Groups of the shared parameters seen in at least one picked file; only SelectFamilyFiles
    /// fills it.
    /// </summary>
    public List<string> anyGroup = new List<string>();
    /// <summary>
    /// Groups present in every file processed so far: seeded from the first file, then narrowed
    /// after each later file.
    /// </summary>
    public List<string> everyGroup = new List<string>();
    /// <summary>
    /// Scratch list of the current file's groups, emptied at the end of each file's pass.
    /// </summary>
    public List<string> temp = new List<string>();
    public List<SharedParam> sharedParam = new List<SharedParam>();

    Autodesk.Revit.ApplicationServices.Application application;
    Document doc;
    DefinitionFile fileST;

    /// <summary>
    /// DefinitionFile() and DefinitionFile(value) act as the getter and setter of fileST.
    /// </summary>
    public DefinitionFile DefinitionFile()
    {
        return fileST;
    }

    public void DefinitionFile(DefinitionFile value)
    {
        fileST = value;
    }

    /// <summary>
    /// Add window picker: opens each chosen family, accepts a file only if it carries both checked
    /// GUIDs, and fills familyListGrid with the chosen names; it returns "false" on every path.
    /// </summary>
    internal string SelectFamilyFiles(Document doc, AddSharedParametersForm f)
    {
        // Counts files taken from the dialog; it is incremented before each file is tried, so
        // refused files are counted too.
        f.contFamilyList = 0;

        string rfaPath = null;
        FileInfo f1 = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
        // Path.Combine with a single argument returns it unchanged; the folder is the parent of
        // the assembly directory plus \Resources\.
        string projectPath = Path.Combine(f1.Directory.Parent.FullName + @"\Resources\");
        string file = projectPath + @"rfaPath.txt";

        // Only the first line of rfaPath.txt is read; when the file is absent, rfaPath stays null
        // and the dialog opens in its default folder.
        if (System.IO.File.Exists(file))
        {
            StreamReader sr = new StreamReader(file);
            rfaPath = sr.ReadLine();
            sr.Close();
        }

        string _nameParam = "";
        string _guidParam = "";
        string _dataTypeParam = "";
        string _parameterTypeParam = "";
        string _idParam = "";
        string _BuiltInParameterGroup = "";
        this.doc = doc;
        this.application = doc.Application;
        // lg is only ever set to "false", so that is the value returned on every path.
        string lg = "false";

        // These are cleared before the dialog, so cancelling also leaves both lists empty.
        docRfa.Clear();
        nameRfa.Clear();

        using (System.Windows.Forms.OpenFileDialog dlg = new OpenFileDialog())
        {
            dlg.Multiselect = true;
            dlg.InitialDirectory = rfaPath;
            dlg.Title = "Browse for Revit Family file(s)";
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            dlg.DefaultExt = "rfa";
            dlg.Filter = "Shared Parameter File (*.rfa)|*.rfa|All files (*.*)|*.*";
            dlg.FilterIndex = 1;
            dlg.RestoreDirectory = true;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string[] fileNames = dlg.FileNames;

                numFileRfa = fileNames.Length;

                // The group lists are reset only when files were chosen.
                anyGroup.Clear();
                everyGroup.Clear();

                // v is the 1-based position of the current file; y counts matches in the
                // intersection step below.
                int v = 0;
                int y = 0;

                foreach (string fileName in dlg.FileNames)
                {
                    v++;
                    f.contFamilyList++;

                    try
                    {
                        // Reading only the file header lets a file from a newer Revit release be
                        // refused before OpenDocumentFile is called.
                        BasicFileInfo basicFileInfo = BasicFileInfo.Extract(fileName);
                        if (!basicFileInfo.IsSavedInLaterVersion)
                        {
                            int ACI_Perf = 0;
                            int CDS_Perf = 0;

                            // The path is added before opening, so a failed open leaves nameRfa
                            // one entry longer than docRfa.
                            nameRfa.Add(fileName);
                            Document docWork = application.OpenDocumentFile(fileName);
                            f.SetDocument(docWork);
                            docRfa.Add(docWork);


                            FamilyManager familyManager = docWork.FamilyManager;

                            // FileNameRef is shared static state that GetTxtFile also writes, so
                            // whichever picker ran last holds it.
                            FileNameRef.fileNameRef = fileName;

                            FamilyParameterSet fps = familyManager.Parameters;
                            FamilyParameterSetIterator fpsi = fps.ForwardIterator();
                            // Resetting places the iterator before the first parameter, so
                            // MoveNext starts the walk from the beginning.
                            fpsi.Reset();

                            nomeFileRfa = FileNameRef.fileNameRef;

                            // This tests the length of the path string, not the size of the file
                            // content.
                            if (fileName.Length > 0)
                            {
                                f.label1.Text = FileNameRef.fileNameRef;

                                // The family grid is cleared for each opened file, and the refill
                                // below happens only when that file passes the GUID check.
                                f.familyListGrid.Rows.Clear();

                                while (fpsi.MoveNext())
                                {
                                    FamilyParameter fp = fpsi.Current as FamilyParameter;
                                    // Only shared parameters are counted; family-only parameters
                                    // are skipped.
                                    if (fp.IsShared == true)
                                    {
                                        _guidParam = fp.GUID.ToString();
                                        _nameParam = fp.Definition.Name;
                                        _dataTypeParam = fp.Definition.GetDataType().ToString();
                                        _BuiltInParameterGroup = fp.Definition.ParameterGroup.ToString();
                                        _idParam = fp.Id.ToString();
                                        _parameterTypeParam = fp.StorageType.ToString();

                                        // anyGroup grows with each new group from any file and
                                        // never holds duplicates.
                                        if (!anyGroup.Contains(_BuiltInParameterGroup)) { anyGroup.Add(_BuiltInParameterGroup); }

                                        // Only the first file (v == 1) seeds everyGroup; later
                                        // files can only narrow it.
                                        if (!everyGroup.Contains(_BuiltInParameterGroup) & v == 1) { everyGroup.Add(_BuiltInParameterGroup); }

                                        // numFileRfa - (numFileRfa - v) equals v, so this reduces
                                        // to adding each of the current file's groups to temp
                                        // once.
                                        if (!temp.Contains(_BuiltInParameterGroup) & v == numFileRfa - (numFileRfa - v)) {temp.Add(_BuiltInParameterGroup);}

                                        // Both counters must be non-zero after the walk for the
                                        // file to be accepted, as tested further down.
                                        if (fp.GUID.ToString() == "bf650c3a-e1eb-484d-87de-ef5bbd6ffd91") { ACI_Perf++; }

                                        if (fp.GUID.ToString() == "8452e34d-e7b8-46d9-88e8-9e5794eb5ce7") { CDS_Perf++; }
                                    }
                                }
                            }
                            else
                            {
                                string msg = "The selected file is empty.\n\nPlease select a rfa file.";
                                string title = "Add Shared Parameters - Error.";
                                MessageBoxButtons buttons = MessageBoxButtons.OK;
                                MessageBox.Show(msg, title, buttons, MessageBoxIcon.Exclamation);
                                lg = "false";
                            }

                            // Deleting the file and then calling AppendText rewrites rfaPath.txt
                            // with only the folder of the current file, so the next dialog starts
                            // there.
                            if (System.IO.File.Exists(file))
                            {
                                System.IO.File.Delete(file);
                            }
                            StreamWriter wr = System.IO.File.AppendText(file);
                            wr.WriteLine(Path.GetDirectoryName(FileNameRef.fileNameRef));
                            wr.Close();

                            // A single file shows its full path; several files show the folder
                            // followed by \....
                            if (numFileRfa == 1)
                            {
                                f.label1.Text = FileNameRef.fileNameRef;
                            }

                            if (numFileRfa > 1)
                            {
                                f.label1.Text = Path.GetDirectoryName(FileNameRef.fileNameRef) + "\\...";
                            }

                            // For an accepted file, familyListGrid gets every chosen file name in
                            // dialog order as an unchecked row. Example: picking A.rfa and B.rfa,
                            // both accepted, adds two rows on each pass, and the clear above
                            // leaves exactly two after the last pass.
                            if (ACI_Perf > 0 && CDS_Perf > 0)
                            {
                                for (int i = 0; i < numFileRfa; i++)
                                {
                                    // Splitting on backslashes and taking the last segment gives
                                    // the file name with its extension.
                                    string[] nameR = fileNames[i].Split('\\');
                                    int nR = nameR.Length;
                                    add_dgv1_parameters(nameR[nR - 1], f);
                                }
                            }
                            else
                            {
                                // A file lacking either GUID stops the whole pick; files opened
                                // before it remain in docRfa.
                                MessageBox.Show("This plug-in works with original \n\nBrightline Studio families only.", "Add Shared Parameters", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return lg;
                            }
                        }
                        else
                        {
                            // A newer-release file also ends the pick, and its file name is shown
                            // in the message.
                            string[] nameP = fileName.Split('\\');
                            int nP = nameP.Length;
                            string msg = "The rfa file:\n\n" + nameP[nP - 1] + "\n\nwas saved in a later version of Revit and cannot be retrieved.";
                            MessageBox.Show(msg, "Replace Shared Parameters", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return lg;
                        }
                    }
                    catch (Exception e)
                    {
                        // Header-read failures are recognised only by this exact message text and
                        // are treated like a newer-release file; any other error is shown in full,
                        // and the loop moves on to the next file.
                        if (e.Message == "Failed to extract basic file information.")
                        {
                            string[] nameP = fileName.Split('\\');
                            int nP = nameP.Length;
                            string msg = "The rfa file:\n\n" + nameP[nP - 1] + "\n\nwas saved in a later version of Revit and cannot be retrieved.";
                            MessageBox.Show(msg, "Replace Shared Parameters", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return lg;
                        }
                        else MessageBox.Show(e.ToString());
                    }

                    // Intersection step: each group in everyGroup that is not in temp is removed,
                    // and i-- keeps the index on the element that shifted into its place. Example:
                    // everyGroup {A, B, C} with temp {B} drops A, keeps B and drops C, leaving
                    // {B}. If temp is empty after a failed file, everyGroup is emptied.
                    for (int i = 0; i < everyGroup.Count; i++)
                    {
                        y = 0;
                        for (int j = 0; j < temp.Count; j++)
                        {
                            if (everyGroup[i] == temp[j])
                            {
                                y++;
                            }
                        }
                        if (y == 0)
                        {
                            everyGroup.RemoveAt(i);
                            i--;
                        }
                    }
                    // Emptying temp here lets the next file build its own group set.
                    temp.Clear();
                }
            }
        }
        return lg;
    }
    /// <summary>
    /// Replace window overload: adds an unchecked row (name, data type, GUID) and re-sorts dgv1 by
    /// name after every insert.
    /// </summary>
    internal void add_dgv1_parameters(string name, string type, string guid, TelneFen.ReplaceSharedParametersForm f)
    {
        f.dgv1.Rows.Add(new Object[] { false, name, type, guid });
        f.dgv1.Sort(f.dgv1.Columns[1], System.ComponentModel.ListSortDirection.Ascending);
    }

    /// <summary>
    /// Add window overload: appends an unchecked row holding only the file name, without sorting.
    /// </summary>
    internal void add_dgv1_parameters(string name, AddSharedParametersForm f)
    {
        f.familyListGrid.Rows.Add(new Object[] { false, name });
    }

    /// <summary>
    /// The Delete window's picker: one Family list row per opened file, then the Parameters grid is
    /// rebuilt from the opened documents by the window itself.
    /// </summary>
    internal string BrowseRfaFiles(Document doc, DeleteParametersForm f)
    {
        // This stops only when the dialog is cancelled; a pick that opened no file still continues
        // and leaves an empty grid.
        if (!OpenFamilyFiles(doc, f.label1, f.SetDocument, "Delete Parameters"))
            return "false";

        // The grid and its counter are rebuilt from nameRfa, which holds only files that opened.
        f.contFamilyList = 0;
        f.FamilyGrid.Rows.Clear();
        foreach (string fileName in nameRfa)
        {
            string[] nameR = fileName.Split('\\');
            f.FamilyGrid.Rows.Add(new Object[] { false, nameR[nameR.Length - 1] });
            f.contFamilyList++;
        }
        // This is called only after FamilyGrid holds every opened file.
        f.Dgv1_remove_family_list();
        return "true";
    }

    /// <summary>
    /// The Replace window's picker: Bound Shared Parameters lists each shared parameter of the
    /// opened families once per GUID, with its name, data type and GUID.
    /// </summary>
    internal string BrowseRfaFiles(Document doc, TelneFen.ReplaceSharedParametersForm f)
    {
        if (!OpenFamilyFiles(doc, f.label1, f.SetDocument, "Replace Shared Parameters"))
            return "false";

        // Entries are deduplicated by GUID across all opened families, so when two families share
        // a GUID, the name and data type come from the first document in docRfa order.
        List<string> guids = new List<string>();
        // dgv1 is rebuilt from scratch on each pick.
        f.dgv1.Rows.Clear();
        foreach (Document docWork in docRfa)
        {
            foreach (FamilyParameter fp in docWork.FamilyManager.Parameters)
            {
                if (fp.IsShared && !guids.Contains(fp.GUID.ToString()))
                {
                    guids.Add(fp.GUID.ToString());
                    add_dgv1_parameters(fp.Definition.Name, fp.Definition.GetDataType().ToString(), fp.GUID.ToString(), f);
                }
            }
        }
        f.ShowNoBoundWarning();
        return "true";
    }

    /// <summary>
    /// The steps SelectFamilyFiles takes for every window: the dialog starting in the folder kept
    /// in Resources\rfaPath.txt, the refusal of later-release and unreadable files (which ends the
    /// pick), and each accepted family opened into docRfa and nameRfa. Returns false when the
    /// dialog is cancelled.
    /// </summary>
    private bool OpenFamilyFiles(Document doc, Label label, Action<Document> setDocument, string title)
    {
        FileInfo f1 = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
        string file = Path.Combine(f1.Directory.Parent.FullName + @"\Resources\") + @"rfaPath.txt";
        // An existing rfaPath.txt must hold at least one line, because indexing [0] on an empty
        // result throws before the dialog opens.
        string rfaPath = System.IO.File.Exists(file) ? System.IO.File.ReadAllLines(file)[0] : null;
        this.doc = doc;
        this.application = doc.Application;

        using (OpenFileDialog dlg = new OpenFileDialog())
        {
            dlg.Multiselect = true;
            dlg.InitialDirectory = rfaPath;
            dlg.Title = "Browse for Revit Family file(s)";
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            dlg.DefaultExt = "rfa";
            dlg.Filter = "Revit Family File (*.rfa)|*.rfa|All files (*.*)|*.*";
            dlg.FilterIndex = 1;
            dlg.RestoreDirectory = true;
            if (dlg.ShowDialog() != DialogResult.OK)
                return false;

            // The lists are cleared only after OK, so a cancelled dialog keeps the previous pick.
            docRfa.Clear();
            nameRfa.Clear();
            numFileRfa = dlg.FileNames.Length;
            foreach (string fileName in dlg.FileNames)
            {
                string[] nameP = fileName.Split('\\');
                try
                {
                    // A newer-release file ends the loop with break rather than return, so files
                    // opened before it stay listed and the method still returns true.
                    if (BasicFileInfo.Extract(fileName).IsSavedInLaterVersion)
                    {
                        MessageBox.Show("The rfa file:\n\n" + nameP[nameP.Length - 1] + "\n\nwas saved in a later version of Revit and cannot be retrieved.", title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        break;
                    }
                    Document docWork = application.OpenDocumentFile(fileName);
                    // The window receives each document as it opens; with several files, the last
                    // one set is the last one opened.
                    setDocument(docWork);
                    docRfa.Add(docWork);
                    nameRfa.Add(fileName);
                    FileNameRef.fileNameRef = fileName;
                    nomeFileRfa = fileName;
                    // WriteAllText overwrites the file, leaving rfaPath.txt with the folder of the
                    // most recently opened file.
                    System.IO.File.WriteAllText(file, Path.GetDirectoryName(fileName) + Environment.NewLine);
                    label.Text = numFileRfa > 1 ? Path.GetDirectoryName(fileName) + "\\..." : fileName;
                }
                catch (Exception e)
                {
                    // This uses the same exact-text test as SelectFamilyFiles; other errors are
                    // shown, and the loop continues with the next file.
                    if (e.Message == "Failed to extract basic file information.")
                    {
                        MessageBox.Show("The rfa file:\n\n" + nameP[nameP.Length - 1] + "\n\nwas saved in a later version of Revit and cannot be retrieved.", title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        break;
                    }
                    MessageBox.Show(e.ToString());
                }
            }
        }
        // A true result means only that the dialog was confirmed, even if no file opened.
        return true;
    }
}

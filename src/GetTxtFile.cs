/*
 * Lets the user pick a shared parameter text file, points the Revit application at it and lists
 * its definitions in the calling window. SelectTextFile serves the Add window: it validates the
 * file, then hands the opened DefinitionFile to PopulateSharedParameters, which fills sharedParam,
 * sharedParamGrid and the group combo. BrowseTxtFile does the same inline for the Replace window's
 * dgv2. Both remember the chosen folder in Resources\txtPath.txt and set FileNameRef to the chosen
 * path. Opening depends on SharedParametersFilename being set first, because
 * OpenSharedParameterFile reads whichever file that property names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using JalleLin;

internal class GetTxtFile
{
    /// <summary>
    /// Path of the last chosen shared parameter file; it is set before the file is validated.
    /// </summary>
    public string nomeFileTxt = "";
    /// <summary>
    /// Definitions of the loaded file, rebuilt on each successful load.
    /// </summary>
    public List<SharedParam> sharedParam = new List<SharedParam>();

    Autodesk.Revit.ApplicationServices.Application application;
    Document doc;
    /// <summary>
    /// The opened DefinitionFile, read and written through the two DefinitionFile overloads.
    /// </summary>
    DefinitionFile fileST;

    public DefinitionFile DefinitionFile()
    {
        return fileST;
    }

    public void DefinitionFile(DefinitionFile value)
    {
        fileST = value;
    }


    /// <summary>
    /// Add window picker; it returns "true" only when the file opened and its definitions were
    /// listed.
    /// </summary>
    internal string SelectTextFile(Document doc, AddSharedParametersForm fs)
    {
        this.doc = doc;
        this.application = doc.Application;

        string fileloaded = "false";

        // The first line of txtPath.txt names the folder the dialog opens in; txtPath stays null
        // when that file is absent.
        string txtPath = null;
        FileInfo f1 = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
        string projectPath = Path.Combine(f1.Directory.Parent.FullName + @"\Resources\");
        string file = projectPath + @"txtPath.txt";

        if (System.IO.File.Exists(file))
        {
            StreamReader sr = new StreamReader(file);
            txtPath = sr.ReadLine();
            sr.Close();
        }

        using (System.Windows.Forms.OpenFileDialog dlg = new OpenFileDialog())
        {
            dlg.InitialDirectory = txtPath;
            dlg.Title = "Browse for a Shared Parameter file";
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            dlg.DefaultExt = "txt";
            dlg.Filter = "Shared Parameter File (*.txt)|*.txt|All files (*.*)|*.*";
            dlg.FilterIndex = 1;
            dlg.RestoreDirectory = true;

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // This is set before OpenSharedParameterFile, which reads the file the property
                // names, and it stays set even if the file turns out to be invalid.
                this.application.SharedParametersFilename = dlg.FileName;

                FileNameRef.fileNameRef = dlg.FileName;
                FileInfo fileInfo_ = new FileInfo(FileNameRef.fileNameRef);

                nomeFileTxt = FileNameRef.fileNameRef;

                // Empty files are refused by byte length before Revit is asked to parse them.
                if (fileInfo_.Length > 0)
                {
                    // Any exception from opening or listing is reported as a wrong-format file.
                    try
                    {
                        DefinitionFile(application.OpenSharedParameterFile());
                        if (FileNameRef.fileNameRef != null)
                        {
                            fs.label2.Text = FileNameRef.fileNameRef;
                        }

                        PopulateSharedParameters(doc, DefinitionFile(), fs);

                        fileloaded = "true";
                    }
                    catch (Exception)
                    {
                        string msg = "The selected file is in the wrong format.\n\nPlease select a Shared Parameter file.";
                        string title_ = "Shared Parameters - Error.";
                        MessageBoxButtons buttons = MessageBoxButtons.OK;
                        MessageBox.Show(msg, title_, buttons, MessageBoxIcon.Exclamation);
                        fileloaded = "false";
                    }
                }
                else
                {
                    string msg = "The selected file is empty.\n\nPlease select a Shared Parameter file.";
                    string title_ = "Shared Parameters - Error.";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    MessageBox.Show(msg, title_, buttons, MessageBoxIcon.Exclamation);
                    fileloaded = "false";
                }

                // With no rows listed the label is blanked, so it names a file only while
                // definitions are shown.
                if (fs.sharedParamGrid.Rows.Count == 0)
                {
                    fs.label2.Text = "";
                }

                // The folder is remembered even when the file failed to load.
                if (System.IO.File.Exists(file))
                {
                    System.IO.File.Delete(file);
                }
                StreamWriter wr = System.IO.File.AppendText(file);
                wr.WriteLine(Path.GetDirectoryName(FileNameRef.fileNameRef));
                wr.Close();
            }
        }

        // This runs even when the dialog was cancelled, appending one assignment row per listed
        // definition without clearing earlier rows, so repeated picks add rows on top.
        for (int i = 0; i < fs.sharedParamGrid.Rows.Count; i++)
        {
            fs.groupAssignmentGrid.Rows.Add();
        }       

        return fileloaded;
    }

    /// <summary>
    /// Fills sharedParam, sharedParamGrid and the group combo from defFile, replacing their
    /// previous content.
    /// </summary>
    internal void PopulateSharedParameters(Document doc, DefinitionFile defFile, AddSharedParametersForm fs)
    {
        this.doc = doc;
        this.application = doc.Application;

        // The selection is cleared before the items, so no stale index remains.
        fs.comboBoxSharedParameters.SelectedIndex = -1;
        fs.comboBoxSharedParameters.Items.Clear();
        fs.sharedParamGrid.Rows.Clear();

        // Index 0 is an empty entry, and the group names follow in file order.
        fs.comboBoxSharedParameters.Items.Add("");
        fs.buttonClearFilterSharedParameters.Enabled = true;
        fs.textBoxFilterShared.Enabled = true;
        fs.comboBoxSharedParameters.Enabled = true;

        // Create a list that stores the shared parameters
        sharedParam.Clear();
        foreach (DefinitionGroup eg in defFile.Groups)
        {
            foreach (Definition ep in eg.Definitions)
            {
                // The definition is cast to ExternalDefinition so that its GUID and UserModifiable
                // can be read below.
                ExternalDefinition ed = ep as ExternalDefinition;

                sharedParam.Add(new SharedParam()
                {
                    Name = ed.Name,
                    GUID = ed.GUID.ToString(),
                    DataType = ed.GetDataType(),
                    Modifiable = ed.UserModifiable,
                    ParamGroup = ed.ParameterGroup,
                });

                // Grid columns are an unchecked box, the name, the data type, the group name and
                // the GUID.
                fs.sharedParamGrid.Rows.Add(new Object[] { false, ed.Name, ed.GetDataType(), eg.Name, ed.GUID });
            }

            // Each group name is added once, after that group's definitions.
            fs.comboBoxSharedParameters.Items.Add(eg.Name);
        }

        // Rows are sorted by name (column 1) only after all of them are in, so rows from different
        // groups interleave.
        fs.sharedParamGrid.Sort(fs.sharedParamGrid.Columns[1], System.ComponentModel.ListSortDirection.Ascending);
    }

    /// <summary>
    /// The Replace window's picker: the steps of SelectTextFile, filling Shared Parameters (dgv2:
    /// name, data type, group, sorted by name), sharedParam and the group combo; the window has no
    /// assignment grid.
    /// </summary>
    internal string BrowseTxtFile(Document doc, TelneFen.ReplaceSharedParametersForm fs)
    {
        this.doc = doc;
        this.application = doc.Application;

        FileInfo f1 = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
        string file = Path.Combine(f1.Directory.Parent.FullName + @"\Resources\") + @"txtPath.txt";
        // Reading txtPath.txt needs at least one line, just as rfaPath.txt does for the family
        // picker.
        string txtPath = System.IO.File.Exists(file) ? System.IO.File.ReadAllLines(file)[0] : null;

        using (OpenFileDialog dlg = new OpenFileDialog())
        {
            dlg.InitialDirectory = txtPath;
            dlg.Title = "Browse for a Shared Parameter file";
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            dlg.DefaultExt = "txt";
            dlg.Filter = "Shared Parameter File (*.txt)|*.txt|All files (*.*)|*.*";
            dlg.FilterIndex = 1;
            dlg.RestoreDirectory = true;
            if (dlg.ShowDialog() != DialogResult.OK)
                return "false";

            this.application.SharedParametersFilename = dlg.FileName;
            FileNameRef.fileNameRef = dlg.FileName;
            nomeFileTxt = dlg.FileName;
            // The folder is remembered as soon as the dialog is confirmed, before the file is
            // checked.
            System.IO.File.WriteAllText(file, Path.GetDirectoryName(dlg.FileName) + Environment.NewLine);
            string fileloaded = "false";
            // An empty file leaves fileloaded as "false" and the previous list untouched.
            if (new FileInfo(dlg.FileName).Length == 0)
            {
                MessageBox.Show("The selected file is empty.\n\nPlease select a Shared Parameter file.", "Shared Parameters - Error.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                try
                {
                    DefinitionFile(application.OpenSharedParameterFile());
                    // The lists are reset only after the file opened, so a wrong-format file keeps
                    // the earlier rows.
                    fs.comboBoxSharedParameters.SelectedIndex = -1;
                    fs.comboBoxSharedParameters.Items.Clear();
                    fs.comboBoxSharedParameters.Items.Add("");
                    fs.dgv2.Rows.Clear();
                    sharedParam.Clear();
                    foreach (DefinitionGroup eg in DefinitionFile().Groups)
                    {
                        foreach (Definition ep in eg.Definitions)
                        {
                            ExternalDefinition ed = ep as ExternalDefinition;
                            sharedParam.Add(new SharedParam() { Name = ed.Name, GUID = ed.GUID.ToString(), DataType = ed.GetDataType(), Modifiable = ed.UserModifiable, ParamGroup = ed.ParameterGroup });
                            // Unlike the Add window grid, the data type is stored as text and
                            // there is no GUID column.
                            fs.dgv2.Rows.Add(new Object[] { false, ed.Name, ed.GetDataType().ToString(), eg.Name });
                        }
                        fs.comboBoxSharedParameters.Items.Add(eg.Name);
                    }
                    fs.dgv2.Sort(fs.dgv2.Columns[1], System.ComponentModel.ListSortDirection.Ascending);
                    fs.buttonClearFilterSharedParameters.Enabled = true;
                    fs.textBoxFilterShared.Enabled = true;
                    fs.comboBoxSharedParameters.Enabled = true;
                    fs.label2.Text = dlg.FileName;
                    fileloaded = "true";
                }
                catch (Exception)
                {
                    MessageBox.Show("The selected file is in the wrong format.\n\nPlease select a Shared Parameter file.", "Shared Parameters - Error.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            // label2 is blanked only when no rows remain; after a failed pick that leaves earlier
            // rows, it keeps the earlier name.
            if (fs.dgv2.Rows.Count == 0)
            {
                fs.label2.Text = "";
            }
            return fileloaded;
        }
    }
}

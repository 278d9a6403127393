/*
 * A Windows Forms window inside Revit deletes chosen parameters from family (.rfa) documents. The
 * user loads files through get_rfa_file, which fills FamilyGrid, ticks parameter names in
 * SharedParamGrid and presses DELETE. Button_delete_parameters points this.doc at each loaded
 * document in turn, calls Collect_existing_parameters and then Delete_parameters, and appends that
 * file's section through Log_setup to a log in the folder of get_rfa_file.nomeFileRfa. exitCode,
 * notFound, existingParams and ProgressStep are shared between those steps, so their call order
 * matters. Filters hide parameter rows by name text or by Shared/Not Shared label, and helpers
 * read per-type values from a .txt file that sits next to each .rfa.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Visual;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Autodesk.Revit.UI.Selection;
using System.Threading;
using System.Linq.Expressions;
using SelmeTia;
using Application = Autodesk.Revit.ApplicationServices.Application;
using Color = System.Drawing.Color;
using ComboBox = System.Windows.Forms.ComboBox;
using TextBox = System.Windows.Forms.TextBox;
using Button = System.Windows.Forms.Button;

    /// <summary>
    /// The attribute puts the class in Revit's manual transaction mode. The delete and
    /// value-setting code therefore opens its own Transaction on each family document and commits
    /// it there.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    class DeleteParametersForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set only by the constructor that takes ExternalCommandData, from uiApp.Application. When
        /// a caller uses the parameterless constructor on its own, this field stays null.
        /// </summary>
        Application application;
        /// <summary>
        /// Family manager of whatever document this.doc held when it was last assigned.
        /// Set_background_color, both collectors and Read_parameter_value_in_txt_file reassign it
        /// before they use it, so no value carries over between them.
        /// </summary>
        internal FamilyManager familyMgr;
        Guid guid1;
        internal Guid guid2;
        /// <summary>
        /// Get_filter_row_name and Get_filter_type add one here for each row they hide. With both
        /// filters active, a row that both reject is counted twice in one pass. Nothing in this
        /// class sets the count back.
        /// </summary>
        internal int HiddenRowCount;

        /// <summary>
        /// Built by Log_setup when it handles the first file of a run (i == 0) and reused for every
        /// later file of that run. The completion message shows it to the user.
        /// </summary>
        public string logName;

        /// <summary>
        /// Current Revit document. It starts as the active document taken from the command data.
        /// The delete loop, the list rebuild, the colour helpers and the value setter then point it
        /// at each loaded family, and every Revit call in the class acts on whatever document it
        /// holds at that moment.
        /// </summary>
        Document doc;

        internal Label label1;
        internal Label label2;
        Label labelGetRfa;
        Label labelChooseGroupSet;

        Button buttonOpenRfaFileDialog;
        /// <summary>
        /// Its text is the type filter that Get_filter_type compares, case-insensitively, with
        /// column 2 of SharedParamGrid. Reset_window empties both its items and its text.
        /// </summary>
        public ComboBox comboBoxSharedParameters;
        public ComboBox comboBoxGroupList;
        /// <summary>
        /// Its text is the name filter that Get_filter_row_name matches as a case-insensitive
        /// substring. Each change re-runs both filters.
        /// </summary>
        internal TextBox textBoxFilterShared;
        internal Button buttonClearFilterParameters;
        internal Button buttonFamilyListRemove;

        private DataGridViewCheckBoxColumn dgvCheckBoxCol1;
        private DataGridViewTextBoxColumn dgvTextBoxCol1;
        private DataGridViewTextBoxColumn dgvTextBoxCol2;
        private DataGridViewTextBoxColumn dgvTextBoxCol3;
        private Button buttonReset;
        private Button buttonClose;
        private Button buttonHelp;
        private TelneFen.ProgressBarNew progressBarNew;
        internal GroupBox groupBoxDeleteParameters;
        private GroupBox groupBoxParameters;
        private GroupBox groupBoxFamilyList;
        private GroupBox groupBoxChooseParametersPosition;
        private Button buttonDeleteParameters;
        /// <summary>
        /// Family list. Column 0 is the tick box and column 1 the file name, which the removal and
        /// colour code compare with the last path segment of each entry in get_rfa_file.nameRfa.
        /// </summary>
        public DataGridView FamilyGrid;
        /// <summary>
        /// Parameter list. Column 0 is the tick box, column 1 the parameter name and column 2 the
        /// "Shared" or "Not Shared" label. Deletion, logging and the .txt lookups all read the
        /// ticks and names from here when they run.
        /// </summary>
        public DataGridView SharedParamGrid;
        private DataGridViewCheckBoxColumn dgvCheckBoxCol2;
        private DataGridViewTextBoxColumn dgvTextBoxCol4;
        private DataGridViewTextBoxColumn dgvTextBoxCol5;
        /// <summary>
        /// Counts the rows in the family list. Dgv1_remove_family_list subtracts one for each
        /// removed row, and when the count drops below 1 it disables DELETE and Remove and empties
        /// the parameter grid.
        /// </summary>
        public int contFamilyList = 0;

        List<ExistingParam> existingParam = new List<ExistingParam>();
        /// <summary>
        /// Parameters of the current family document, refilled by Collect_existing_parameters.
        /// Delete_parameters looks up each ticked name here to find the element ids it deletes, so
        /// the list must come from the same document that is about to be changed.
        /// </summary>
        internal List<ExistingSharedParam> existingParams = new List<ExistingSharedParam>();
        /// <summary>
        /// Non-shared parameters of this.doc, refilled by Collect_existing_non_shared_parameters.
        /// The list rebuild reads the names and ids from it, and HighlightExistingSharedRows
        /// matches its GUID field against row names.
        /// </summary>
        internal List<ExistingSharedParam> existingNonSharedParams = new List<ExistingSharedParam>();
        /// <summary>
        /// HighlightExistingFamilyRows reads the names of these entries. Reset_window clears the
        /// list.
        /// </summary>
        internal List<ExistingFamilyParam> existingFamilyParam = new List<ExistingFamilyParam>();
        internal List<ExistingFamilyParam> existingParamNames = new List<ExistingFamilyParam>();
        internal List<SharedParam> sharedParam1 = new List<SharedParam>();
        internal List<Category> category = new List<Category>();
        internal List<string> newName = new List<string> { };
        internal List<string> Book = new List<string> { };
        /// <summary>
        /// Names of the ticked parameter rows, rebuilt from scratch on each click in
        /// SharedParamGrid. Whether the list is empty decides whether DELETE is enabled.
        /// </summary>
        internal List<string> sharedParameterSelected = new List<string> { };

        internal List<string> ValueColumn0 = new List<string> { };
        internal List<string> ValueColumn1 = new List<string> { };
        internal List<string> ValueColumn2 = new List<string> { };

        internal List<string> anyGroupList = new List<string> { };
        internal List<string> everyGroupList = new List<string> { };
        /// <summary>
        /// Ticked names for which Delete_parameters found no match in the current document. Each
        /// call clears it first, so it only ever describes one file. Log_setup reads it to write
        /// the "was not found" lines.
        /// </summary>
        internal List<string> notFound = new List<string> { };
        internal int DefaultIndex = 2;
        internal int indice = 0;
        internal int numRowSelected = 0;
        /// <summary>
        /// Progress value. It goes up by one before each Progress_bar call during a run, and
        /// Reset_window sets it back to 0.
        /// </summary>
        internal int ProgressStep = 0;
        internal int millisecondsTimeout = 0;

        /// <summary>
        /// Holds the loaded family documents (docRfa) and their full paths (nameRfa) at matching
        /// indexes, along with numFileRfa and nomeFileRfa. Every loop in this class indexes both
        /// lists with the same i, and the removal code drops an entry from both at once so that
        /// they stay aligned.
        /// </summary>
        private GetRfaFile get_rfa_file = new GetRfaFile();

        List<DocumentRecord> m_s = new List<DocumentRecord>();

        private UIApplication uiApp;
        private UIDocument uiDoc;

        int selectedCount;
        int secondaryCount;
        /// <summary>
        /// Result of the file being processed: 0 when every ticked name was deleted, -1 when some
        /// ticked names were not found, -999 when an error stops the run. Delete_parameters resets
        /// it to 0 on entry, and Log_setup picks its wording from it.
        /// </summary>
        private int exitCode = 0;
        private ParameterType parameterType;

        int familyTypeID { get; set; }

        internal string catName { get; set; }

        /// <summary>
        /// Only builds the controls. doc, uiApp and application stay unset until the setters or the
        /// other constructor supply them.
        /// </summary>
        public DeleteParametersForm()
        {
            Set_user_interface();
        }
        /// <summary>
        /// Chains to the parameterless constructor so that the controls exist first. It then takes
        /// the application and the active document from the command data.
        /// </summary>
        public DeleteParametersForm(ExternalCommandData commandData) : this()
        {
            SetUiApplication(commandData.Application);
            // uiApp has to be assigned by the call above before ActiveUIDocument can be read from
            // it.
            UIDocument uidoc = uiApp.ActiveUIDocument;
            application = uiApp.Application;
            this.doc = uidoc.Document;

        }
        public void SetUiApplication(UIApplication value)
        {
            this.uiApp = value;
        }

        public void SetUiDocument(UIDocument value)
        {
            this.uiDoc = value;
        }

        /// <summary>
        /// Dgv1_end_edit and Dgv2_end_edit store their tick counts here. Progress_bar adds
        /// selectedCount to the bar's maximum, so the count changes the scale of the progress
        /// display.
        /// </summary>
        public void SetSelectedCount(int value)
        {
            this.selectedCount = value;
        }

        public void SetSecondaryCount(int value)
        {
            this.secondaryCount = value;
        }

        public void SetDocument(Document document)
        {
            this.doc = document;
        }

        public void SetParameterType(ParameterType value)
        {
            this.parameterType = value;
        }
        #region <<Controllo file RFA selezionato>>
        /// <summary>
        /// Shows the warning only when FamilyGrid has no rows at all. With one or more rows it
        /// returns at once and shows nothing.
        /// </summary>
        public void CheckBoundParamsExist()
        {
            if (this.FamilyGrid.Rows.Count > 0)
                return;
            string text = "This document does not contain any Bound Shared Parameters";
            string caption = "Replace Shared Parameters.";
            MessageBoxButtons buttons = MessageBoxButtons.OK;
            MessageBox.Show(text, caption, buttons, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Writes false into the first cell of every family row, removes the current cell, then
        /// recounts through Dgv1_end_edit. With no family row ticked, that count is 0, so
        /// selectedCount also ends at 0.
        /// </summary>
        internal void ClearAllSelections()
        {
            foreach (DataGridViewRow dataGridViewRow2 in this.FamilyGrid.Rows)
                this.FamilyGrid.Rows[dataGridViewRow2.Index].SetValues(new object[1]
                {
            false
                });
            this.FamilyGrid.CurrentCell = null;
            this.Dgv1_end_edit();
        }

        private void Check_row_dgv1_cyan()
        {
            foreach (DataGridViewRow dataGridViewRow1 in this.FamilyGrid.Rows)
            {
                foreach (DataGridViewRow dataGridViewRow2 in this.SharedParamGrid.Rows)
                {
                    if (dataGridViewRow2.Visible && dataGridViewRow1.Cells[3].Value.ToString() == dataGridViewRow2.Cells[1].Value.ToString())
                        dataGridViewRow1.DefaultCellStyle.BackColor = Color.LightBlue;
                }
            }
        }

        /// <summary>
        /// Paints every family row's background white, which removes any light-blue tint set
        /// earlier.
        /// </summary>
        private void Check_row_dgv1_no_cyan()
        {
            foreach (DataGridViewRow dataGridViewRow in this.FamilyGrid.Rows)
                dataGridViewRow.DefaultCellStyle.BackColor = Color.White;
        }

        /// <summary>
        /// Only the background goes back to white. The fore colour, such as red text set elsewhere,
        /// keeps its current value.
        /// </summary>
        public void ResetParameterRowColors()
        {
            foreach (DataGridViewRow dataGridViewRow in this.SharedParamGrid.Rows)
                dataGridViewRow.DefaultCellStyle.BackColor = Color.White;
        }

        /// <summary>
        /// For each parameter row, a GuidFilter is built from the name cell (column 1). The row is
        /// tinted light blue when any entry of existingNonSharedParams has exactly that text as its
        /// GUID.
        /// </summary>
        public void HighlightExistingSharedRows()
        {
            foreach (DataGridViewRow dataGridViewRow in this.SharedParamGrid.Rows)
            {
                GuidFilter guidFilter = new GuidFilter();
                guidFilter.Guid = dataGridViewRow.Cells[1].Value.ToString();

                if (this.existingNonSharedParams.Exists(new Predicate<ExistingSharedParam>(guidFilter.MatchesGuid)))
                    dataGridViewRow.DefaultCellStyle.BackColor = Color.LightBlue;
                else if (this.existingNonSharedParams.Exists(new Predicate<ExistingSharedParam>(guidFilter.MatchesGuidAgain)))
                {
                    dataGridViewRow.DefaultCellStyle.BackColor = Color.LightBlue;
                    dataGridViewRow.DefaultCellStyle.ForeColor = Color.Red;
                }
            }
        }

        private void Check_checkbox_dgv1()
        {
            foreach (DataGridViewRow dataGridViewRow1 in this.FamilyGrid.Rows)
                this.FamilyGrid.Rows[dataGridViewRow1.Index].SetValues(new object[1]
                {
            false
                });
            foreach (DataGridViewRow dataGridViewRow1 in this.FamilyGrid.Rows)
            {
                foreach (DataGridViewRow dataGridViewRow2 in this.SharedParamGrid.Rows)
                {
                    if (dataGridViewRow2.Visible && dataGridViewRow1.Visible && dataGridViewRow1.Cells[3].Value.ToString() == dataGridViewRow2.Cells[1].Value.ToString())
                    {
                        if (dataGridViewRow1.Visible && dataGridViewRow1.DefaultCellStyle.ForeColor == Color.Violet)
                            this.FamilyGrid.Rows[dataGridViewRow1.Index].SetValues(new object[1]
                            {
                        false
                            });
                        else if (dataGridViewRow1.Visible && dataGridViewRow1.DefaultCellStyle.ForeColor == Color.Red)
                            this.FamilyGrid.Rows[dataGridViewRow1.Index].SetValues(new object[1]
                            {
                        false
                            });
                        else
                            this.FamilyGrid.Rows[dataGridViewRow1.Index].SetValues(new object[1]
                            {
                        true
                            });
                    }
                }
            }
        }


        #endregion

        #region <<Parameters in FamilyMgr>>


        public void HighlightExistingFamilyRows()
        {
            foreach (DataGridViewRow gridViewRow in this.SharedParamGrid.Rows)
            {
                FamilyNameFilter familyNameFilter = new FamilyNameFilter();
                familyNameFilter.FamilyName = gridViewRow.Cells[0].Value.ToString();
                if (this.existingFamilyParam.Exists(new Predicate<ExistingFamilyParam>(familyNameFilter.MatchesFamilyName)))
                    gridViewRow.DefaultCellStyle.BackColor = Color.LightBlue;
            }
        }


        #endregion

        #region <<Parameter filter dgv2>>
        /// <summary>
        /// Hides each row whose name cell does not contain the filter text, comparing both in upper
        /// case. For example, "wid" keeps "Width" and "Frame Width" visible. It never makes a row
        /// visible, so Get_text_box_filter_shared shows all rows first.
        /// </summary>
        private void Get_filter_row_name()
        {
            string searchTerm = this.textBoxFilterShared.Text;
            foreach (DataGridViewRow dataGridViewRow in this.SharedParamGrid.Rows)
            {
                if (!dataGridViewRow.Cells[1].Value.ToString().ToUpper().Contains(searchTerm.ToUpper()))
                {
                    dataGridViewRow.Visible = false;
                    ++this.HiddenRowCount;
                }
            }
        }
        /// <summary>
        /// Case-insensitive equality on column 2, "Shared" or "Not Shared".
        /// </summary>
        private void Get_filter_type()
        {
            // An empty combo text would hide every row whose label is not empty.
            // Get_text_box_filter_shared avoids that by calling this only when the combo text is
            // non-empty.
            string searchTerm = this.comboBoxSharedParameters.Text;
            foreach (DataGridViewRow dataGridViewRow in this.SharedParamGrid.Rows)
            {
                if (!dataGridViewRow.Cells[2].Value.ToString().ToUpper().Equals(searchTerm.ToUpper()))
                {
                    dataGridViewRow.Visible = false;
                    ++this.HiddenRowCount;
                }
            }
        }

        #endregion

        #region <<Barra Progresso>>

        /// <summary>
        /// Pauses 1000 ms while ProgressStep is below 5 and 100 ms after that, then sets the range
        /// to 7 per loaded file plus selectedCount. For example, 2 files with selectedCount 3 give
        /// a maximum of 17, and step 6 then shows 6 of 17.
        /// </summary>
        internal void Progress_bar()
        {
            if (this.ProgressStep < 5)
                this.millisecondsTimeout = 1000;
            else
                this.millisecondsTimeout = 100;
            // The sleep runs on the calling thread, which for the DELETE handler is the form's UI
            // thread, so the window does not respond while it lasts.
            Thread.Sleep(this.millisecondsTimeout);
            this.progressBarNew.Minimum = 0;
            this.progressBarNew.Maximum = get_rfa_file.numFileRfa * 7 + this.selectedCount;
            this.progressBarNew.Value = this.ProgressStep;
        }
        #endregion



        #region <<Set value for family and types>>
        /// <summary>
        /// Writes eachParamValue into familyParam for the family manager's current type, converting
        /// by storage type. Doubles take a string through SetValueString, in display units, or a
        /// number through Set, in internal units. ElementId accepts an ElementId, an integer string
        /// or a number. Other integers take a string or a number. Strings take ToString. Any other
        /// storage kind is not written.
        /// </summary>
        private static string Set_shared_parameter_value(
          FamilyManager familyMgr,
          FamilyType familyType,
          FamilyParameter familyParam,
          Document doc,
          object eachParamValue)
        {
            // Read before the switch, so the text returned is the value held before this call
            // wrote the new one.
            string stringValue = familyType.AsValueString(familyParam);
            switch (familyParam.StorageType)
            {
                case StorageType.Double:
                    if (eachParamValue.GetType().Equals(typeof(string)))
                    {
                        familyMgr.SetValueString(familyParam, eachParamValue as string);
                        break;
                    }
                    familyMgr.Set(familyParam, Convert.ToDouble(eachParamValue));
                    break;
                case StorageType.ElementId:
                    if (eachParamValue.GetType().Equals(typeof(ElementId)))
                    {
                        familyMgr.Set(familyParam, eachParamValue as ElementId);
                        break;
                    }
                    if (eachParamValue.GetType().Equals(typeof(string)))
                    {
                        // int.Parse throws on text that is not an integer, for example a material
                        // name, and the exception leaves this method.
                        familyMgr.Set(familyParam, new ElementId(int.Parse(eachParamValue as string)));
                        break;
                    }
                    familyMgr.Set(familyParam, new ElementId(Convert.ToInt32(eachParamValue)));
                    break;
                case StorageType.Integer:
                    // Yes/No is stored as an integer. Only the exact text "False" gives 0, and a
                    // bool false also reaches it through ToString. Any other value, including "0"
                    // or "false", gives 1.
                    if (ParameterType.YesNo == familyParam.Definition.ParameterType)
                    {
                        if (eachParamValue.ToString() == "False")
                        {
                            familyMgr.Set(familyParam, 0);
                            break;
                        }
                        familyMgr.Set(familyParam, 1);
                        break;
                    }
                    if (eachParamValue.GetType().Equals(typeof(string)))
                    {
                        familyMgr.Set(familyParam, int.Parse(eachParamValue as string));
                        break;
                    }
                    familyMgr.Set(familyParam, Convert.ToInt32(eachParamValue));
                    break;
                case StorageType.String:
                    familyMgr.Set(familyParam, eachParamValue.ToString());
                    break;
                // StorageType.None and any other kind are returned unchanged, with the old value
                // text.
                default:
                    return stringValue;
            }
            return stringValue;
        }

        /// <summary>
        /// Takes the same arguments as Set_shared_parameter_value and works the same way: it writes
        /// eachParamValue by the same storage-type rules and returns the value text read before the
        /// write.
        /// </summary>
        private static string Get_shared_parameter_value(
           FamilyManager familyMgr,
           FamilyType familyType,
           FamilyParameter familyParam,
           Document doc,
           object eachParamValue)
        {
            string stringValue = familyType.AsValueString(familyParam);
            switch (familyParam.StorageType)
            {
                case StorageType.Double:
                    if (eachParamValue.GetType().Equals(typeof(string)))
                    {
                        familyMgr.SetValueString(familyParam, eachParamValue as string);
                        break;
                    }
                    familyMgr.Set(familyParam, Convert.ToDouble(eachParamValue));
                    break;
                case StorageType.ElementId:
                    if (eachParamValue.GetType().Equals(typeof(ElementId)))
                    {
                        familyMgr.Set(familyParam, eachParamValue as ElementId);
                        break;
                    }
                    if (eachParamValue.GetType().Equals(typeof(string)))
                    {
                        familyMgr.Set(familyParam, new ElementId(int.Parse(eachParamValue as string)));
                        break;
                    }
                    familyMgr.Set(familyParam, new ElementId(Convert.ToInt32(eachParamValue)));
                    break;
                case StorageType.Integer:
                    if (ParameterType.YesNo == familyParam.Definition.ParameterType)
                    {
                        if (eachParamValue.ToString() == "False")
                        {
                            familyMgr.Set(familyParam, 0);
                            break;
                        }
                        familyMgr.Set(familyParam, 1);
                        break;
                    }
                    if (eachParamValue.GetType().Equals(typeof(string)))
                    {
                        familyMgr.Set(familyParam, int.Parse(eachParamValue as string));
                        break;
                    }
                    familyMgr.Set(familyParam, Convert.ToInt32(eachParamValue));
                    break;
                case StorageType.String:
                    familyMgr.Set(familyParam, eachParamValue.ToString());
                    break;
                default:
                    return stringValue;
            }
            return stringValue;
        }
        /// <summary>
        /// Reads the value of familyParam for familyType as text and writes nothing. A double is
        /// converted from internal units to the parameter's display unit, so an internal length of
        /// 1.0 ft becomes 304.8 when the unit is millimetres. Element ids give their integer value,
        /// integers their digits and strings their own text. A double with no value keeps the
        /// AsValueString text.
        /// </summary>
        private static string Get_shared_parameter_value(
          FamilyType familyType,
          FamilyParameter familyParam,
          Document doc)
        {
            string stringValue = familyType.AsValueString(familyParam);
            switch (familyParam.StorageType)
            {
                case StorageType.Double:
                    double? internalValue = familyType.AsDouble(familyParam);
                    if (internalValue.HasValue)
                    {
                        DisplayUnitType displayUnitType = familyParam.DisplayUnitType;
                        stringValue = UnitUtils.ConvertFromInternalUnits(internalValue.Value, displayUnitType).ToString();
                        break;
                    }
                    break;
                case StorageType.ElementId:
                    ElementId elementId = familyType.AsElementId(familyParam);
                    Element element = doc.GetElement(elementId);
                    stringValue = elementId.IntegerValue.ToString();
                    break;
                case StorageType.Integer:
                    stringValue = familyType.AsInteger(familyParam).ToString();
                    break;
                case StorageType.String:
                    stringValue = familyType.AsString(familyParam);
                    break;
            }
            return stringValue;
        }

        /// <summary>
        /// Removes the ticked rows from the family list and closes and removes the matching documents
        /// from get_rfa_file. It then rebuilds the parameter grid from the documents that remain. A name
        /// that appears in several files is listed once, with the type of its first occurrence.
        /// </summary>
        internal void Dgv1_remove_family_list()
        {
            existingNonSharedParams.Clear();
            // Two parallel lists. Entry k of usedParamNameType is the "Shared" or "Not Shared"
            // label for entry k of usedParamNames, and grid rows are added in that same order.
            List<string> usedParamNames = new List<string>();
            List<string> usedParamNameType = new List<string>();

            // The parameter grid is emptied first and then rebuilt only from the documents that
            // remain loaded after the removals below.
            SharedParamGrid.Rows.Clear();

            foreach (DataGridViewRow dataGridViewRow1 in this.FamilyGrid.Rows.Cast<DataGridViewRow>().ToList())
            {
                if (dataGridViewRow1.Cells[0].Value != null)
                {
                    DataGridViewCheckBoxCell gridViewCheckBoxCell = (DataGridViewCheckBoxCell)dataGridViewRow1.Cells[0];
                    if (Convert.ToBoolean(gridViewCheckBoxCell.Value))
                    {

                        string file_name_value = dataGridViewRow1.Cells[1].Value.ToString();
                        // The loop runs over a copy of Rows, so removing the row here is safe.
                        this.FamilyGrid.Rows.RemoveAt(dataGridViewRow1.Index);
                        this.contFamilyList--;

                        if (this.contFamilyList < 1)
                        {
                            this.buttonDeleteParameters.Enabled = false;
                            this.buttonFamilyListRemove.Enabled = false;
                            this.SharedParamGrid.Rows.Clear();
                        }

                        // A row is matched to a document by file name only, meaning the last
                        // segment of the stored path after splitting on '\'. For example,
                        // Fam\Door.rfa gives Door.rfa. The matching document is closed and removed
                        // from docRfa and nameRfa at the same index.
                        for (int i = 0; i < this.get_rfa_file.docRfa.Count; i++)
                        {
                            string[] splitRfaName = this.get_rfa_file.nameRfa[i].Split('\\');
                            int indice1 = splitRfaName.Length;
                            if (file_name_value == splitRfaName[indice1 - 1])
                            {
                                this.get_rfa_file.docRfa[i].Close();
                                this.get_rfa_file.docRfa.RemoveAt(i);
                                this.get_rfa_file.nameRfa.RemoveAt(i);
                            }
                        }
                        this.buttonFamilyListRemove.Enabled = false;
                    }
                }
            }



            // Second pass over the remaining documents. A shared parameter is added under its
            // definition name. A non-shared one triggers a scan of that document's non-shared
            // list, which adds each name with a positive element id. Revit gives built-in
            // parameters negative ids, so those are left out.
            for (int i = 0; i < get_rfa_file.docRfa.Count; i++)
            {
                // this.doc is pointed at each document in turn. After the loop it stays on the
                // last remaining document, and with none left it keeps its previous value.
                doc = get_rfa_file.docRfa[i];
                FamilyManager familyManager = this.doc.FamilyManager;
                FamilyParameterSet parameters = familyManager.Parameters;
                FamilyParameterSetIterator parametersIterator = parameters.ForwardIterator();
                parametersIterator.Reset();

                for (int j = 0; j < get_rfa_file.docRfa.Count; j++)
                {
                    while (parametersIterator.MoveNext())
                    {
                        FamilyParameter familyParameter = parametersIterator.Current as FamilyParameter;
                        if (familyParameter.IsShared)
                        {
                            string definitionName = familyParameter.Definition.Name;

                            if (!usedParamNames.Contains(definitionName))
                            {
                                usedParamNames.Add(definitionName);
                                usedParamNameType.Add("Shared");
                            }
                        }
                        else
                        {
                            // Refills existingNonSharedParams from this.doc, which at this point
                            // is the document of the current outer pass.
                            Collect_existing_non_shared_parameters();

                            for (int id = 0; id < this.existingNonSharedParams.Count; id++)
                            {
                                string definitionName = existingNonSharedParams[id].Name;
                                if ((!usedParamNames.Contains(definitionName))
                                    && (existingNonSharedParams[id].ElemID.IntegerValue > 0))
                                {
                                    usedParamNames.Add(definitionName);
                                    usedParamNameType.Add("Not Shared");
                                }
                            }
                        }
                    }
                }
            }

            // Each row is added at the same index as its list entry, so Rows[index] is the row
            // just added when its colour is set. The sort afterwards moves rows together with
            // their styles.
            for (int index = 0; index < usedParamNames.Count; index++)
            {
                this.SharedParamGrid.Rows.Add(new object[3] { false, usedParamNames[index], usedParamNameType[index] });

                if (usedParamNameType[index] == "Shared")
                    this.SharedParamGrid.Rows[index].DefaultCellStyle.BackColor = Color.LightBlue;
            }

            // Orders the list by name, ascending. The name column uses programmatic sort mode, so
            // only calls like this one sort it.
            this.SharedParamGrid.Sort(this.SharedParamGrid.Columns[1], ListSortDirection.Ascending);
        }


        /// <summary>
        /// Commits any pending checkbox edit, then counts pairs made of one ticked family row and
        /// one ticked parameter row. For example, 2 ticked families and 3 ticked parameters give 6.
        /// The count is stored through SetSelectedCount and also returned.
        /// </summary>
        private int Dgv1_end_edit()
        {
            int count = 0;
            // EndEdit pushes a checkbox change that is still being edited into the cell value
            // before the count reads it.
            this.FamilyGrid.EndEdit();
            foreach (DataGridViewRow dataGridViewRow1 in this.FamilyGrid.Rows)
            {
                foreach (DataGridViewRow dataGridViewRow2 in this.SharedParamGrid.Rows)
                {
                    if (dataGridViewRow1.Cells[0].Value != null && dataGridViewRow2.Cells[0].Value != null)
                    {

                        DataGridViewCheckBoxCell gridViewCheckBoxCell1 = (DataGridViewCheckBoxCell)dataGridViewRow1.Cells[0];
                        DataGridViewCheckBoxCell gridViewCheckBoxCell2 = (DataGridViewCheckBoxCell)dataGridViewRow2.Cells[0];
                        if (Convert.ToBoolean(gridViewCheckBoxCell1.Value) && Convert.ToBoolean(gridViewCheckBoxCell2.Value))
                            ++count;
                    }
                }
            }
            this.SetSelectedCount(count);
            return count;
        }

        /// <summary>
        /// Counts only the ticked parameter rows, for example 3, and stores that number in
        /// selectedCount, replacing any count Dgv1_end_edit left there.
        /// </summary>
        private int Dgv2_end_edit()
        {
            this.SharedParamGrid.EndEdit();
            int count = 0;
            foreach (DataGridViewRow dataGridViewRow in this.SharedParamGrid.Rows)
            {
                if (dataGridViewRow.Cells[0].Value != null)
                {
                    DataGridViewCheckBoxCell gridViewCheckBoxCell =
                       (DataGridViewCheckBoxCell)dataGridViewRow.Cells[0];
                    if (Convert.ToBoolean(gridViewCheckBoxCell.Value))
                    {
                        ++count;
                    }
                }
            }
            this.SetSelectedCount(count);
            return count;
        }


        private void Radiobutton_clear_all_changed(object sender, EventArgs e)
        {
            ClearAllSelections();
        }
        #endregion


        #region <<Close window>
        /// <summary>
        /// If the bar is short of the per-file total, it is filled to Maximum before every loaded
        /// family is closed.
        /// </summary>
        private void Close_task()
        {

            // The parameter lists gathered during the run are dropped so that a later run builds
            // them again from the documents.
            this.existingNonSharedParams.Clear();
            this.existingParams.Clear();
            this.existingParam.Clear();

            ClearAllSelections();

            if (this.progressBarNew.Value < this.get_rfa_file.numFileRfa * 7)
                this.progressBarNew.Value = this.progressBarNew.Maximum;

            // Closes each loaded family document in list order. docRfa itself is not cleared here.
            foreach (Document familyDoc in this.get_rfa_file.docRfa)
                familyDoc.Close();
        }
        #endregion


        #region <<Reset window>
        /// <summary>
        /// Handler for the Reset button. It clears the collected parameter lists, both grids, the
        /// filter text and combo items, both labels and the progress, and disables DELETE and
        /// Remove. The documents held by get_rfa_file are neither closed nor removed, and
        /// contFamilyList keeps its value.
        /// </summary>
        private void Reset_window(object sender, EventArgs e)
        {
            this.existingNonSharedParams.Clear();
            this.existingParams.Clear();

            this.existingFamilyParam.Clear();
            this.existingParamNames.Clear();
            this.existingParam.Clear();

            this.buttonDeleteParameters.Enabled = false;
            this.buttonFamilyListRemove.Enabled = false;

            // When the box held text, setting it to "" raises TextChanged.
            // Get_text_box_filter_shared therefore runs at this point, before the combo and the
            // grids below are cleared.
            this.textBoxFilterShared.Text = "";
            this.comboBoxSharedParameters.Items.Clear();
            this.comboBoxSharedParameters.ResetText();

            this.label1.Text = "";
            this.label2.Text = "";

            this.FamilyGrid.Rows.Clear();
            this.SharedParamGrid.Rows.Clear();

            this.progressBarNew.Value = 0;
            this.ProgressStep = 0;
            selectedCount = 0;
        }
        /// <summary>
        /// Same steps as the Reset button handler, without event arguments, for calls from the
        /// delete loop and the value-setting code.
        /// </summary>
        private void Reset_window()
        {
            this.existingNonSharedParams.Clear();
            this.existingParams.Clear();

            this.existingFamilyParam.Clear();
            this.existingParamNames.Clear();
            this.existingParam.Clear();

            this.buttonDeleteParameters.Enabled = false;
            this.buttonFamilyListRemove.Enabled = false;

            this.textBoxFilterShared.Text = "";
            this.comboBoxSharedParameters.Items.Clear();
            this.comboBoxSharedParameters.ResetText();

            this.label1.Text = "";
            this.label2.Text = "";

            this.FamilyGrid.Rows.Clear();
            this.SharedParamGrid.Rows.Clear();

            this.progressBarNew.Value = 0;
            this.ProgressStep = 0;
            selectedCount = 0;
        }

        /// <summary>
        /// Closes the form, then sends Ctrl+F4 as keystrokes to whichever window has focus next.
        /// </summary>
        private void Close_window(object sender, EventArgs e)
        {
            this.Close();
            SendKeys.Send("^{F4}");
        }
        #endregion


        #region <<New Value dgv1, DGV2>>
        /// <summary>
        /// Makes the family list single-choice. The clicked row's tick is toggled and every other
        /// row is set to 0. Remove ends up enabled only when the clicked row is ticked after the
        /// toggle, and is disabled when the click clears it.
        /// </summary>
        private void Dgv1_cell_content_click(
      object sender,
      DataGridViewCellEventArgs e)
        {
            foreach (DataGridViewRow dataGridViewRow in this.FamilyGrid.Rows)
            {
                if (dataGridViewRow.Index == e.RowIndex)
                {
                    DataGridViewCheckBoxCell gridViewCheckBoxCell =
                       (DataGridViewCheckBoxCell)dataGridViewRow.Cells[0];
                    if (Convert.ToBoolean(gridViewCheckBoxCell.Value))
                    {
                        dataGridViewRow.Cells[0].Value = 0;
                        this.buttonFamilyListRemove.Enabled = false;
                    }
                    else
                        dataGridViewRow.Cells[0].Value = 1;
                }
                else
                    dataGridViewRow.Cells[0].Value = 0;


                if (dataGridViewRow.Cells[0].Value != null)
                {
                    DataGridViewCheckBoxCell gridViewCheckBoxCell =
                       (DataGridViewCheckBoxCell)dataGridViewRow.Cells[0];
                    if (Convert.ToBoolean(gridViewCheckBoxCell.Value))
                    {
                        this.buttonFamilyListRemove.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Toggles the tick of the clicked parameter row and leaves the other rows as they are, so
        /// several parameters can be ticked at once. It then rebuilds sharedParameterSelected and
        /// enables DELETE only when that list is not empty.
        /// </summary>
        private void Dgv2_cell_content_click(
           object sender,
           DataGridViewCellEventArgs e)
        {
            // Index of the last clicked parameter row, kept for other code in the class.
            this.numRowSelected = e.RowIndex;
            this.sharedParameterSelected.Clear();
            foreach (DataGridViewRow dataGridViewRow in this.SharedParamGrid.Rows)
            {
                DataGridViewCheckBoxCell gridViewCheckBoxCell =
                        (DataGridViewCheckBoxCell)dataGridViewRow.Cells[0];
                if (dataGridViewRow.Index == e.RowIndex)
                {
                    if (Convert.ToBoolean(gridViewCheckBoxCell.Value))
                    {
                        dataGridViewRow.Cells[0].Value = 0;
                        this.buttonDeleteParameters.Enabled = false;
                    }
                    else
                    {
                        DataGridViewCheckBoxCell gridViewCheckBox2 =
                      (DataGridViewCheckBoxCell)dataGridViewRow.Cells[0];
                        if (Convert.ToBoolean(gridViewCheckBox2.Value))
                        {
                            dataGridViewRow.Cells[0].Value = 0;
                            this.buttonDeleteParameters.Enabled = false;
                        }
                        else
                            dataGridViewRow.Cells[0].Value = 1;
                    }
                }
                else
                    dataGridViewRow.Cells[0].Value = dataGridViewRow.Cells[0].Value;
            }

            foreach (DataGridViewRow dataGridViewRow in this.SharedParamGrid.Rows)
            {
                if (dataGridViewRow.Cells[0].Value != null)
                {
                    DataGridViewCheckBoxCell gridViewCheckBoxCell =
                       (DataGridViewCheckBoxCell)dataGridViewRow.Cells[0];
                    if (Convert.ToBoolean(gridViewCheckBoxCell.Value))
                    {
                        // If any row is ticked while no family document is loaded, a warning
                        // appears and the method returns. DELETE then keeps the state left by the
                        // toggle step.
                        if (this.get_rfa_file.docRfa.Count > 0)
                            sharedParameterSelected.Add(dataGridViewRow.Cells[1].Value.ToString());
                        else
                        {
                            MessageBox.Show("No family file selected. \n\nPlease select one or more rfa file.", "Delete Parameters", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;

                        }
                    }
                }
            }

            if (sharedParameterSelected.Count != 0)
                this.buttonDeleteParameters.Enabled = true;
            else
                this.buttonDeleteParameters.Enabled = false;
        }
        #endregion

        /// <summary>
        /// Opens the drop-down list as soon as a combo box receives focus. The sender must be a
        /// ComboBox.
        /// </summary>
        private void cmb_Enter(object sender, EventArgs e)
        {
            (sender as ComboBox).DroppedDown = true;

        }

        #region <<combo box group list>>
        /// <summary>
        /// SelectedIndex.ToString() gives text such as "-1" or "2" and is never null, so any change
        /// of selection enables DELETE.
        /// </summary>
        private void comboGroup_SelectedIndexChanged(
          object sender,
          EventArgs e)
        {
            string text = (sender as ComboBox).SelectedIndex.ToString();
            if (text != null)
            {
                this.buttonDeleteParameters.Enabled = true;

            }
        }
        #endregion


        #region <<Button clear filter parameters and textbox filter changed >
        /// <summary>
        /// Clearing the box raises TextChanged, which re-runs the filters with empty text and makes
        /// every row visible again, unless the type combo still holds text.
        /// </summary>
        private void Button_clear_filter_shared_parameters_click(
            object sender,
            EventArgs e)
        {
            this.textBoxFilterShared.Clear();
        }

        /// <summary>
        /// Runs on every keystroke and re-evaluates both filters over all parameter rows.
        /// </summary>
        private void Textbox_filter_shared_parameters_changed(
       object sender,
       EventArgs e)
        {
            this.Get_text_box_filter_shared();
        }
        #endregion


        #region <<Button Help>
        /// <summary>
        /// Opens the help PDF in the Resources folder that sits one level above the assembly's
        /// folder. For example, an assembly in AddIn\bin gives
        /// AddIn\Resources\DeleteParameters_HelpText.pdf. Any exception while starting it shows the
        /// re-install message.
        /// </summary>
        private void Get_help(object sender, EventArgs e)
        {
            var assemblyPath = Assembly.GetExecutingAssembly().Location;
            FileInfo fileInfo = new FileInfo(assemblyPath);
            string path = Path.Combine(fileInfo.Directory.Parent.FullName + "\\Resources\\");

            try
            {
                string path1 = path + "DeleteParameters_HelpText.pdf";
                Process.Start(path1);
            }
            catch (Exception)
            {
                var text = "The System cannot find the Help file. \n\nPlease try re-installing the App.";
                var caption = "Delete Parameters Help";
                var buttons = MessageBoxButtons.OK;
                MessageBox.Show(text, caption, buttons, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region <<Set background row color>>
        /// <summary>
        /// For each loaded document that has a row in the family list (matched by file name), tints
        /// light blue every parameter row whose name equals a shared parameter of that document.
        /// This method never turns a row white, so earlier tints remain.
        /// </summary>
        private void Set_background_color()
        {
            for (int i = 0; i < get_rfa_file.docRfa.Count; i++)
            {
                doc = get_rfa_file.docRfa[i];
                string docName = get_rfa_file.nameRfa[i];
                string[] splitDocName = docName.Split('\\');
                int indice1 = splitDocName.Length;
                string fileName = splitDocName[indice1 - 1];
                familyMgr = this.doc.FamilyManager;
                foreach (DataGridViewRow dataGridViewRow1 in this.FamilyGrid.Rows)
                {
                    if (FamilyGrid.Rows[dataGridViewRow1.Index].Cells[1].Value.ToString() == fileName)
                    {
                        foreach (DataGridViewRow dataGridViewRow2 in this.SharedParamGrid.Rows)
                        {
                            int indice = dataGridViewRow2.Index;
                            foreach (FamilyParameter familyPar1 in familyMgr.Parameters)
                            {
                                if (familyPar1.IsShared == true
                                    && SharedParamGrid.Rows[indice].Cells[1].Value.ToString() == familyPar1.Definition.Name)
                                {
                                    dataGridViewRow2.DefaultCellStyle.BackColor = Color.LightBlue;
                                }
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// The first pass whitens a light-blue row when any shared parameter of a listed document
        /// has a different name. A document with two or more shared parameters always has one that
        /// differs. The second pass repeats Set_background_color and restores light blue to rows
        /// whose name matches a shared parameter.
        /// </summary>
        private void Set_background_color_bis()
        {
            for (int i = 0; i < get_rfa_file.docRfa.Count; i++)
            {
                doc = get_rfa_file.docRfa[i];
                string docName = get_rfa_file.nameRfa[i];
                string[] splitDocName = docName.Split('\\');
                int indice1 = splitDocName.Length;
                string fileName = splitDocName[indice1 - 1];
                familyMgr = this.doc.FamilyManager;
                foreach (DataGridViewRow dataGridViewRow1 in this.FamilyGrid.Rows)
                {
                    if (FamilyGrid.Rows[dataGridViewRow1.Index].Cells[1].Value.ToString() == fileName)
                    {
                        foreach (DataGridViewRow dataGridViewRow in this.SharedParamGrid.Rows)
                        {
                            int indice = dataGridViewRow.Index;
                            foreach (FamilyParameter familyPar1 in familyMgr.Parameters)
                            {
                                // Color.Name is "LightBlue" for the named colour assigned through
                                // Color.LightBlue. A colour built from the same ARGB values
                                // reports a hex name instead and does not pass this test.
                                if (familyPar1.IsShared == true && SharedParamGrid.Rows[indice].DefaultCellStyle.BackColor.Name == "LightBlue"
                                    && SharedParamGrid.Rows[indice].Cells[1].Value.ToString() != familyPar1.Definition.Name)
                                {
                                    dataGridViewRow.DefaultCellStyle.BackColor = Color.White;
                                }
                            }

                        }
                    }
                }
            }

            for (int i = 0; i < get_rfa_file.docRfa.Count; i++)
            {
                doc = get_rfa_file.docRfa[i];
                string docName = get_rfa_file.nameRfa[i];
                string[] splitDocName = docName.Split('\\');
                int indice1 = splitDocName.Length;
                string fileName = splitDocName[indice1 - 1];
                familyMgr = this.doc.FamilyManager;
                foreach (DataGridViewRow dataGridViewRow1 in this.FamilyGrid.Rows)
                {
                    if (FamilyGrid.Rows[dataGridViewRow1.Index].Cells[1].Value.ToString() == fileName)
                    {
                        foreach (DataGridViewRow dataGridViewRow2 in this.SharedParamGrid.Rows)
                        {
                            int indice = dataGridViewRow2.Index;
                            foreach (FamilyParameter familyPar1 in familyMgr.Parameters)
                            {
                                if (familyPar1.IsShared == true

                                    && SharedParamGrid.Rows[indice].Cells[1].Value.ToString() == familyPar1.Definition.Name)
                                {
                                    dataGridViewRow2.DefaultCellStyle.BackColor = Color.LightBlue;
                                }
                            }

                        }
                    }
                }
            }
        }
        #endregion

        #region <<Button chose parameters and parameter position>>
        //~EVENTS BUTTONS
        private void Button_delete_parameters(object sender, System.EventArgs e)
        {
            // Handler for DELETE. It locks the buttons, then for each loaded document, in order,
            // points this.doc at it, collects its parameters, deletes the ticked ones and appends
            // its log section. The progress advances by 1 at the start and 6 for each file,
            // reaching 13 for two files. A -999 exitCode stops the loop and resets the window.
            this.exitCode = 0;
            this.buttonDeleteParameters.Enabled = false;
            this.buttonClose.Enabled = false;
            this.buttonHelp.Enabled = false;
            this.buttonReset.Enabled = false;
            this.buttonClearFilterParameters.Enabled = false;
            // ProgressStep continues from its current value. Reset_window, which runs at the end
            // of every run, is what sets it back to 0.
            this.ProgressStep = this.ProgressStep + 1;
            this.Progress_bar();

            for (int i = 0; i < this.get_rfa_file.docRfa.Count; i++)
            {
                this.ProgressStep = this.ProgressStep + 1;
                this.Progress_bar();
                // this.doc is re-pointed to each file in turn.
                // Collect_existing_parameters and Delete_parameters both act on
                // this.doc, so the assignment must come before them.
                this.doc = this.get_rfa_file.docRfa[i];
                string nomeRfa = this.get_rfa_file.nameRfa[i];
                this.ProgressStep = this.ProgressStep + 1; this.Progress_bar();

                this.ProgressStep = this.ProgressStep + 1; this.Progress_bar();
                // Must run after this.doc is assigned and before Delete_parameters, because the
                // deletion looks up ticked names in the list this call builds.
                Collect_existing_parameters();
                this.ProgressStep = this.ProgressStep + 1; this.Progress_bar();

                Delete_parameters();
                this.ProgressStep = this.ProgressStep + 1; this.Progress_bar();

                if (this.exitCode == -999)
                {
                    string text = "Process terminated with errors!\n\nCheck the log to verify the processes successfully completed.";
                    string caption = "Delete Parameters - Error.";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    MessageBox.Show(text, caption, buttons, MessageBoxIcon.Exclamation);

                    this.Reset_window();
                    this.buttonReset.Enabled = true;
                    this.buttonClose.Enabled = true;
                    this.buttonHelp.Enabled = true;

                    // For -999, Log_setup writes only the header (when this is the first file) and
                    // one "terminated with ERRORS" line. It therefore does not need the grid rows
                    // that Reset_window has just emptied.
                    this.Log_setup(i, this.exitCode);
                    this.exitCode = 0;
                    return;
                }

                // Written before the next file is processed, so log sections follow the order of
                // docRfa. When i is 0, this call also creates the log file.
                this.Log_setup(i, this.exitCode);
                this.ProgressStep = this.ProgressStep + 1; this.Progress_bar();
            }

            //Close revit doc project.
            this.Close_task();

            // The message names the log file and the folder of nomeFileRfa, which is the same
            // folder Log_setup wrote to.
            string text1 = "Process Completed\n\n";
            text1 += "Check Log File: " + this.logName +
                "\n\nin Folder: " + Path.GetDirectoryName(this.get_rfa_file.nomeFileRfa);
            // With only an OK button, the box returns DialogResult.OK when dismissed, so the
            // buttons are re-enabled and the window reset after the user closes it.
            if (MessageBox.Show(text1, "Delete Parameters", MessageBoxButtons.OK, MessageBoxIcon.Information) == DialogResult.OK)
            {
                this.progressBarNew.Value = 0;
                this.buttonClose.Enabled = true;
                this.buttonHelp.Enabled = true;
                this.buttonClearFilterParameters.Enabled = true;
                this.buttonReset.Enabled = true;
                this.Reset_window();
            }
        }

        /// <summary>
        /// Appends the log section for document i, choosing the wording from exitCode. The log name
        /// takes the form
        /// DeleteParameters_Log_&lt;year&gt;-&lt;month&gt;-&lt;day&gt;_&lt;time&gt;.txt and lives
        /// in the folder of get_rfa_file.nomeFileRfa.
        /// </summary>
        private void Log_setup(int i, int exitCode)
        {

            //Set log file name
            if (i == 0)
            {
                // Month and day are not zero-padded, so a single-digit month gives one digit.
                // ToLongTimeString follows the current culture, and each ':' becomes '-' so that
                // the result can be used in a file name.
                string YearString = DateTime.Now.Year.ToString();
                string MonthString = DateTime.Now.Month.ToString();
                string DayString = DateTime.Now.Day.ToString();

                string TimeString = DateTime.Now.ToLongTimeString();
                string DateStr = YearString + "-" + MonthString + "-" + DayString;
                string TimeStr = TimeString.Replace(":", "-");

                string logStr = DateStr + "_" + TimeStr;
                this.logName = "DeleteParameters_Log_" + logStr + ".txt";

                string logPath = Path.GetDirectoryName(this.get_rfa_file.nomeFileRfa) + "\\" + this.logName;
                // A file with the same name, which appears when two runs produce the same time
                // text, is deleted so that each run starts a fresh log.
                if (File.Exists(logPath))
                    File.Delete(logPath);

                string logStr1 = " ";
                // Header: a blank line, the current date and time, another blank line, then the
                // banner line.
                Write_log_noTime(logPath, logStr1);
                logStr1 = DateTime.Now.ToString();
                Write_log(logPath, logStr1);
                logStr1 = " ";
                Write_log_noTime(logPath, logStr1);
                logStr1 = "=============================================  'Delete Parameters' plug-in Log  ==============================================";
                Write_log(logPath, logStr1);
            }

            //Get log data
            string logPath1 = Path.GetDirectoryName(this.get_rfa_file.nomeFileRfa) + "\\" + this.logName;
            // The log shows only the file name, the last '\' segment of nameRfa[i].
            string fn = this.get_rfa_file.nameRfa[i];
            string[] pathParts = fn.Split('\\');
            int indice1 = pathParts.Length;
            string fileName = pathParts[indice1 - 1];

            //Write Log
            if (exitCode == 0)
            {
                // With exitCode 0, every row ticked in SharedParamGrid at this moment is logged as
                // deleted, so the ticks must still be in place when this runs.
                string logStr = " ";
                Write_log_noTime(logPath1, logStr);
                string txt1 = "Processing of ";
                string txt2 = fileName;
                Write_log_noTime(logPath1, txt1, txt2);
                logStr = " ";
                Write_log_noTime(logPath1, logStr);



                foreach (DataGridViewRow dataGridViewRow in this.SharedParamGrid.Rows)
                {
                    DataGridViewCheckBoxCell gridViewCheckBoxCell = (DataGridViewCheckBoxCell)dataGridViewRow.Cells[0];
                    if (Convert.ToBoolean(gridViewCheckBoxCell.Value))
                    {
                        string txt4 = "Parameter";
                        string txt5 = "<" + dataGridViewRow.Cells[1].Value.ToString() + ">";
                        string txt6 = "successfully deleted";
                        string txt7 = "";
                        string txt8 = "";
                        Write_log_noTime(logPath1, txt4, txt5, txt6, txt7, txt8);
                    }
                }
            }

            // With -1, a ticked name listed in notFound is logged as "was not found" and every
            // other ticked name as deleted. notFound holds only this document's misses, because
            // Delete_parameters clears it on every call.
            if (exitCode == -1)
            {
                string logStr = " ";
                Write_log_noTime(logPath1, logStr);

                string txt1 = "Processing of ";
                string txt2 = fileName;
                Write_log_noTime(logPath1, txt1, txt2);
                logStr = " ";
                Write_log_noTime(logPath1, logStr);

                foreach (DataGridViewRow dataGridViewRow in this.SharedParamGrid.Rows)
                {
                    int cont = 0;
                    DataGridViewCheckBoxCell gridViewCheckBoxCell = (DataGridViewCheckBoxCell)dataGridViewRow.Cells[0];
                    if (Convert.ToBoolean(gridViewCheckBoxCell.Value))
                    {
                        cont = 0;
                        for (int j = 0; j < this.notFound.Count; j++)
                        {
                            if (notFound[j] == dataGridViewRow.Cells[1].Value.ToString())
                                cont++;
                        }
                        if (cont > 0)
                        {
                            string txt24 = "Parameter";
                            string txt25 = "<" + dataGridViewRow.Cells[1].Value.ToString() + ">";
                            string txt36 = "was not found";
                            string txt37 = "";
                            string txt38 = "";
                            Write_log_noTime(logPath1, txt24, txt25, txt36, txt37, txt38);
                        }
                        else
                        {
                            string txt4 = "Parameter";
                            string txt5 = "<" + dataGridViewRow.Cells[1].Value.ToString() + ">";
                            string txt6 = "successfully deleted";
                            string txt7 = "";
                            string txt8 = "";
                            Write_log_noTime(logPath1, txt4, txt5, txt6, txt7, txt8);
                        }
                    }
                }
            }

            // An error writes one line for the file and lists no parameters.
            if (exitCode == -999)
            {
                string logStr = " ";
                Write_log_noTime(logPath1, logStr);

                string txt1 = "Processing of ";
                string txt2 = fileName;
                string txt3 = "  terminated with ERRORS!";
                Write_log_noTime(logPath1, txt1, txt2, txt3);
            }

        }
        #endregion

        #region <<collect existing parameters>>
        //existing parameters of the current family document
        public void Collect_existing_parameters()
        {
            // Rebuilds existingParams from the current document's parameters. Shared
            // parameters are always added. Non-shared ones are added only with a positive element
            // id. Shared entries get guid1 as their GUID, and guid1 is never assigned in this
            // class.
            this.existingParams.Clear();
            familyMgr = this.doc.FamilyManager;
            FamilyType curType = familyMgr.CurrentType;
            //get all existing parameters in current family document
            foreach (FamilyParameter fp1 in familyMgr.Parameters)
            {
                if (fp1.IsShared == true)
                {
                    this.existingParams.Add(new ExistingSharedParam
                    {
                        GUID = guid1.ToString(),
                        Name = fp1.Definition.Name,
                        ElemID = fp1.Id

                    });
                }
                else
                {
                    // Revit gives built-in parameters negative element ids, so this test keeps
                    // them out of the list.
                    if (fp1.Id.IntegerValue > 0)
                    {
                        this.existingParams.Add(new ExistingSharedParam
                        {
                            Name = fp1.Definition.Name,
                            ElemID = fp1.Id
                        });
                    }
                }
            }
        }
        /// <summary>
        /// Refills existingNonSharedParams with every non-shared parameter of this.doc, built-in
        /// ones with negative ids included. Shared parameters fall into the empty branch and are
        /// skipped. GUID is left unset on each entry.
        /// </summary>
        public void Collect_existing_non_shared_parameters()
        {
            this.existingNonSharedParams.Clear();
            familyMgr = this.doc.FamilyManager;
            FamilyType curType = familyMgr.CurrentType;
            //get all existing parameters in current family document
            foreach (FamilyParameter fp1 in familyMgr.Parameters)
            {
                if (fp1.IsShared == true)
                {

                }
                else
                {
                    this.existingNonSharedParams.Add(new ExistingSharedParam
                    {
                        Name = fp1.Definition.Name,
                        ElemID = fp1.Id
                    });
                }
            }
        }

        #endregion

        #region <<Delete Shared Parameters >>
        /// <summary>
        /// Deletes every ticked parameter from the current family document (this.doc). Names are
        /// matched against existingParams, so Collect_existing_parameters must
        /// have run on the same document first. Ticked names with no match go into notFound, and
        /// any entry there sets exitCode to -1 so Log_setup writes "was not found" lines.
        /// </summary>
        private void Delete_parameters()
        {
            this.exitCode = 0;
            notFound.Clear();
            FamilyManager familyManager = this.doc.FamilyManager;
            // trans is started and committed around each single delete below rather than once
            // around the whole loop.
            Transaction trans = new Transaction(this.doc);

            foreach (DataGridViewRow dataGridViewRow in this.SharedParamGrid.Rows)
            {
                DataGridViewCheckBoxCell dataGridViewCheckBoxCell =
                   (DataGridViewCheckBoxCell)dataGridViewRow.Cells[0];
                if (Convert.ToBoolean(dataGridViewCheckBoxCell.Value))
                {
                    int cont = 0;
                    for (int j = 0; j < this.existingParams.Count; j++)
                    {
                        // Names are compared with ==, so the match is exact and case-sensitive.
                        // Every entry in existingParams with that name leads to a delete attempt
                        // and adds one to cont.
                        if (dataGridViewRow.Cells[1].Value.ToString() == existingParams[j].Name)
                        {
                            cont++;
                            trans.Start("Delete Parameters");
                            // ElementId.ToString gives the integer as text, for example "12345",
                            // which is parsed back here. An id of 0 or below is not deleted,
                            // although the transaction is still started and committed.
                            int ID = Convert.ToInt32(existingParams[j].ElemID.ToString());
                            if (ID > 0)
                            {
                                this.doc.Delete(new ElementId(ID));
                            }
                            trans.Commit();

                        }
                    }
                    // A ticked name that this document does not have is recorded for the log and
                    // is not treated as an error.
                    if (cont == 0) notFound.Add(dataGridViewRow.Cells[1].Value.ToString());
                }
            }
            if (notFound.Count > 0) this.exitCode = -1;

            // The family manager is disposed and the document saved to its own file even when
            // nothing was deleted.
            familyManager.Dispose();
            this.doc.Save();
            if (trans != null)
                trans.Dispose();
        }
        #endregion

        #region <<Add shared parameters all pos>>
        /// <summary>
        /// Looks up a nested family given as "Family:Type" text, with spaces around each part
        /// trimmed, so "Base : Tall" gives "Base" and "Tall". The family part must equal the name
        /// of a Family element, and the type part the name of an element in the lighting fixtures
        /// category. The id of the last such element is returned. Text without ':' has no second
        /// part, and indexing it throws.
        /// </summary>
        private int Get_family_list(string familyName, string nomeRfa)
        {
            int ID = 0;
            int cont = 0;
            int cont2 = 0;

            string[] splittedStrings = familyName.Split(':');

            FilteredElementCollector includeColl5 = new
            FilteredElementCollector(this.doc).OfClass(typeof(Family));
            foreach (Element e5 in includeColl5)
            {
                string titleStr = e5.Name.ToString();
                if (titleStr == splittedStrings[0].Trim())
                    cont++;
            }


            FilteredElementCollector includeColl1 = new
            FilteredElementCollector(this.doc).OfCategory(
                BuiltInCategory.OST_LightingFixtures);
            foreach (Element e1 in includeColl1)
            {
                string titleStr1 = e1.Name.ToString();
                if (titleStr1 == splittedStrings[1].Trim() && cont != 0)
                {
                    cont2++;
                    ID = e1.Id.IntegerValue;
                }
            }

            // When either lookup fails, a warning appears, exitCode becomes -999 and the method
            // returns 0, which callers treat as not found.
            if (cont == 0 || cont2 == 0)
            {
                string text = "The nested family '" + familyName + "' was not found.\n\nPlease check the following family file: " + nomeRfa + ".";
                string caption = "Add Shared Parameters - Error.";
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                MessageBox.Show(text, caption, buttons, MessageBoxIcon.Warning);
                this.exitCode = -999;
            }
            return ID;
        }

        /// <summary>
        /// Returns the integer id of the material whose name equals materialDescription exactly,
        /// the last one if several match, or 0 when none does. Callers treat 0 as not found.
        /// </summary>
        private int Get_element_id_list(string materialDescription)
        {
            int ID = 0;
            FilteredElementCollector includeColl3 = new
            FilteredElementCollector(this.doc).OfClass(typeof(Material));
            foreach (Element e3 in includeColl3)
            {
                string titleStr = e3.Name.ToString();
                ElementId idType = e3.Id;
                if (materialDescription == titleStr)
                    ID = idType.IntegerValue;
            }
            return ID;
        }


        private int Get_nested_family_list(string nomeRfa)
        {
            int ID = 0;

            foreach (DataGridViewRow dataGridViewRow in this.SharedParamGrid.Rows)
            {
                DataGridViewCheckBoxCell gridViewCheckBoxCell =
                (DataGridViewCheckBoxCell)dataGridViewRow.Cells[0];
                if (Convert.ToBoolean(gridViewCheckBoxCell.Value))
                {
                    int indice2 = dataGridViewRow.Index;
                    string eachParamValue = Read_parameter_value_in_txt_file(nomeRfa, indice2);
                    string[] splittedStrings = eachParamValue.Split(':');

                    if (SharedParamGrid.Rows[indice2].Cells[2].Value.ToString() == "FamilyType")
                    {
                        FilteredElementCollector includeColl1 = new
                        FilteredElementCollector(this.doc).OfClass(typeof(Family));
                        foreach (Element e1 in includeColl1)
                        {
                            string titleStr1 = e1.Name.ToString();
                            if (titleStr1 == "N1_FOCUS_PLUS_1_Housing")
                            {
                                ID = e1.Id.IntegerValue;
                                MessageBox.Show("value", titleStr1 + "   " + ID.ToString());
                            }
                        }
                    }
                }
            }
            return ID;
        }

        private void GetNestedFamilyType()
        {
            FilteredElementCollector includeColl;
            includeColl = new FilteredElementCollector(this.doc);
            includeColl.WherePasses(new LogicalOrFilter
               (new ElementIsElementTypeFilter(false),
                  new ElementIsElementTypeFilter(true)));


            foreach (Element e1 in includeColl)
            {
                if (e1.GetType().Name == "FamilyInstance")
                    MessageBox.Show("inst", e1.Name.ToString() + "   " + e1.Id.ToString());

                if (e1.GetType().Name == "Family")
                    MessageBox.Show("family", e1.Name.ToString() + "   " + e1.Id.ToString());
            }
        }

        /// <summary>
        /// Returns the first 3D view in the document that is not a view template, or null when the
        /// document has no such view.
        /// </summary>
        private View3D Get3dView(Document doc)
        {
            FilteredElementCollector c = new FilteredElementCollector(doc).OfClass(typeof(View3D));
            foreach (Element e in c)
            {
                View3D v = (View3D)e;
                Debug.Assert(v != null, "never expected a null view to be returned from filtered element collector");
                if (!v.IsTemplate)
                {
                    return v;
                }
            }
            return null;
        }



        /// <summary>
        /// For each ticked parameter row, reads the value for this family's type from the .txt
        /// beside nomeRfa and writes it into the matching shared parameter of every family type,
        /// committing and saving per row. Rows whose value is "noValue" are skipped. A type with no
        /// matching line, a double that fails to parse, a missing material or a missing nested
        /// family each stop the method after a warning.
        /// </summary>
        public void Set_shared_parameter_value(
            string nomeRfa)
        {
            string eachParamValue = "";
            foreach (DataGridViewRow dataGridViewRow in this.SharedParamGrid.Rows)
            {
                DataGridViewCheckBoxCell gridViewCheckBoxCell =
                         (DataGridViewCheckBoxCell)dataGridViewRow.Cells[0];
                if (Convert.ToBoolean(gridViewCheckBoxCell.Value))
                {
                    int indice2 = dataGridViewRow.Index;
                    eachParamValue = Read_parameter_value_in_txt_file(nomeRfa, indice2);

                    if (eachParamValue == "typeNameNoMatch")
                    {


                        // The .txt name for the message is the file name with ".rfa" replaced, so
                        // Door.rfa gives Door.txt.
                        string[] splitRfaName = nomeRfa.Split('\\');
                        int indicei = splitRfaName.Length;
                        string fileName = splitRfaName[indicei - 1];
                        string nomeRfaTxt = fileName.Replace(".rfa", ".txt");

                        familyMgr = this.doc.FamilyManager;
                        eachParamValue = "";
                        // Picks the last family type with a non-blank name. That is the same rule
                        // Read_parameter_value_in_txt_file uses to find the line, so the warning
                        // names the type that was searched for.
                        foreach (FamilyType famType1 in familyMgr.Types)
                        {
                            if (!string.IsNullOrWhiteSpace(famType1.Name))
                                eachParamValue = famType1.Name;
                        }


                        string text = "No match found for type '" + eachParamValue + "\nin '" + nomeRfaTxt + "\n\n"
                            + "The parameters weren't added because their values aren't available";
                        string caption = "Add Shared Parameters - Error.";
                        MessageBoxButtons buttons = MessageBoxButtons.OK;
                        MessageBox.Show(text, caption, buttons, MessageBoxIcon.Warning);
                        this.exitCode = -999;
                        this.Reset_window();
                        return;
                    }

                    if (eachParamValue != "noValue")
                    {
                        FamilyManager familyManager = this.doc.FamilyManager;
                        FamilyTypeSet familyTypeSet = familyManager.Types;
                        FamilyTypeSetIterator itFam = familyTypeSet.ForwardIterator();
                        itFam.Reset();

                        //transaction start
                        Transaction trans = new Transaction(this.doc);
                        trans.Start("Set_shared_parameter_value");
                        while (itFam.MoveNext())
                        {
                            FamilyType familyType1 = itFam.Current as FamilyType;
                            // FamilyManager.Set always acts on the current type, so setting
                            // CurrentType here makes the writes below apply to this type.
                            familyManager.CurrentType = familyType1;

                            IList<FamilyParameter> param = familyManager.GetParameters();
                            IEnumerator<FamilyParameter> ie = param.GetEnumerator();

                            while (ie.MoveNext())
                            {
                                FamilyParameter eachParam = ie.Current;
                                if (eachParam.IsShared)
                                {
                                    if (eachParam != null && eachParam.Definition.Name
                                        == SharedParamGrid.Rows[indice2].Cells[1].Value.ToString())
                                    {
                                        string storageType = eachParam.StorageType.ToString();
                                        if (storageType == "Double")
                                        {
                                            double value = 0;
                                            // Only text that parses as a double is written.
                                            // Set_shared_parameter_value then passes the string to
                                            // SetValueString, so it is read in the parameter's
                                            // display units.
                                            if (storageType == "Double" && !double.TryParse(eachParamValue, out value))
                                            {
                                                string text = "You are trying to set the illegal value '" + eachParamValue + "' \n\n" + "for the shared parameter '"
                                                    + SharedParamGrid.Rows[indice2].Cells[1].Value.ToString() + "'.";
                                                string caption = "Add Shared Parameters - Error.";
                                                MessageBoxButtons buttons = MessageBoxButtons.OK;
                                                MessageBox.Show(text, caption, buttons, MessageBoxIcon.Warning);
                                                this.exitCode = -999;
                                                this.Reset_window();
                                                familyManager.Dispose();
                                                trans.Commit();
                                                this.doc.Save();
                                                if (trans != null)
                                                    trans.Dispose();
                                                return;

                                            }
                                            else
                                            {
                                                string param_value = eachParamValue;
                                                Set_shared_parameter_value(familyManager, familyType1, eachParam, this.doc, param_value);
                                            }
                                        }
                                        else if (eachParam.Definition.ParameterType.ToString() == "YesNo")
                                        {
                                            // Yes/No parameters accept only the texts "1" and "0".
                                            // Any other text leaves the value unchanged.
                                            if (eachParamValue == "1")
                                                familyManager.Set(eachParam, 1);
                                            else if (eachParamValue == "0")
                                                familyManager.Set(eachParam, 0);

                                        }
                                        else if (storageType == "ElementId")
                                        {
                                            string param_value = "";
                                            // Rows whose type cell is not "FamilyType" are treated
                                            // as material names and resolved to a material element
                                            // id.
                                            if (SharedParamGrid.Rows[indice2].Cells[2].Value.ToString() != "FamilyType")
                                            {
                                                int valueId = Get_element_id_list(eachParamValue);
                                                if (valueId != 0)
                                                {
                                                    param_value = Get_element_id_list(eachParamValue).ToString();
                                                }

                                                else
                                                {

                                                    string[] splitRfaName = nomeRfa.Split('\\');
                                                    int indicei = splitRfaName.Length;
                                                    string fileName = splitRfaName[indicei - 1];

                                                    string text = "The material '" + eachParamValue + "' was not found.\n\nPlease check the following family file: " + fileName + ".";
                                                    string caption = "Add Shared Parameters - Error.";
                                                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                                                    MessageBox.Show(text, caption, buttons, MessageBoxIcon.Warning);
                                                    this.exitCode = -999;
                                                    this.Reset_window();
                                                    familyManager.Dispose();
                                                    trans.Commit();
                                                    this.doc.Save();
                                                    if (trans != null)
                                                        trans.Dispose();
                                                    return;
                                                }
                                            }

                                            else
                                            {
                                                // The "FamilyType" column takes a "Family:Type"
                                                // value. A found type is set and the loop goes on;
                                                // when none is found (Get_family_list has shown its
                                                // message) the method returns, committing and saving.
                                                int valueId = Get_family_list(eachParamValue, nomeRfa);
                                                if (valueId != 0)
                                                {
                                                    param_value = Get_family_list(eachParamValue, nomeRfa).ToString();
                                                    Set_shared_parameter_value(familyManager, familyType1, eachParam, this.doc, param_value);
                                                    continue;
                                                }
                                                familyManager.Dispose();
                                                trans.Commit();
                                                this.doc.Save();
                                                if (trans != null)
                                                    trans.Dispose();
                                                return;

                                            }

                                            // Reached only in the material case. The nested-family
                                            // case has already written its value and moved on with
                                            // continue.
                                            Set_shared_parameter_value(familyManager, familyType1, eachParam, this.doc, param_value);
                                        }
                                        else
                                        {
                                            // Strings and other integers go to
                                            // Set_shared_parameter_value as raw text. An integer
                                            // value that is not numeric makes int.Parse throw
                                            // there.
                                            string param_value = eachParamValue;
                                            Set_shared_parameter_value(familyManager, familyType1, eachParam, this.doc, param_value);


                                        }
                                    }
                                }
                            }
                        }
                        //transaction commit
                        familyManager.Dispose();
                        // Normal end for this row: the transaction covering every type is
                        // committed and the family saved before the next ticked row opens a new
                        // transaction.
                        trans.Commit();
                        this.doc.Save();
                        if (trans != null)
                            trans.Dispose();
                    }
                }
            }

        }

        #endregion

        #region <<Family list with parameters button>>
        private void Family_list_remove(object sender, EventArgs e)
        {
            this.Dgv1_remove_family_list();
        }
        #endregion


        #region <<Get text box filter shared>>
        /// <summary>
        /// Shows every row, then applies the name filter, the type filter or both, depending on
        /// which of the text box and the combo are non-empty. When both filters run, a row is
        /// hidden if either one rejects it. With both empty, all rows stay visible.
        /// </summary>
        internal void Get_text_box_filter_shared()
        {
            string text = this.textBoxFilterShared.Text;
            string comboFilter = this.comboBoxSharedParameters.Text;
            foreach (DataGridViewRow dataGridViewRow in this.SharedParamGrid.Rows)
                dataGridViewRow.Visible = true;

            //filter with family name and category
            if (text != "" && comboFilter == "")
                this.Get_filter_row_name();
            else if (text == "" && comboFilter != "")
                this.Get_filter_type();
            else if (text != "" && comboFilter != "")
            {
                this.Get_filter_type();
                this.Get_filter_row_name();
            }

            // GetFirstRow returns -1 when no row is visible. FirstDisplayedScrollingRowIndex does
            // not accept a negative value, so the assignment is skipped in that case.
            int firstRow = SharedParamGrid.Rows.GetFirstRow(DataGridViewElementStates.Visible);
            if (firstRow >= 0)
                SharedParamGrid.FirstDisplayedScrollingRowIndex = firstRow;

        }

        #endregion

        #region <<Button bound shared parameter dialog>
        private void Button_file_rfa_dialog_click(
            object sender,
            EventArgs e)
        {
            // The family grid is disabled while get_rfa_file.BrowseRfaFiles runs with the current
            // document and this form, and enabled again afterwards.
            this.FamilyGrid.Enabled = false;
            this.get_rfa_file.BrowseRfaFiles(this.doc, this);
            this.FamilyGrid.Enabled = true;
        }

        /// <summary>
        /// Regex replacement. With wholeWord set, the pattern is wrapped in \b anchors, so
        /// replacing "Width" leaves "WidthTotal" alone. pattern is treated as a regular expression,
        /// so characters such as '.' or '(' keep their regex meaning.
        /// </summary>
        private string ReplaceText(string input, string pattern, string replacement, bool wholeWord)
        {
            string regexPattern = wholeWord ? string.Format("\\b{0}\\b", pattern) : pattern;
            return Regex.Replace(input, regexPattern, replacement);
        }
        #endregion

        #region <<Read and write txt with values>>


        private void Dgv1_cell_begin_edit(
          object sender,
          DataGridViewCellCancelEventArgs e)
        {
            // Only the checkbox column (index 0) can enter edit mode. Edits that start in any
            // other column are cancelled.
            if (e.ColumnIndex != 0)
                e.Cancel = true;
        }
        private void Dgv2_cell_begin_edit(
         object sender,
         DataGridViewCellCancelEventArgs e)
        {
            if (e.ColumnIndex != 0)
                e.Cancel = true;
        }



        /// <summary>
        /// Renames a parameter in the .txt beside nomeRfa by replacing every "oldName##" with
        /// "newName##". The trailing "##" limits the change to entries written in that form. When
        /// the file is missing, nothing happens.
        /// </summary>
        private void Replace_parameter_in_txt_file(
        string oldName,
        string newName,
        string nomeRfa)
        {
            // String.Replace acts on the whole path, so ".rfa" anywhere in it, including in a
            // folder name, is changed as well.
            string path = nomeRfa.Replace(".rfa", ".txt");
            if (File.Exists(path))
            {
                string str = File.ReadAllText(path);
                str = str.Replace($"{oldName}##", $"{newName}##");
                File.WriteAllText(path, str);
            }
        }

        private string Read_parameter_value_in_txt_file(
            string nomeRfa, int row)
        {
            string path = nomeRfa.Replace(".rfa", ".txt");
            string eachParamValue = "noValue";
            if (File.Exists(path))
            {
                string typeName = "";
                int indice1 = 0;

                // The leading ',' and trailing '##' tie the match to a whole field: "Width" does
                // not match "Overall Width##", and the first header field, which has no comma
                // before it, never matches.
                string headerKey = "," + SharedParamGrid.Rows[row].Cells[1].Value.ToString() + "##";
                string[] lines = File.ReadAllLines(path);
                if (lines[0].Contains(headerKey))
                {
                    string[] headerFields = lines[0].Split(',');

                    familyMgr = this.doc.FamilyManager;
                    // Only the last family type with a non-blank name is looked up, so a family
                    // with several types gets one value, which the caller then writes to every
                    // type.
                    foreach (FamilyType famType1 in familyMgr.Types)
                    {
                        if (!string.IsNullOrWhiteSpace(famType1.Name))
                            typeName = famType1.Name;
                    }

                    // Data lines start at index 1. indice1 stays 0 when no line starts with the
                    // type name, which is why 0 means no match.
                    for (int j = 1; j < lines.Length; j++)
                    {
                        string[] line2 = lines[j].Split(',');

                        if (line2[0] == typeName)
                        {
                            indice1 = j;
                            break;
                        }
                    }

                    if (indice1 == 0)
                    {
                        eachParamValue = "typeNameNoMatch";
                        return eachParamValue;
                    }


                    // Each header field gets its leading comma back, so field i holding "Width##A"
                    // becomes ",Width##A" and matches headerKey. The value returned is field i of
                    // the type's line.
                    for (int i = 0; i < headerFields.Length; i++)
                    {
                        headerFields[i] = ("," + headerFields[i]);
                        if (headerFields[i].Contains(headerKey))
                        {
                            string[] line1 = lines[indice1].Split(',');
                            eachParamValue = line1[i];
                            return eachParamValue;
                        }
                    }
                    return eachParamValue;
                }
                return eachParamValue;
            }
            else return eachParamValue;
        }

        /// <summary>
        /// Appends one line. The format {0:G} has no effect on a string, so the text is written
        /// exactly as given. The writer is opened and closed on every call, so each line reaches
        /// the file at once.
        /// </summary>
        private void Write_log(string logPath, string lineLog)
        {
            StreamWriter streamWriter = File.AppendText(logPath);
            try
            {
                string str = string.Format("{0:G}", lineLog);
                streamWriter.WriteLine(str);
            }
            finally
            {
                streamWriter.Close();
            }
        }

        private void Write_log_noTime(string logPath, string lineLog)
        {
            StreamWriter streamWriter = File.AppendText(logPath);
            try
            {
                string str = string.Format("{0}", lineLog);
                streamWriter.WriteLine(str);
            }
            finally
            {
                streamWriter.Close();
            }
        }
        /// <summary>
        /// Joins two texts with one space. Log_setup passes "Processing of " with a trailing space,
        /// which gives "Processing of  Door.rfa" with two spaces.
        /// </summary>
        private void Write_log_noTime(string logPath, string txt1, string txt2)
        {
            StreamWriter streamWriter = File.AppendText(logPath);
            try
            {
                string str = string.Format("{0} {1}", txt1, txt2);
                streamWriter.WriteLine(str);
            }
            finally
            {
                streamWriter.Close();
            }
        }
        /// <summary>
        /// {1,-10} left-aligns the second text and pads it to at least 10 characters. Longer text
        /// is not cut.
        /// </summary>
        private void Write_log_noTime(string logPath, string txt1, string txt2, string txt3)
        {
            StreamWriter streamWriter = File.AppendText(logPath);
            try
            {
                string str = string.Format("{0} {1,-10} {2,-10} ", txt1, txt2, txt3);
                streamWriter.WriteLine(str);
            }
            finally
            {
                streamWriter.Close();
            }
        }
        /// <summary>
        /// Right-aligns the first text in 18 characters and left-aligns the others in tab-separated
        /// columns of 23, 20 and 15 characters.
        /// </summary>
        private void Write_log_noTime(string logPath, string txt1, string txt2, string txt3, string txt4)
        {
            StreamWriter streamWriter = File.AppendText(logPath);
            try
            {
                string str = string.Format("{0,18} \t{1,-23} \t{2,-20} \t{3,-15}", txt1, txt2, txt3, txt4);
                streamWriter.WriteLine(str);
            }
            finally
            {
                streamWriter.Close();
            }
        }
        /// <summary>
        /// Layout for parameter lines: "Parameter" right-aligned in 20 characters, the bracketed
        /// name padded to 30, the status to 20, then columns of 27 and 5 that Log_setup fills with
        /// empty text.
        /// </summary>
        private void Write_log_noTime(string logPath, string txt1, string txt2, string txt3, string txt4, string txt5)
        {
            StreamWriter streamWriter = File.AppendText(logPath);
            try
            {
                string str = string.Format("{0,20} \t{1,-30} \t{2,-20} \t{3,-27} \t{4, 5}", txt1, txt2, txt3, txt4, txt5);
                streamWriter.WriteLine(str);
            }
            finally
            {
                streamWriter.Close();
            }
        }
        #endregion

        #region <<set appearance bottons>

        /// <summary>
        /// One pressed flag per custom-drawn button. MouseDown sets it, MouseUp clears it, and both
        /// invalidate the button so that its Paint handler draws the matching border.
        /// </summary>
        private bool helpButtonDown = false;
        private bool closeButtonDown = false;
        private bool resetButtonDown = false;
        private bool familyListRemoveButtonDown;
        private bool clearFilterParametersButtonDown;
        private bool openRfaFileDialogButtonDown;
        private bool deleteParametersButtonDown;

        /// <summary>
        /// Draws a 2-pixel border on all four sides: outset while the button is up and inset while
        /// the mouse holds it down. Each other *_Paint handler here does the same for its own
        /// button.
        /// </summary>
        private void buttonHelp_Paint(object sender, PaintEventArgs e)
        {
            // Draw Border
            if (!helpButtonDown)
            {
                ControlPaint.DrawBorder(e.Graphics, this.buttonHelp.ClientRectangle,
                SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,    //Left
                SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,    //Top
                SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,    //right
                SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset);  //bottom

            }
            else
            {
                ControlPaint.DrawBorder(e.Graphics, this.buttonHelp.ClientRectangle,
               SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,     //Left
               SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,     //Top
               SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,     //right
               SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset);    //bottom
            }
        }
        /// <summary>
        /// Invalidate queues a repaint, so the inset border appears while the button is held.
        /// </summary>
        private void buttonHelp_Down(object sender, MouseEventArgs e)
        {
            helpButtonDown = true;
            (sender as Button).Invalidate();
        }
        private void buttonHelp_Up(object sender, MouseEventArgs e)
        {
            helpButtonDown = false;
            (sender as Button).Invalidate();
        }

        private void buttonClose_Paint(object sender, PaintEventArgs e)
        {
            if (!closeButtonDown)
            {
                ControlPaint.DrawBorder(e.Graphics, this.buttonClose.ClientRectangle,
                SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,    //Left
                SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,    //Top
                SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,    //right
                SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset);  //bottom

            }
            else
            {
                ControlPaint.DrawBorder(e.Graphics, this.buttonClose.ClientRectangle,
               SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,     //Left
               SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,     //Top
               SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,     //right
               SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset);    //bottom
            }
        }
        private void buttonClose_Down(object sender, MouseEventArgs e)
        {
            // Same pressed-flag pattern, for the Close button.
            closeButtonDown = true;
            (sender as Button).Invalidate();
        }
        private void buttonClose_Up(object sender, MouseEventArgs e)
        {
            closeButtonDown = false;
            (sender as Button).Invalidate();
        }
        private void buttonReset_Paint(object sender, PaintEventArgs e)
        {
            if (!resetButtonDown)
            {
                ControlPaint.DrawBorder(e.Graphics, this.buttonReset.ClientRectangle,
                SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,    //Left
                SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,    //Top
                SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,    //right
                SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset);  //bottom

            }
            else
            {
                ControlPaint.DrawBorder(e.Graphics, this.buttonReset.ClientRectangle,
               SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,     //Left
               SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,     //Top
               SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,     //right
               SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset);    //bottom
            }
        }
        private void buttonReset_Down(object sender, MouseEventArgs e)
        {
            resetButtonDown = true;
            (sender as Button).Invalidate();
        }
        private void buttonReset_Up(object sender, MouseEventArgs e)
        {
            resetButtonDown = false;
            (sender as Button).Invalidate();
        }
        private void buttonFamilyListRemove_Paint(object sender, PaintEventArgs e)
        {
            if (!familyListRemoveButtonDown)
            {
                ControlPaint.DrawBorder(e.Graphics, this.buttonFamilyListRemove.ClientRectangle,
                SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,    //Left
                SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,    //Top
                SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,    //right
                SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset);  //bottom

            }
            else
            {
                ControlPaint.DrawBorder(e.Graphics, this.buttonFamilyListRemove.ClientRectangle,
               SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,     //Left
               SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,     //Top
               SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,     //right
               SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset);    //bottom
            }
        }
        private void buttonFamilyListRemove_Down(object sender, MouseEventArgs e)
        {
            familyListRemoveButtonDown = true;
            (sender as Button).Invalidate();
        }
        private void buttonFamilyListRemove_Up(object sender, MouseEventArgs e)
        {
            familyListRemoveButtonDown = false;
            (sender as Button).Invalidate();
        }

        private void buttonClearFilterParameters_Paint(object sender, PaintEventArgs e)
        {
            if (!clearFilterParametersButtonDown)
            {
                ControlPaint.DrawBorder(e.Graphics, this.buttonClearFilterParameters.ClientRectangle,
                SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,    //Left
                SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,    //Top
                SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,    //right
                SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset);  //bottom

            }
            else
            {
                ControlPaint.DrawBorder(e.Graphics, this.buttonClearFilterParameters.ClientRectangle,
               SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,     //Left
               SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,     //Top
               SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,     //right
               SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset);    //bottom
            }
        }
        private void buttonClearFilterParameters_Down(object sender, MouseEventArgs e)
        {
            clearFilterParametersButtonDown = true;
            (sender as Button).Invalidate();
        }
        private void buttonClearFilterParameters_Up(object sender, MouseEventArgs e)
        {
            clearFilterParametersButtonDown = false;
            (sender as Button).Invalidate();
        }

        private void buttonOpenRfaFileDialog_Paint(object sender, PaintEventArgs e)
        {
            if (!openRfaFileDialogButtonDown)
            {
                ControlPaint.DrawBorder(e.Graphics, this.buttonOpenRfaFileDialog.ClientRectangle,
                SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,    //Left
                SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,    //Top
                SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,    //right
                SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset);  //bottom

            }
            else
            {
                ControlPaint.DrawBorder(e.Graphics, this.buttonOpenRfaFileDialog.ClientRectangle,
               SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,     //Left
               SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,     //Top
               SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,     //right
               SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset);    //bottom
            }
        }
        private void buttonOpenRfaFileDialog_Down(object sender, MouseEventArgs e)
        {
            openRfaFileDialogButtonDown = true;
            (sender as Button).Invalidate();
        }
        private void buttonOpenRfaFileDialog_Up(object sender, MouseEventArgs e)
        {
            openRfaFileDialogButtonDown = false;
            (sender as Button).Invalidate();
        }
        /// <summary>
        /// Border drawing for DELETE. Set_user_interface wires it together with the matching
        /// MouseDown and MouseUp handlers below.
        /// </summary>
        private void buttonDeleteParameters_Paint(object sender, PaintEventArgs e)
        {
            if (!deleteParametersButtonDown)
            {
                ControlPaint.DrawBorder(e.Graphics, this.buttonDeleteParameters.ClientRectangle,
                SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,    //Left
                SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,    //Top
                SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,    //right
                SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset);  //bottom

            }
            else
            {
                ControlPaint.DrawBorder(e.Graphics, this.buttonDeleteParameters.ClientRectangle,
               SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,     //Left
               SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,     //Top
               SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,     //right
               SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset);    //bottom
            }
        }
        private void buttonDeleteParameters_Down(object sender, MouseEventArgs e)
        {
            deleteParametersButtonDown = true;
            (sender as Button).Invalidate();
        }
        private void buttonDeleteParameters_Up(object sender, MouseEventArgs e)
        {
            deleteParametersButtonDown = false;
            (sender as Button).Invalidate();
        }

        #endregion

        #region Set user interface

        /// <summary>
        /// Creates and places every control, wires their events and sizes the form to a fixed 1054
        /// by 698 client area. Layout is suspended on the form and its group boxes while children
        /// are added and resumed at the end, so layout work is done once instead of per change.
        /// </summary>
        private void Set_user_interface()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeleteParametersForm));
            this.groupBoxChooseParametersPosition = new System.Windows.Forms.GroupBox();
            this.groupBoxChooseParametersPosition.SuspendLayout();

            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelGetRfa = new System.Windows.Forms.Label();
            this.labelChooseGroupSet = new System.Windows.Forms.Label();


            this.buttonDeleteParameters = new System.Windows.Forms.Button();
            this.groupBoxDeleteParameters = new System.Windows.Forms.GroupBox();
            this.FamilyGrid = new System.Windows.Forms.DataGridView();
            this.dgvCheckBoxCol1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dgvTextBoxCol1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvTextBoxCol2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvTextBoxCol3 = new System.Windows.Forms.DataGridViewTextBoxColumn();

            this.buttonOpenRfaFileDialog = new System.Windows.Forms.Button();
            this.comboBoxSharedParameters = new System.Windows.Forms.ComboBox();
            this.comboBoxGroupList = new System.Windows.Forms.ComboBox();
            this.textBoxFilterShared = new System.Windows.Forms.TextBox();
            this.buttonClearFilterParameters = new System.Windows.Forms.Button();
            this.buttonFamilyListRemove = new System.Windows.Forms.Button();
            this.buttonReset = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.progressBarNew = new TelneFen.ProgressBarNew();
            this.groupBoxParameters = new System.Windows.Forms.GroupBox();
            this.SharedParamGrid = new System.Windows.Forms.DataGridView();
            this.dgvCheckBoxCol2 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dgvTextBoxCol4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvTextBoxCol5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBoxFamilyList = new System.Windows.Forms.GroupBox();

            this.groupBoxDeleteParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FamilyGrid)).BeginInit();
            this.groupBoxParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SharedParamGrid)).BeginInit();
            this.groupBoxFamilyList.SuspendLayout();
            this.SuspendLayout();
            // 
            // boundsharedParamTabFilterTb
            // 
            this.label1.AutoEllipsis = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(135, 13);
            this.label1.Name = "boundsharedParamTabFilterTb";
            this.label1.Size = new System.Drawing.Size(336, 20);
            this.label1.TabIndex = 2;

            // 
            // getrfaLbl
            // 
            this.labelGetRfa.AutoSize = true;
            this.labelGetRfa.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelGetRfa.Location = new System.Drawing.Point(52, 11);
            this.labelGetRfa.Name = "getrfaLbl";
            this.labelGetRfa.Size = new System.Drawing.Size(33, 13);
            this.labelGetRfa.TabIndex = 3;
            this.labelGetRfa.Text = "Get .rfa file(s)";
            // 
            // matchGb
            // 
            this.groupBoxDeleteParameters.Controls.Add(this.buttonDeleteParameters);
            this.groupBoxDeleteParameters.Location = new System.Drawing.Point(942, 36);
            this.groupBoxDeleteParameters.Name = "matchGb";
            this.groupBoxDeleteParameters.Size = new System.Drawing.Size(100, 624);
            this.groupBoxDeleteParameters.TabIndex = 4;
            this.groupBoxDeleteParameters.TabStop = false;
            this.groupBoxDeleteParameters.Text = "Delete Params";

            // 
            // button_Match_Param
            // 
            this.buttonDeleteParameters.BackColor = System.Drawing.SystemColors.Control;
            this.buttonDeleteParameters.FlatAppearance.BorderSize = 0;
            this.buttonDeleteParameters.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveBorder;
            this.buttonDeleteParameters.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonDeleteParameters.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDeleteParameters.Location = new System.Drawing.Point(13, 290);
            // DELETE starts disabled. The tick handlers and the group combo are what enable it.
            this.buttonDeleteParameters.Enabled = false;
            this.buttonDeleteParameters.Size = new System.Drawing.Size(73, 45);
            this.buttonDeleteParameters.TabIndex = 1;
            this.buttonDeleteParameters.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.buttonDeleteParameters.ForeColor = System.Drawing.Color.Blue;
            this.buttonDeleteParameters.Text = "DELETE";
            this.buttonDeleteParameters.UseVisualStyleBackColor = true;

            this.buttonDeleteParameters.Click += new System.EventHandler(this.Button_delete_parameters);
            this.buttonDeleteParameters.Paint += new System.Windows.Forms.PaintEventHandler(this.buttonDeleteParameters_Paint);
            this.buttonDeleteParameters.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonDeleteParameters_Down);
            this.buttonDeleteParameters.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonDeleteParameters_Up);

            // 
            // paramDGV
            // 
            this.FamilyGrid.AllowUserToAddRows = false;
            this.FamilyGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            // FamilyGrid gets two columns: index 0 is the checkbox and index 1 the file name that
            // the removal and colour code compare with.
            this.FamilyGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvCheckBoxCol1,
            this.dgvTextBoxCol1});
            this.FamilyGrid.Location = new System.Drawing.Point(8, 52);
            this.FamilyGrid.Name = "paramDGV";
            this.FamilyGrid.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.FamilyGrid.Size = new System.Drawing.Size(439, 562);
            this.FamilyGrid.TabIndex = 2;
            this.FamilyGrid.TabStop = false;

            this.FamilyGrid.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.Dgv1_cell_begin_edit);
            this.FamilyGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Dgv1_cell_content_click);
            this.FamilyGrid.Columns[1].HeaderCell.Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.FamilyGrid.Columns[1].HeaderCell.Style.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);


            // 
            // dgvCheckBoxCol1
            // 
            this.dgvCheckBoxCol1.FalseValue = "false";
            this.dgvCheckBoxCol1.HeaderText = "";
            this.dgvCheckBoxCol1.Name = "selectDG";
            this.dgvCheckBoxCol1.TrueValue = "true";
            this.dgvCheckBoxCol1.Width = 20;
            // 
            // dgvTextBoxCol1
            // 
            this.dgvTextBoxCol1.HeaderText = "Name";
            this.dgvTextBoxCol1.Name = "nameDG";
            // Programmatic sort mode stops a header click from sorting this column. Only code such
            // as the Sort call in Dgv1_remove_family_list orders it.
            this.dgvTextBoxCol1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.dgvTextBoxCol1.Width = 377;

            // 
            // boundSharedParamBtn
            // 
            this.buttonOpenRfaFileDialog.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOpenRfaFileDialog.FlatAppearance.BorderSize = 0;
            this.buttonOpenRfaFileDialog.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveBorder;
            this.buttonOpenRfaFileDialog.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonOpenRfaFileDialog.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOpenRfaFileDialog.Location = new System.Drawing.Point(12, 7);
            this.buttonOpenRfaFileDialog.Name = "boundSharedParamBtn";
            this.buttonOpenRfaFileDialog.Size = new System.Drawing.Size(32, 23);
            this.buttonOpenRfaFileDialog.TabIndex = 1;
            this.buttonOpenRfaFileDialog.Text = "....";
            this.buttonOpenRfaFileDialog.UseVisualStyleBackColor = true;
            this.buttonOpenRfaFileDialog.Click += new System.EventHandler(this.Button_file_rfa_dialog_click);

            this.buttonOpenRfaFileDialog.Paint += new System.Windows.Forms.PaintEventHandler(this.buttonOpenRfaFileDialog_Paint);
            this.buttonOpenRfaFileDialog.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonOpenRfaFileDialog_Down);
            this.buttonOpenRfaFileDialog.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonOpenRfaFileDialog_Up);

            // 
            // groupListCoBox
            // 
            this.comboBoxGroupList.Anchor = System.Windows.Forms.AnchorStyles.None;
            // Drop-down-list style allows only the three entries added below, and SelectedIndex 0
            // picks the first of them.
            this.comboBoxGroupList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGroupList.FormattingEnabled = true;
            this.comboBoxGroupList.Location = new System.Drawing.Point(8, 19);
            this.comboBoxGroupList.Name = "groupListCoBox";
            this.comboBoxGroupList.Size = new System.Drawing.Size(165, 23);
            this.comboBoxGroupList.TabIndex = 0;
            this.comboBoxGroupList.Items.Add("Already present in every family");
            this.comboBoxGroupList.Items.Add("Already present in any family");
            this.comboBoxGroupList.Items.Add("All");
            this.comboBoxGroupList.SelectedIndex = 0;

            // 
            // filterTb
            // 
            this.textBoxFilterShared.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.textBoxFilterShared.Location = new System.Drawing.Point(230, 21);
            this.textBoxFilterShared.Name = "filterTb";
            this.textBoxFilterShared.Size = new System.Drawing.Size(132, 23);
            this.textBoxFilterShared.TabIndex = 1;
            // Every text change re-runs the filters through
            // Textbox_filter_shared_parameters_changed.
            this.textBoxFilterShared.TextChanged += new System.EventHandler(this.Textbox_filter_shared_parameters_changed);

            // 
            // filterClearBtn
            // 
            this.buttonClearFilterParameters.BackColor = System.Drawing.SystemColors.Control;
            this.buttonClearFilterParameters.FlatAppearance.BorderSize = 0;
            this.buttonClearFilterParameters.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveBorder;
            this.buttonClearFilterParameters.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonClearFilterParameters.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonClearFilterParameters.Location = new System.Drawing.Point(372, 19);
            this.buttonClearFilterParameters.Name = "filterClearBtn";
            this.buttonClearFilterParameters.Size = new System.Drawing.Size(75, 23);
            this.buttonClearFilterParameters.TabIndex = 2;
            this.buttonClearFilterParameters.Text = "Clear Filter";
            this.buttonClearFilterParameters.UseVisualStyleBackColor = true;
            this.buttonClearFilterParameters.Click += new System.EventHandler(this.Button_clear_filter_shared_parameters_click);

            this.buttonClearFilterParameters.Paint += new System.Windows.Forms.PaintEventHandler(this.buttonClearFilterParameters_Paint);
            this.buttonClearFilterParameters.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonClearFilterParameters_Down);
            this.buttonClearFilterParameters.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonClearFilterParameters_Up);

            // 
            // familyListRemoveBtn
            // 
            this.buttonFamilyListRemove.BackColor = System.Drawing.SystemColors.Control;
            this.buttonFamilyListRemove.FlatAppearance.BorderSize = 0;
            this.buttonFamilyListRemove.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveBorder;
            this.buttonFamilyListRemove.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonFamilyListRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            // Uses the same coordinates as the Clear Filter button, but inside the family list
            // group box, so the two buttons do not overlap.
            this.buttonFamilyListRemove.Location = new System.Drawing.Point(372, 19);
            this.buttonFamilyListRemove.Name = "familyListRemoveBtn";
            this.buttonFamilyListRemove.Size = new System.Drawing.Size(75, 23);
            this.buttonFamilyListRemove.Enabled = false;
            this.buttonFamilyListRemove.TabIndex = 1;
            this.buttonFamilyListRemove.Text = "Remove";
            this.buttonFamilyListRemove.UseVisualStyleBackColor = true;
            this.buttonFamilyListRemove.Click += new System.EventHandler(this.Family_list_remove);

            this.buttonFamilyListRemove.Paint += new System.Windows.Forms.PaintEventHandler(this.buttonFamilyListRemove_Paint);
            this.buttonFamilyListRemove.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonFamilyListRemove_Down);
            this.buttonFamilyListRemove.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonFamilyListRemove_Up);

            // 
            // resetBt
            // 
            this.buttonReset.BackColor = System.Drawing.SystemColors.Control;
            this.buttonReset.FlatAppearance.BorderSize = 0;
            this.buttonReset.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveBorder;
            this.buttonReset.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonReset.Location = new System.Drawing.Point(477, 665);
            this.buttonReset.Name = "resetBt";
            this.buttonReset.Size = new System.Drawing.Size(75, 23);
            this.buttonReset.TabIndex = 6;
            this.buttonReset.Text = "Reset";
            this.buttonReset.UseVisualStyleBackColor = true;
            // The Reset button uses the overload of Reset_window that takes event arguments.
            this.buttonReset.Click += new System.EventHandler(this.Reset_window);

            this.buttonReset.Paint += new System.Windows.Forms.PaintEventHandler(this.buttonReset_Paint);
            this.buttonReset.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonReset_Down);
            this.buttonReset.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonReset_Up);

            // 
            // closeBt
            // 
            this.buttonClose.BackColor = System.Drawing.SystemColors.Control;
            this.buttonClose.FlatAppearance.BorderSize = 0;
            this.buttonClose.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveBorder;
            this.buttonClose.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonClose.Location = new System.Drawing.Point(564, 665);
            this.buttonClose.Name = "closeBt";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 6;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.Close_window);

            this.buttonClose.Paint += new System.Windows.Forms.PaintEventHandler(this.buttonClose_Paint);
            this.buttonClose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonClose_Down);
            this.buttonClose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonClose_Up);

            // 
            // helpBt
            // 
            this.buttonHelp.BackColor = System.Drawing.SystemColors.Control;
            this.buttonHelp.FlatAppearance.BorderSize = 0;
            this.buttonHelp.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveBorder;
            this.buttonHelp.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonHelp.Location = new System.Drawing.Point(859, 665);
            this.buttonHelp.Name = "helpBt";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 7;
            this.buttonHelp.Text = "Help";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.Get_help);

            this.buttonHelp.Paint += new System.Windows.Forms.PaintEventHandler(this.buttonHelp_Paint);
            this.buttonHelp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonHelp_Down);
            this.buttonHelp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonHelp_Up);

            // 
            // progressBarNew
            // 
            this.progressBarNew.Location = new System.Drawing.Point(942, 665);
            this.progressBarNew.Name = "progressBarNew";
            this.progressBarNew.Size = new System.Drawing.Size(100, 23);
            this.progressBarNew.ShowPercentage = true;
            this.progressBarNew.RoundedCorners = false;
            this.progressBarNew.ProgressColor = System.Drawing.Color.LimeGreen;
            // 
            // sharedParamGb
            // 
            this.groupBoxParameters.Controls.Add(this.SharedParamGrid);
            this.groupBoxParameters.Controls.Add(this.textBoxFilterShared);
            this.groupBoxParameters.Controls.Add(this.buttonClearFilterParameters);

            this.groupBoxParameters.Location = new System.Drawing.Point(477, 36);
            this.groupBoxParameters.Name = "sharedParamGb";
            this.groupBoxParameters.Size = new System.Drawing.Size(456, 624);
            this.groupBoxParameters.TabIndex = 9;
            this.groupBoxParameters.TabStop = false;
            this.groupBoxParameters.Text = "Parameters";
            // 
            // sharedParamDGV
            // 
            this.SharedParamGrid.AllowUserToAddRows = false;
            this.SharedParamGrid.AllowUserToDeleteRows = false;
            this.SharedParamGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            // Columns of SharedParamGrid: 0 is the checkbox, 1 the parameter name and 2 the
            // "Shared" or "Not Shared" label that Get_filter_type compares.
            this.SharedParamGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvCheckBoxCol2,
            this.dgvTextBoxCol4,
            this.dgvTextBoxCol5});
            this.SharedParamGrid.Location = new System.Drawing.Point(8, 52);
            this.SharedParamGrid.Name = "sharedParamDGV";
            // Because the grid is ReadOnly, a click does not toggle the checkbox cells by itself.
            // Dgv2_cell_content_click writes the tick values in code.
            this.SharedParamGrid.ReadOnly = true;
            this.SharedParamGrid.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.SharedParamGrid.Size = new System.Drawing.Size(439, 562);
            this.SharedParamGrid.TabIndex = 33;
            this.SharedParamGrid.TabStop = false;
            this.SharedParamGrid.MultiSelect = true;

            this.SharedParamGrid.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.Dgv2_cell_begin_edit);
            this.SharedParamGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Dgv2_cell_content_click);
            this.SharedParamGrid.Columns[1].HeaderCell.Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.SharedParamGrid.Columns[1].HeaderCell.Style.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.SharedParamGrid.Columns[2].HeaderCell.Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.SharedParamGrid.Columns[2].HeaderCell.Style.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);

            // 
            // dgvCheckBoxCol2
            // 
            this.dgvCheckBoxCol2.FalseValue = "false";
            this.dgvCheckBoxCol2.HeaderText = "";
            this.dgvCheckBoxCol2.Name = "selectDG2";
            this.dgvCheckBoxCol2.TrueValue = "true";
            this.dgvCheckBoxCol2.Width = 20;
            // 
            // dgvTextBoxCol4
            // 
            this.dgvTextBoxCol4.HeaderText = "Name";
            this.dgvTextBoxCol4.Name = "sharedParamNameDGV";
            this.dgvTextBoxCol4.ReadOnly = true;
            this.dgvTextBoxCol4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.dgvTextBoxCol4.Width = 225;
            // 
            // dgvTextBoxCol5
            // 
            this.dgvTextBoxCol5.HeaderText = "Shared / Not Shared";
            this.dgvTextBoxCol5.Name = "sharedParamGuidDGV";
            this.dgvTextBoxCol5.ReadOnly = true;
            // The label column cannot be sorted, so only the name column orders the rows.
            this.dgvTextBoxCol5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgvTextBoxCol5.Width = 150;

            // 
            // boundSharedParamGb
            // 
            this.groupBoxFamilyList.Controls.Add(this.buttonFamilyListRemove);
            this.groupBoxFamilyList.Controls.Add(this.FamilyGrid);
            this.groupBoxFamilyList.Location = new System.Drawing.Point(12, 36);
            this.groupBoxFamilyList.Name = "boundSharedParamGb";
            this.groupBoxFamilyList.Size = new System.Drawing.Size(456, 624);
            this.groupBoxFamilyList.TabIndex = 8;
            this.groupBoxFamilyList.TabStop = false;
            this.groupBoxFamilyList.Text = "Family list";

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1054, 698);

            this.Controls.Add(this.groupBoxFamilyList);
            this.Controls.Add(this.groupBoxParameters);
            this.Controls.Add(this.progressBarNew);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOpenRfaFileDialog);
            this.Controls.Add(this.groupBoxDeleteParameters);
            this.Controls.Add(this.labelGetRfa);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("LogoIN")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ParamManagerForm";
            this.Text = "Delete Parameters";

            this.groupBoxDeleteParameters.ResumeLayout(false);
            this.groupBoxDeleteParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FamilyGrid)).EndInit();
            this.groupBoxParameters.ResumeLayout(false);
            this.groupBoxParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SharedParamGrid)).EndInit();
            this.groupBoxFamilyList.ResumeLayout(false);
            this.groupBoxFamilyList.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion Set user interface

        /// <summary>
        /// Holds the text for List.Exists. Both predicates return true when an entry's GUID equals
        /// Guid under ordinal, case-sensitive string equality, and an entry with a null GUID
        /// matches only a null Guid.
        /// </summary>
        private sealed class GuidFilter
        {
            public string Guid = null;

            public bool MatchesGuid(ExistingSharedParam param) => param.GUID == this.Guid;

            public bool MatchesGuidAgain(ExistingSharedParam param) => param.GUID == this.Guid;
        }

        /// <summary>
        /// Matches names case-insensitively by lowering both sides. A null Name on an entry, or a
        /// null FamilyName, throws NullReferenceException.
        /// </summary>
        private sealed class FamilyNameFilter
        {
            public string FamilyName = null;

            public bool MatchesFamilyName(ExistingFamilyParam param) => param.Name.ToLower() == FamilyName.ToLower();
        }
    }

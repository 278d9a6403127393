/*
 * Windows Forms dialog of a Revit add-in that swaps shared parameters in family files for
 * definitions from a shared-parameter text file. The user checks one row of dgv1 (bound
 * parameters) and one of dgv2 (text-file definitions), and Match moves that pair into dgv3.
 * Replace points the field doc at each family in get_rfa_file and runs four steps in a fixed order
 * that share existingSharedParam1. They collect the old parameters under their new names and
 * GUIDs, delete and re-add them, rename formula references, then write formulas and values back
 * and save. Log_setup then reopens each family to log which pairs took effect.
 */
#region Namespaces
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using Form = System.Windows.Forms.Form;
using Label = System.Windows.Forms.Label;
using Button = System.Windows.Forms.Button;
using TextBox = System.Windows.Forms.TextBox;
using ComboBox = System.Windows.Forms.ComboBox;
using Color = System.Drawing.Color;
#endregion

namespace TelneFen
{
    /// <summary>
    /// Declares manual transaction mode; the replace steps start and commit their own Transaction
    /// objects on each family document.
    /// </summary>
    [TransactionAttribute(TransactionMode.Manual)]
    class ReplaceSharedParametersForm : Form
    {
        /// <summary>
        /// Set by SetUIApplication; Add_newname_shared_parameter reads and later restores the
        /// application's SharedParametersFilename through it.
        /// </summary>
        private UIApplication uiApp;
        private UIDocument uiDoc;
        /// <summary>
        /// Revit application taken from uiApp in the command constructor; it opens the scratch
        /// shared-parameter file and reopens families for the log.
        /// </summary>
        private Autodesk.Revit.ApplicationServices.Application application;
        /// <summary>
        /// Reassigned from doc.FamilyManager at the start of each method that uses it, so during
        /// that call it refers to the manager of whatever doc holds; several of those methods
        /// dispose it at their end.
        /// </summary>
        internal Autodesk.Revit.DB.FamilyManager familyMgr;

        /// <summary>
        /// Starts as the active document. Button_replace_parameters overwrites it with each family
        /// in turn, and every replace step, Close_task and the collection methods act on whichever
        /// document it holds at that moment.
        /// </summary>
        private Autodesk.Revit.DB.Document doc;

        /// <summary>
        /// One entry per family parameter per named type, filled by Add_existing_param; GUID holds
        /// "NONE" for parameters that are not shared.
        /// </summary>
        List<ExistingParam> existingParam = new List<ExistingParam>();
        /// <summary>
        /// Carries data between replace steps. Add_newname_to_existing_shared_parameter clears and
        /// refills it per family. Add_newname_shared_parameter, Replace_existing_formula and
        /// Set_shared_parameter_value(string) then read it, while CollectSharedValues and
        /// Add_existing_shared_param append to it without clearing.
        /// </summary>
        internal List<ExistingSharedParam> existingSharedParam1 = new List<ExistingSharedParam>();
        /// <summary>
        /// Compared by GUID against dgv2 column 1 in HighlightExistingSharedRows; emptied by
        /// Close_task and Reset_window.
        /// </summary>
        internal List<ExistingSharedParam> existingSharedParam2 = new List<ExistingSharedParam>();
        /// <summary>
        /// Names of the parameters of doc's family, appended by Add_existing_family_param_names and
        /// compared case-insensitively in HighlightExistingFamilyRows.
        /// </summary>
        internal List<ExistingFamilyParam> existingFamilyParam = new List<ExistingFamilyParam>();
        /// <summary>
        /// Names copied from dgv1 column 1 by Add_existing_param_names_from_dgv1, hidden rows
        /// included.
        /// </summary>
        internal List<ExistingFamilyParam> existingParamNames = new List<ExistingFamilyParam>();
        /// <summary>
        /// Emptied at the start of both the Match and the Unmatch click.
        /// </summary>
        internal List<Autodesk.Revit.DB.Category> category = new List<Autodesk.Revit.DB.Category>();
        internal List<string> newName = new List<string>();
        Autodesk.Revit.DB.ParameterType parameterType;
        /// <summary>
        /// Holds the loaded text file; its sharedParam entries supply the Name and GUID of each new
        /// definition matched against dgv3 column 2.
        /// </summary>
        GetTxtFile get_txt_file = new GetTxtFile();
        /// <summary>
        /// Holds the loaded families: docRfa[m] and nameRfa[m] give the document and path of family
        /// m, numFileRfa their count, and nomeFileRfa the path whose folder receives the log.
        /// </summary>
        GetRfaFile get_rfa_file = new GetRfaFile();
        List<ExistingFamilyParam> m_s = new List<ExistingFamilyParam>();
        internal int initialCount = 2;
        /// <summary>
        /// The two hidden counters grow by one for each row a filter hides; progressStep is the
        /// progress bar value, raised once before each replace step.
        /// </summary>
        internal int hiddenSharedRowCount, hiddenBoundRowCount, progressStep = 0;
        /// <summary>
        /// matchCount is the latest count stored through SetMatchCount and is added to the progress
        /// bar maximum; stepOffset changes only through SetStepOffset.
        /// </summary>
        private int matchCount, stepOffset;
        /// <summary>
        /// Set to 50 by Progress_bar, which then sleeps for that many milliseconds.
        /// </summary>
        internal int millisecondsTimeout = 0;
        /// <summary>
        /// Scratch GUID reused by several methods; its value matters only right after the line that
        /// assigns it.
        /// </summary>
        Guid guid1;
        internal Guid guid2;
        /// <summary>
        /// Number of pairs in dgv3: raised per added pair and lowered per removed one; after an
        /// unmatch the Replace button stays enabled only while it is above zero.
        /// </summary>
        int contMatchParameters = 0;

        /// <summary>
        /// One flag per custom-drawn button, true between its MouseDown and MouseUp; the matching
        /// Paint handler draws an inset border while it is true and an outset one otherwise.
        /// </summary>
        bool
            helpButtonDown,
            closeButtonDown,
            resetButtonDown,
            clearFilterBoundSharedParametersButtonDown,
            clearFilterSharedParametersButtonDown,
            openRfaFileDialogButtonDown,
            openTxtFileDialogButtonDown,
            replaceSharedParametersButtonDown,
            matchParametersButtonDown,
            unmatchParametersButtonDown;

        internal Label label1;
        internal Label label2;
        private Label labelGetRfa;
        private Label labelGetTxt;
        private Button buttonMatchParameters;
        private Button buttonOpenTxtFileDialog;
        private Button buttonOpenRfaFileDialog;
        public ComboBox comboBoxSharedParameters;
        internal TextBox textBoxFilterShared;
        internal Button buttonClearFilterSharedParameters;
        internal TextBox textBoxFilterBound;
        internal Button buttonClearFilterBoundSharedParameters;
        private DataGridViewCheckBoxColumn dgvCheckBoxCol1;
        private DataGridViewTextBoxColumn dgvTextBoxCol1;
        private DataGridViewTextBoxColumn dgvTextBoxCol2;
        private DataGridViewTextBoxColumn dgvTextBoxCol3;
        private Button buttonReset;
        private Button buttonClose;
        private Button buttonHelp;
        private ProgressBarNew progressBarNew;
        internal GroupBox groupBoxMatchSharedParameters;
        internal GroupBox groupBoxReplaceSharedParameters;
        private GroupBox groupBoxSharedParameters;
        private GroupBox groupBoxBoundSharedParameters;
        private GroupBox groupBoxMatchedParameters;
        /// <summary>
        /// Bound parameters, read by cell index: 0 checkbox, 1 name, 2 data type (overwritten with
        /// "#Selected" while the row is paired), 3 GUID.
        /// </summary>
        public DataGridView dgv1;
        /// <summary>
        /// Text-file definitions, read by cell index: 0 checkbox, 1 name, 2 data type, 3 group, in
        /// the order of the headers set in Set_user_interface.
        /// </summary>
        public DataGridView dgv2;
        /// <summary>
        /// Matched pairs, read by cell index: 0 checkbox, 1 bound parameter name, 2 new shared
        /// parameter name, 3 the bound row's data type copied before that cell was overwritten.
        /// </summary>
        public DataGridView dgv3;
        private DataGridViewCheckBoxColumn dgvCheckBoxCol2;
        private DataGridViewTextBoxColumn dgvTextBoxCol4;
        private DataGridViewTextBoxColumn dgvTextBoxCol5;
        private DataGridViewTextBoxColumn dgvTextBoxCol6;
        private DataGridViewCheckBoxColumn dgvCheckBoxCol3;
        private DataGridViewTextBoxColumn dgvTextBoxCol7;
        private DataGridViewTextBoxColumn dgvTextBoxCol8;
        private DataGridViewTextBoxColumn dgvTextBoxCol9;
        private Button buttonUnmatchParameters;
        private Button buttonReplaceSharedParameters;
        private BackgroundWorker backgroundWorker;
        /// <summary>
        /// Built at the end of a replace run from the current date and time; Log_setup writes the
        /// log under this name in the families' folder.
        /// </summary>
        public string logName;

        /// <summary>
        /// Builds the controls only; uiApp, application and doc stay null until the command
        /// constructor or the setters fill them, and every Revit-dependent method needs them.
        /// </summary>
        public ReplaceSharedParametersForm()
        {
            Set_user_interface();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the grids and buttons exist before any
        /// Revit state is read.
        /// </summary>
        public ReplaceSharedParametersForm(ExternalCommandData commandData) : this()
        {
            SetUIApplication(commandData.Application);

            // The active UIDocument goes into a local only; the uiDoc field changes solely through
            // SetUIDocument.
            UIDocument ui_doc = uiApp.ActiveUIDocument;
            application = uiApp.Application;
            doc = ui_doc.Document;
        }

        public void SetUIApplication(UIApplication uiApplication) { uiApp = uiApplication; }

        public void SetUIDocument(UIDocument uiDocument) { uiDoc = uiDocument; }

        /// <summary>
        /// Stores the checked-row count left by the last end_edit method; Progress_bar adds it to
        /// the bar's maximum.
        /// </summary>
        public void SetMatchCount(int count) { matchCount = count; }

        public void SetStepOffset(int offset) { stepOffset = offset; }

        /// <summary>
        /// Changes the document the collection methods read; the replace loop also assigns doc
        /// directly for each family.
        /// </summary>
        public void SetDocument(Document newDoc) { doc = newDoc; }

        public void SetParameterType(ParameterType type) { parameterType = type; }

        /// <summary>
        /// Warns only when dgv1 has no rows at all. Rows.Count includes rows hidden by the filter,
        /// and dgv1 has no new-row placeholder because AllowUserToAddRows is false, so a fully
        /// filtered grid does not raise the warning.
        /// </summary>
        public void ShowNoBoundWarning()
        {
            if (dgv1.Rows.Count < 1) {
                MessageBox.Show("This document does not contain any Bound Shared Parameters", "Replace Shared Parameters.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Builds existingParam as a product of parameters and named types: each family parameter
        /// gets one entry per type whose name is not blank. For example, 3 parameters and 2 named
        /// types give 6 entries, each carrying its type name in FamilyName. The list is appended
        /// to, not cleared.
        /// </summary>
        public void Add_existing_param()
        {
            familyMgr = doc.FamilyManager;
            string guid;

            foreach (Autodesk.Revit.DB.FamilyParameter famParam in familyMgr.Parameters)
            {
                foreach (Autodesk.Revit.DB.FamilyType currentType in familyMgr.Types)
                {
                    if (!string.IsNullOrWhiteSpace(currentType.Name)) {
                        // Shared parameters keep their GUID text; every other parameter is
                        // recorded with the literal "NONE".
                        guid = famParam.IsShared ? famParam.GUID.ToString() : "NONE";
                        existingParam.Add(new ExistingParam
                        {
                            GUID = guid,
                            Name = famParam.Definition.Name,
                            Modifiable = famParam.UserModifiable,
                            ParamGroup = famParam.Definition.ParameterGroup,
                            FamilyName = currentType.Name,
                            ParamFormula = famParam.Formula,
                            DeterminedByFormula = famParam.IsDeterminedByFormula,
                        });
                    }
                }
            }
            // The manager is disposed here, so familyMgr must not be used again until a method
            // assigns it afresh from doc.
            familyMgr.Dispose();
        }

        /// <summary>
        /// Tests every family parameter against every dgv1 row and every type, and records a shared
        /// parameter whose GUID equals the row's column 3 text, once per named type. Two matching
        /// rows and 3 named types give 6 entries, appended without clearing. Column 3 must hold
        /// GUID text: a null cell throws on ToString, and other text makes the Guid constructor
        /// throw FormatException.
        /// </summary>
        public void CollectSharedValues()
        {
            familyMgr = doc.FamilyManager;

            foreach (Autodesk.Revit.DB.FamilyParameter famParam in familyMgr.Parameters)
            {
                foreach (DataGridViewRow m in dgv1.Rows) {
                    // The row's GUID text is parsed again for every family parameter of the outer
                    // loop.
                    guid1 = new Guid(m.Cells[3].Value.ToString());
                    foreach (Autodesk.Revit.DB.FamilyType currentType in familyMgr.Types)
                    {
                        if (famParam.IsShared && famParam.GUID == guid1 && !string.IsNullOrWhiteSpace(currentType.Name))
                        {
                            string value = Get_shared_parameter_value(currentType, famParam, doc);
                            // A modal dialog titled "PV5" appears for each recorded value, so 6
                            // entries mean 6 dialogs to dismiss before the method returns.
                            TaskDialog.Show("PV5", value);
                            // Unlike Add_newname_to_existing_shared_parameter, the entry keeps the
                            // parameter's current name and GUID and sets no ElemID.
                            existingSharedParam1.Add(new ExistingSharedParam
                            {
                                GUID = famParam.GUID.ToString(),
                                Name = famParam.Definition.Name,
                                DataType = famParam.Definition.ParameterType,
                                Modifiable = famParam.UserModifiable,
                                CatGroup = doc.OwnerFamily.FamilyCategory.Id,
                                FamilyName = currentType.Name,
                                ParamGroup = famParam.Definition.ParameterGroup,
                                ParamValue = value,
                                ParamFormula = famParam.Formula,
                                ParamBinding = famParam.IsInstance.ToString()
                            });
                        }
                    }
                }
            }
            familyMgr.Dispose();
        }

        /// <summary>
        /// Same walk and same entries as CollectSharedValues, appending to the same
        /// existingSharedParam1, so calling both records every match twice.
        /// </summary>
        public void Add_existing_shared_param()
        {
            familyMgr = doc.FamilyManager;

            foreach (Autodesk.Revit.DB.FamilyParameter famParam in familyMgr.Parameters)
            {
                foreach (DataGridViewRow m in dgv1.Rows)
                {
                    guid1 = new Guid(m.Cells[3].Value.ToString());
                    foreach (Autodesk.Revit.DB.FamilyType currentType in familyMgr.Types)
                    {
                        if (famParam.IsShared && famParam.GUID == guid1 && !string.IsNullOrWhiteSpace(currentType.Name))
                        {
                            string value = Get_shared_parameter_value(currentType, famParam, doc);
                            // One modal "PV5" dialog per recorded value, as in
                            // CollectSharedValues.
                            TaskDialog.Show("PV5", value);
                            existingSharedParam1.Add(new ExistingSharedParam
                            {
                                GUID = famParam.GUID.ToString(),
                                Name = famParam.Definition.Name,
                                DataType = famParam.Definition.ParameterType,
                                Modifiable = famParam.UserModifiable,
                                CatGroup = doc.OwnerFamily.FamilyCategory.Id,
                                FamilyName = currentType.Name,
                                ParamGroup = famParam.Definition.ParameterGroup,
                                ParamValue = value,
                                ParamFormula = famParam.Formula,
                                ParamBinding = famParam.IsInstance.ToString()
                            });
                        }
                    }
                }
            }
            familyMgr.Dispose();
        }

        /// <summary>
        /// SetValues with a one-element array writes only the first cell, so each row's checkbox
        /// becomes false while its name, type and GUID cells stay as they are.
        /// </summary>
        internal void ClearAllSelections()
        {
            foreach (DataGridViewRow r in dgv1.Rows)
            {
                dgv1.Rows[r.Index].SetValues(new object[] { false });
            }
            // Clearing the current cell ends any checkbox edit in progress, so Dgv1_end_edit then
            // counts committed values and sets the Match button from that count.
            dgv1.CurrentCell = null;
            Dgv1_end_edit();
        }

        /// <summary>
        /// A dgv1 row turns light blue when its column 3 text equals column 1 of any visible dgv2
        /// row. Nothing here turns a row back; ResetBoundRowColors does that. The nested loops make
        /// rows(dgv1) × rows(dgv2) comparisons.
        /// </summary>
        private void HighlightMatchingBoundRows()
        {
            foreach (DataGridViewRow r1 in dgv1.Rows)
            {
                foreach (DataGridViewRow r2 in dgv2.Rows)
                {
                    if (r2.Visible)
                    {
                        if (r1.Cells[3].Value.ToString() == r2.Cells[1].Value.ToString())
                        {
                            r1.DefaultCellStyle.BackColor = Color.LightBlue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets every dgv1 background to white, hidden rows included; text colour is left
        /// unchanged.
        /// </summary>
        private void ResetBoundRowColors()
        {
            foreach (DataGridViewRow r1 in dgv1.Rows)
            {
                r1.DefaultCellStyle.BackColor = Color.White;
            }
        }

        /// <summary>
        /// The same background reset for dgv2.
        /// </summary>
        public void ResetSharedRowColors()
        {
            foreach (DataGridViewRow r in dgv2.Rows)
            {
                r.DefaultCellStyle.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Tints a dgv2 row light blue when existingSharedParam2 holds an entry whose GUID equals
        /// the row's column 1 text; rows with no such entry keep their current colours.
        /// </summary>
        public void HighlightExistingSharedRows()
        {
            foreach (DataGridViewRow r in dgv2.Rows)
            {
                bool a = existingSharedParam2.Exists(t => t.GUID == r.Cells[1].Value.ToString());
                if (a == true)
                {
                    r.DefaultCellStyle.BackColor = Color.LightBlue;
                }

                else
                {
                    bool b = existingSharedParam2.Exists(t => t.GUID == r.Cells[1].Value.ToString());
                    if (b == true)
                    {
                        r.DefaultCellStyle.BackColor = Color.LightBlue;
                        r.DefaultCellStyle.ForeColor = Color.Red;
                    }
                }
            }
        }

        /// <summary>
        /// First unchecks every dgv1 row. It then checks each visible dgv1 row whose column 3
        /// equals column 1 of a visible dgv2 row, unless that row's text colour is Violet or Red;
        /// those stay unchecked.
        /// </summary>
        private void SelectMatchingBoundRows()
        {
            foreach (DataGridViewRow r in dgv1.Rows)
            {
                dgv1.Rows[r.Index].SetValues(new object[] { false });
            }

            // A dgv1 row matching several dgv2 rows is written once per match, with the same
            // result each time.
            foreach (DataGridViewRow r1 in dgv1.Rows)
            {
                foreach (DataGridViewRow r2 in dgv2.Rows)
                {
                    if (r2.Visible && r1.Visible)
                    {
                        if (r1.Cells[3].Value.ToString() == r2.Cells[1].Value.ToString())
                        {
                            if (r1.Visible && r1.DefaultCellStyle.ForeColor == Color.Violet)
                            {
                                dgv1.Rows[r1.Index].SetValues(new object[] { false });
                            }
                            else if (r1.Visible && r1.DefaultCellStyle.ForeColor == Color.Red)
                            {
                                dgv1.Rows[r1.Index].SetValues(new object[] { false });
                            } else                            {
                                dgv1.Rows[r1.Index].SetValues(new object[] { true });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tints a dgv2 row light blue when a name in existingFamilyParam equals the text of the
        /// row's first cell, both sides lower-cased, so "Width" and "WIDTH" count as equal. Every
        /// row's first cell needs a value, since ToString is called on it.
        /// </summary>
        public void HighlightExistingFamilyRows()
        {
            foreach (DataGridViewRow r in dgv2.Rows)
            {
                bool a = existingFamilyParam.Exists(t => t.Name.ToLower() == r.Cells[0].Value.ToString().ToLower());
                if (a == true)
                {
                    r.DefaultCellStyle.BackColor = Color.LightBlue;
                }
            }
        }

        /// <summary>
        /// Hides dgv1 rows whose column 1 does not contain the filter text, ignoring case through
        /// ToUpper; "wid" keeps "Width" and "Wall Width". It never shows a row, so
        /// Show_filtered_bound_parameters makes all rows visible before calling it.
        /// </summary>
        private void HideUnmatchedBoundRows()
        {
            string filter_value = textBoxFilterBound.Text;
            foreach (DataGridViewRow r in dgv1.Rows)
            {
                if (!r.Cells[1].Value.ToString().ToUpper().Contains(filter_value.ToUpper()))
                {
                    r.Visible = false;
                    hiddenBoundRowCount++;
                }
            }
        }

        /// <summary>
        /// The same substring test on dgv2 column 1 with the shared filter text;
        /// Get_text_box_filter_shared shows all rows before calling it.
        /// </summary>
        private void HideUnmatchedSharedRows()
        {
            string filter_value = textBoxFilterShared.Text;
            foreach (DataGridViewRow r in dgv2.Rows)
            {
                if (!r.Cells[1].Value.ToString().ToUpper().Contains(filter_value.ToUpper()))
                {
                    r.Visible = false;
                    hiddenSharedRowCount++;
                }
            }
        }

        /// <summary>
        /// Hides dgv2 rows whose group (column 3) differs from the combo box text, comparing whole
        /// strings without case, so "Dimensions" keeps "DIMENSIONS" but hides "Dimensions 2".
        /// </summary>
        private void HideOtherGroupRows()
        {
            string filter_value = comboBoxSharedParameters.Text;
            foreach (DataGridViewRow r in dgv2.Rows)
            {
                if (!r.Cells[3].Value.ToString().ToUpper().Equals( filter_value.ToUpper())) {
                    r.Visible = false;
                    hiddenSharedRowCount++;
                }
            }
        }

        /// <summary>
        /// Sets the bar to progressStep out of numFileRfa × 6 + matchCount. A run over 2 families
        /// with matchCount 3 has a maximum of 15. Button_replace_parameters raises progressStep
        /// once before the loop, 4 times per family and once after it, so that run reaches 10.
        /// </summary>
        internal void Progress_bar()
        {
            // Blocks the UI thread for 50 ms on each call; the 10 calls of a two-family run add
            // half a second.
            millisecondsTimeout = 50;
            // Pause for a moment
            System.Threading.Thread.Sleep(millisecondsTimeout);
            // Set progress bar progress...
            progressBarNew.Minimum = 0;
            // The maximum is recomputed on every call, so a change to matchCount or numFileRfa
            // shows up at the next step.
            progressBarNew.Maximum = (get_rfa_file.numFileRfa * 6) + matchCount;
            progressBarNew.Value = progressStep;
            // Refresh repaints the bar at once; the replace loop keeps the UI thread busy, so a
            // plain invalidation would not be painted until the loop ends.
            progressBarNew.Refresh();
        }

        /// <summary>
        /// Writes value into paramToSet for the family's current type and returns the value that
        /// type showed before the write. Conversion depends on the storage type. Strings for
        /// doubles go through SetValueString, so they are read in the parameter's display units.
        /// Numbers go through Set, so they are taken as internal units. Text for an ElementId must
        /// be an integer id. A Yes/No parameter is set to 0 for the text "False" or "0" (the value read
        /// back from a type); any other value sets 1. A storage type not listed, or a null value (the
        /// type had none), leaves the parameter untouched.
        /// </summary>
        private static string Set_shared_parameter_value(Autodesk.Revit.DB.FamilyManager familyMgr, Autodesk.Revit.DB.FamilyType currentType, Autodesk.Revit.DB.FamilyParameter paramToSet, Autodesk.Revit.DB.Document document, object value)
        {
            // Read before any write, as the formatted text Revit shows for this type; this is also
            // what the null-value early exit returns.
            string currentValue = currentType.AsValueString(paramToSet);
            if (value == null) return currentValue;

            // FamilyManager.Set and SetValueString act on the manager's CurrentType and need an
            // open transaction. The caller sets CurrentType to currentType and starts the
            // transaction first, so the read above and the write below concern the same type.
            switch (paramToSet.StorageType)
            {
                case StorageType.Double:
                    {
                        if (value.GetType().Equals(typeof(string)))
                        {
                            // Get_shared_parameter_value already returns doubles in display units,
                            // so a value captured before the swap comes back as the same quantity:
                            // 1 ft shown in millimetres is captured as "304.8", and
                            // SetValueString("304.8") stores 1 ft again.
                            familyMgr.SetValueString(paramToSet, value as string);
                        }
                        else
                        {
                            // Boxed numbers are converted as they are, so 3 is stored as 3.0 in
                            // internal units (feet for a length).
                            familyMgr.Set(paramToSet, Convert.ToDouble(value));
                        }
                    }
                    break;
                case StorageType.ElementId:
                    {
                        if (value.GetType().Equals(typeof(Autodesk.Revit.DB.ElementId))) {
                            familyMgr.Set(paramToSet, value as Autodesk.Revit.DB.ElementId);
                        }
                        else if (value.GetType().Equals(typeof(string)))
                        {
                            // int.Parse throws FormatException for text that is not a plain
                            // integer, such as "12a".
                            familyMgr.Set(paramToSet, new ElementId(int.Parse(value as string)));
                        }
                        else
                        {
                            familyMgr.Set(paramToSet, new Autodesk.Revit.DB.ElementId(Convert.ToInt32(value)));
                        }
                    }
                    break;
                case StorageType.Integer:
                    {
                        // The Yes/No test comes before the type checks, so any value, text or
                        // number, is reduced to 0 or 1 here: "False", false and "0" give 0, while
                        // "True" or "1" give 1.
                        if (ParameterType.YesNo == paramToSet.Definition.ParameterType)
                        {
                            if (value.ToString() == "False" || value.ToString() == "0") {
                                familyMgr.Set(paramToSet, 0);
                            } else {
                              familyMgr.Set(paramToSet, 1);
                            }
                        }

                        else if (value.GetType().Equals(typeof(string)))
                        {
                            // Integer text must parse as an int: "7" sets 7, while "7.5" throws
                            // FormatException.
                            familyMgr.Set(paramToSet, int.Parse(value as string));
                        }
                        else
                        {
                            familyMgr.Set(paramToSet, Convert.ToInt32(value));
                        }
                    }
                    break;
                case StorageType.String:
                    {
                        // Any value reaches a text parameter as its ToString result.
                        familyMgr.Set(paramToSet, value.ToString());
                    }
                    break;
            }

            // The only caller, Set_shared_parameter_value(string), discards this result.
            return currentValue;
        }

        /// <summary>
        /// Returns one type's value of a parameter as text, so it can later be written into another
        /// parameter. Doubles come out in the parameter's display units, element ids as their
        /// integer, integers and strings directly, and any other storage type keeps the
        /// AsValueString text.
        /// </summary>
        private static string Get_shared_parameter_value(Autodesk.Revit.DB.FamilyType currentType, Autodesk.Revit.DB.FamilyParameter famParam, Autodesk.Revit.DB.Document document)
        {

            // Fallback text, kept for storage types not listed below and for a double that has no
            // value in this type.
            string currentValue = currentType.AsValueString(famParam);

            switch (famParam.StorageType)
            {
                case StorageType.Double:
                    {
                        // AsDouble gives null when the type holds no value, in which case the
                        // AsValueString text above is returned.
                        double? value = currentType.AsDouble(famParam);
                        if (value.HasValue)
                        {
                            DisplayUnitType dutype = famParam.DisplayUnitType;
                            // Internal units are converted with the parameter's display unit type
                            // and formatted with the current culture, so a length of 1 ft shown in
                            // millimetres gives "304.8", or "304,8" where the decimal separator is
                            // a comma.
                            currentValue = UnitUtils.ConvertFromInternalUnits(value.Value, dutype).ToString();
                        }
                    }
                    break;
                case StorageType.ElementId:
                    {
                        Autodesk.Revit.DB.ElementId eleId = currentType.AsElementId(famParam);
                        // The id number as text, which Set_shared_parameter_value turns back into
                        // an ElementId with int.Parse.
                        currentValue = eleId.IntegerValue.ToString();
                    }
                    break;
                case StorageType.Integer:
                    {
                        // Yes/No parameters also land here and yield "0" or "1", which the Yes/No
                        // branch of Set_shared_parameter_value reads back.
                        currentValue = currentType.AsInteger(famParam).ToString();
                    }
                    break;
                case StorageType.String:
                    {
                        currentValue = currentType.AsString(famParam);
                    }
                    break;
            }

            return currentValue;
        }

        /// <summary>
        /// Appends one name per dgv1 row, hidden rows included, without clearing first, so repeated
        /// calls repeat names until Reset_window empties the list.
        /// </summary>
        private void Add_existing_param_names_from_dgv1()
        {
            foreach (DataGridViewRow r in dgv1.Rows)
            {
                existingParamNames.Add(new ExistingFamilyParam
                {
                    Name = r.Cells[1].Value.ToString()
                });
            }
        }

        /// <summary>
        /// Pairs every checked dgv2 row with every checked dgv1 row. The click handlers keep at
        /// most one row checked in each grid, so a click adds at most one dgv3 row. A paired row is
        /// unchecked, tinted light yellow and marked "#Selected" in column 2.
        /// </summary>
        private void Dgv3_add_match_param_names()
        {
            foreach (DataGridViewRow r1 in dgv2.Rows)
            {
                foreach (DataGridViewRow r2 in dgv1.Rows)
                {
                    // Rows whose checkbox is null, as after an earlier pairing, are skipped.
                    if (r2.Cells[0].Value != null && r1.Cells[0].Value != null)
                    {
                        var do_replace = (DataGridViewCheckBoxCell)r2.Cells[0];
                        var has_to_replace = (DataGridViewCheckBoxCell)r1.Cells[0];

                        if (Convert.ToBoolean(do_replace.Value) == true && Convert.ToBoolean(has_to_replace.Value) == true)
                        {
                            // Column 3 takes the bound row's data type before the code below
                            // overwrites that cell; Dgv3_remove_match_param_names later restores
                            // the bound row from this copy.
                            dgv3.Rows.Add(false, r2.Cells[1].Value.ToString(), r1.Cells[1].Value.ToString(), r2.Cells[2].Value.ToString());
                            // Each added pair raises the count that decides, on unmatch, whether
                            // Replace stays enabled.
                            contMatchParameters++;
                            buttonReplaceSharedParameters.Enabled = true;
                            buttonMatchParameters.Enabled = false;
                            r2.DefaultCellStyle.BackColor = Color.LightYellow;
                            r1.DefaultCellStyle.BackColor = Color.LightYellow;
                            // Nulling both checkboxes makes the null test above skip these rows
                            // for the rest of the loop, so neither row can be paired a second
                            // time.
                            r2.Cells[0].Value = null;
                            r1.Cells[0].Value = null;

                            // The marker doubles as a flag: the click handlers keep the background
                            // of any row whose column 2 reads "#Selected".
                            r2.Cells[2].Value = "#Selected";
                            r2.Cells[2].Style.ForeColor = Color.Red;

                            r1.Cells[2].Value = "#Selected";
                            r1.Cells[2].Style.ForeColor = Color.Red;

                            r2.DefaultCellStyle.ForeColor = Color.LightGray;
                            r1.DefaultCellStyle.ForeColor = Color.LightGray;
                        }
                    }
                    // Runs for each dgv1 row on every dgv2 pass, so every bound row ends with grey
                    // text, and each row without the marker loses the blue tint set by the dgv2
                    // click.
                    r2.DefaultCellStyle.ForeColor = Color.LightGray;
                    if (r2.Cells[2].Value.ToString() != "#Selected")
                    {
                        r2.DefaultCellStyle.BackColor = Color.White;
                    }
                }
            }
        }

        /// <summary>
        /// For each checked dgv3 row, removes the pair. It then restores the original column 2 text
        /// and colours on the bound row whose name matches, and on the shared row whose name
        /// matches the new name. The names are read from the checked row itself, and
        /// contMatchParameters keeps the Replace button enabled only while pairs remain.
        /// </summary>
        private void Dgv3_remove_match_param_names()
        {
            foreach (DataGridViewRow r1 in dgv3.Rows.Cast<DataGridViewRow>().ToList())
            {
                if (r1.Cells[0].Value != null)
                {
                    var unmatch_param = (DataGridViewCheckBoxCell)r1.Cells[0];

                    if (Convert.ToBoolean(unmatch_param.Value) == true)
                    {
                        // The three names are taken from the row before it leaves dgv3; both
                        // restore loops below depend on them.
                        string boundName = r1.Cells[1].Value.ToString();
                        string newSharedName = r1.Cells[2].Value.ToString();
                        string dataType = r1.Cells[3].Value.ToString();

                        // The loop runs over a copy of Rows, so removing the row here is safe.
                        dgv3.Rows.RemoveAt(r1.Index);
                        // With two pairs left, removing one leaves 1 and Replace stays enabled;
                        // removing the last leaves 0 and disables it.
                        contMatchParameters--;

                        if (contMatchParameters > 0)
                        {
                            buttonReplaceSharedParameters.Enabled = true;
                        }
                        else
                        {
                            buttonReplaceSharedParameters.Enabled = false;
                        }

                        foreach (DataGridViewRow r2 in dgv1.Rows)
                        {
                            // Exact, case-sensitive name match; every dgv1 row with that name gets
                            // the stored data type back along with a white background and grey
                            // text.
                            if (r2.Cells[1].Value.ToString().Equals(boundName))
                            {
                                r2.Cells[2].Value = dataType;
                                r2.Cells[2].Style.ForeColor = Color.LightGray;
                                r2.DefaultCellStyle.BackColor = Color.White;
                                r2.DefaultCellStyle.ForeColor = Color.LightGray;
                            }
                        }

                        foreach (DataGridViewRow r3 in dgv2.Rows)
                        {
                            // The shared row is found by its name in column 1 and receives the
                            // data type text stored in the pair, with black text on white.
                            if (r3.Cells[1].Value.ToString().Equals(newSharedName))
                            {
                                r3.Cells[2].Value = dataType;
                                r3.Cells[2].Style.ForeColor = Color.Black;
                                r3.DefaultCellStyle.BackColor = Color.White;
                                r3.DefaultCellStyle.ForeColor = Color.Black;
                            }
                        }
                        // After an unmatch, both Match and Unmatch stay disabled until the user
                        // checks rows again.
                        buttonUnmatchParameters.Enabled = false;
                        buttonMatchParameters.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Commits the pending checkbox edit, then counts checked (dgv1 row, dgv2 row)
        /// combinations: one checked row in each grid gives 1, none in either gives 0. The Match
        /// button follows the running count, which ends as the total, and the total is stored as
        /// matchCount.
        /// </summary>
        private int Dgv1_end_edit()
        {
            int contSelRows = 0;
            // EndEdit commits a checkbox change still held by the editing cell, so Value reflects
            // the latest click before counting.
            dgv1.EndEdit();
            foreach (DataGridViewRow r1 in dgv1.Rows)
            {
                foreach (DataGridViewRow r2 in dgv2.Rows)
                {
                    if (r1.Cells[0].Value != null && r2.Cells[0].Value != null)
                    {
                        var do_replace = (DataGridViewCheckBoxCell)r1.Cells[0];
                        var has_to_replace = (DataGridViewCheckBoxCell)r2.Cells[0];

                        if (Convert.ToBoolean(do_replace.Value) == true && Convert.ToBoolean(has_to_replace.Value) == true)
                        {
                            contSelRows++;
                        }
                    }
                }
                if (contSelRows > 0) {
                    buttonMatchParameters.Enabled = true;
                }
                else {
                    buttonMatchParameters.Enabled = false;
                }
            }
            SetMatchCount(contSelRows);
            return contSelRows;
        }

        /// <summary>
        /// Counts the checked dgv2 rows and stores that count as matchCount.
        /// </summary>
        private int Dgv2_end_edit()
        {
            dgv2.EndEdit();
            int contSelRows = 0;
            foreach (DataGridViewRow r1 in dgv2.Rows)
            {
                if (r1.Cells[0].Value != null)
                {
                    var has_to_replace = (DataGridViewCheckBoxCell)r1.Cells[0];

                    if (Convert.ToBoolean(has_to_replace.Value) == true)
                    {
                        contSelRows++;
                    }
                }
            }
            SetMatchCount(contSelRows);
            return contSelRows;
        }

        /// <summary>
        /// Counts checked dgv3 rows, sets the Match button from that count and stores it as
        /// matchCount. In the Match click it runs before pairing, so matchCount then holds checked
        /// dgv3 rows, not pairs.
        /// </summary>
        private int Dgv3_end_edit()
        {
            dgv3.EndEdit();
            int contSelRows = 0;
            foreach (DataGridViewRow r1 in dgv3.Rows)
            {
                if (r1.Cells[0].Value != null)
                {
                    var unmatch_param = (DataGridViewCheckBoxCell)r1.Cells[0];

                    if (Convert.ToBoolean(unmatch_param.Value) == true)
                    {
                        contSelRows++;
                    }
                }
            }
            if (contSelRows > 0) {
                buttonMatchParameters.Enabled = true;
            }
            else {
                buttonMatchParameters.Enabled = false;
            }
            SetMatchCount(contSelRows);
            return contSelRows;
        }

        /// <summary>
        /// Unchecks every dgv1 row whenever the control it is attached to changes.
        /// </summary>
        private void Radiobutton_clear_all_changed(object sender, EventArgs e)
        {
            ClearAllSelections();
        }

        /// <summary>
        /// Ends a replace run: empties the three parameter lists, clears the bound filter and all
        /// dgv1 checks, tops up the progress bar and closes doc.
        /// </summary>
        private void Close_task()
        {
            existingSharedParam2.Clear();
            existingSharedParam1.Clear();
            existingParam.Clear();
            // Setting the text raises TextChanged, which runs Show_filtered_bound_parameters and
            // makes every dgv1 row visible again.
            textBoxFilterBound.Text = "";
            ClearAllSelections();

            // At this point progressStep is 4 × families + 2. With 2 families, 10 is below 12, so
            // the bar jumps to its maximum; with one family, 6 is not below 6, and the bar stays
            // at 6 of 6 + matchCount.
            if (progressBarNew.Value < get_rfa_file.numFileRfa * 6) {
                progressBarNew.Value = progressBarNew.Maximum;
            }
            // doc is reassigned in the replace loop, so this closes the last family processed.
            // Earlier families stay open until Log_setup has checked and closed them.
            doc.Close();
        }

        /// <summary>
        /// Returns the form to its empty state. Clearing the filter boxes raises their TextChanged
        /// events while the rows still exist, so the filters run once more before the rows are
        /// removed. progressStep and matchCount go back to 0, so the next run's bar starts empty.
        /// </summary>
        private void Reset_window(object sender, EventArgs e)
        {
            existingSharedParam2.Clear();
            existingSharedParam1.Clear();
            existingFamilyParam.Clear();
            existingParamNames.Clear();
            existingParam.Clear();
            textBoxFilterBound.Text = "";
            textBoxFilterShared.Text = "";
            // Items.Clear removes the group list, and ResetText then blanks the shown text, so the
            // group filter reads "" on the next pass.
            comboBoxSharedParameters.Items.Clear();

            comboBoxSharedParameters.ResetText();

            buttonReplaceSharedParameters.Enabled = false;
            label1.Text = "";
            label2.Text = "";
            dgv1.Rows.Clear();
            dgv2.Rows.Clear();
            dgv3.Rows.Clear();
            progressBarNew.Value = 0;
            progressStep = 0; matchCount = 0;
        }

        /// <summary>
        /// Closes the form, then sends Ctrl+F4 as a keystroke to whichever window has focus next.
        /// </summary>
        private void Close_window(object sender, EventArgs e)
        {
            Close(); SendKeys.Send("^{F4}");
        }

        /// <summary>
        /// Keeps at most one dgv1 row checked: the clicked row toggles and every other row is set
        /// to 0. It writes 0 and 1, though the column's TrueValue and FalseValue are "true" and
        /// "false"; Convert.ToBoolean reads both forms, and a null cell counts as false, so the
        /// first click on a row checks it.
        /// </summary>
        private void Dgv1_cell_content_click(object sender, DataGridViewCellEventArgs e)
        {
            foreach (DataGridViewRow r in dgv1.Rows)
            {
                if (r.Index == e.RowIndex)
                {
                    var currentRow = (DataGridViewCheckBoxCell)r.Cells[0];
                    if (Convert.ToBoolean(currentRow.Value) == true)
                    {
                        // Unchecking disables Match at once, since a pair now needs a new dgv1
                        // choice.
                        r.Cells[0].Value = 0;
                        buttonMatchParameters.Enabled = false;
                    }
                    else
                    {
                        r.Cells[0].Value = 1;
                        // Match is enabled only if some dgv2 row is already checked.
                        foreach (DataGridViewRow r1 in dgv2.Rows)
                        {
                            var selRow = (DataGridViewCheckBoxCell)r1.Cells[0];
                            if (Convert.ToBoolean(selRow.Value) == true && Convert.ToBoolean(currentRow.Value) == true)
                            {
                                buttonMatchParameters.Enabled = true;
                            }
                        }
                    }
                }
                else
                {
                    r.Cells[0].Value = 0;
                }
            }
            // Recount from the committed values; the Match state it sets is the one that stands
            // after the click.
            Dgv1_end_edit();
        }

        /// <summary>
        /// The same single-selection toggle as in the dgv1 handler, on dgv2. dgv2 is read-only, so
        /// its checkboxes change only through this code. After toggling, dgv1 rows whose data type
        /// equals that of the clicked definition are highlighted, so the candidates for pairing
        /// stand out.
        /// </summary>
        private void Dgv2_cell_content_click(object sender, DataGridViewCellEventArgs e)
        {
            foreach (DataGridViewRow r in dgv2.Rows)
            {
                if (r.Index == e.RowIndex)
                {
                    var currentRow = (DataGridViewCheckBoxCell)r.Cells[0];
                    if (Convert.ToBoolean(currentRow.Value) == true)
                    {
                        r.Cells[0].Value = 0;
                        buttonMatchParameters.Enabled = false;

                        // On uncheck, every unpaired bound row returns to white with grey text;
                        // rows marked "#Selected" keep their yellow background.
                        foreach (DataGridViewRow r1 in dgv1.Rows)
                        {
                            if (r1.Cells[2].Value.ToString() != "#Selected")
                            {
                                r1.DefaultCellStyle.BackColor = Color.White;
                                r1.DefaultCellStyle.ForeColor = Color.LightGray;
                            }
                        }
                    }
                    else
                    {
                        r.Cells[0].Value = 1;
                        foreach (DataGridViewRow r1 in dgv1.Rows)
                        {
                            var selRow = (DataGridViewCheckBoxCell)r1.Cells[0];
                            if (Convert.ToBoolean(currentRow.Value) == true && Convert.ToBoolean(selRow.Value) == true)
                            {
                                buttonMatchParameters.Enabled = true;
                            }
                        }
                    }
                }
                else
                {
                    r.Cells[0].Value = 0;
                }
            }

            // CurrentRow is the row just clicked, and its column 2 data type keys the highlight
            // below: choosing a "Length" definition lights every dgv1 row whose column 2 reads
            // "Length".
            string dataType = dgv2.CurrentRow.Cells[2].Value.ToString();
            if (Convert.ToBoolean(dgv2.CurrentRow.Cells[0].Value) == true)
            {
                foreach (DataGridViewRow r1 in dgv1.Rows)
                {
                    if (r1.Cells[2].Value.ToString().Equals(dataType))
                    {
                        r1.DefaultCellStyle.BackColor = Color.LightBlue;
                        r1.DefaultCellStyle.ForeColor = Color.Black;
                        // The scroll position is set on every match, so the grid ends scrolled to
                        // the last matching row.
                        dgv1.FirstDisplayedScrollingRowIndex = r1.Index;
                    }
                    else
                    {
                        // Paired rows keep their yellow background but, like every non-matching
                        // row, get grey text.
                        if (r1.Cells[2].Value.ToString() != "#Selected") {
                            r1.DefaultCellStyle.BackColor = Color.White;
                        }
                        r1.DefaultCellStyle.ForeColor = Color.LightGray;
                    }
                }
            }
            else
            {
                foreach (DataGridViewRow r1 in dgv1.Rows)
                {
                    if (r1.Cells[2].Value.ToString() != "#Selected")
                    {
                        r1.DefaultCellStyle.BackColor = Color.White;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps at most one dgv3 row checked, and enables Unmatch and Replace while a row is
        /// checked. Unchecking the clicked row disables Unmatch and leaves Replace as it was.
        /// </summary>
        private void Dgv3_cell_content_click(object sender, DataGridViewCellEventArgs e)
        {
            foreach (DataGridViewRow r in dgv3.Rows)
            {
                if (r.Index == e.RowIndex)
                {
                    var currentRow = (DataGridViewCheckBoxCell)r.Cells[0];
                    if (Convert.ToBoolean(currentRow.Value) == true)
                    {
                        r.Cells[0].Value = 0;
                        buttonUnmatchParameters.Enabled = false;
                    }
                    else
                    {
                        r.Cells[0].Value = 1;
                    }
                }
                else
                {
                    r.Cells[0].Value = 0;
                }

                // Runs for every row after the toggle; only the clicked row can be checked at this
                // point.
                if (r.Cells[0].Value != null)
                {
                    var currentRow = (DataGridViewCheckBoxCell)r.Cells[0];
                    if (Convert.ToBoolean(currentRow.Value) == true)
                    {
                        buttonUnmatchParameters.Enabled = true;
                        buttonReplaceSharedParameters.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Clear raises TextChanged, which re-runs Get_text_box_filter_shared with empty filter
        /// text.
        /// </summary>
        private void Button_clear_filter_shared_parameters_click(object sender, EventArgs e)
        {
            textBoxFilterShared.Clear();
        }

        /// <summary>
        /// Re-filters dgv2 on every change of the shared filter text.
        /// </summary>
        private void Textbox_filter_shared_parameters_changed(object sender, EventArgs e)
        {
            Get_text_box_filter_shared();
        }

        /// <summary>
        /// Opens the help PDF from a Resources folder beside the assembly's folder: an assembly in
        /// A\B opens A\Resources\ReplaceSharedParameters_HelpText.pdf with the program associated
        /// with the file. Any exception from Process.Start, such as for a missing file, shows the
        /// warning instead.
        /// </summary>
        private void Get_help(object sender, EventArgs e)
        {
            System.IO.FileInfo location = new System.IO.FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            // Path.Combine with a single argument returns it unchanged; the trailing backslash
            // lets the file name be appended by plain concatenation.
            string nomePathLocation = System.IO.Path.Combine(location.Directory.Parent.FullName + @"\Resources\");

            try
            {
                string target = nomePathLocation + "ReplaceSharedParameters_HelpText.pdf";
                System.Diagnostics.Process.Start(target);
            }
            catch (Exception) {
                MessageBox.Show("The System cannot find the Help file. \n\nPlease try re-installing the App.", "Replace Shared Parameters Help", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Commits the dgv3 checkbox state before Dgv3_remove_match_param_names reads it.
        /// </summary>
        private void Button_unmatch_parameters_click(object sender, EventArgs e)
        {
            Dgv3_end_edit();
            category.Clear();
            Dgv3_remove_match_param_names();
        }

        /// <summary>
        /// Runs the whole replacement synchronously on the UI thread with most buttons disabled.
        /// Per family the four steps must keep this order: the first reads the old parameters
        /// before the second deletes them, the third edits only the collected formulas, and the
        /// fourth writes them and the values into the new parameters and saves. The documents are
        /// then closed, the log written and the form reset.
        /// </summary>
        private void Button_replace_parameters(object sender, EventArgs e)
        {
            buttonReplaceSharedParameters.Enabled = false;
            buttonClose.Enabled = false;
            buttonHelp.Enabled = false;
            buttonClearFilterBoundSharedParameters.Enabled = false;
            buttonClearFilterSharedParameters.Enabled = false;
            buttonReset.Enabled = false;

            // The first step moves the bar off zero before the first family starts.
            progressStep++; Progress_bar();
            for (int m = 0; m < get_rfa_file.numFileRfa; m++)
            {
                progressStep++; Progress_bar();
                // Every step below reads the doc field, so this assignment is what points them at
                // family m.
                doc = get_rfa_file.docRfa[m];
                string nomeRfa = get_rfa_file.nameRfa[m];
                // Also empties existingSharedParam1 first, so entries from the previous family do
                // not carry over.
                Add_newname_to_existing_shared_parameter();

                progressStep++; Progress_bar();
                Add_newname_shared_parameter();

                progressStep++; Progress_bar();
                // Changes only the formula strings held in existingSharedParam1; the document
                // itself is untouched.
                Replace_existing_formula();

                progressStep++; Progress_bar();
                // Calls the instance overload that takes the family path, which also rewrites that
                // family's type catalog.
                Set_shared_parameter_value(nomeRfa);
            }

            progressStep++; Progress_bar();
            Close_task();

            // Month and day are not zero-padded, and ToLongTimeString follows the current culture,
            // so the exact form of the log name depends on the machine.
            string year = DateTime.Now.Year.ToString();
            string month = DateTime.Now.Month.ToString();
            string day = DateTime.Now.Day.ToString();
            string longTime = DateTime.Now.ToLongTimeString();

            string date = year + "-" + month + "-" + day;
            // Colons are not allowed in Windows file names, so a time such as "9:05:07" becomes
            // "9-05-07".
            string time = longTime.Replace(":", "-");

            string todayDate = date + "_" + time;

            logName = "ReplaceSharedParameters_Log_" + todayDate + ".txt";
            // Runs after every family has been saved by the fourth step and after Close_task, so
            // the counts it logs reflect the saved state.
            Log_setup();

            string text = "Process Completed\n\n";
                // Points the user to the folder of nomeFileRfa, the same folder Log_setup writes
                // to.
                text = text + "Check Log File: " + logName + "\n\nin Folder: " + System.IO.Path.GetDirectoryName(get_rfa_file.nomeFileRfa);
            // Once the user answers OK, the buttons are enabled again and Reset_window empties the
            // grids and lists; Replace stays disabled until new pairs exist.
            if (MessageBox.Show(text, "Replace Shared Parameters", MessageBoxButtons.OK, MessageBoxIcon.Information) == DialogResult.OK) {
                progressBarNew.Value = 0;
                buttonClose.Enabled = true;
                buttonHelp.Enabled = true;
                buttonClearFilterBoundSharedParameters.Enabled = true;
                buttonClearFilterSharedParameters.Enabled = true;
                buttonReset.Enabled = true;
                Reset_window(sender, e);
            }
        }

        /// <summary>
        /// Builds existingSharedParam1 for the family now in doc. It makes one entry per type for each
        /// shared family parameter whose name equals dgv3 column 1, provided column 2 of that dgv3
        /// row names a definition in the loaded text file. Each entry keeps the old parameter's
        /// element id, data type, group, formula and binding, but takes the new name and the new
        /// GUID from the text file. That way, the later steps can delete the old parameter and
        /// recreate it under the new identity.
        /// </summary>
        public void Add_newname_to_existing_shared_parameter()
        {
            // Starts empty for each family, so the later steps see only this family's entries.
            existingSharedParam1.Clear();
            // Fetched fresh for the current doc; the later steps get their own manager from doc.
            familyMgr = doc.FamilyManager;
            // One entry is made per type, with that type's own value and name (FamilyName), so
            // Set_shared_parameter_value can write each type's value back into that type.
            foreach (FamilyType currentType in familyMgr.Types)
            foreach (FamilyParameter famParam in familyMgr.Parameters)
            {
                // For each type and parameter, every dgv3 row and every text-file definition is
                // tested. With 1 pair and 3 types, a matching family yields 3 entries sharing one
                // name and GUID but holding different values.
                foreach (DataGridViewRow r in dgv3.Rows)
                {
                    for (int n = 0; n < get_txt_file.sharedParam.Count; n++)
                    {
                        string name = get_txt_file.sharedParam[n].Name;
                        // The family parameter must carry the pair's old name and the definition
                        // the pair's new name; a name that occurs twice in the text file gives two
                        // entries per type.
                        if (famParam.IsShared && famParam.Definition.Name == r.Cells[1].Value.ToString() && r.Cells[2].Value.ToString() == name)
                        {
                            // The text file's GUID must be valid GUID text, or the constructor
                            // throws FormatException.
                            guid1 = new Guid(get_txt_file.sharedParam[n].GUID);
                            // Read now, while the old parameter still exists; the next step
                            // deletes it.
                            string value = Get_shared_parameter_value(currentType, famParam, doc);
                            // FamilyName is what Set_shared_parameter_value(string) matches
                            // against each type's name to pick the entries that belong to that
                            // type.
                            existingSharedParam1.Add(new ExistingSharedParam
                            {
                                GUID = guid1.ToString(),
                                Name = name,
                                ElemID = famParam.Id,
                                DataType = famParam.Definition.ParameterType,
                                Modifiable = famParam.UserModifiable,
                                CatGroup = doc.OwnerFamily.FamilyCategory.Id,
                                FamilyName = currentType.Name,
                                ParamGroup = famParam.Definition.ParameterGroup,
                                ParamValue = value,
                                ParamFormula = famParam.Formula,
                                ParamBinding = famParam.IsInstance.ToString()
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the new shared parameters to the family in doc, one per parameter collected by
        /// Add_newname_to_existing_shared_parameter whose name appears in column 2 of a dgv3 row.
        /// For each one it rebuilds a scratch shared-parameter file in the Resources folder beside
        /// the add-in folder. It points the application at that file, creates a definition carrying
        /// the GUID read from the user's text file, and then swaps the old family parameter for the
        /// new one inside one transaction. The application's SharedParametersFilename setting
        /// points at the scratch file meanwhile and is restored at the end.
        /// </summary>
        private void Add_newname_shared_parameter()
        {
            // Get path Location
            System.IO.FileInfo location = new System.IO.FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            // The same Resources folder as the help file, one level above the assembly's folder.
            string nomePathLocation = System.IO.Path.Combine(location.Directory.Parent.FullName + @"\Resources\");

            string nomeSharedParametro = nomePathLocation + "ReplaceParam.txt";
            // Saved before the loop and written back after it, whatever the loop matched.
            string userSharedParametersFilename = uiApp.Application.SharedParametersFilename;

            Autodesk.Revit.DB.FamilyManager familyManager = doc.FamilyManager;
            // One Transaction object is started and committed once per parameter swapped, and
            // disposed after the loop.
            Transaction trans = new Transaction(doc);
            foreach (DataGridViewRow r in dgv3.Rows)
            {
                for (int n = 0; n < existingSharedParam1.Count; n++)
                {
                    // Each parameter has one entry per type; only the first one swaps it.
                    if (r.Cells[2].Value.ToString() == existingSharedParam1[n].Name && existingSharedParam1.FindIndex(x => x.Name == existingSharedParam1[n].Name) == n)
                    {
                        // Deleting first means each pass starts from an empty file, so the
                        // definition created below is the only one in it.
                        if (System.IO.File.Exists(nomeSharedParametro)) { System.IO.File.Delete(nomeSharedParametro); }
                        guid1 = new Guid(existingSharedParam1[n].GUID);
                        BuiltInParameterGroup paramGroup = existingSharedParam1[n].ParamGroup;
                        ParameterType dataType = existingSharedParam1[n].DataType;
                        // AppendText creates the empty file; closing it at once releases it before
                        // Revit opens it.
                        System.IO.StreamWriter file = System.IO.File.AppendText(nomeSharedParametro);
                        file.Close();
                        uiApp.Application.SharedParametersFilename = nomeSharedParametro;
                        Autodesk.Revit.DB.DefinitionFile defFile = application.OpenSharedParameterFile();
                        // The definition is created inside a group whose name is the empty string.
                        Autodesk.Revit.DB.DefinitionGroup group = defFile.Groups.Create("");
                        // UserModifiable, like the name, GUID, group and data type, comes from entry n.
                        bool userModifiable = existingSharedParam1[n].Modifiable;
                        // Name and data type come from the entry, so the new definition has the
                        // new name with the old parameter's data type.
                        ExternalDefinitionCreationOptions options = new ExternalDefinitionCreationOptions(existingSharedParam1[n].Name, dataType);
                        options.UserModifiable = userModifiable;
                        options.GUID = guid1;
                        group.Definitions.Create(options);
                        // Fetched back from the group by name, as the ExternalDefinition that
                        // AddParameter takes.
                        Autodesk.Revit.DB.ExternalDefinition def = group.Definitions[existingSharedParam1[n].Name] as Autodesk.Revit.DB.ExternalDefinition;
                        trans.Start("Add Shared Parameters");
                        // The stored id passes through its string form into an int to build the
                        // ElementId to delete.
                        int id = Convert.ToInt32(existingSharedParam1[n].ElemID.ToString());
                        ElementId elemToBeRemoved = new ElementId(id);
                        ICollection<ElementId> delIds = new List<ElementId>();
                        delIds.Add(elemToBeRemoved);
                        // The old parameter is removed before the new one is added, in the same
                        // transaction, so at commit the family holds only the new one.
                        doc.Delete(delIds);
                        // ParamBinding is the text of IsInstance: "False" re-adds it as a type
                        // parameter, anything else ("True") as an instance parameter, keeping the
                        // old binding.
                        if (existingSharedParam1[n].ParamBinding == "False")
                        {
                            familyManager.AddParameter(def, paramGroup, false);
                        }
                        else
                        {
                            familyManager.AddParameter(def, paramGroup, true);
                        }
                        trans.Commit();
                    }
                }
            }
            if(trans != null) trans.Dispose();
            uiApp.Application.SharedParametersFilename = userSharedParametersFilename;
            familyManager.Dispose();
            familyManager = null;
        }

        /// <summary>
        /// For each dgv3 pair, rewrites every collected formula that uses the old name as a whole
        /// word: "Old_W * 2" becomes "New_W * 2", while "Old_W2" stays. Pairs apply in dgv3 order,
        /// so a pair A→B followed by B→C turns A into C. Entries without a formula are left out by
        /// the query.
        /// </summary>
        private void Replace_existing_formula()
        {
            foreach (DataGridViewRow r in dgv3.Rows)
            {
                string parNameCurrent = r.Cells[1].Value.ToString();
                string parName = r.Cells[2].Value.ToString();

                // The query is re-run for each dgv3 row and the items are changed in place, so
                // later rows see earlier replacements.
                IEnumerable<ExistingSharedParam> items = from item in existingSharedParam1
                                                         where item.ParamFormula != null
                                                         select item;
                foreach (ExistingSharedParam item in items)
                {
                    item.ParamFormula = Find_and_replace(item.ParamFormula, parNameCurrent, parName);
                }
            }
        }

        /// <summary>
        /// Applies to every named type of the family in doc its own collected formulas and values, all
        /// inside one transaction, then saves the file. The type catalog text file beside the
        /// family is rewritten for each applied entry.
        /// </summary>
        public void Set_shared_parameter_value(string nomeRfa)
        {
            Autodesk.Revit.DB.FamilyManager familyManager = doc.FamilyManager;
            Autodesk.Revit.DB.FamilyTypeSet famTypeSet = familyManager.Types;
            // The iterator walks every type of the family; Reset moves it back to the start of the
            // set.
            Autodesk.Revit.DB.FamilyTypeSetIterator iterator = famTypeSet.ForwardIterator();
            iterator.Reset();

            Transaction trans = new Transaction(doc);
            // One transaction covers the formulas and values of every type; it is committed after
            // the loop and before Save.
            trans.Start("Set_shared_parameter_value");

            while (iterator.MoveNext())
            {
                FamilyType currentType = iterator.Current as FamilyType;
                // Types with a blank name are skipped, so entries collected for them are not
                // applied.
                if (!string.IsNullOrWhiteSpace(currentType.Name)) {
                    // Setting CurrentType makes SetFormula and Set below act on this type, so each
                    // entry's value lands in the type it was read from.
                    familyManager.CurrentType = currentType;
                       // The list includes the parameters added in the previous step under their
                       // new names.
                       IList<FamilyParameter> parameters = familyManager.GetParameters();

                    foreach (FamilyParameter famParam in parameters)
                    {
                        foreach (DataGridViewRow r in dgv3.Rows)
                        {
                            if (famParam.IsShared && famParam != null)
                            {
                                // Only entries read from this type, matched by type name, are
                                // applied to it.
                                IEnumerable<ExistingSharedParam> items = from item in existingSharedParam1
                                                                         where item.FamilyName == currentType.Name
                                                                         select item;
                                foreach (ExistingSharedParam item in items)
                                {
                                    var value = item.ParamValue;
                                    string itemName = item.Name;
                                    // An entry with a formula takes this branch and only gets
                                    // SetFormula; its stored value is not written. This branch
                                    // does not test the dgv3 row, so with two pairs the same
                                    // formula is set twice and the catalog rewrite runs for both
                                    // pairs.
                                    if (item.ParamFormula != null && itemName == famParam.Definition.Name)
                                    {
                                              familyManager.SetFormula(famParam, item.ParamFormula);
                                        // Runs once per applied entry and dgv3 row, so the catalog
                                        // file is read and written many times per family.
                                        Replace_parameter_in_txt_file(r.Cells[1].Value.ToString(), r.Cells[2].Value.ToString(), nomeRfa);
                                    }

                                    else if (famParam.IsShared && famParam.Definition.Name == r.Cells[2].Value.ToString() && famParam.Definition.Name == itemName)
                                    {
                                        Set_shared_parameter_value(familyManager, currentType, famParam, doc, value);
                                        Replace_parameter_in_txt_file(r.Cells[1].Value.ToString(), r.Cells[2].Value.ToString(), nomeRfa);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            familyManager.Dispose();
            trans.Commit();
            // Save writes the family back to its own file after the commit; the transaction object
            // is disposed afterwards.
            doc.Save();
            if(trans != null) trans.Dispose();
        }

        /// <summary>
        /// Setting the text raises TextChanged, which runs Get_filter_bound and shows every dgv1
        /// row again.
        /// </summary>
        private void Clear_textbox_filter_bound_parameters(object sender, EventArgs e)
        {
            textBoxFilterBound.Text = "";
        }

        /// <summary>
        /// Re-filters dgv1 on every change of the bound filter text.
        /// </summary>
        private void Get_filter_bound(object sender, EventArgs e)
        {
            Show_filtered_bound_parameters();
        }

        /// <summary>
        /// Shows every row, hides the non-matching ones only when the filter text is not empty,
        /// then scrolls to the first visible row.
        /// </summary>
        internal void Show_filtered_bound_parameters()
        {
            string fltText = textBoxFilterBound.Text;
            foreach (DataGridViewRow r in dgv1.Rows)
            {
                r.Visible = true;
            }

            if (fltText != "")
            {
                HideUnmatchedBoundRows();
            }

            // GetFirstRow returns -1 when the filter hides every row; the check keeps -1 out of
            // FirstDisplayedScrollingRowIndex.
            int firstRow = dgv1.Rows.GetFirstRow(DataGridViewElementStates.Visible);
            if (firstRow >= 0)
            {
                dgv1.FirstDisplayedScrollingRowIndex = firstRow;
            }
        }

        /// <summary>
        /// A new group choice re-runs the same filter as a text change.
        /// </summary>
        private void Combobox_shared_parameters_selected_index_changed(object sender, EventArgs e)
        {
            Get_text_box_filter_shared();
        }

        /// <summary>
        /// Combines the text filter and the group filter on dgv2. Text alone hides rows whose name
        /// lacks it, a group alone hides other groups, both together apply the group test and then
        /// the text test, and both empty leave every row shown. With group "Dimensions" and text
        /// "wid", a row stays only if its group is Dimensions and its name contains "wid".
        /// </summary>
        internal void Get_text_box_filter_shared()
        {
            string fltText = textBoxFilterShared.Text;
            string fltBox = comboBoxSharedParameters.Text;
            foreach (DataGridViewRow r in dgv2.Rows)
            {
                r.Visible = true;
            }
            if (fltText != "" && fltBox == "")
            {
                HideUnmatchedSharedRows();
            }
            else if (fltText == "" && fltBox != "")
            {
                HideOtherGroupRows();
            }
            else if (fltText != "" && fltBox != "")
            {
                HideOtherGroupRows();
                HideUnmatchedSharedRows();
            }
            int firstRow = dgv2.Rows.GetFirstRow(DataGridViewElementStates.Visible);
            if (firstRow >= 0)
            {
                dgv2.FirstDisplayedScrollingRowIndex = firstRow;
            }
        }

        /// <summary>
        /// Commits dgv3 checkbox state, empties category, then pairs the checked dgv1 and dgv2 rows
        /// into dgv3.
        /// </summary>
        private void Button_match_parameters_click(object sender, EventArgs e)
        {
            Dgv3_end_edit();
            category.Clear();
            Dgv3_add_match_param_names();
        }

        /// <summary>
        /// dgv1 is disabled while BrowseTxtFile runs with the current doc and this form, and
        /// enabled again once it returns.
        /// </summary>
        private void Button_file_txt_dialog_click(object sender, EventArgs e)
        {
            dgv1.Enabled = false;
            get_txt_file.BrowseTxtFile(doc, this);

            dgv1.Enabled = true;
        }

        /// <summary>
        /// The same pattern for the family files; Button_replace_parameters later reads numFileRfa,
        /// docRfa and nameRfa from get_rfa_file.
        /// </summary>
        private void Button_file_rfa_dialog_click(object sender, EventArgs e)
        {
            dgv1.Enabled = false;
            get_rfa_file.BrowseRfaFiles(doc, this);

            dgv1.Enabled = true;
        }

        /// <summary>
        /// Regex-based replace. When the flag is true (the default), only whole-word occurrences
        /// match: no word character may stand right before or after the search text. The search
        /// and replacement texts are taken literally, so characters such as '.', '(', '+' or '$'
        /// in a parameter name are not read as pattern syntax.
        /// </summary>
        private string Find_and_replace(string value, string find_this, string replace_this, bool whole_words_only = true)
        {
            // The lookarounds test only the characters next to the match, so "Width" matches in
            // "Width*2" and "(Width)" but not in "Wall_Width" or "Width2", since '_' and digits
            // are word characters.
            string pattern = whole_words_only ? string.Format(@"(?<!\w){0}(?!\w)", Regex.Escape(find_this)) : Regex.Escape(find_this);
            // Returns the input unchanged when nothing matches; value must not be null, which
            // Replace_existing_formula ensures by passing only entries that have a formula.
            return Regex.Replace(value, pattern, m => replace_this);
        }

        /// <summary>
        /// Appends every family parameter name of doc to existingFamilyParam, without clearing; the
        /// local manager shadows the familyMgr field.
        /// </summary>
        public void Add_existing_family_param_names()
        {
            Autodesk.Revit.DB.FamilyManager familyMgr = doc.FamilyManager;

            foreach (Autodesk.Revit.DB.FamilyParameter famParam in familyMgr.Parameters)
            {
                existingFamilyParam.Add(new ExistingFamilyParam
                {
                    Name = famParam.Definition.Name
                });
            }
        }

        /// <summary>
        /// Cancels editing in every column but the checkbox, so the name, type and GUID cells
        /// cannot be typed into.
        /// </summary>
        private void Dgv1_cell_begin_edit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.ColumnIndex != 0) { e.Cancel = true; return; }
        }

        /// <summary>
        /// The same guard for dgv2, which is read-only as a whole as well.
        /// </summary>
        private void Dgv2_cell_begin_edit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.ColumnIndex != 0) { e.Cancel = true; return; }
        }

        /// <summary>
        /// The same guard for dgv3.
        /// </summary>
        private void Dgv3_cell_begin_edit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.ColumnIndex != 0) { e.Cancel = true; return; }
        }

        /// <summary>
        /// Updates the type catalog beside a family: for D1.rfa, the file D1.txt in the same
        /// folder. When that file does not exist nothing happens.
        /// </summary>
        private void Replace_parameter_in_txt_file(string oldName, string newName, string nomeRfa)
        {
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(1252);
            string mypath = nomeRfa;
            mypath = mypath.Replace(".rfa", ".txt");

            if (System.IO.File.Exists(mypath))
            {
                string contents = System.IO.File.ReadAllText(mypath, encoding);
                // Only the name followed directly by "##" changes, as in a header field of the
                // form name##type##unit; the same text elsewhere in the file is left alone.
                contents = contents.Replace(oldName + "##", newName + "##");
                // Reading and writing both use code page 1252, so the file keeps that encoding.
                System.IO.File.WriteAllText(mypath, contents, encoding);
            }
        }

        /// <summary>
        /// Writes a fresh log: lines holding a single space around a timestamp, a banner, then for
        /// each family its file name and one line per dgv3 pair saying whether a shared parameter
        /// with the new name now exists in that family.
        /// </summary>
        private void Log_setup()
        {
            // Get combine path
            string logPath = System.IO.Path.GetDirectoryName(get_rfa_file.nomeFileRfa) + "\\" + logName;
            // Delete an existing log file with the same name
            if (System.IO.File.Exists(logPath))
            {
                // A log with the same name, from a run in the same second, is replaced rather than
                // appended to.
                System.IO.File.Delete(logPath);
            }
            string lineLog = " ";
            Write_log_noTime(logPath, lineLog);
            lineLog = DateTime.Now.ToString();
            // Write_log adds nothing beyond the text, so the timestamp is DateTime.Now.ToString in
            // the current culture.
            Write_log(logPath, lineLog);
            lineLog = " ";
            Write_log_noTime(logPath, lineLog);
            lineLog = "===========================================  'Replace Shared Parameters' plug-in Log  ============================================";
            Write_log(logPath, lineLog);
            for (int j = 0; j < get_rfa_file.numFileRfa; j++)
            {
                var path = get_rfa_file.nameRfa[j];
                // The file name is the part after the last backslash; a path without a backslash
                // yields the whole path.
                var parts = path.Split('\\');
                var lastPart = parts[parts.Length - 1];

                lineLog = " ";
                Write_log_noTime(logPath, lineLog);
                Write_log_noTime(logPath, "Processing of ", lastPart);
                lineLog = " ";
                Write_log_noTime(logPath, lineLog);
                foreach (DataGridViewRow r in dgv3.Rows)
                {
                    int cont = 0;
                    // OpenDocumentFile is called for the same family path once per dgv3 row.
                    Autodesk.Revit.DB.Document familyDoc = application.OpenDocumentFile(get_rfa_file.nameRfa[j]);
                    Autodesk.Revit.DB.FamilyManager familyManager = familyDoc.FamilyManager;

                    foreach (FamilyParameter famParam in familyManager.Parameters)
                    {
                        if (famParam.IsShared)
                        {
                            // A pair counts as replaced when at least one shared parameter carries
                            // its new name; the old name is not checked.
                            if (famParam.Definition.Name == r.Cells[2].Value.ToString())
                            {
                                cont = cont + 1;
                            }
                        }
                    }
                    if (cont > 0)
                    {
                        // Written as four padded fields, e.g. "Parameter", "<A>", "successfully
                        // replaced with parameter ", "<B>".
                        Write_log_noTime(logPath, "Parameter", "<" + r.Cells[1].Value.ToString() + ">", "successfully replaced with parameter ", "<" + r.Cells[2].Value.ToString() + ">");
                    }
                    else if (cont < 1)
                    {
                        // Same four-field layout with the failure verdict and an empty fourth
                        // field.
                        Write_log_noTime(logPath, "Parameter", "<" + r.Cells[1].Value.ToString() + ">", "NOT REPLACED AS IT DOESN'T EXIST", "");
                    }
                }
                // Once all rows are counted, the family (still open from the rows above) is closed.
                application.OpenDocumentFile(get_rfa_file.nameRfa[j]).Close();
            }
        }

        /// <summary>
        /// "{0:G}" applied to a string writes it unchanged, because string ignores format
        /// specifiers, so the output matches Write_log_noTime. Each call opens the file, appends
        /// one line and closes it.
        /// </summary>
        private void Write_log(string logPath, string lineLog)
        {
            System.IO.StreamWriter file = System.IO.File.AppendText(logPath);
            try
            {
                string logLine = String.Format("{0:G}", lineLog);
                file.WriteLine(logLine);
            }
            finally
            {
                file.Close();
            }
        }

        /// <summary>
        /// One line per call; opening and closing the file each time leaves nothing locked between
        /// lines.
        /// </summary>
        private void Write_log_noTime(string logPath, string lineLog)
        {
            System.IO.StreamWriter file = System.IO.File.AppendText(logPath);
            try
            {
                string logLine = String.Format("{0}", lineLog);
                file.WriteLine(logLine);
            }
            finally
            {
                file.Close();
            }
        }

        /// <summary>
        /// Joins the two texts with one space, e.g. "Processing of D1.rfa".
        /// </summary>
        private void Write_log_noTime(string logPath, string txt1, string txt2)
        {
            System.IO.StreamWriter file = System.IO.File.AppendText(logPath);
            try
            {
                string logLine = String.Format("{0} {1}", txt1, txt2);
                file.WriteLine(logLine);
            }
            finally
            {
                file.Close();
            }
        }

        /// <summary>
        /// Right-aligns the first text in 66 characters and left-aligns the other two in 10, ending
        /// with a space.
        /// </summary>
        private void Write_log_noTime(string logPath, string txt1, string txt2, string txt3)
        {
            System.IO.StreamWriter file = System.IO.File.AppendText(logPath);
            try
            {
                string logLine = String.Format("{0,66} {1,-10} {2,-10} ", txt1, txt2, txt3);
                file.WriteLine(logLine);
            }
            finally
            {
                file.Close();
            }
        }

        /// <summary>
        /// First text right-aligned in 18 characters, then tab-separated fields left-aligned in 23,
        /// 20 and 15; longer texts are not cut and push the later columns out.
        /// </summary>
        private void Write_log_noTime(string logPath, string txt1, string txt2, string txt3, string txt4)
        {
            System.IO.StreamWriter file = System.IO.File.AppendText(logPath);
            try
            {
                string logLine = String.Format("{0,18} \t{1,-23} \t{2,-20} \t{3,-15}", txt1, txt2, txt3, txt4);
                file.WriteLine(logLine);
            }
            finally
            {
                file.Close();
            }
        }

        /// <summary>
        /// Draws a two-pixel ControlLightLight border on all four sides, outset while the Help
        /// button is up and inset while helpButtonDown is set, giving the flat button a raised or
        /// pressed look.
        /// </summary>
        private void buttonHelp_Paint(object sender, PaintEventArgs e)
        {
            if (!helpButtonDown)
            {
                ControlPaint.DrawBorder(e.Graphics, buttonHelp.ClientRectangle,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset);
            }
            else
            {
                ControlPaint.DrawBorder(e.Graphics, buttonHelp.ClientRectangle,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset);
            }
        }

        /// <summary>
        /// Sets the flag and invalidates the button so its Paint handler redraws the pressed border
        /// at once.
        /// </summary>
        private void buttonHelp_Down(object sender, MouseEventArgs e)
        {
            helpButtonDown = true;
            (sender as Button).Invalidate();
        }

        /// <summary>
        /// Clears the flag and repaints, restoring the raised border.
        /// </summary>
        private void buttonHelp_Up(object sender, MouseEventArgs e)
        {
            helpButtonDown = false;
            (sender as Button).Invalidate();
        }

        /// <summary>
        /// Close button border: inset while closeButtonDown is set, outset otherwise, with the same
        /// width and colour as the Help button.
        /// </summary>
        private void buttonClose_Paint(object sender, PaintEventArgs e)
        {
            if (!closeButtonDown)
            {
                ControlPaint.DrawBorder(e.Graphics, buttonClose.ClientRectangle,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset);
            }
            else
            {
                ControlPaint.DrawBorder(e.Graphics, buttonClose.ClientRectangle,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset);
            }
        }

        /// <summary>
        /// Marks the Close button pressed and repaints it.
        /// </summary>
        private void buttonClose_Down(object sender, MouseEventArgs e)
        {
            closeButtonDown = true;
            (sender as Button).Invalidate();
        }

        /// <summary>
        /// Releases the Close button and repaints it raised.
        /// </summary>
        private void buttonClose_Up(object sender, MouseEventArgs e)
        {
            closeButtonDown = false;
            (sender as Button).Invalidate();
        }

        /// <summary>
        /// Reset button border, driven by resetButtonDown.
        /// </summary>
        private void buttonReset_Paint(object sender, PaintEventArgs e)
        {
            if (!resetButtonDown)
            {
                ControlPaint.DrawBorder(e.Graphics, buttonReset.ClientRectangle,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset);
            }
            else
            {
                ControlPaint.DrawBorder(e.Graphics, buttonReset.ClientRectangle,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset);
            }
        }

        /// <summary>
        /// Marks the Reset button pressed and repaints it.
        /// </summary>
        private void buttonReset_Down(object sender, MouseEventArgs e)
        {
            resetButtonDown = true;
            (sender as Button).Invalidate();
        }

        /// <summary>
        /// Releases the Reset button and repaints it raised.
        /// </summary>
        private void buttonReset_Up(object sender, MouseEventArgs e)
        {
            resetButtonDown = false;
            (sender as Button).Invalidate();
        }

        /// <summary>
        /// Border of the button that clears the bound filter, driven by
        /// clearFilterBoundSharedParametersButtonDown.
        /// </summary>
        private void buttonClearFilterBoundSharedParameters_Paint(object sender, PaintEventArgs e)
        {
            if (!clearFilterBoundSharedParametersButtonDown)
            {
                ControlPaint.DrawBorder(e.Graphics, buttonClearFilterBoundSharedParameters.ClientRectangle,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset);
            }
            else
            {
                ControlPaint.DrawBorder(e.Graphics, buttonClearFilterBoundSharedParameters.ClientRectangle,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset);
            }
        }

        /// <summary>
        /// Marks that button pressed and repaints it.
        /// </summary>
        private void buttonClearFilterBoundSharedParameters_Down(object sender, MouseEventArgs e)
        {
            clearFilterBoundSharedParametersButtonDown = true;
            (sender as Button).Invalidate();
        }

        private void buttonClearFilterBoundSharedParameters_Up(object sender, MouseEventArgs e)
        {
            clearFilterBoundSharedParametersButtonDown = false;
            (sender as Button).Invalidate();
        }

        /// <summary>
        /// Border of the button that clears the shared filter, driven by
        /// clearFilterSharedParametersButtonDown.
        /// </summary>
        private void buttonClearFilterSharedParameters_Paint(object sender, PaintEventArgs e)
        {
            if (!clearFilterSharedParametersButtonDown)
            {
                ControlPaint.DrawBorder(e.Graphics, buttonClearFilterSharedParameters.ClientRectangle,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset);
            }
            else
            {
                ControlPaint.DrawBorder(e.Graphics, buttonClearFilterSharedParameters.ClientRectangle,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset);
            }
        }

        /// <summary>
        /// Marks that button pressed and repaints it.
        /// </summary>
        private void buttonClearFilterSharedParameters_Down(object sender, MouseEventArgs e)
        {
            clearFilterSharedParametersButtonDown = true;
            (sender as Button).Invalidate();
        }

        private void buttonClearFilterSharedParameters_Up(object sender, MouseEventArgs e)
        {
            clearFilterSharedParametersButtonDown = false;
            (sender as Button).Invalidate();
        }



        /// <summary>
        /// Border of the button that opens the family file dialog, driven by
        /// openRfaFileDialogButtonDown.
        /// </summary>
        private void buttonOpenRfaFileDialog_Paint(object sender, PaintEventArgs e)
        {
            if (!openRfaFileDialogButtonDown)
            {
                ControlPaint.DrawBorder(e.Graphics, buttonOpenRfaFileDialog.ClientRectangle,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset);
            }
            else
            {
                ControlPaint.DrawBorder(e.Graphics, buttonOpenRfaFileDialog.ClientRectangle,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset);
            }
        }

        /// <summary>
        /// Marks that button pressed and repaints it.
        /// </summary>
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
        /// Border of the button that opens the text file dialog, driven by
        /// openTxtFileDialogButtonDown.
        /// </summary>
        private void buttonOpenTxtFileDialog_Paint(object sender, PaintEventArgs e)
        {
            if (!openTxtFileDialogButtonDown)
            {
                ControlPaint.DrawBorder(e.Graphics, buttonOpenTxtFileDialog.ClientRectangle,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset);
            }
            else
            {
                ControlPaint.DrawBorder(e.Graphics, buttonOpenTxtFileDialog.ClientRectangle,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset);
            }
        }

        /// <summary>
        /// Marks that button pressed and repaints it.
        /// </summary>
        private void buttonOpenTxtFileDialog_Down(object sender, MouseEventArgs e)
        {
            openTxtFileDialogButtonDown = true;
            (sender as Button).Invalidate();
        }

        private void buttonOpenTxtFileDialog_Up(object sender, MouseEventArgs e)
        {
            openTxtFileDialogButtonDown = false;
            (sender as Button).Invalidate();
        }

        /// <summary>
        /// Border of the Replace button, driven by replaceSharedParametersButtonDown.
        /// </summary>
        private void buttonReplaceSharedParameters_Paint(object sender, PaintEventArgs e)
        {
            if (!replaceSharedParametersButtonDown)
            {
                ControlPaint.DrawBorder(e.Graphics, buttonReplaceSharedParameters.ClientRectangle,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset);
            }
            else
            {
                ControlPaint.DrawBorder(e.Graphics, buttonReplaceSharedParameters.ClientRectangle,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset);
            }
        }

        /// <summary>
        /// Marks the Replace button pressed and repaints it.
        /// </summary>
        private void buttonReplaceSharedParameters_Down(object sender, MouseEventArgs e)
        {
            replaceSharedParametersButtonDown = true;
            (sender as Button).Invalidate();
        }

        private void buttonReplaceSharedParameters_Up(object sender, MouseEventArgs e)
        {
            replaceSharedParametersButtonDown = false;
            (sender as Button).Invalidate();
        }

        /// <summary>
        /// Border of the Match button, driven by matchParametersButtonDown.
        /// </summary>
        private void buttonMatchParameters_Paint(object sender, PaintEventArgs e)
        {
            if (!matchParametersButtonDown)
            {
                ControlPaint.DrawBorder(e.Graphics, buttonMatchParameters.ClientRectangle,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset);
            }
            else
            {
                ControlPaint.DrawBorder(e.Graphics, buttonMatchParameters.ClientRectangle,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset);
            }
        }

        /// <summary>
        /// Marks the Match button pressed and repaints it.
        /// </summary>
        private void buttonMatchParameters_Down(object sender, MouseEventArgs e)
        {
            matchParametersButtonDown = true;
            (sender as Button).Invalidate();
        }

        private void buttonMatchParameters_Up(object sender, MouseEventArgs e)
        {
            matchParametersButtonDown = false;
            (sender as Button).Invalidate();
        }

        /// <summary>
        /// Border of the Unmatch button, driven by unmatchParametersButtonDown.
        /// </summary>
        private void buttonUnmatchParameters_Paint(object sender, PaintEventArgs e)
        {
            if (!unmatchParametersButtonDown)
            {
                ControlPaint.DrawBorder(e.Graphics, buttonUnmatchParameters.ClientRectangle,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset);
            }
            else
            {
                ControlPaint.DrawBorder(e.Graphics, buttonUnmatchParameters.ClientRectangle,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset,
                    System.Drawing.SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset);
            }
        }

        /// <summary>
        /// Marks the Unmatch button pressed and repaints it.
        /// </summary>
        private void buttonUnmatchParameters_Down(object sender, MouseEventArgs e)
        {
            unmatchParametersButtonDown = true;
            (sender as Button).Invalidate();
        }

        private void buttonUnmatchParameters_Up(object sender, MouseEventArgs e)
        {
            unmatchParametersButtonDown = false;
            (sender as Button).Invalidate();
        }

        /// <summary>
        /// Creates and places every control and wires its events. dgv3 and its group are built in a
        /// block of their own before the rest; each BeginInit and SuspendLayout here is matched by
        /// an EndInit or ResumeLayout at the end, which apply the pending settings.
        /// </summary>
        private void Set_user_interface()
        {
            //
            // Resource Manager
            //
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReplaceSharedParametersForm));
            //
            // dgv3
            //
            this.dgv3 = new System.Windows.Forms.DataGridView();
            this.groupBoxMatchedParameters = new System.Windows.Forms.GroupBox();
            this.dgvCheckBoxCol3 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dgvTextBoxCol7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvTextBoxCol8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvTextBoxCol9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgv3)).BeginInit();
            this.groupBoxMatchedParameters.SuspendLayout();
            // 
            // paramUnmatch
            //
            this.buttonUnmatchParameters = new System.Windows.Forms.Button();
            this.buttonUnmatchParameters.BackColor = System.Drawing.SystemColors.Control;
            this.buttonUnmatchParameters.FlatAppearance.BorderSize = 0;
            this.buttonUnmatchParameters.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveBorder;
            this.buttonUnmatchParameters.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonUnmatchParameters.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            // Unmatch starts disabled; only a checked dgv3 row enables it.
            this.buttonUnmatchParameters.Enabled = false;
            this.buttonUnmatchParameters.Location = new System.Drawing.Point(382, 19);
            this.buttonUnmatchParameters.Name = "paramUnmatch";
            this.buttonUnmatchParameters.Size = new System.Drawing.Size(65, 23);
            this.buttonUnmatchParameters.TabIndex = 1;
            this.buttonUnmatchParameters.Text = "Unmatch";
            this.buttonUnmatchParameters.UseVisualStyleBackColor = true;
            // Click runs the unmatch; the Paint, MouseDown and MouseUp handlers draw the custom
            // border.
            this.buttonUnmatchParameters.Click += new System.EventHandler(this.Button_unmatch_parameters_click);
            this.buttonUnmatchParameters.Paint += new System.Windows.Forms.PaintEventHandler(this.buttonUnmatchParameters_Paint);
            this.buttonUnmatchParameters.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonUnmatchParameters_Down);
            this.buttonUnmatchParameters.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonUnmatchParameters_Up);
            // 
            // matchedParamDGV
            // 
            this.dgv3.AllowUserToAddRows = false;
            this.dgv3.AllowUserToDeleteRows = false;
            this.dgv3.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv3.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvCheckBoxCol3,
            this.dgvTextBoxCol7,
            this.dgvTextBoxCol8,
            this.dgvTextBoxCol9});
            this.dgv3.Location = new System.Drawing.Point(8, 52);
            this.dgv3.Name = "matchedParamDGV";
            // Read-only grid: its checkbox column changes only through Dgv3_cell_content_click.
            this.dgv3.ReadOnly = true;
            this.dgv3.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.dgv3.Size = new System.Drawing.Size(439, 562);
            this.dgv3.TabIndex = 33;
            this.dgv3.TabStop = false;
            // Header styling goes through Columns[n], so it has to follow the AddRange call that
            // creates the columns.
            this.dgv3.Columns[1].HeaderCell.Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgv3.Columns[1].HeaderCell.Style.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.dgv3.Columns[2].HeaderCell.Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgv3.Columns[2].HeaderCell.Style.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.dgv3.Columns[3].HeaderCell.Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgv3.Columns[3].HeaderCell.Style.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.dgv3.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.Dgv3_cell_begin_edit);
            this.dgv3.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Dgv3_cell_content_click);
            // 
            // matchedDG3
            // 
            this.dgvCheckBoxCol3.FalseValue = "false";
            this.dgvCheckBoxCol3.HeaderText = "";
            this.dgvCheckBoxCol3.Name = "matchedDG3";
            this.dgvCheckBoxCol3.TrueValue = "true";
            this.dgvCheckBoxCol3.Width = 20;
            // 
            // matchedBoundParamDGV
            // 
            this.dgvTextBoxCol7.HeaderText = "Bound Parameter";
            this.dgvTextBoxCol7.Name = "matchedBoundParamDGV";
            this.dgvTextBoxCol7.ReadOnly = true;
            // Programmatic sort mode: clicking the header does not sort the column.
            this.dgvTextBoxCol7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.dgvTextBoxCol7.Width = 150;
            // 
            // matchedNewSharedParamDGV
            // 
            this.dgvTextBoxCol8.HeaderText = "New Shared Parameter";
            this.dgvTextBoxCol8.Name = "matchedNewSharedParamDGV";
            this.dgvTextBoxCol8.ReadOnly = true;
            this.dgvTextBoxCol8.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgvTextBoxCol8.Width = 150;
            // 
            // matchedDataTypeDGV
            // 
            this.dgvTextBoxCol9.HeaderText = "Data Type";
            this.dgvTextBoxCol9.Name = "matchedDataTypeDGV";
            this.dgvTextBoxCol9.ReadOnly = true;
            this.dgvTextBoxCol9.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgvTextBoxCol9.Width = 120;
            //
            // Remaining controls
            //
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelGetRfa = new System.Windows.Forms.Label();
            this.labelGetTxt = new System.Windows.Forms.Label();
            this.buttonMatchParameters = new System.Windows.Forms.Button();
            this.buttonReplaceSharedParameters = new System.Windows.Forms.Button();
            this.groupBoxMatchSharedParameters = new System.Windows.Forms.GroupBox();
            this.groupBoxReplaceSharedParameters = new System.Windows.Forms.GroupBox();
            this.dgv1 = new System.Windows.Forms.DataGridView();
            this.dgvCheckBoxCol1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dgvTextBoxCol1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvTextBoxCol2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvTextBoxCol3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonOpenTxtFileDialog = new System.Windows.Forms.Button();
            this.buttonOpenRfaFileDialog = new System.Windows.Forms.Button();
            this.comboBoxSharedParameters = new System.Windows.Forms.ComboBox();
            this.textBoxFilterShared = new System.Windows.Forms.TextBox();
            this.buttonClearFilterSharedParameters = new System.Windows.Forms.Button();
            this.textBoxFilterBound = new System.Windows.Forms.TextBox();
            this.buttonClearFilterBoundSharedParameters = new System.Windows.Forms.Button();
            this.buttonReset = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.progressBarNew = new TelneFen.ProgressBarNew();
            this.groupBoxSharedParameters = new System.Windows.Forms.GroupBox();
            this.dgv2 = new System.Windows.Forms.DataGridView();
            this.dgvCheckBoxCol2 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dgvTextBoxCol4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvTextBoxCol5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvTextBoxCol6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBoxBoundSharedParameters = new System.Windows.Forms.GroupBox();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.groupBoxMatchSharedParameters.SuspendLayout();
            this.groupBoxReplaceSharedParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv1)).BeginInit();
            this.groupBoxSharedParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv2)).BeginInit();
            this.groupBoxBoundSharedParameters.SuspendLayout();
            this.SuspendLayout();
            // 
            // boundsharedParamTabFilterTb
            // 
            this.label1.AutoEllipsis = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label1.Location = new System.Drawing.Point(135, 13);
            this.label1.Name = "boundsharedParamTabFilterTb";
            this.label1.Size = new System.Drawing.Size(336, 20);
            this.label1.TabIndex = 2;
            // 
            // sharedParamTabFilterTb
            // 
            this.label2.AutoEllipsis = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label2.Location = new System.Drawing.Point(692, 13);
            this.label2.Name = "sharedParamTabFilterTb";
            this.label2.Size = new System.Drawing.Size(352, 20);
            this.label2.TabIndex = 2;
            // 
            // matchedParameters
            // 
            this.groupBoxMatchedParameters.Controls.Add(this.dgv3);
            // The Replace button is added here and again to groupBoxReplaceSharedParameters below;
            // a control has one parent, so the second Add moves it and it ends up in the Replace
            // group.
            this.groupBoxMatchedParameters.Controls.Add(this.buttonReplaceSharedParameters);
            this.groupBoxMatchedParameters.Controls.Add(this.buttonUnmatchParameters);
            this.groupBoxMatchedParameters.Location = new System.Drawing.Point(1051, 36);
            this.groupBoxMatchedParameters.Name = "matchedParameters";
            this.groupBoxMatchedParameters.Size = new System.Drawing.Size(456, 624);
            this.groupBoxMatchedParameters.TabIndex = 8;
            this.groupBoxMatchedParameters.TabStop = false;
            this.groupBoxMatchedParameters.Text = "Matched Parameters";
            // 
            // getrfaLbl
            // 
            this.labelGetRfa.AutoSize = true;
            this.labelGetRfa.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelGetRfa.Location = new System.Drawing.Point(52, 11);
            this.labelGetRfa.Name = "getrfaLbl";
            this.labelGetRfa.Size = new System.Drawing.Size(33, 13);
            this.labelGetRfa.TabIndex = 3;
            this.labelGetRfa.Text = "Get .rfa file(s)";
            // 
            // gettxtLbl
            // 
            this.labelGetTxt.AutoSize = true;
            this.labelGetTxt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelGetTxt.Location = new System.Drawing.Point(626, 11);
            this.labelGetTxt.Name = "gettxtLbl";
            this.labelGetTxt.Size = new System.Drawing.Size(33, 13);
            this.labelGetTxt.TabIndex = 3;
            this.labelGetTxt.Text = "Get .txt file";
            // 
            // matchGb
            // 
            this.groupBoxMatchSharedParameters.Controls.Add(this.buttonMatchParameters);
            this.groupBoxMatchSharedParameters.Location = new System.Drawing.Point(477, 36);
            this.groupBoxMatchSharedParameters.Name = "matchGb";
            this.groupBoxMatchSharedParameters.Size = new System.Drawing.Size(100, 624);
            this.groupBoxMatchSharedParameters.TabIndex = 4;
            this.groupBoxMatchSharedParameters.TabStop = false;
            this.groupBoxMatchSharedParameters.Text = "Match Shared Parameters";
            // 
            // matchBt
            // 
            this.buttonMatchParameters.BackColor = System.Drawing.SystemColors.Control;
            this.buttonMatchParameters.FlatAppearance.BorderSize = 0;
            this.buttonMatchParameters.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveBorder;
            this.buttonMatchParameters.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonMatchParameters.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            // Match starts disabled until a row is checked in both dgv1 and dgv2.
            this.buttonMatchParameters.Enabled = false;
            this.buttonMatchParameters.Location = new System.Drawing.Point(13, 290);
            this.buttonMatchParameters.Name = "matchBt";
            this.buttonMatchParameters.Size = new System.Drawing.Size(73, 45);
            this.buttonMatchParameters.TabIndex = 5;
            this.buttonMatchParameters.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.buttonMatchParameters.ForeColor = System.Drawing.Color.Blue;
            this.buttonMatchParameters.Text = "MATCH";
            this.buttonMatchParameters.UseVisualStyleBackColor = true;
            this.buttonMatchParameters.Click += new System.EventHandler(this.Button_match_parameters_click);
            this.buttonMatchParameters.Paint += new System.Windows.Forms.PaintEventHandler(this.buttonMatchParameters_Paint);
            this.buttonMatchParameters.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonMatchParameters_Down);
            this.buttonMatchParameters.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonMatchParameters_Up);
            // 
            // replaceGb
            // 
            this.groupBoxReplaceSharedParameters.Controls.Add(this.buttonReplaceSharedParameters);
            this.groupBoxReplaceSharedParameters.Location = new System.Drawing.Point(1516, 36);
            this.groupBoxReplaceSharedParameters.Name = "matchGb";
            this.groupBoxReplaceSharedParameters.Size = new System.Drawing.Size(100, 624);
            this.groupBoxReplaceSharedParameters.TabIndex = 4;
            this.groupBoxReplaceSharedParameters.TabStop = false;
            this.groupBoxReplaceSharedParameters.Text = "Replace Shared Parameters";
            // 
            // replaceSharedParameters
            // 
            this.buttonReplaceSharedParameters.BackColor = System.Drawing.SystemColors.Control;
            this.buttonReplaceSharedParameters.FlatAppearance.BorderSize = 0;
            this.buttonReplaceSharedParameters.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveBorder;
            this.buttonReplaceSharedParameters.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonReplaceSharedParameters.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonReplaceSharedParameters.Location = new System.Drawing.Point(13, 290);
            this.buttonReplaceSharedParameters.Enabled = false;
            this.buttonReplaceSharedParameters.Name = "replaceSharedParameters";
            this.buttonReplaceSharedParameters.Size = new System.Drawing.Size(73, 45);
            this.buttonReplaceSharedParameters.TabIndex = 1;
            this.buttonReplaceSharedParameters.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.buttonReplaceSharedParameters.ForeColor = System.Drawing.Color.Blue;
            this.buttonReplaceSharedParameters.Text = "REPLACE";
            this.buttonReplaceSharedParameters.UseVisualStyleBackColor = true;
            this.buttonReplaceSharedParameters.Click += new System.EventHandler(this.Button_replace_parameters);
            this.buttonReplaceSharedParameters.Paint += new System.Windows.Forms.PaintEventHandler(this.buttonReplaceSharedParameters_Paint);
            this.buttonReplaceSharedParameters.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonReplaceSharedParameters_Down);
            this.buttonReplaceSharedParameters.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonReplaceSharedParameters_Up);
            //
            // dgv1
            //
            this.dgv1.AllowUserToAddRows = false;
            this.dgv1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            // The code reads cells by index, so this column order fixes the meaning of Cells[0] to
            // Cells[3]; reordering the array would change every lookup, while Name and HeaderText
            // can differ freely.
            this.dgv1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvCheckBoxCol1,
            this.dgvTextBoxCol1,
            this.dgvTextBoxCol2,
            this.dgvTextBoxCol3});
            this.dgv1.Location = new System.Drawing.Point(8, 52);
            this.dgv1.Name = "paramDGV";
            this.dgv1.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.dgv1.Size = new System.Drawing.Size(439, 562);
            this.dgv1.TabIndex = 2;
            this.dgv1.TabStop = false;
            this.dgv1.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.Dgv1_cell_begin_edit);
            this.dgv1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Dgv1_cell_content_click);
            this.dgv1.Columns[1].HeaderCell.Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgv1.Columns[1].HeaderCell.Style.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.dgv1.Columns[2].HeaderCell.Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgv1.Columns[2].HeaderCell.Style.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.dgv1.Columns[3].HeaderCell.Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgv1.Columns[3].HeaderCell.Style.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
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
            this.dgvTextBoxCol1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.dgvTextBoxCol1.Width = 150;
            // 
            // dgvTextBoxCol2
            // 
            this.dgvTextBoxCol2.HeaderText = "Data Type";
            // The Name differs from the "Data Type" header; nothing reads columns by Name.
            this.dgvTextBoxCol2.Name = "idDG";
            this.dgvTextBoxCol2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgvTextBoxCol2.Width = 120;
            // 
            // dgvTextBoxCol3
            // 
            this.dgvTextBoxCol3.HeaderText = "GUID";
            this.dgvTextBoxCol3.Name = "guidDG";
            this.dgvTextBoxCol3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgvTextBoxCol3.Width = 120;
            // 
            // sharedParamBtn
            // 
            this.buttonOpenTxtFileDialog.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOpenTxtFileDialog.FlatAppearance.BorderSize = 0;
            this.buttonOpenTxtFileDialog.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveBorder;
            this.buttonOpenTxtFileDialog.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonOpenTxtFileDialog.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOpenTxtFileDialog.Location = new System.Drawing.Point(586, 7);
            this.buttonOpenTxtFileDialog.Name = "sharedParamBtn";
            this.buttonOpenTxtFileDialog.Size = new System.Drawing.Size(32, 23);
            this.buttonOpenTxtFileDialog.TabIndex = 1;
            this.buttonOpenTxtFileDialog.Text = "....";
            this.buttonOpenTxtFileDialog.UseVisualStyleBackColor = true;
            this.buttonOpenTxtFileDialog.Click += new System.EventHandler(this.Button_file_txt_dialog_click);
            this.buttonOpenTxtFileDialog.Paint += new System.Windows.Forms.PaintEventHandler(this.buttonOpenTxtFileDialog_Paint);
            this.buttonOpenTxtFileDialog.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonOpenTxtFileDialog_Down);
            this.buttonOpenTxtFileDialog.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonOpenTxtFileDialog_Up);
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
            // paramGroupCoBox
            // 
            this.comboBoxSharedParameters.Anchor = System.Windows.Forms.AnchorStyles.None;
            // DropDownList allows only listed items, so the group filter text is either empty or
            // one of the items.
            this.comboBoxSharedParameters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSharedParameters.FormattingEnabled = true;
            this.comboBoxSharedParameters.Location = new System.Drawing.Point(8, 19);
            this.comboBoxSharedParameters.Name = "paramGroupCoBox";
            this.comboBoxSharedParameters.Size = new System.Drawing.Size(155, 23);
            this.comboBoxSharedParameters.TabIndex = 0;
            // Choosing a group re-filters dgv2.
            this.comboBoxSharedParameters.SelectedIndexChanged += new System.EventHandler(this.Combobox_shared_parameters_selected_index_changed);
            // 
            // filterTb
            // 
            this.textBoxFilterShared.CharacterCasing = CharacterCasing.Normal;
            this.textBoxFilterShared.Location = new System.Drawing.Point(230, 21);
            this.textBoxFilterShared.Name = "filterTb";
            this.textBoxFilterShared.Size = new System.Drawing.Size(132, 23);
            this.textBoxFilterShared.TabIndex = 1;
            // Each change of the text re-filters dgv2.
            this.textBoxFilterShared.TextChanged += new System.EventHandler(this.Textbox_filter_shared_parameters_changed);
            //
            // filterClearBtn
            //
            this.buttonClearFilterSharedParameters.BackColor = System.Drawing.SystemColors.Control;
            this.buttonClearFilterSharedParameters.FlatAppearance.BorderSize = 0;
            this.buttonClearFilterSharedParameters.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveBorder;
            this.buttonClearFilterSharedParameters.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonClearFilterSharedParameters.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonClearFilterSharedParameters.Location = new System.Drawing.Point(372, 19);
            this.buttonClearFilterSharedParameters.Name = "filterClearBtn";
            this.buttonClearFilterSharedParameters.Size = new System.Drawing.Size(75, 23);
            this.buttonClearFilterSharedParameters.TabIndex = 2;
            this.buttonClearFilterSharedParameters.Text = "Clear Filter";
            this.buttonClearFilterSharedParameters.UseVisualStyleBackColor = true;
            this.buttonClearFilterSharedParameters.Click += new System.EventHandler(this.Button_clear_filter_shared_parameters_click);
            this.buttonClearFilterSharedParameters.Paint += new System.Windows.Forms.PaintEventHandler(this.buttonClearFilterSharedParameters_Paint);
            this.buttonClearFilterSharedParameters.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonClearFilterSharedParameters_Down);
            this.buttonClearFilterSharedParameters.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonClearFilterSharedParameters_Up);
            //
            // paramFilterTb
            //
            this.textBoxFilterBound.CharacterCasing = CharacterCasing.Normal;
            // Same coordinates as the shared filter box; positions are relative to each box's own
            // group.
            this.textBoxFilterBound.Location = new System.Drawing.Point(230, 21);
            this.textBoxFilterBound.Name = "paramFilterTb";
            this.textBoxFilterBound.Size = new System.Drawing.Size(132, 23);
            this.textBoxFilterBound.TabIndex = 0;
            // Each change of the text re-filters dgv1.
            this.textBoxFilterBound.TextChanged += new System.EventHandler(this.Get_filter_bound);
            //
            // paramFilterClearBtn
            //
            this.buttonClearFilterBoundSharedParameters.BackColor = System.Drawing.SystemColors.Control;
            this.buttonClearFilterBoundSharedParameters.FlatAppearance.BorderSize = 0;
            this.buttonClearFilterBoundSharedParameters.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveBorder;
            this.buttonClearFilterBoundSharedParameters.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonClearFilterBoundSharedParameters.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonClearFilterBoundSharedParameters.Location = new System.Drawing.Point(372, 19);
            this.buttonClearFilterBoundSharedParameters.Name = "paramFilterClearBtn";
            this.buttonClearFilterBoundSharedParameters.Size = new System.Drawing.Size(75, 23);
            this.buttonClearFilterBoundSharedParameters.TabIndex = 1;
            this.buttonClearFilterBoundSharedParameters.Text = "Clear Filter";
            this.buttonClearFilterBoundSharedParameters.UseVisualStyleBackColor = true;
            this.buttonClearFilterBoundSharedParameters.Click += new System.EventHandler(this.Clear_textbox_filter_bound_parameters);
            this.buttonClearFilterBoundSharedParameters.Paint += new System.Windows.Forms.PaintEventHandler(this.buttonClearFilterBoundSharedParameters_Paint);
            this.buttonClearFilterBoundSharedParameters.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonClearFilterBoundSharedParameters_Down);
            this.buttonClearFilterBoundSharedParameters.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonClearFilterBoundSharedParameters_Up);
            // 
            // resetBt
            //
            this.buttonReset.BackColor = System.Drawing.SystemColors.Control;
            this.buttonReset.FlatAppearance.BorderSize = 0;
            this.buttonReset.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveBorder;
            this.buttonReset.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonReset.Location = new System.Drawing.Point(1050, 665);
            this.buttonReset.Name = "resetBt";
            this.buttonReset.Size = new System.Drawing.Size(75, 23);
            this.buttonReset.TabIndex = 6;
            this.buttonReset.Text = "Reset";
            this.buttonReset.UseVisualStyleBackColor = true;
            // Reset runs Reset_window directly.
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
            this.buttonClose.Location = new System.Drawing.Point(1137, 665);
            this.buttonClose.Name = "closeBt";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 6;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            // Close runs Close_window.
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
            this.buttonHelp.Location = new System.Drawing.Point(1433, 665);
            this.buttonHelp.Name = "helpBt";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 7;
            this.buttonHelp.Text = "Help";
            this.buttonHelp.UseVisualStyleBackColor = true;
            // Help runs Get_help.
            this.buttonHelp.Click += new System.EventHandler(this.Get_help);
            this.buttonHelp.Paint += new System.Windows.Forms.PaintEventHandler(this.buttonHelp_Paint);
            this.buttonHelp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonHelp_Down);
            this.buttonHelp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonHelp_Up);
            // 
            // progressBarNew
            //
            this.progressBarNew.Location = new System.Drawing.Point(1516, 665);
            this.progressBarNew.Name = "progressBarNew";
            this.progressBarNew.Size = new System.Drawing.Size(100, 23);
            this.progressBarNew.ProgressColor = System.Drawing.Color.LimeGreen;
            this.progressBarNew.RoundedCorners = false;
            this.progressBarNew.ShowPercentage = true;
            //
            // sharedParamGb
            //
            this.groupBoxSharedParameters.Controls.Add(this.dgv2);
            this.groupBoxSharedParameters.Controls.Add(this.comboBoxSharedParameters);
            this.groupBoxSharedParameters.Controls.Add(this.textBoxFilterShared);
            this.groupBoxSharedParameters.Controls.Add(this.buttonClearFilterSharedParameters);
            this.groupBoxSharedParameters.Location = new System.Drawing.Point(586, 36);
            this.groupBoxSharedParameters.Name = "sharedParamGb";
            this.groupBoxSharedParameters.Size = new System.Drawing.Size(456, 624);
            this.groupBoxSharedParameters.TabIndex = 9;
            this.groupBoxSharedParameters.TabStop = false;
            this.groupBoxSharedParameters.Text = "Shared Parameters";
            // 
            // sharedParamDGV
            // 
            this.dgv2.AllowUserToAddRows = false;
            this.dgv2.AllowUserToDeleteRows = false;
            this.dgv2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvCheckBoxCol2,
            this.dgvTextBoxCol4,
            this.dgvTextBoxCol5,
            this.dgvTextBoxCol6});
            this.dgv2.Location = new System.Drawing.Point(8, 52);
            this.dgv2.Name = "sharedParamDGV";
            this.dgv2.ReadOnly = true;
            this.dgv2.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.dgv2.Size = new System.Drawing.Size(439, 562);
            this.dgv2.TabIndex = 33;
            this.dgv2.TabStop = false;
            this.dgv2.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.Dgv2_cell_begin_edit);
            this.dgv2.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Dgv2_cell_content_click);
            this.dgv2.Columns[1].HeaderCell.Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgv2.Columns[1].HeaderCell.Style.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.dgv2.Columns[2].HeaderCell.Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgv2.Columns[2].HeaderCell.Style.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.dgv2.Columns[3].HeaderCell.Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgv2.Columns[3].HeaderCell.Style.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            // 
            // selectDG2
            // 
            this.dgvCheckBoxCol2.FalseValue = "false";
            this.dgvCheckBoxCol2.HeaderText = "";
            this.dgvCheckBoxCol2.Name = "selectDG2";
            this.dgvCheckBoxCol2.TrueValue = "true";
            this.dgvCheckBoxCol2.Width = 20;
            // 
            // sharedParamNameDGV
            // 
            this.dgvTextBoxCol4.HeaderText = "Name";
            this.dgvTextBoxCol4.Name = "sharedParamNameDGV";
            this.dgvTextBoxCol4.ReadOnly = true;
            this.dgvTextBoxCol4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.dgvTextBoxCol4.Width = 150;
            // 
            // sharedParamGuidDGV
            // 
            this.dgvTextBoxCol5.HeaderText = "DataType";
            this.dgvTextBoxCol5.Name = "sharedParamGuidDGV";
            this.dgvTextBoxCol5.ReadOnly = true;
            this.dgvTextBoxCol5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgvTextBoxCol5.Width = 120;
            // 
            // groupDGV
            // 
            this.dgvTextBoxCol6.HeaderText = "Group";
            this.dgvTextBoxCol6.Name = "groupDGV";
            this.dgvTextBoxCol6.ReadOnly = true;
            this.dgvTextBoxCol6.Width = 120;
            // 
            // boundSharedParamGb
            // 
            this.groupBoxBoundSharedParameters.Controls.Add(this.buttonClearFilterBoundSharedParameters);
            this.groupBoxBoundSharedParameters.Controls.Add(this.textBoxFilterBound);
            this.groupBoxBoundSharedParameters.Controls.Add(this.dgv1);
            this.groupBoxBoundSharedParameters.Location = new System.Drawing.Point(12, 36);
            this.groupBoxBoundSharedParameters.Name = "boundSharedParamGb";
            this.groupBoxBoundSharedParameters.Size = new System.Drawing.Size(456, 624);
            this.groupBoxBoundSharedParameters.TabIndex = 8;
            this.groupBoxBoundSharedParameters.TabStop = false;
            this.groupBoxBoundSharedParameters.Text = "Bound Shared Parameters";
            // 
            // ParamManagerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1629, 698);
            this.Controls.Add(this.groupBoxBoundSharedParameters);
            this.Controls.Add(this.groupBoxSharedParameters);
            this.Controls.Add(this.progressBarNew);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOpenTxtFileDialog);
            this.Controls.Add(this.buttonOpenRfaFileDialog);
            this.Controls.Add(this.groupBoxMatchSharedParameters);
            this.Controls.Add(this.groupBoxMatchedParameters);
            this.Controls.Add(this.groupBoxReplaceSharedParameters);
            this.Controls.Add(this.labelGetRfa);
            this.Controls.Add(this.labelGetTxt);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            // A fixed border without maximize or minimize buttons keeps the hand-placed layout at
            // its 1629 × 698 client size.
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            // The icon is read from the form's resources under the key "LogoIN".
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("LogoIN")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ParamManagerForm";
            this.Text = "Replace Shared Parameters";
            this.groupBoxMatchSharedParameters.ResumeLayout(false);
            this.groupBoxMatchSharedParameters.PerformLayout();
            this.groupBoxReplaceSharedParameters.ResumeLayout(false);
            this.groupBoxReplaceSharedParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv1)).EndInit();
            this.groupBoxSharedParameters.ResumeLayout(false);
            this.groupBoxSharedParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv2)).EndInit();
            this.groupBoxBoundSharedParameters.ResumeLayout(false);
            this.groupBoxBoundSharedParameters.PerformLayout();
            this.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv3)).EndInit();
            this.groupBoxMatchedParameters.ResumeLayout(false);
            this.groupBoxMatchedParameters.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}

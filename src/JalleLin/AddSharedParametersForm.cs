using System;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JalleLin
{
    /// <summary>
    /// The Add Shared Parameters window: families picked through GetRfaFile, a shared-parameter file
    /// through GetTxtFile, with one assignment row per listed parameter. The grids and controls are
    /// the ones the two pickers fill.
    /// </summary>
    class AddSharedParametersForm : System.Windows.Forms.Form
    {
        private Document doc;
        private GetRfaFile get_rfa_file = new GetRfaFile();
        private GetTxtFile get_txt_file = new GetTxtFile();

        internal Label label1;
        internal Label label2;
        private Label labelGetRfa;
        private Label labelGetTxt;
        private Button buttonOpenRfaFileDialog;
        private Button buttonOpenTxtFileDialog;
        internal DataGridView familyListGrid;
        internal DataGridView sharedParamGrid;
        internal DataGridView groupAssignmentGrid;
        internal ComboBox comboBoxSharedParameters;
        internal TextBox textBoxFilterShared;
        internal Button buttonClearFilterSharedParameters;
        public int contFamilyList = 0;

        /// <summary>
        /// Leaves doc null; SetDocument or the ExternalCommandData constructor must supply it
        /// before a file button is clicked, since both pickers read doc.Application.
        /// </summary>
        public AddSharedParametersForm()
        {
            Set_user_interface();
        }

        /// <summary>
        /// doc starts as the active document, as in the two sibling windows.
        /// </summary>
        public AddSharedParametersForm(ExternalCommandData commandData) : this()
        {
            doc = commandData.Application.ActiveUIDocument.Document;
        }

        public void SetDocument(Document document)
        {
            this.doc = document;
        }

        private void Button_file_rfa_dialog_click(object sender, EventArgs e)
        {
            get_rfa_file.SelectFamilyFiles(doc, this);
        }

        private void Button_file_txt_dialog_click(object sender, EventArgs e)
        {
            get_txt_file.SelectTextFile(doc, this);
        }

        /// <summary>
        /// Shows every sharedParamGrid row again, then hides those whose name (column 1) does not
        /// contain the filter text and, when a group is chosen, those of other groups (column 3),
        /// ignoring case, as Replace's shared-parameter filter does.
        /// </summary>
        private void Show_filtered_shared_parameters(object sender, EventArgs e)
        {
            string fltText = textBoxFilterShared.Text.ToUpper();
            string fltBox = comboBoxSharedParameters.Text.ToUpper();
            // Both sides are upper-cased, so matching ignores case; an empty filter text matches
            // every name, and the empty combo item stands for all groups. Columns 1 and 3 must
            // hold non-null values, as every row added by PopulateSharedParameters does.
            foreach (DataGridViewRow r in sharedParamGrid.Rows)
            {
                r.Visible = r.Cells[1].Value.ToString().ToUpper().Contains(fltText) && (fltBox == "" || r.Cells[3].Value.ToString().ToUpper() == fltBox);
            }
        }

        private void Button_clear_filter_shared_parameters_click(object sender, EventArgs e)
        {
            // Clearing the text raises TextChanged, which reruns the filter; a chosen group still
            // applies.
            textBoxFilterShared.Clear();
        }

        /// <summary>
        /// Every grid sits at y 70 and is 540 high; only x, width and columns differ. With
        /// user-added rows off there is no trailing new-row, so Rows.Count counts only data rows,
        /// which the empty-grid checks and the assignment-row loop depend on.
        /// </summary>
        private static DataGridView New_grid(string name, int x, int width, params DataGridViewColumn[] columns)
        {
            DataGridView grid = new DataGridView();
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            grid.Columns.AddRange(columns);
            grid.Location = new System.Drawing.Point(x, 70);
            grid.Name = name;
            grid.RowHeadersVisible = false;
            grid.Size = new System.Drawing.Size(width, 540);
            return grid;
        }

        private static DataGridViewColumn New_column(string header, int width)
        {
            // Columns are read-only by default; groupAssignmentGrid's one column is reopened for
            // editing after creation.
            return new DataGridViewTextBoxColumn() { HeaderText = header, Width = width, ReadOnly = true };
        }

        private static Button New_dialog_button(int x, EventHandler click)
        {
            Button button = new Button();
            button.FlatAppearance.BorderSize = 0;
            button.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveBorder;
            button.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            button.FlatStyle = FlatStyle.Flat;
            button.Location = new System.Drawing.Point(x, 7);
            button.Size = new System.Drawing.Size(32, 23);
            button.Text = "....";
            button.Click += click;
            return button;
        }

        private static Label New_label(int x, int y, int width, string text)
        {
            // Width 0 makes an auto-sized label that fits its text; a positive width fixes the
            // label and cuts long file paths with an ellipsis.
            return new Label() { AutoSize = width == 0, AutoEllipsis = width > 0, Location = new System.Drawing.Point(x, y), Size = new System.Drawing.Size(width, 20), Text = text };
        }

        private void Set_user_interface()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddSharedParametersForm));
            this.SuspendLayout();

            this.buttonOpenRfaFileDialog = New_dialog_button(12, this.Button_file_rfa_dialog_click);
            this.buttonOpenRfaFileDialog.Name = "buttonOpenRfaFileDialog";
            this.labelGetRfa = New_label(52, 11, 0, "Get .rfa file(s)");
            this.label1 = New_label(140, 13, 300, "");
            this.buttonOpenTxtFileDialog = New_dialog_button(470, this.Button_file_txt_dialog_click);
            this.buttonOpenTxtFileDialog.Name = "buttonOpenTxtFileDialog";
            this.labelGetTxt = New_label(510, 11, 0, "Get .txt file");
            this.label2 = New_label(590, 13, 420, "");

            this.familyListGrid = New_grid("familyListGrid", 12, 440, new DataGridViewCheckBoxColumn() { Width = 30 }, New_column("Name", 390));
            // Column order check box, Name, Data Type, Group, GUID gives the indexes 0 to 4 that
            // PopulateSharedParameters fills and the filter reads.
            this.sharedParamGrid = New_grid("sharedParamGrid", 470, 600, new DataGridViewCheckBoxColumn() { Width = 30 }, New_column("Name", 200), New_column("Data Type", 120), New_column("Group", 120), New_column("GUID", 110));
            this.groupAssignmentGrid = New_grid("groupAssignmentGrid", 1085, 160, New_column("Group", 140));
            this.groupAssignmentGrid.Columns[0].ReadOnly = false;

            // DropDownList allows only listed items, so the combo's text is empty or a group name.
            // The three filter controls stay disabled until a shared-parameter file loads.
            this.comboBoxSharedParameters = new ComboBox() { Enabled = false, Location = new System.Drawing.Point(470, 40), Size = new System.Drawing.Size(200, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            this.textBoxFilterShared = new TextBox() { Enabled = false, Location = new System.Drawing.Point(690, 40), Size = new System.Drawing.Size(200, 20) };
            this.buttonClearFilterSharedParameters = new Button() { Enabled = false, FlatStyle = FlatStyle.Flat, Location = new System.Drawing.Point(900, 39), Size = new System.Drawing.Size(80, 23), Text = "Clear Filter" };
            this.buttonClearFilterSharedParameters.FlatAppearance.BorderSize = 0;
            this.comboBoxSharedParameters.SelectedIndexChanged += this.Show_filtered_shared_parameters;
            this.textBoxFilterShared.TextChanged += this.Show_filtered_shared_parameters;
            this.buttonClearFilterSharedParameters.Click += this.Button_clear_filter_shared_parameters_click;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            // 1260 wide leaves room for the right-hand grid, which ends at 1085 + 160 = 1245.
            this.ClientSize = new System.Drawing.Size(1260, 630);
            this.Controls.AddRange(new Control[] { this.buttonOpenRfaFileDialog, this.labelGetRfa, this.label1, this.buttonOpenTxtFileDialog, this.labelGetTxt, this.label2, this.familyListGrid, this.sharedParamGrid, this.groupAssignmentGrid, this.comboBoxSharedParameters, this.textBoxFilterShared, this.buttonClearFilterSharedParameters });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("LogoIN")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddSharedParametersForm";
            this.Text = "Add Shared Parameters";
            this.ResumeLayout(false);
        }
    }
}

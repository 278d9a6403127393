/*
 * Drives the replace-shared-parameters command through the host. Helpers load families and the
 * sample shared-parameter file through the window's two buttons, and pair a family parameter
 * ticked in dgv1 with a shared one ticked in dgv2. Each pair moves into the matched grid dgv3;
 * pressing replace rewrites the families, writes a Downlight.txt listing beside the family, and
 * writes a log whose Parameter lines are compared. Families are read back through the host's
 * document API to check per-type values, group, binding, lock and formula text; one test covers
 * unmatching.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelneFen;
using Xunit;
using Form = System.Windows.Forms.Form;

namespace JalleLin.Tests
{
    public class ReplaceSharedParametersTests
    {
        /// <summary>Picks the families and the sample shared-parameter file through the window's two buttons.</summary>
        static User Load(string dir, params string[] families)
        {
            // The families are loaded first, then the shared-parameter file, each through its own
            // pick and dialog.
            return new User()
                .Pick(families.Select(f => Path.Combine(dir, f)).ToArray()).Then(f => User.Click(f, "buttonOpenRfaFileDialog"))
                .Pick(Path.Combine(dir, "SharedParameters.txt")).Then(f => User.Click(f, "buttonOpenTxtFileDialog"));
        }

        /// <summary>Ticks a bound parameter and a shared parameter, then MATCH.</summary>
        static void Match(Form f, string bound, string shared)
        {
            // Both ticks must come before the click. The pair then becomes one dgv3 row, and the
            // bound row's column 2 shows "#Selected", as the unmatch test asserts.
            ReplaceSharedParametersForm window = (ReplaceSharedParametersForm)f;
            User.Tick(window.dgv1, User.Row(window.dgv1, bound));
            User.Tick(window.dgv2, User.Row(window.dgv2, shared));
            User.Click(f, "buttonMatchParameters");
        }

        /// <summary>Reads a family back through the host's API: parameter name to (GUID, group, binding, lock, formula, value per type).</summary>
        static Dictionary<string, string> Family(string path)
        {
            // Builds one line per parameter, such as "<GUID> PG_GEOMETRY type locked  = 80 95".
            // "none" stands for the GUID of a non-shared parameter, and " locked" appears only
            // when the parameter is not user-modifiable. The formula sits before "=", leaving two
            // spaces when it is empty, and each family type appends its value string.
            Document doc = new Autodesk.Revit.ApplicationServices.Application("2024").OpenDocumentFile(path);
            var read = new Dictionary<string, string>();
            foreach (FamilyParameter p in doc.FamilyManager.Parameters)
                read[p.Definition.Name] = (p.IsShared ? p.GUID.ToString() : "none") + " " + p.Definition.ParameterGroup + " " + (p.IsInstance ? "instance" : "type") + (p.UserModifiable ? "" : " locked") + " " + p.Formula + " ="
                    + string.Concat(doc.FamilyManager.Types.Cast<FamilyType>().Select(t => " " + t.AsValueString(p)));
            doc.Close();
            return read;
        }

        static List<string> LogLines(string dir)
        {
            // Single works because the fresh folder holds only this run's log.
            string log = Directory.GetFiles(dir, "ReplaceSharedParameters_Log_*.txt").Single();
            // Whitespace runs collapse to single spaces and only lines starting with "Parameter"
            // are kept, so per-family headers are ignored.
            return File.ReadAllLines(log).Select(l => string.Join(" ", l.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))).Where(l => l.StartsWith("Parameter")).ToList();
        }

        [Fact]
        public void Replace_swaps_the_matched_parameters_keeping_each_types_value_group_binding_lock_and_catalog()
        {
            string dir = Session.Samples();
            string downlightFile = Path.Combine(dir, "Downlight.rfa");
            // Rewrites Housing Height's param line in Downlight from modifiable to locked, so the
            // replacement must carry the lock over.
            File.WriteAllLines(downlightFile, File.ReadAllLines(downlightFile).Select(l => l.StartsWith("param: 4 | Housing Height") ? l.Replace("modifiable", "locked") : l));
            List<string> bound = null;
            int matchedRows = -1;
            User user = Load(dir, "Downlight.rfa", "Pendant.rfa")
                .Then(f => bound = ((ReplaceSharedParametersForm)f).dgv1.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value + "|" + r.Cells[3].Value).ToList())
                .Then(f => Match(f, "Housing Height", "Overall Height"))
                .Then(f => Match(f, "Lamp Type", "Lamp Description"))
                .Then(f => { matchedRows = ((ReplaceSharedParametersForm)f).dgv3.Rows.Count; User.Click(f, "buttonReplaceSharedParameters"); });

            Assert.Equal(Result.Succeeded, Session.Run("TelneFen.Command", Path.Combine(dir, "Project.rvt"), user, out string message));
            // dgv1 lists the parameters of both families, each once, in name order.
            Assert.Equal(new[] { "Diameter", "Dimmable", "Emergency", "Housing Height", "Lamp Type", "Lumen Output", "Suspension Length" }, bound.Select(b => b.Split('|')[0]));
            Assert.Contains("Lamp Type|86a8e233-b57f-482e-b52b-05750bc48d77", bound);
            Assert.Equal(2, matchedRows);

            Dictionary<string, string> downlight = Family(downlightFile);
            Assert.False(downlight.ContainsKey("Housing Height"));
            // Overall Height takes Housing Height's place with the shared GUID. It keeps the
            // geometry group, the type binding and the added lock, and carries both type values,
            // 80 and 95.
            Assert.Equal("bdca2939-56b2-4099-a20d-155ef8392f43 PG_GEOMETRY type locked  = 80 95", downlight["Overall Height"]);
            Assert.Equal("63e6ef6b-a39f-463b-a961-c70ee896394b PG_ELECTRICAL_LIGHTING type  = LED 8W LED 12W", downlight["Lamp Description"]);
            // Each family keeps its own per-type values: LED 8W and LED 12W in Downlight, LED 20W
            // and LED 30W in Pendant.
            Assert.Equal("63e6ef6b-a39f-463b-a961-c70ee896394b PG_ELECTRICAL_LIGHTING type  = LED 20W LED 30W", Family(Path.Combine(dir, "Pendant.rfa"))["Lamp Description"]);
            // The listing beside Downlight names the new parameters in the old ones' places, each
            // as name##kind##unit, with an empty unit for text.
            Assert.StartsWith(",Diameter##LENGTH##MILLIMETERS,Lamp Description##OTHER##,Dimmable##OTHER##,Overall Height##LENGTH##MILLIMETERS", File.ReadAllText(Path.Combine(dir, "Downlight.txt")));
            // Two lines per family in load order. Pendant has no Housing Height, so that pair is
            // reported as not replaced and the run still finishes.
            Assert.Equal(new[]
            {
                "Parameter <Housing Height> successfully replaced with parameter <Overall Height>",
                "Parameter <Lamp Type> successfully replaced with parameter <Lamp Description>",
                "Parameter <Housing Height> NOT REPLACED AS IT DOESN'T EXIST",
                "Parameter <Lamp Type> successfully replaced with parameter <Lamp Description>",
            }, LogLines(dir));
            string log = Path.GetFileName(Directory.GetFiles(dir, "ReplaceSharedParameters_Log_*.txt").Single());
            Assert.Equal("Process Completed\n\nCheck Log File: " + log + "\n\nin Folder: " + dir, Assert.Single(user.Messages));
        }
    
        [Fact]
        public void A_yes_no_that_was_no_stays_no_and_a_text_without_value_stays_empty()
        {
            string dir = Session.Samples();
            string pendantFile = Path.Combine(dir, "Pendant.rfa");
            // Drops the P-900 type's Lamp Type value line, leaving that type without a value.
            File.WriteAllLines(pendantFile, File.ReadAllLines(pendantFile).Where(l => !l.StartsWith("value: P-900 | Lamp Type")));
            User user = Load(dir, "Pendant.rfa")
                .Then(f => Match(f, "Emergency", "Dimmable"))
                .Then(f => Match(f, "Lamp Type", "Lamp Description"))
                .Then(f => User.Click(f, "buttonReplaceSharedParameters"));

            Assert.Equal(Result.Succeeded, Session.Run("TelneFen.Command", Path.Combine(dir, "Project.rvt"), user, out string message));
            Dictionary<string, string> pendant = Family(Path.Combine(dir, "Pendant.rfa"));
            Assert.False(pendant.ContainsKey("Emergency"));
            // Emergency's per-type values pass to Dimmable, and a no stays 0 rather than being
            // lost, giving "0 1" across the two types.
            Assert.Equal("f77daccc-9a82-4ca4-ab70-5a32d044737b PG_ELECTRICAL_LIGHTING type  = 0 1", pendant["Dimmable"]);
            // The type with no value keeps an empty value string; the trailing space after "LED
            // 20W" is that empty entry.
            Assert.Equal("63e6ef6b-a39f-463b-a961-c70ee896394b PG_ELECTRICAL_LIGHTING type  = LED 20W ", pendant["Lamp Description"]);
        }

        [Fact]
        public void A_formula_is_rewritten_to_the_new_names_taken_literally()
        {
            string dir = Session.Samples();
            // A minimal text family in the samples' format, whose Height formula refers to "Width
            // (mm)", a name containing spaces and parentheses.
            File.WriteAllText(Path.Combine(dir, "Box.rfa"), string.Join("\n",
                "document: family", "release: 2024", "category: Lighting Fixtures", "type: B-1",
                "param: 1 | Width (mm) | 11111111-2222-3333-4444-555555555555 | Length | Double | PG_GEOMETRY | instance | modifiable | DUT_MILLIMETERS |",
                "param: 2 | Height | 66666666-7777-8888-9999-000000000000 | Length | Double | PG_GEOMETRY | type | modifiable | DUT_MILLIMETERS | Width (mm) * 2",
                "value: B-1 | Width (mm) | 100 mm", "value: B-1 | Height | 200 mm"));
            User user = Load(dir, "Box.rfa")
                .Then(f => Match(f, "Width (mm)", "Projection"))
                .Then(f => Match(f, "Height", "Overall Height"))
                .Then(f => User.Click(f, "buttonReplaceSharedParameters"));

            Assert.Equal(Result.Succeeded, Session.Run("TelneFen.Command", Path.Combine(dir, "Project.rvt"), user, out string message));
            Dictionary<string, string> box = Family(Path.Combine(dir, "Box.rfa"));
            // Only the two new names remain; neither old name survives.
            Assert.Equal(new[] { "Overall Height", "Projection" }, box.Keys.OrderBy(k => k));
            Assert.Equal("9ac18313-dfa8-420b-9058-1996d4bd2ee2 PG_GEOMETRY instance  = 100", box["Projection"]);
            // The formula becomes "Projection * 2", so the old name, parentheses included, was
            // replaced as literal text.
            Assert.StartsWith("bdca2939-56b2-4099-a20d-155ef8392f43 PG_GEOMETRY type Projection * 2 =", box["Overall Height"]);
        }

        [Fact]
        public void Unmatch_returns_the_checked_pair_to_their_lists_whichever_row_is_current()
        {
            string dir = Session.Samples();
            string boundType = null, sharedType = null, boundAfter = null, sharedAfter = null, boundMatched = null, otherAfter = null;
            int matchedAfter = -1;
            User user = Load(dir, "Downlight.rfa")
                .Then(f =>
                {
                    ReplaceSharedParametersForm window = (ReplaceSharedParametersForm)f;
                    // Column 2 texts before matching, kept to compare after unmatching.
                    boundType = window.dgv1.Rows[User.Row(window.dgv1, "Diameter")].Cells[2].Value.ToString();
                    sharedType = window.dgv2.Rows[User.Row(window.dgv2, "Projection")].Cells[2].Value.ToString();
                    Match(f, "Diameter", "Projection");
                    boundMatched = window.dgv1.Rows[User.Row(window.dgv1, "Diameter")].Cells[2].Value.ToString();
                    Match(f, "Housing Height", "Overall Height");
                    // Row 0 (Diameter/Projection) is ticked while row 1 is current, so Unmatch
                    // must act on the ticked pair and leave the other in dgv3.
                    User.Tick(window.dgv3, 0);
                    window.dgv3.CurrentCell = window.dgv3.Rows[1].Cells[1];
                    User.Click(f, "buttonUnmatchParameters");
                    matchedAfter = window.dgv3.Rows.Count;
                    otherAfter = window.dgv1.Rows[User.Row(window.dgv1, "Housing Height")].Cells[2].Value + " " + window.dgv2.Rows[User.Row(window.dgv2, "Overall Height")].Cells[2].Value;
                    boundAfter = window.dgv1.Rows[User.Row(window.dgv1, "Diameter")].Cells[2].Value.ToString();
                    sharedAfter = window.dgv2.Rows[User.Row(window.dgv2, "Projection")].Cells[2].Value.ToString();
                });

            Assert.Equal(Result.Succeeded, Session.Run("TelneFen.Command", Path.Combine(dir, "Project.rvt"), user, out string message));
            // A matched bound row shows "#Selected" in column 2.
            Assert.Equal("#Selected", boundMatched);
            Assert.Equal(1, matchedAfter);
            // The pair that stays matched still shows "#Selected" in both lists.
            Assert.Equal("#Selected #Selected", otherAfter);
            // Unmatching restores the original column 2 text in both lists.
            Assert.Equal(boundType, boundAfter);
            Assert.Equal(sharedType, sharedAfter);
        }
    }
}

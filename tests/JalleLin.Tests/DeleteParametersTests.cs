/*
 * Drives the delete-parameters command through the host with the scripted User, which feeds file
 * picks to dialogs and runs queued steps on the open window. The tests load sample families, tick
 * rows in the window's grids and press its buttons. They then check the grids, the family files on
 * disk, the log written into the families' folder and the completion message. Grid contents are
 * captured inside steps because the window is closed when the steps run out.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Xunit;

namespace JalleLin.Tests
{
    public class DeleteParametersTests
    {
        [Fact]
        public void Delete_removes_the_ticked_parameters_from_every_family_and_logs_each()
        {
            string dir = Session.Samples();
            string downlight = Path.Combine(dir, "Downlight.rfa"), pendant = Path.Combine(dir, "Pendant.rfa");
            List<string> listed = null;
            int familyRowsAfter = -1;
            // Both families come from one dialog pick; the parameter grid lists names gathered
            // from both.
            User user = new User().Pick(downlight, pendant)
                .Then(f => User.Click(f, "buttonOpenRfaFileDialog"))
                .Then(f =>
                {
                    DeleteParametersForm window = (DeleteParametersForm)f;
                    listed = User.Column(window.SharedParamGrid, 1);
                    // Row finds each name in column 1. Tick makes that check-box cell current and
                    // raises the content-click handler, as a mouse click would.
                    User.Tick(window.SharedParamGrid, User.Row(window.SharedParamGrid, "Lamp Type"));
                    User.Tick(window.SharedParamGrid, User.Row(window.SharedParamGrid, "Lamp Count"));
                    User.Click(f, "buttonDeleteParameters");
                })
                .Then(f => familyRowsAfter = ((DeleteParametersForm)f).FamilyGrid.Rows.Count);

            Assert.Equal(Result.Succeeded, Session.Run("SelmeTia.Command", Path.Combine(dir, "Project.rvt"), user, out string message));
            // The listed names must already be in name order.
            Assert.Equal(listed.OrderBy(n => n).ToList(), listed);
            Assert.Contains("Suspension Length", listed);
            Assert.Contains("Trim Depth", listed);
            Assert.DoesNotContain("Description", listed);

            // Exactly one log matches, since the folder is fresh from Samples.
            string log = Directory.GetFiles(dir, "DeleteParameters_Log_*.txt").Single();
            Assert.Equal("Process Completed\n\nCheck Log File: " + Path.GetFileName(log) + "\n\nin Folder: " + dir, Assert.Single(user.Messages));
            // The sample families are text, so a deleted parameter is confirmed by the absence of
            // its "| name |" cell.
            Assert.DoesNotContain("| Lamp Type |", File.ReadAllText(downlight));
            Assert.DoesNotContain("| Lamp Count |", File.ReadAllText(downlight));
            Assert.DoesNotContain("| Lamp Type |", File.ReadAllText(pendant));
            Assert.Contains("| Suspension Length |", File.ReadAllText(pendant));
            // Runs of spaces and tabs collapse and blank lines drop, so column alignment in the
            // log does not matter. The first two remaining lines are skipped before comparing.
            string[] lines = File.ReadAllLines(log).Select(l => string.Join(" ", l.Split(new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries))).Where(l => l != "").ToArray();
            // Each family gets a header line and then one line per ticked parameter in name order.
            // Pendant has no Lamp Count, so that entry is logged as not found and the run still
            // completes.
            Assert.Equal(new[]
            {
                "Processing of " + downlight, "Parameter <Lamp Count> successfully deleted", "Parameter <Lamp Type> successfully deleted",
                "Processing of " + pendant, "Parameter <Lamp Count> was not found", "Parameter <Lamp Type> successfully deleted",
            }, lines.Skip(2));
            // The family list is emptied after deleting.
            Assert.Equal(0, familyRowsAfter);
        }

        [Fact]
        public void Remove_drops_the_ticked_family_whichever_row_is_current_and_rebuilds_the_parameter_list()
        {
            string dir = Session.Samples();
            List<string> families = null, parameters = null;
            int documents = -1;
            User user = new User().Pick(Path.Combine(dir, "Downlight.rfa"), Path.Combine(dir, "WallLight.rfa"))
                .Then(f => User.Click(f, "buttonOpenRfaFileDialog"))
                .Then(f =>
                {
                    DeleteParametersForm window = (DeleteParametersForm)f;
                    // WallLight is ticked while Downlight's row is made current, so Remove must
                    // act on the ticked row, not the current one.
                    User.Tick(window.FamilyGrid, User.Row(window.FamilyGrid, "WallLight.rfa"));
                    window.FamilyGrid.CurrentCell = window.FamilyGrid.Rows[User.Row(window.FamilyGrid, "Downlight.rfa")].Cells[1];
                    User.Click(f, "buttonFamilyListRemove");
                    families = User.Column(window.FamilyGrid, 1);
                    parameters = User.Column(window.SharedParamGrid, 1);
                    // The window's GetRfaFile must keep one open document after removal, so the
                    // removed family's document is dropped as well.
                    documents = ((GetRfaFile)User.Field(window, "get_rfa_file")).docRfa.Count;
                });

            Assert.Equal(Result.Succeeded, Session.Run("SelmeTia.Command", Path.Combine(dir, "Project.rvt"), user, out string message));
            Assert.Equal(new[] { Path.Combine(dir, "Downlight.rfa") }, families);
            Assert.Equal(1, documents);
            // The rebuilt list keeps Downlight's parameters, such as Diameter, and no longer shows
            // Projection or Width.
            Assert.Contains("Diameter", parameters);
            Assert.DoesNotContain("Projection", parameters);
            Assert.DoesNotContain("Width", parameters);
        }

        [Fact]
        public void The_filter_hides_names_without_its_text_and_clear_filter_shows_them()
        {
            string dir = Session.Samples();
            List<string> filtered = null, cleared = null, all = null;
            User user = new User().Pick(Path.Combine(dir, "Downlight.rfa"))
                .Then(f => User.Click(f, "buttonOpenRfaFileDialog"))
                .Then(f =>
                {
                    DeleteParametersForm window = (DeleteParametersForm)f;
                    all = User.Column(window.SharedParamGrid, 1);
                    // Lowercase "lamp" still matches "Lamp Count" and "Lamp Type", so the filter
                    // ignores case.
                    window.textBoxFilterShared.Text = "lamp";
                    filtered = User.Column(window.SharedParamGrid, 1, true);
                    User.Click(f, "buttonClearFilterParameters");
                    cleared = User.Column(window.SharedParamGrid, 1, true);
                });

            Assert.Equal(Result.Succeeded, Session.Run("SelmeTia.Command", Path.Combine(dir, "Project.rvt"), user, out string message));
            Assert.Equal(new[] { "Lamp Count", "Lamp Type" }, filtered);
            // Clearing must restore every row in the original order.
            Assert.Equal(all, cleared);
        }
    }
}

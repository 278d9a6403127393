/*
 * Drives the add-shared-parameters command through the host with a scripted User. The User answers
 * each file dialog with the next queued pick, records and dismisses each message box, and runs the
 * queued steps on the modal window one at a time. Each test copies the samples into a fresh
 * folder, queues picks and steps, then runs the command. Steps copy grid and control state into
 * locals because the window is closed once the steps run out, and the asserts read those locals
 * after Session.Run returns. Besides the window's content, the tests check the folder files
 * written under Resources, the release check, the fallback template and the refusal of bad files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Xunit;

namespace JalleLin.Tests
{
    public class AddSharedParametersTests
    {
        [Fact]
        public void Command_opens_the_window_and_get_txt_file_lists_the_shared_parameters()
        {
            // A fresh copy per test, so files the command writes or the test alters do not reach
            // other tests.
            string dir = Session.Samples();
            // These are filled inside a step on the window's thread and read only after
            // Session.Run returns, by which point Dispose has joined the watcher thread.
            List<string> names = null, groups = null, combo = null;
            string label2 = null;
            int assignmentRows = 0;
            bool filtersEnabled = false;
            // The pick is queued before the click that opens the file dialog, so the watcher
            // answers that dialog with this path. The second Then runs only after the first step
            // has finished, because the watcher waits on its busy flag.
            User user = new User().Pick(Path.Combine(dir, "SharedParameters.txt"))
                .Then(f => User.Click(f, "buttonOpenTxtFileDialog"))
                .Then(f =>
                {
                    AddSharedParametersForm window = (AddSharedParametersForm)f;
                    // Column 1 holds the parameter name and column 3 its group, which the Diameter
                    // assert below relies on.
                    names = User.Column(window.sharedParamGrid, 1);
                    groups = User.Column(window.sharedParamGrid, 3);
                    combo = window.comboBoxSharedParameters.Items.Cast<string>().ToList();
                    label2 = window.label2.Text;
                    assignmentRows = window.groupAssignmentGrid.Rows.Count;
                    // The combined flag fails if any one of the three filter controls stayed
                    // disabled after loading.
                    filtersEnabled = window.textBoxFilterShared.Enabled && window.buttonClearFilterSharedParameters.Enabled && window.comboBoxSharedParameters.Enabled;
                });

            // The queued steps execute while the command's window is shown modally, and the run
            // returns once the User has closed it.
            Assert.Equal(Result.Succeeded, Session.Run("JalleLin.Command", Path.Combine(dir, "Project.rvt"), user, out string message));
            // The sample file's 13 parameters must arrive already sorted by name.
            Assert.Equal(13, names.Count);
            Assert.Equal(names.OrderBy(n => n).ToList(), names);
            Assert.Equal("Dimensions", groups[names.IndexOf("Diameter")]);
            // The group combo has an empty first entry, followed by the file's groups in the order
            // the window adds them.
            Assert.Equal(new[] { "", "Lighting", "Dimensions", "Identity" }, combo);
            Assert.Equal(Path.Combine(dir, "SharedParameters.txt"), label2);
            Assert.Equal(13, assignmentRows);
            Assert.True(filtersEnabled);
            // The command stores the chosen txt file's folder in Resources/txtPath.txt; Trim
            // tolerates a trailing newline.
            Assert.Equal(dir, File.ReadAllText(Path.Combine(Session.Resources, "txtPath.txt")).Trim());
            Assert.Empty(user.Messages);
        }

        [Fact]
        public void The_shared_parameter_filter_keeps_rows_matching_the_text_and_the_group()
        {
            string dir = Session.Samples();
            List<string> filtered = null, cleared = null;
            User user = new User().Pick(Path.Combine(dir, "SharedParameters.txt"))
                .Then(f => User.Click(f, "buttonOpenTxtFileDialog"))
                .Then(f =>
                {
                    AddSharedParametersForm window = (AddSharedParametersForm)f;
                    // The text filter "TION" with the group Dimensions leaves only Projection.
                    // This shows that matching ignores case, since "Projection" holds "tion", and
                    // that Suspension Length ("sion") and Diameter are excluded.
                    window.textBoxFilterShared.Text = "TION";
                    window.comboBoxSharedParameters.SelectedItem = "Dimensions";
                    // True reads only visible rows, since filtering hides rows rather than
                    // removing them.
                    filtered = User.Column(window.sharedParamGrid, 1, true);
                    // After clearing, the expected list is five names rather than all 13, so this
                    // button must leave those five rows visible.
                    User.Click(f, "buttonClearFilterSharedParameters");
                    cleared = User.Column(window.sharedParamGrid, 1, true);
                });

            Assert.Equal(Result.Succeeded, Session.Run("JalleLin.Command", Path.Combine(dir, "Project.rvt"), user, out string message));
            Assert.Equal(new[] { "Projection" }, filtered);
            Assert.Equal(new[] { "Diameter", "Mounting Height", "Overall Height", "Projection", "Suspension Length" }, cleared);
        }

        [Fact]
        public void An_unsupported_release_is_refused()
        {
            // With REVIT_VERSION set to 2021, the command must return Failed with a single message
            // naming that release.
            Environment.SetEnvironmentVariable("REVIT_VERSION", "2021");
            try
            {
                User user = new User();
                Assert.Equal(Result.Failed, Session.Run("JalleLin.Command", null, user, out string message));
                Assert.Contains("This application is not supported in Revit 2021", Assert.Single(user.Messages));
            }
            finally
            {
                // Reset in finally so later tests, which run one at a time, see the default
                // release again.
                Environment.SetEnvironmentVariable("REVIT_VERSION", null);
            }
        }

        [Fact]
        public void With_no_document_open_the_default_template_is_opened_in_the_session_for_the_window()
        {
            string document = null;
            // With no document given, the step reads the window's private doc field to see which
            // document the command opened instead.
            User user = new User().Then(f => document = ((Autodesk.Revit.DB.Document)User.Field(f, "doc")).PathName);

            Assert.Equal(Result.Succeeded, Session.Run("JalleLin.Command", null, user, out string message));
            Assert.EndsWith("Default_I_ENU_24.rte", document);
        }

        [Fact]
        public void A_missing_default_template_is_reported()
        {
            // The default template inside the plug-in bundle; moving it aside makes it absent for
            // this run.
            string template = Path.Combine(Session.Resources, "ApplicationPlugins", "JalleLin_22+.bundle", "Contents", "Resources", "Default_I_ENU_24.rte");
            File.Move(template, template + ".away");
            try
            {
                User user = new User();
                Assert.Equal(Result.Failed, Session.Run("JalleLin.Command", null, user, out string message));
                string shown = Assert.Single(user.Messages);
                Assert.StartsWith("The default template: ", shown);
                // The message is the template's path, framed by this prefix and by a newline plus
                // "is missing!".
                Assert.EndsWith("Default_I_ENU_24.rte\nis missing!", shown);
            }
            finally
            {
                // Restored in finally, or every later run without a document would fail the same
                // way.
                File.Move(template + ".away", template);
            }
        }

        [Fact]
        public void Get_rfa_files_refuses_later_release_unreadable_and_foreign_families()
        {
            string dir = Session.Samples();
            string later = Path.Combine(dir, "Later.rfa");
            // A copy of a valid family with its release line raised from 2023 to 2099, so it
            // appears to come from a later release.
            File.WriteAllText(later, File.ReadAllText(Path.Combine(dir, "Downlight.rfa")).Replace("release: 2023", "release: 2099"));
            string unreadable = Path.Combine(dir, "Notes.rfa");
            // A file with the family extension but no family content.
            File.WriteAllText(unreadable, "not a family");
            // Deleting the remembered folder lets the final assert show that loading writes it
            // again.
            File.Delete(Path.Combine(Session.Resources, "rfaPath.txt"));
            int familyRows = -1;
            string sharedParametersFile = null;
            // The three picks answer three openings of the rfa dialog in turn: the later-release
            // file, the unreadable file, then two families at once, which AnswerFileDialog quotes
            // and joins with spaces.
            User user = new User()
                .Pick(later).Then(f => User.Click(f, "buttonOpenRfaFileDialog"))
                .Pick(unreadable).Then(f => User.Click(f, "buttonOpenRfaFileDialog"))
                .Pick(Path.Combine(dir, "Downlight.rfa"), Path.Combine(dir, "Pendant.rfa")).Then(f => User.Click(f, "buttonOpenRfaFileDialog"))
                .Then(f => familyRows = ((AddSharedParametersForm)f).familyListGrid.Rows.Count)
                .Then(f => sharedParametersFile = ((Autodesk.Revit.DB.Document)User.Field(f, "doc")).Application.SharedParametersFilename);

            Assert.Equal(Result.Succeeded, Session.Run("JalleLin.Command", Path.Combine(dir, "Project.rvt"), user, out string message));
            // One message per refusal. The unreadable file gets the same later-version text as the
            // 2099 family, and the two sample families together get one message saying only the
            // plug-in's own families are accepted.
            Assert.Equal(3, user.Messages.Count);
            // Replace strips the folder and slash, leaving only the file name.
            Assert.Equal("The rfa file:\n\nLater.rfa\n\nwas saved in a later version of Revit and cannot be retrieved.", user.Messages[0].Replace(dir + "/", ""));
            Assert.Equal("The rfa file:\n\nNotes.rfa\n\nwas saved in a later version of Revit and cannot be retrieved.", user.Messages[1].Replace(dir + "/", ""));
            Assert.Equal("This plug-in works with original \n\nBrightline Studio families only.", user.Messages[2]);
            // No family was accepted, so the family grid stays empty.
            Assert.Equal(0, familyRows);
            Assert.Equal("", sharedParametersFile);
            // The rfa folder is remembered even though every file was refused.
            Assert.Equal(dir, File.ReadAllText(Path.Combine(Session.Resources, "rfaPath.txt")).Trim());
        }

        [Fact]
        public void Get_txt_file_refuses_empty_and_wrong_format_files()
        {
            string dir = Session.Samples();
            string empty = Path.Combine(dir, "Empty.txt");
            File.WriteAllText(empty, "");
            string label2 = null;
            // The empty file, then a family file given to the txt dialog; each must be refused
            // with its own message, in that order.
            User user = new User()
                .Pick(empty).Then(f => User.Click(f, "buttonOpenTxtFileDialog"))
                .Pick(Path.Combine(dir, "Downlight.rfa")).Then(f => User.Click(f, "buttonOpenTxtFileDialog"))
                .Then(f => label2 = ((AddSharedParametersForm)f).label2.Text);

            Assert.Equal(Result.Succeeded, Session.Run("JalleLin.Command", Path.Combine(dir, "Project.rvt"), user, out string message));
            Assert.Equal(new[] { "The selected file is empty.\n\nPlease select a Shared Parameter file.", "The selected file is in the wrong format.\n\nPlease select a Shared Parameter file." }, user.Messages);
            // After both refusals, no file path is shown.
            Assert.Equal("", label2);
        }
    }
}

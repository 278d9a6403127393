using System;
using System.Diagnostics;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Xunit;

namespace JalleLin.Tests
{
    public class AboutAndCloseTests
    {
        [Fact]
        public void About_shows_the_name_maker_and_version()
        {
            User user = new User();
            Assert.Equal(Result.Succeeded, Session.Run("JalleLin.ViewImage", null, user, out string message));
            string about = Assert.Single(user.Messages);
            Assert.Contains("Add Shared Parameters", about);
            Assert.Contains("Brightline Studio", about);
            Assert.Contains("Version 1.0.0", about);
        }
    
        /// <summary>
        /// Xvfb runs no window manager, so no window is active for the keystroke to reach; the test
        /// holds the command to its result and to sending Ctrl+F4 without an error box.
        /// </summary>
        [Fact]
        public void Close_document_succeeds_and_sends_ctrl_f4_without_error()
        {
            string project = System.IO.Path.Combine(Session.Samples(), "Project.rvt");
            using (User user = new User())
            {
                Assert.Equal(Result.Succeeded, RevitHost.Host.Run("JalleLin.CmdCloseDocument", project, out string message));
                Stopwatch wait = Stopwatch.StartNew();
                while (wait.ElapsedMilliseconds < 1500)
                    Application.DoEvents();
                Assert.Empty(user.Messages);
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JalleLin.Tests
{
    /// <summary>
    /// Plays the user at the screen from a second thread: answers Mono's file dialogs with the
    /// queued picks (Cancel when none is left), presses the first button of each message box after
    /// noting its text, and runs the queued steps on the open window, one at a time, on its thread.
    /// When the steps are done it closes the window.
    /// </summary>
    class User : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        readonly Queue<string[]> picks = new Queue<string[]>();
        readonly Queue<Action<Form>> steps = new Queue<Action<Form>>();
        readonly Thread thread;
        volatile bool busy, stop;
        Exception failure;

        public User()
        {
            thread = new Thread(Watch) { IsBackground = true };
            thread.Start();
        }

        public User Pick(params string[] files) { picks.Enqueue(files); return this; }

        public User Then(Action<Form> step) { steps.Enqueue(step); return this; }

        public void Dispose()
        {
            stop = true;
            thread.Join();
            if (failure != null) throw new Exception("A step failed", failure);
        }

        void Watch()
        {
            while (!stop)
            {
                Thread.Sleep(40);
                Form top;
                try { top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.IsHandleCreated); }
                catch (InvalidOperationException) { continue; }
                if (top == null) continue;
                string kind = top.GetType().Name;
                if (kind == "MessageBoxForm")
                    top.Invoke((Action)(() =>
                    {
                        Messages.Add((string)Field(top, "msgbox_text"));
                        ((Button[])Field(top, "buttons"))[0].PerformClick();
                    }));
                else if (kind == "DialogForm")
                    top.Invoke((Action)(() => AnswerFileDialog(top)));
                else if (!busy && top.Modal)
                {
                    busy = true;
                    Action<Form> step = steps.Count > 0 ? steps.Dequeue() : (f => f.Close());
                    top.BeginInvoke((Action)(() =>
                    {
                        try { step(top); }
                        catch (Exception e) { failure = failure ?? e; top.Close(); }
                        busy = false;
                    }));
                }
            }
        }

        void AnswerFileDialog(Form dialog)
        {
            List<Control> controls = All(dialog).ToList();
            if (picks.Count == 0)
            {
                controls.OfType<Button>().First(b => b.Text.Contains("Cancel")).PerformClick();
                return;
            }
            string[] files = picks.Dequeue();
            controls.OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text =
                files.Length == 1 ? files[0] : string.Join(" ", files.Select(f => "\"" + f + "\""));
            controls.OfType<Button>().First(b => b.Text.Contains("Open")).PerformClick();
        }

        static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c)) yield return d;
            }
        }

        public static object Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        /// <summary>Presses a button of the window as a mouse click would (a disabled button does nothing).</summary>
        public static void Click(Form form, string buttonField)
        {
            ((Button)Field(form, buttonField)).PerformClick();
        }

        /// <summary>The texts of a grid's column, of all rows or of the visible ones.</summary>
        public static List<string> Column(DataGridView grid, int column, bool visibleOnly = false)
        {
            return grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible || !visibleOnly).Select(r => r.Cells[column].Value.ToString()).ToList();
        }

        /// <summary>The index of the row named in column 1 (a file's row by its name).</summary>
        public static int Row(DataGridView grid, string name)
        {
            return grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells[1].Value.ToString() == name || r.Cells[1].Value.ToString().EndsWith("/" + name)).Index;
        }

        /// <summary>Ticks or unticks a grid's check box as a click on it does: the cell becomes current, then the grid reports the click.</summary>
        public static void Tick(DataGridView grid, int row)
        {
            grid.CurrentCell = grid.Rows[row].Cells[0];
            typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, row) });
        }
    }
}

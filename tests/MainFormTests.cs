/*
 * Drives a shown MainForm the way a user does: opening a log, watching appended text, closing it,
 * and picking regex sets from the menu. A set is made through the sets grid's context menu and
 * edited. The view is read from the log text box found by its control name. Each test gets its own
 * form and temp file, and Dispose empties Program's static set list, so AddZerosSet always finds
 * its new set at index 0.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PelteDor.RegexBatchProcessor;
using Xunit;

namespace PelteDor.LogMonitor.Tests
{
    /// <summary>
    /// Drives the real window; it needs a display, such as xvfb-run gives.
    /// </summary>
    public class MainFormTests : IDisposable
    {
        private readonly string m_Path = Path.GetTempFileName();
        private readonly MainForm m_Form = new MainForm();
        private readonly TextBox m_View;

        public MainFormTests()
        {
            // Showing the form creates the handles that the menus, Controls.Find and the grid's
            // WndProc call below need.
            m_Form.Show();
            m_View = (TextBox)m_Form.Controls.Find("m_LogTextBox", true)[0];
        }

        public void Dispose()
        {
            // Closing runs the form's FormClosed handler, which closes the log and its watcher
            // before the file is deleted.
            m_Form.Close();
            Program.RegexSets.Clear();
            File.Delete(m_Path);
        }

        private ToolStripMenuItem Menu(string name)
        {
            return (ToolStripMenuItem)m_Form.MainMenuStrip.Items[name];
        }

        private void Open(string text)
        {
            File.WriteAllText(m_Path, text);
            m_Form.OpenLog(m_Path);
        }

        /// <summary>
        /// The log's events reach the form through its message queue, so the loop pumps messages
        /// with DoEvents; sleeping alone would never let the view change. It gives up after ten
        /// seconds and leaves the assert to fail.
        /// </summary>
        private void Append(string text, string expectedView)
        {
            File.AppendAllText(m_Path, text);
            var until = DateTime.Now.AddSeconds(10);
            while (m_View.Text != expectedView && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private void Pick(string setName)
        {
            var menu = Menu("m_RegexSetMenuItem");
            // Opening the drop-down rebuilds it from Program.RegexSets; without this only (None)
            // would be there to click.
            menu.ShowDropDown();
            foreach (ToolStripItem item in menu.DropDownItems)
                if (item.Text == setName) item.PerformClick();
            menu.HideDropDown();
        }

        /// <summary>
        /// Makes a set the way a user does, through the grid's Add menu, with one item o -> 0.
        /// </summary>
        private RegexBatchSet AddZerosSet()
        {
            // The grid gets WM_CONTEXTMENU, as from the menu key, and opens its menu.
            var grid = (DataGridView)m_Form.Controls.Find("m_SetsGrid", true)[0];
            typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { Message.Create(grid.Handle, 0x007B, grid.Handle, new IntPtr(-1)) });
            // The Add item goes through the list's AddNew and EndNew, so the new set lands in
            // Program.RegexSets.
            grid.ContextMenuStrip.Items[0].PerformClick();
            grid.ContextMenuStrip.Close();

            var set = Program.RegexSets[0];
            set.Name = "zeros";
            set.BatchItems.Add(new RegexBatchItem { RegexPattern = "o", RegexReplacePattern = "0", Enabled = true });
            return set;
        }

        [Fact]
        public void WindowShowsTheLogFollowsItAndCloses()
        {
            Open("one\ntwo\n");
            // The view shows the file with Windows line ends, and the title names the opened file.
            Assert.Equal("one\r\ntwo\r\n", m_View.Text);
            Assert.Contains(Path.GetFileName(m_Path), m_Form.Text);

            // Appended text reaches the view by itself through the file watcher.
            Append("three\n", "one\r\ntwo\r\nthree\r\n");
            Assert.Equal("one\r\ntwo\r\nthree\r\n", m_View.Text);

            Menu("m_FileMenuItem").DropDownItems["m_CloseMenuItem"].PerformClick();
            Assert.Equal("", m_View.Text);
        }

        [Fact]
        public void PickingASetRewritesTheWholeViewAndNoneShowsItRaw()
        {
            AddZerosSet();
            Open("one\ntwo\n");

            // Picking a set redraws the whole view, and (None) brings back the raw text.
            Pick("zeros");
            Assert.Equal("0ne\r\ntw0\r\n", m_View.Text);

            Pick("(None)");
            Assert.Equal("one\r\ntwo\r\n", m_View.Text);
        }

        [Fact]
        public void EditingAnItemOfTheActiveSetRewritesTheView()
        {
            var set = AddZerosSet();
            Open("one\n");
            Pick("zeros");

            // There is no wait here: the edit's redraw reaches the view before the setter returns.
            set.BatchItems[0].RegexReplacePattern = "O";

            Assert.Equal("One\r\n", m_View.Text);
        }

        [Fact]
        public void SetAppliedAfterAnAppendShowsTheAppendedLineOnce()
        {
            AddZerosSet();
            Open("one\n");
            Append("two\n", "one\r\ntwo\r\n");

            Pick("zeros");

            // The appended line is already in the view, and picking redraws the whole text instead
            // of adding to it, so "tw0" shows once.
            Assert.Equal("0ne\r\ntw0\r\n", m_View.Text);
        }
    }
}

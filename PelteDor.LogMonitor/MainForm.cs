using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using PelteDor.RegexBatchProcessor;

namespace PelteDor.LogMonitor
{
    /// <summary>
    /// Shows the open log as its regex set rewrites it, and edits the kept regex sets.
    /// </summary>
    public partial class MainForm : Form
    {
        private const string m_Title = "Log Monitor";

        private LogFile m_LogFile;
        /// <summary>
        /// The set picked in the Regex Set menu; it stays active for the next file opened.
        /// </summary>
        private RegexBatchSet m_RegexSet;

        public MainForm()
        {
            InitializeComponent();

            // The grids edit the kept sets straight through their lists; the items grid follows
            // the set selected in the sets grid.
            m_SetsGrid.AutoGenerateColumns = false;
            m_ItemsGrid.AutoGenerateColumns = false;
            m_SetsGrid.DataSource = Program.RegexSets;
        }

        /// <summary>
        /// Opens the log and shows it; a file that can't be opened leaves the current log as it was.
        /// </summary>
        internal void OpenLog(string filePath)
        {
            var previousLogFile = m_LogFile;

            // The form is the sync object, so the watcher's events come on the window's thread.
            // The events are subscribed before OpenLog, which raises the first LogFileChanged.
            m_LogFile = new LogFile(this);
            m_LogFile.LogFileChanged += new LogFileChangedEventHandler(m_LogFile_LogFileChanged);
            m_LogFile.LogFileError += new LogFileErrorEventHandler(m_LogFile_LogFileError);

            try
            {
                m_LogFile.OpenLog(filePath);
            }
            catch (Exception ex)
            {
                CloseLog(m_LogFile);
                m_LogFile = previousLogFile;
                MessageBox.Show(ex.Message, "Open", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            CloseLog(previousLogFile);
            Text = string.Format("{0} - {1}", Path.GetFileName(filePath), m_Title);

            SetRegexSet(m_RegexSet);
        }

        private void CloseLog(LogFile logFile)
        {
            if (logFile == null) return;

            // Unsubscribed first, since CloseLog clears the regex set and raises one more change.
            logFile.LogFileChanged -= new LogFileChangedEventHandler(m_LogFile_LogFileChanged);
            logFile.LogFileError -= new LogFileErrorEventHandler(m_LogFile_LogFileError);
            logFile.CloseLog();
        }

        /// <summary>
        /// Makes the set active; a set that can't be applied leaves (None) active and the log raw.
        /// </summary>
        private void SetRegexSet(RegexBatchSet regexSet)
        {
            m_RegexSet = regexSet;
            if (m_LogFile == null) return;

            try
            {
                m_LogFile.RegexSet = regexSet;
            }
            catch (LogFileRegexException ex)
            {
                m_RegexSet = null;
                // The failed setter doesn't notify, so clearing the set redraws the raw text.
                m_LogFile.RegexSet = null;
                MessageBox.Show(ex.Message, "Regex Set", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void m_LogFile_LogFileChanged(object sender, LogFileChangedEventData e)
        {
            // Text appended to the file is added to the view; any other change redraws the whole log.
            var viewData = m_LogFile.BytesAdded > 0 ? SelectedLogFileViewData.NewData : SelectedLogFileViewData.AllData;

            switch (viewData)
            {
                case SelectedLogFileViewData.NewData:
                    m_LogTextBox.AppendText(e.NewData);
                    // The view keeps no more than the log's own limit.
                    if (m_LogTextBox.TextLength > m_LogFile.m_DataLimit) m_LogTextBox.Text = m_LogTextBox.Text.Substring(m_LogTextBox.TextLength - m_LogFile.m_DataLimit);
                    break;
                case SelectedLogFileViewData.AllData:
                    m_LogTextBox.Text = e.Data;
                    break;
            }

            // Keep the newest line in sight
            m_LogTextBox.SelectionStart = m_LogTextBox.TextLength;
            m_LogTextBox.ScrollToCaret();
        }

        private void m_LogFile_LogFileError(object sender, LogFileErrorEventData e)
        {
            MessageBox.Show(e.ErrorMessage, "Log File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void m_OpenMenuItem_Click(object sender, EventArgs e)
        {
            if (m_OpenFileDialog.ShowDialog(this) == DialogResult.OK) OpenLog(m_OpenFileDialog.FileName);
        }

        private void m_CloseMenuItem_Click(object sender, EventArgs e)
        {
            CloseLog(m_LogFile);
            m_LogFile = null;
            m_LogTextBox.Clear();
            Text = m_Title;
        }

        private void m_ExitMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Program.Main saves the regex sets once the window is gone.
            CloseLog(m_LogFile);
        }

        private void m_RegexSetMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // Listed anew each time, so the sets added, renamed or deleted in the grid show here.
            m_RegexSetMenuItem.DropDownItems.Clear();
            m_RegexSetMenuItem.DropDownItems.Add(m_NoRegexSetMenuItem);
            foreach (RegexBatchSet regexSet in Program.RegexSets)
                m_RegexSetMenuItem.DropDownItems.Add(new ToolStripMenuItem(regexSet.Name, null, new EventHandler(RegexSetMenuItem_Click)) { Tag = regexSet });

            foreach (ToolStripMenuItem item in m_RegexSetMenuItem.DropDownItems)
                item.Checked = item.Tag == m_RegexSet;
        }

        private void m_SetsGrid_CurrentCellChanged(object sender, EventArgs e)
        {
            var regexSet = m_SetsGrid.CurrentRow == null ? null : m_SetsGrid.CurrentRow.DataBoundItem as RegexBatchSet;
            m_ItemsGrid.DataSource = regexSet == null ? null : regexSet.BatchItems;
        }

        private void m_AddRowMenuItem_Click(object sender, EventArgs e)
        {
            // Rows are added here rather than through the grid's new row, which under Mono can't
            // add to a bound list; the row goes through the list's AddNew and EndNew all the same.
            var grid = (DataGridView)m_GridContextMenu.SourceControl;
            var list = grid.DataSource as IBindingList;
            if (list == null) return;

            var index = list.IndexOf(list.AddNew());
            ((ICancelAddNew)list).EndNew(index);
            grid.CurrentCell = grid.Rows[index].Cells[0];
        }

        private void RegexSetMenuItem_Click(object sender, EventArgs e)
        {
            SetRegexSet((RegexBatchSet)((ToolStripMenuItem)sender).Tag);
        }
    }
}

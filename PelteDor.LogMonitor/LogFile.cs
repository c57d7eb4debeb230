using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using PelteDor.RegexBatchProcessor;
using System.Text.RegularExpressions;

namespace PelteDor.LogMonitor
{
    public class LogFileChangedEventData : EventArgs
    {
        internal string m_Data;
        internal string m_NewData;

        public string Data { get { return m_Data; } }
        public string NewData { get { return m_NewData; } }
    }

    public class LogFileErrorEventData : EventArgs
    {
        internal string m_ErrorMessage;
        internal Exception m_Exception;

        public string ErrorMessage { get { return m_ErrorMessage; } }
        public Exception Exception { get { return m_Exception; } }
    }

    public delegate void LogFileChangedEventHandler(object sender, LogFileChangedEventData e);
    public delegate void LogFileErrorEventHandler(object sender, LogFileErrorEventData e);

    /// <summary>
    /// Holds the tail of one watched log file and raises change and error events, on the sync
    /// object's thread when one is given.
    /// </summary>
    public class LogFile
    {
        public event LogFileChangedEventHandler LogFileChanged;
        public event LogFileErrorEventHandler LogFileError;

        /// <summary>
        /// File monitoring
        /// </summary>
        private FileSystemWatcher m_Watcher;

        private FileInfo m_File;
        private string m_RawData;
        private string m_RawNewData;
        private string m_Data;
        private string m_NewData;
        private string m_OldData = string.Empty;
        private int m_BytesAdded;

        private ISynchronizeInvoke m_SyncObject;

        /// <summary>
        /// Counts characters, not bytes: the limit is applied to the decoded string, so 512 * 1024
        /// keeps the last 524288 characters.
        /// </summary>
        internal int m_DataLimit = 512 * 1024; // limit 512K

        private RegexBatchSet m_RegexSet;
        private ListChangedEventHandler m_RegexEventHandler;

        public LogFile(ISynchronizeInvoke syncobj)
        {
            // override 512K limit
            if (Program.Arguments.LogDataSizeLimit > 0) m_DataLimit = Program.Arguments.LogDataSizeLimit * 1024;

            m_SyncObject = syncobj;

            // Setup file monitor
            m_Watcher = new FileSystemWatcher();
            // Watcher events are marshalled to the sync object, so OpenLog and the events run on
            // that thread.
            m_Watcher.SynchronizingObject = m_SyncObject;
            // Only size changes trigger a reload, so edits that keep the length the same are not
            // seen.
            m_Watcher.NotifyFilter = NotifyFilters.Size;
            m_Watcher.Changed += new FileSystemEventHandler(m_Watcher_Changed);
        }

        public LogFile(string filePath, ISynchronizeInvoke syncobj)
            : this(syncobj)
        {
            OpenLog(filePath);
        }

        /// <summary>
        /// Reloads the whole file; the first call sets the file, and later calls reuse it and work
        /// out the appended text.
        /// </summary>
        public void OpenLog(string filePath)
        {
            var initialOpen = true;
            // Stops the watcher during the read so the reload does not trigger itself; finally
            // turns it back on even after an error.
            m_Watcher.EnableRaisingEvents = false;

            try
            {
                if (m_File == null) m_File = new FileInfo(filePath);
                else
                {
                    m_File.Refresh();
                    initialOpen = false;
                }

                using (var stream = File.Open(m_File.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // Sized from the refreshed length; text appended after Refresh is picked up by
                    // the next change event.
                    var buffer = new byte[m_File.Length];
                    stream.Read(buffer, 0, buffer.Length);

                    // Clean up and convert data
                    m_Data = Encoding.UTF8.GetString(buffer).Replace("\r\n", "\n").Replace("\n", "\r\n");

                    // Determine the number of new bytes in the log
                    m_BytesAdded = Math.Max(0, m_Data.Length - m_OldData.Length);
                    // The full decoded text is kept before truncation, so the next growth is
                    // measured against the whole file.
                    m_OldData = m_Data;

                    // if there are new bytes, (and this is not the initial open), 
                    // then get the last m_BytesAdded bytes and store it in the NewData property 
                    if (m_BytesAdded > 0 && !initialOpen)
                    {
                        // A new tail of 100 characters against a limit of 40 keeps only its last
                        // 40.
                        m_NewData = TruncateData(m_Data.Substring(m_Data.Length - m_BytesAdded), m_DataLimit);
                        m_RawNewData = m_NewData;
                    }
                    // don't save new data. in the event that there is new data while the regex is updating
                    // we don't want that "new" data, instead we want the whole log to be displayed;
                    // nor the tail of an earlier append
                    else
                    {
                        m_BytesAdded = 0;
                        m_RawNewData = null;
                    }

                    // Truncate data
                    m_Data = TruncateData(m_Data, m_DataLimit);
                    m_RawData = m_Data;

                    // Execute Regex
                    ExecuteRegex();

                    // Notify that LogFile data has changed
                    NotifyLogFileChanged();
                }

                // Watch for new bytes in this log
                m_Watcher.Path = m_File.Directory.FullName;
                m_Watcher.Filter = m_File.Name;
            }
            catch
            {
                // A failed first open clears the file, so the next OpenLog is again an initial open;
                // a failed reload keeps it, so the next change event reloads it again.
                if (initialOpen) m_File = null;
                throw;
            }
            finally
            {
                m_Watcher.EnableRaisingEvents = true;
            }
        }

        private string TruncateData(string data, int bytes)
        {
            // Keeps the last "bytes" characters; a shorter string comes back whole.
            return data.Substring(data.Length - Math.Min(bytes, data.Length));
        }

        public void CloseLog()
        {
            // stop watching
            m_Watcher.EnableRaisingEvents = false;
            m_Watcher.Dispose();
            m_Watcher = null;

            // clear regexset
            this.RegexSet = null;
        }

        private void m_Watcher_Changed(object sender, FileSystemEventArgs e)
        {
            // Only Changed events reload; the filter also allows rename, create and delete
            // notifications.
            if (e.ChangeType != WatcherChangeTypes.Changed) return;

            try
            {
                // Errors here are reported by event instead of thrown, since no caller is on the
                // stack to catch them.
                OpenLog(m_File.FullName);
            }
            catch (Exception ex)
            {
                // report error
                if (LogFileError != null) LogFileError(this, new LogFileErrorEventData() { m_ErrorMessage = ex.Message, m_Exception = ex });
            }
        }

        private void NotifyLogFileChanged()
        {
            if (LogFileChanged != null) LogFileChanged(this, new LogFileChangedEventData() { m_Data = m_Data, m_NewData = m_NewData });
        }

        public RegexBatchSet RegexSet
        {
            get { return m_RegexSet; }
            set
            {
                // The old handler is detached before the set is replaced, so a dropped set no
                // longer drives re-runs.
                if (m_RegexEventHandler != null) m_RegexSet.BatchItems.ListChanged -= m_RegexEventHandler;

                m_RegexSet = value;

                // may throw
                try { ExecuteRegex(); }
                catch
                {
                    // reset to null in case of error
                    m_RegexSet = null;
                    // After a failed set the log keeps its raw text, since ExecuteRegex reset the
                    // data before it threw.
                    m_RegexEventHandler = null;

                    // allow client to catch exception
                    throw;
                }

                // only assign the callback event after it passes above
                if (m_RegexSet != null)
                {
                    m_RegexEventHandler = new ListChangedEventHandler(BatchItems_ListChanged);
                    m_RegexSet.BatchItems.ListChanged += m_RegexEventHandler;
                }
                // or else clear it
                else m_RegexEventHandler = null;

                // Notify that LogFile data has changed due to Regex set changing; the whole log is shown again
                m_BytesAdded = 0;
                NotifyLogFileChanged();
            }
        }

        /// <summary>
        /// Always starts again from the raw text, so patterns are never applied on top of earlier
        /// results.
        /// </summary>
        private void ExecuteRegex()
        {
            // Reset Data
            m_Data = m_RawData;
            m_NewData = m_RawNewData;

            if (m_RegexSet == null) return;

            // Store temporarily
            string tempLogData = m_RawData;
            string tempLogNewData = m_RawNewData;

            // apply all enabled regex replacement strings
            foreach (RegexBatchItem item in m_RegexSet.BatchItems)
            {
                if (item.Enabled)
                {
                    try
                    {
                        if (string.IsNullOrEmpty(item.RegexReplacePattern)) throw new Exception("Regex replacement string is empty.");
                        if (string.IsNullOrEmpty(item.RegexPattern)) throw new Exception("Regex pattern string is empty.");

                        // IgnorePatternWhitespace means spaces in a pattern don't match; literal
                        // spaces must be escaped.
                        var regex = new Regex(item.RegexPattern, RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);

                        // prevent regex application from happening on a null data source
                        if (null != tempLogData && !Program.Arguments.RegexOnAppendOnly) tempLogData = regex.Replace(tempLogData, Regex.Unescape(item.RegexReplacePattern));

                        // also allow new bytes to be regexed
                        if (null != tempLogNewData) tempLogNewData = regex.Replace(tempLogNewData, Regex.Unescape(item.RegexReplacePattern));
                    }
                    catch (Exception ex)
                    {
                        // Any failure, including the empty-string checks above, is wrapped so
                        // callers can catch this one type; the data stays at its raw values.
                        throw new LogFileRegexException(string.Format("Could not execute regular expression set '{0}', due to an error bellow:\n\r\n\r{1}", m_RegexSet.Name, ex.Message), ex);
                    }
                }
            }

            // Assign regex-ed values
            m_Data = tempLogData;
            m_NewData = tempLogNewData;
        }

        private void BatchItems_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Other list changes, such as a reset or a moved item, do not re-run the patterns.
            if (e.ListChangedType != ListChangedType.ItemChanged && e.ListChangedType != ListChangedType.ItemAdded && e.ListChangedType != ListChangedType.ItemDeleted) return;

            try
            {
                // Execute Regex
                ExecuteRegex();

                // Notify that RegexBatchSet has changed; the whole log is shown again
                m_BytesAdded = 0;
                NotifyLogFileChanged();
            }
            catch (LogFileRegexException ex)
            {
                // report error
                if (LogFileError != null) LogFileError(this, new LogFileErrorEventData() { m_ErrorMessage = string.Format("A regex pattern has changed and re-applied, but contains an error as shown bellow:\r\n\r\n{0}", ex.InnerException.Message), m_Exception = ex });
            }
        }

        public int BytesAdded
        {
            get { return m_BytesAdded; }
        }
    }
}

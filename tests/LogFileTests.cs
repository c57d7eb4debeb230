/*
 * Drives one LogFile on a temp file with no window: the text it reports on open, its tail limit,
 * and how a regex set rewrites the text or is refused. It also checks that a bad edit to the
 * active set is reported through LogFileError and that following the file resumes once the pattern
 * is mended. Program's argument parsing is checked as well, through reflection, with the static
 * arguments put back afterwards.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using PelteDor.RegexBatchProcessor;
using Xunit;

namespace PelteDor.LogMonitor.Tests
{
    public class LogFileTests : IDisposable
    {
        private readonly string m_Path = Path.GetTempFileName();
        /// <summary>
        /// Made with a null sync object instead of a form, so the tests need no window.
        /// </summary>
        private readonly LogFile m_Log = new LogFile(null);
        private string m_Data;

        public LogFileTests()
        {
            // Only the latest full Data is kept, so each assert reads the text of the most recent
            // change.
            m_Log.LogFileChanged += (sender, e) => m_Data = e.Data;
        }

        public void Dispose()
        {
            m_Log.CloseLog();
            File.Delete(m_Path);
        }

        private static RegexBatchSet Set(string pattern, string replacement)
        {
            var set = new RegexBatchSet { Name = "test" };
            set.BatchItems.Add(new RegexBatchItem { RegexPattern = pattern, RegexReplacePattern = replacement, Enabled = true });
            return set;
        }

        [Fact]
        public void OpenLogGivesTheWholeTextWithWindowsLineEnds()
        {
            File.WriteAllText(m_Path, "one\ntwo\r\nthree");
            m_Log.OpenLog(m_Path);

            // A lone "\n" becomes "\r\n", while a "\r\n" already there is not doubled.
            Assert.Equal("one\r\ntwo\r\nthree", m_Data);
        }

        [Fact]
        public void OpenLogKeepsTheTailWithinTheLimit()
        {
            File.WriteAllText(m_Path, "0123456789");
            // The limit is set before OpenLog so the first read is already trimmed: ten characters
            // with a limit of 4 keep the last four, "6789".
            m_Log.m_DataLimit = 4;
            m_Log.OpenLog(m_Path);

            Assert.Equal("6789", m_Data);
        }

        [Fact]
        public void EnabledItemRewritesTheData()
        {
            File.WriteAllText(m_Path, "one two");
            m_Log.OpenLog(m_Path);

            m_Log.RegexSet = Set("o", "0");

            Assert.Equal("0ne tw0", m_Data);
        }

        [Theory]
        [InlineData("")]
        [InlineData("(")]
        public void SetWithABadPatternIsRefused(string pattern)
        {
            File.WriteAllText(m_Path, "one");
            m_Log.OpenLog(m_Path);

            // The unbalanced "(" and the empty pattern are both refused, and a refused set leaves
            // RegexSet null rather than half applied.
            Assert.Throws<LogFileRegexException>(() => m_Log.RegexSet = Set(pattern, "0"));
            Assert.Null(m_Log.RegexSet);
        }

        [Fact]
        public void ActiveItemEditedToABadPatternRaisesLogFileError()
        {
            File.WriteAllText(m_Path, "one");
            m_Log.OpenLog(m_Path);
            var set = Set("o", "0");
            m_Log.RegexSet = set;
            LogFileErrorEventData error = null;
            m_Log.LogFileError += (sender, e) => error = e;

            // The setter's check doesn't run for an edit made inside the active set, so the
            // failure comes back through LogFileError instead of as a throw.
            set.BatchItems[0].RegexPattern = "(";

            Assert.IsType<LogFileRegexException>(error.Exception);

            // The watcher reloads on its own thread; the bad pattern fails that reload, and once
            // the pattern is mended the log is followed again.
            error = null;
            File.AppendAllText(m_Path, "\ntwo");
            Wait(() => error != null);
            set.BatchItems[0].RegexPattern = "o";
            File.AppendAllText(m_Path, "\nfour");
            // The mended set rewrites the whole file, so the line "two" that failed to show
            // earlier now appears as "tw0".
            Wait(() => m_Data == "0ne\r\ntw0\r\nf0ur");

            Assert.Equal("0ne\r\ntw0\r\nf0ur", m_Data);
        }

        /// <summary>
        /// Polls every 20 ms for up to ten seconds and returns without failing; the assert that
        /// follows reports a timeout.
        /// </summary>
        private static void Wait(Func<bool> done)
        {
            var until = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < until) Thread.Sleep(20);
        }

        [Fact]
        public void ArgumentsSetTheLimitAndAppendOnly()
        {
            var arguments = typeof(Program).GetField("m_Arguments", BindingFlags.NonPublic | BindingFlags.Static);
            var saved = Program.Arguments;
            try
            {
                // "/regexappendonly" is given in lower case and still sets RegexOnAppendOnly.
                typeof(Program).GetMethod("ProcessArguments", BindingFlags.NonPublic | BindingFlags.Static)
                    .Invoke(null, new object[] { new[] { "/LogSizeLimit=2", "/regexappendonly" } });

                Assert.Equal(2, Program.Arguments.LogDataSizeLimit);
                Assert.True(Program.Arguments.RegexOnAppendOnly);
                // A LogFile made after parsing takes its limit from the arguments: a limit of 2
                // gives 2048.
                Assert.Equal(2048, new LogFile(null).m_DataLimit);
            }
            finally
            {
                // Program's arguments are static, so they are put back for the tests that run
                // after this one.
                arguments.SetValue(null, saved);
            }
        }
    }
}

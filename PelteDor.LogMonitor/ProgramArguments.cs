/*
 * Settings that LogFile reads through Program.Arguments.
 */
namespace PelteDor.LogMonitor
{
    public struct ProgramArguments
    {
        /// <summary>
        /// Kilobytes; any value above zero replaces the 512K default limit.
        /// </summary>
        public int LogDataSizeLimit;
        public bool RegexOnAppendOnly;
    }
}

using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PelteDor.Core;
using PelteDor.RegexBatchProcessor;

namespace PelteDor.LogMonitor
{
    internal static class Program
    {
        /// <summary>
        /// This default instance stays in use when no sets file exists, so the save on exit always
        /// has something to write.
        /// </summary>
        private static RegexBatchSets m_Sets = new RegexBatchSets();
        private static string m_RegexSetsFileName = "RegexSets.xml";
        /// <summary>
        /// The arguments are parsed before the form is created, so MainForm can read them when it
        /// is built.
        /// </summary>
        private static ProgramArguments m_Arguments = new ProgramArguments();

        /// <summary>
        /// Gets reference to <see cref="PelteDor.RegexBatchProcessor.RegexBatchSets"/> instance.
        /// </summary>
        public static RegexBatchSets RegexSets
        {
            get { return m_Sets; }
        }

        /// <summary>
        /// Gets reference to <see cref="PelteDor.LogMonitor.ProgramArguments"/> instance.
        /// </summary>
        public static ProgramArguments Arguments
        {
            get { return m_Arguments; }
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Process any command line arguments
            ProcessArguments(args);

            // Load in any preserved regex sets...
            if (System.IO.File.Exists(m_RegexSetsFileName))
                m_Sets = XMLSerializer<RegexBatchSets>.Load(m_RegexSetsFileName);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());

            // Preserve regex sets on exit...
            XMLSerializer<RegexBatchSets>.Save(m_Sets, m_RegexSetsFileName);
        }

        /// <summary>
        /// Processes any specified command line arguments.
        /// </summary>
        /// <param name="args">An string containing the command line arguments to process.</param>
        private static void ProcessArguments(string[] args)
        {
            // An argument without a leading slash gives a failed match whose field group is empty,
            // so it falls through to the unknown-argument warning.
            Match match;
            foreach (string arg in args)
            {
                try
                {
                    // This is a simple syntax checker that allows for arguments be presented in the form of: "/LogSizeLimit=256 /RegexAppendOnly"
                    match = Regex.Match(arg, @"\/(?<field>\w+)(?:=*)(?<value>\w*)");

                    // Process commands:
                    switch (match.Groups["field"].Value.ToLower())
                    {
                        // The field is lower-cased before the switch, so the option names match in
                        // any letter case.
                        case "logsizelimit":
                            // If the value group is empty, as in "/LogSizeLimit" alone,
                            // Convert.ToInt32 of an empty string throws and the catch below
                            // reports the syntax error.
                            m_Arguments.LogDataSizeLimit = Convert.ToInt32(match.Groups["value"].Value);
                            break;
                        case "regexappendonly":
                            m_Arguments.RegexOnAppendOnly = true;
                            break;
                        default:
                            MessageBox.Show(String.Format("Unknown command line argument was found:\r\n\r\n{0}", arg), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                    }
                }
                catch
                {
                    // Any exception from parsing lands here, for example a non-numeric
                    // /LogSizeLimit value that Convert.ToInt32 rejects. Each argument is handled
                    // on its own, so one bad argument does not stop the rest from being read.
                    MessageBox.Show("Invalid command parameter syntax was specified, please use the syntax as shown bellow:\r\n\r\nTiny Log Monitor.exe /logsizelimit=256", "Command Parameters", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
    }
}

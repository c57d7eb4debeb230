/*
 * Names three view choices: all data, new data, or none.
 */
namespace PelteDor.LogMonitor
{
    public enum SelectedLogFileViewData
    {
        AllData,
        NewData,
        None
    }
}

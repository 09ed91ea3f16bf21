/*
 * Declares the contract a log output implements to receive formatted lines, raw lines and its
 * accumulated content.
 */
namespace FirmwareBatchTools
{
    public interface LogTarget
    {
        void WriteLogLine(string logDate, string logType, string logModule, string logText, bool highlight);
        void WriteRawLine(string logText);
        string GetCurrentLogContent();
    }

}

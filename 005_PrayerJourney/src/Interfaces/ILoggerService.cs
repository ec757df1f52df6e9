/*
 * Logging at four levels, plus flushing, reading the log's contents and sending the log by email.
 */
namespace PrayerJourney.Interfaces
{
    public interface ILoggerService
    {
        void Info(string message);
        void Error(string message, Exception? ex = null);
        void Debug(string message);
        void Warn(string message);
        void Flush();
        string GetLogContents();
        Task EmailLogAsync();
    }
}

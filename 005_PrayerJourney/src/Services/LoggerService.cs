/*
 * Configures one process-wide Serilog logger that writes to a text file in the app data directory,
 * and offers level-named wrappers plus ways to read or email that file. The static constructor
 * runs before the class is first used, so the global logger is set up before any instance method
 * logs. Every instance shares the same static path and global logger, and nothing here configures
 * it again after Flush closes it.
 */
using PrayerJourney.Interfaces;
using Serilog;

namespace PrayerJourney.Services;

public class LoggerService : ILoggerService
{
    private static readonly string LogFilePath;

    static LoggerService()
    {
        LogFilePath = Path.Combine(FileSystem.AppDataDirectory, "maui-log.txt");
        Console.WriteLine(LogFilePath);

        // The file is capped at 200 KB and never rolls, so once the cap is reached Serilog stops
        // adding to it; shared: true lets more than one process write the same file.
        Serilog.Log.Logger = new LoggerConfiguration()
            .MinimumLevel.Debug()
            .WriteTo.File(LogFilePath,
                rollingInterval: RollingInterval.Infinite,
                fileSizeLimitBytes: 204800, // 200 KB
                rollOnFileSizeLimit: false,
                retainedFileCountLimit: null,
                shared: true,
                outputTemplate:
                "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}"
            )
            .CreateLogger();
    }

    public void Info(string message) => Serilog.Log.Information(message);
    public void Error(string message, Exception? ex = null) => Serilog.Log.Error(ex, message);
    public void Debug(string message) => Serilog.Log.Debug(message);
    public void Warn(string message) => Serilog.Log.Warning(message);
    public void Flush() => Serilog.Log.CloseAndFlush();

    public string GetLogContents()
    {
        try
        {
            // Failures come back as placeholder text instead of exceptions, so a caller can show
            // the result directly.
            return File.Exists(LogFilePath) ? File.ReadAllText(LogFilePath) : "(No log file found)";
        }
        catch (Exception ex)
        {
            return $"(Error reading log file: {ex.Message})";
        }
    }

    public async Task EmailLogAsync()
    {
        try
        {
            var message = new Microsoft.Maui.ApplicationModel.Communication.EmailMessage
            {
                Subject = "PrayerJourney Log File",
                Body = "Attached is the log file from the app.",
                To = new List<string> { "support@prayerapp.example" }
            };

            // With no log file yet, the mail is still composed, just without an attachment.
            if (File.Exists(LogFilePath))
            {
                // Attach the file correctly
                var attachment = new Microsoft.Maui.ApplicationModel.Communication.EmailAttachment(LogFilePath, "text/plain");
                // If the Attachments list is null, the attachment is skipped without error.
                message.Attachments?.Add(attachment);
            }

            await Microsoft.Maui.ApplicationModel.Communication.Email.ComposeAsync(message);
        }
        catch (FeatureNotSupportedException)
        {
            // Email is not supported on this platform
        }
        catch (Exception ex)
        {
            // Other failures are written to the same log file; an unsupported platform is ignored
            // silently.
            Serilog.Log.Error(ex, "Failed to email log");
        }
    }
}

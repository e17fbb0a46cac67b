/*
 * Tests the static Logger for three things. It checks the line format written to the console, the
 * file and the entry queue. It checks filtering against LogginglLevel. It checks trimming of the
 * queue together with LogQueueFullEvent. The field initializers run before the constructor body,
 * so they capture the console writer and every Logger setting before the constructor redirects the
 * console and empties the queue and LogFile. Dispose puts all of them back and deletes the
 * temporary folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace SolbeFen.Tests
{
    /// <summary>
    /// Logger is static: every test of it stays in this class, which puts its settings back.
    /// </summary>
    public class LoggerTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own temporary folder, which Dispose deletes along with its
        /// contents.
        /// </summary>
        private readonly string _folder = Directory.CreateTempSubdirectory("solbefen").FullName;
        private readonly TextWriter _console = Console.Out;
        private readonly Logger.LogLevel _level = Logger.LogginglLevel;
        private readonly string _logFile = Logger.LogFile;
        private readonly int _queueSize = Logger.QueueSize;
        private readonly Queue<Logger.LogEntry> _entries = Logger.LogEntries;
        private readonly StringWriter _output = new StringWriter();

        public LoggerTests()
        {
            Console.SetOut(_output);
            Logger.LogEntries = new Queue<Logger.LogEntry>();
            // An empty LogFile keeps tests that set no file from writing one.
            Logger.LogFile = string.Empty;
        }

        public void Dispose()
        {
            Console.SetOut(_console);
            Logger.LogginglLevel = _level;
            Logger.LogFile = _logFile;
            Logger.QueueSize = _queueSize;
            Logger.LogEntries = _entries;
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void Log_WritesConsoleFileAndQueue()
        {
            Logger.LogginglLevel = Logger.LogLevel.Warning;
            Logger.LogFile = Path.Combine(_folder, "log.txt");
            Logger.QueueSize = 8;

            Logger.Log("boom", Logger.LogLevel.Error);

            string line = _output.ToString().TrimEnd();
            // The line is three bracketed fields followed by the message: a first field, a second
            // ending in a colon and digits, and the level tag ERR.
            Assert.Matches(@"^\[[^\]]+\]\[[^\]]+:\d+\]\[ERR\]: boom$", line);
            // The exact console line is the single line in the file and the logLine of the first
            // queued entry.
            Assert.Equal(new[] { line }, File.ReadAllLines(Logger.LogFile));
            Assert.Equal(line, Logger.LogEntries.Peek().logLine);
            Assert.Equal(Logger.LogLevel.Error, Logger.LogEntries.Peek().level);
        }

        [Fact]
        public void Log_FiltersByLevel()
        {
            // Trace: Warning drops "quiet" and keeps "loud". Everything drops a message at level
            // Nothing but keeps the default INFO and GENERAL. Nothing drops even Error. That
            // leaves three lines.
            Logger.LogginglLevel = Logger.LogLevel.Warning;
            Logger.Log("quiet", Logger.LogLevel.Information);
            Logger.Log("loud", Logger.LogLevel.Warning);
            Logger.LogginglLevel = Logger.LogLevel.Everything;
            Logger.Log("none", Logger.LogLevel.Nothing);
            Logger.Log("all");
            Logger.Log("general", Logger.LogLevel.Everything);
            Logger.LogginglLevel = Logger.LogLevel.Nothing;
            Logger.Log("error", Logger.LogLevel.Error);

            string[] lines = _output.ToString().TrimEnd().Split(Environment.NewLine);
            Assert.Equal(3, lines.Length);
            Assert.EndsWith("[WARN]: loud", lines[0]);
            Assert.EndsWith("[INFO]: all", lines[1]);
            Assert.EndsWith("[GENERAL]: general", lines[2]);
            // No queue size is set in this test, and it expects nothing to be queued.
            Assert.Empty(Logger.LogEntries);
        }

        [Fact]
        public void Log_TrimsQueueAndWarnsWhenNearlyFull()
        {
            Logger.LogginglLevel = Logger.LogLevel.Information;
            Logger.LogFile = Path.Combine(_folder, "log.txt");
            Logger.QueueSize = 4;
            int warnings = 0;
            // The event is static, so the handler is removed in finally; otherwise it would keep
            // counting in later tests.
            Logger.LogQueueFullEventHandler warn = () => warnings++;
            Logger.LogQueueFullEvent += warn;

            try
            {
                for (int i = 1; i <= 6; i++)
                    Logger.Log("line " + i);
            }
            finally
            {
                Logger.LogQueueFullEvent -= warn;
            }

            Assert.Equal(3, warnings);
            Assert.Equal(4, Logger.LogEntries.Count);
            Assert.EndsWith("line 3", Logger.LogEntries.Peek().logLine);
            Assert.Equal(6, File.ReadAllLines(Logger.LogFile).Length);
        }
    }
}

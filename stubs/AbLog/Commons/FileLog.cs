// Stand-in for the file logger of the maker's shared library AbLog: appends one time-stamped
// line per message to a text file.
using System;
using System.Globalization;
using System.IO;
using AbLog.Commons.Interfaces;

namespace AbLog.Commons
{
    public class FileLog : IAbLog
    {
        private readonly object _lock = new object();
        private readonly string _path;

        public FileLog(string path)
        {
            _path = path;
        }

        public void Info(string message)
        {
            Write("INFO", message);
        }

        public void Debug(string message)
        {
            Write("DEBUG", message);
        }

        public void Warn(string message)
        {
            Write("WARN", message);
        }

        private void Write(string level, string message)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)
                          + " " + level + " " + message + Environment.NewLine;
            lock (_lock)
            {
                File.AppendAllText(_path, line);
            }
        }
    }
}

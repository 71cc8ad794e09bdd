using System;
using System.IO;

namespace Allabex.Core.Logging
{
    public class Logger
    {
        private readonly object m_lock = new object();
        private readonly string m_fileName;
        private readonly LogLevel m_level;

        public Logger(string fileName, LogLevel level)
        {
            m_fileName = fileName;
            m_level = level;
        }

        public void Write(LogLevel level, string message)
        {
            if (level > m_level)
                return;

            lock (m_lock)
                File.AppendAllText(m_fileName, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}{3}", DateTime.Now, level, message, Environment.NewLine));
        }
    }
}

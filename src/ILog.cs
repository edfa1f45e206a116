/*
 * Defines the logging sink at debug, warning and error levels, each with or without an exception.
 */
using System;

namespace ZalriLio.SqlPrompt.Logging
{
    public interface ILog
    {
        void Debug(string message);

        void Warn(string message);

        void Error(string message);

        void Warn(Exception exception, string message);

        void Error(Exception exception, string message);
    }
}

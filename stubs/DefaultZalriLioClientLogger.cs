// Stand-in for the vendor licensing client: the logger that the client writes through.
using System;

namespace ZalriLio.Client.Shims.Common
{
    public sealed class DefaultZalriLioClientLogger
    {
        private readonly Action<string> _debug;

        /// <summary>
        /// Takes a delegate for each level; the stand-in client only writes debug lines.
        /// </summary>
        public DefaultZalriLioClientLogger(
            Action<string> debug,
            Action<string> warn,
            Action<string> error,
            Action<string, Exception> warnWithException,
            Action<string, Exception> errorWithException)
        {
            _debug = debug;
        }

        public void Debug(string message) => _debug(message);
    }
}

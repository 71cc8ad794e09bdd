using System;

namespace Allabex.WCF.Common
{
    public class ServiceErrorEventArgs : EventArgs
    {
        public ServiceErrorEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }
}

using System;

namespace Allabex.Core
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// The exception's message, followed by those of its inner exceptions, one to a line.
        /// </summary>
        public static string GetExceptionMessage(this Exception ex)
        {
            string message = ex.Message;
            for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
                message += Environment.NewLine + inner.Message;
            return message;
        }
    }
}

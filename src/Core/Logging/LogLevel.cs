namespace Allabex.Core.Logging
{
    /// <summary>
    /// A logger writes the entries whose level is at most its own; Sys takes all.
    /// </summary>
    public enum LogLevel
    {
        Error,
        Info,
        Sys
    }
}

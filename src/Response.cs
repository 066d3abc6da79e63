/*
 * Logger that puts a fixed prefix before each message and sends it to Unity's log, error or
 * warning output. Each instance can be switched off.
 */
using UnityEngine;

public class Response
{
    protected string format;
    protected bool enabled = true;
    public Response(string format)
    {
        this.format = format;
    }

    /// <summary>
    /// enabled false silences every message.
    /// </summary>
    public Response(string format, bool enabled) : this(format)
    {
        this.enabled = enabled;
    }

    public void Log(string message)
    {
        if (!enabled) return;
        // The prefix is joined with no separator, so the prefix must end with its own punctuation,
        // as the callers' prefixes ending in a dot do.
        message = format + message;
        Debug.Log(message);
    }

    public void LogError(string message)
    {
        if (!enabled) return;
        message = format + message;
        Debug.LogError(message);
    }

    public void LogWarning(string message)
    {
        if (!enabled) return;
        message = format + message;
        Debug.LogWarning(message);
    }
}

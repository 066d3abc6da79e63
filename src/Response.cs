using UnityEngine;

/// <summary>
/// Puts a fixed prefix in front of every log message, for example a coloured class name.
/// </summary>
public class Response
{
    protected string format;
    public Response(string format)
    {
        this.format = format;
    }

    public void Log(string message)
    {
        message = format + message;
        Debug.Log(message);
    }

    public void LogError(string message)
    {
        message = format + message;
        Debug.LogError(message);
    }

    public void LogWarning(string message)
    {
        message = format + message;
        Debug.LogWarning(message);
    }
}

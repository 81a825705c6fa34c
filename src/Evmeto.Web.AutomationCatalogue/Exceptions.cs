/*
 * Declares six exception types that share one shape: each derives directly from System.Exception,
 * adds no fields or behavior, and offers the four usual constructors (empty, message, message with
 * inner exception, and serialization). Callers can throw and catch these failures by type, and the
 * names sort them into areas such as database, import or licensing. All six are public and
 * declared outside any namespace, so other code can use them without a using directive.
 */
using System.Runtime.Serialization;

[System.Serializable]
public class DatabaseException : System.Exception
{
    public DatabaseException() {}

    public DatabaseException(string message) : base(message) { }

    /// <summary>
    /// Protected constructor used during deserialization; it restores the message, inner exception
    /// and other base state from the serialized data.
    /// </summary>
    protected DatabaseException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    /// <summary>
    /// Wraps a lower-level exception, so its type and stack trace stay reachable through
    /// InnerException.
    /// </summary>
    public DatabaseException(string message, System.Exception inner) : base (message, inner) { }
}

[System.Serializable]
public class ImportException : System.Exception
{
    public ImportException() {}

    public ImportException(string message) : base(message) { }

    protected ImportException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    public ImportException(string message, System.Exception inner) : base (message, inner) { }
}

[System.Serializable]
public class GraphException : System.Exception
{
    public GraphException() {}

    public GraphException(string message) : base(message) { }

    protected GraphException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    public GraphException(string message, System.Exception inner) : base (message, inner) { }
}

[System.Serializable]
public class AzureActiveDirectoryException : System.Exception
{
    public AzureActiveDirectoryException() { }

    public AzureActiveDirectoryException(string message) : base(message) { }

    protected AzureActiveDirectoryException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    public AzureActiveDirectoryException(string message, System.Exception inner) : base(message, inner) { }
}

[System.Serializable]
public class RequestException : System.Exception
{
    public RequestException() { }

    public RequestException(string message) : base(message) { }

    protected RequestException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    public RequestException(string message, System.Exception inner) : base(message, inner) { }
}

[System.Serializable]
public class LicenseException : System.Exception
{
    public LicenseException() { }

    public LicenseException(string message) : base(message) { }

    protected LicenseException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    public LicenseException(string message, System.Exception inner) : base(message, inner) { }

}

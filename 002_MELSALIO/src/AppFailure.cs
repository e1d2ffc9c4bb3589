/*
 * A sealed exception type with an optional message and inner exception, which can also be rebuilt
 * from serialized data.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
public sealed class AppFailure : Exception {
    /// <summary>
    /// The serialization machinery calls this to restore the exception's state during
    /// deserialization.
    /// </summary>
    protected AppFailure ( SerializationInfo info, StreamingContext context ) : base(info, context)
    {
    }

    public AppFailure ( )
    {
    }

    public AppFailure ( string message ) : base(message)
    {
    }

    public AppFailure ( string message, Exception innerException ) : base(message, innerException)
    {
    }
}

// Stand-in for the exceptions of the Teamcenter SOA client (Teamcenter is not available here).
using System;

namespace Teamcenter.Schemas.Soa._2006_03.Exceptions
{
    /// <summary>
    /// An error reported by the Teamcenter server or the connection to it.
    /// </summary>
    public class SoaException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SoaException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public SoaException(string message)
            : this(message, "SoaException")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SoaException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="localpart">The kind of error.</param>
        public SoaException(string message, string localpart)
            : base(message)
        {
            this.Localpart = localpart;
        }

        /// <summary>Gets the kind of error; "ConnectionException" when the server can't be reached.</summary>
        public string Localpart { get; }
    }

    /// <summary>
    /// A wrong user name or password.
    /// </summary>
    public class InvalidCredentialsException : SoaException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidCredentialsException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public InvalidCredentialsException(string message)
            : base(message, "InvalidCredentialsException")
        {
        }
    }

    /// <summary>
    /// A call that needs a logged in user, made without one.
    /// </summary>
    public class InvalidUserException : SoaException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidUserException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public InvalidUserException(string message)
            : base(message, "InvalidUserException")
        {
        }
    }

    /// <summary>
    /// An internal error of the server.
    /// </summary>
    public class InternalServerException : SoaException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InternalServerException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public InternalServerException(string message)
            : base(message, "InternalServerException")
        {
        }
    }
}

namespace Teamcenter.Soa.Exceptions
{
    /// <summary>
    /// A service request canceled by the client.
    /// </summary>
    public class CanceledOperationException : Exception
    {
    }
}

namespace Teamcenter.FMS.FCCProxy.ClientCache
{
    /// <summary>
    /// An error of the file client cache.
    /// </summary>
    public class FCCException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FCCException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public FCCException(string message)
            : base(message)
        {
        }
    }
}

using System;

namespace Siemens.Automation.TcGateway.Basic
{
    /// <summary>
    /// An error of the adapter, identified by a message id.
    /// </summary>
    public class TcGatewayAdapterException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TcGatewayAdapterException"/> class.
        /// </summary>
        /// <param name="messageId">The message id.</param>
        public TcGatewayAdapterException(string messageId)
            : this(messageId, null, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TcGatewayAdapterException"/> class.
        /// </summary>
        /// <param name="messageId">The message id.</param>
        /// <param name="innerException">The cause.</param>
        public TcGatewayAdapterException(string messageId, Exception innerException)
            : this(messageId, null, null, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TcGatewayAdapterException"/> class.
        /// </summary>
        /// <param name="messageId">The message id.</param>
        /// <param name="arguments">The message's arguments.</param>
        public TcGatewayAdapterException(string messageId, string[] arguments)
            : this(messageId, null, arguments, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TcGatewayAdapterException"/> class.
        /// </summary>
        /// <param name="messageId">The message id.</param>
        /// <param name="helpId">The message id of the help.</param>
        /// <param name="arguments">The message's arguments.</param>
        public TcGatewayAdapterException(string messageId, string helpId, string[] arguments)
            : this(messageId, helpId, arguments, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TcGatewayAdapterException"/> class.
        /// </summary>
        private TcGatewayAdapterException(string messageId, string helpId, string[] arguments, Exception innerException)
            : base(messageId + (arguments == null ? string.Empty : " " + string.Concat(arguments)), innerException)
        {
            this.MessageId = messageId;
            this.HelpId = helpId;
            this.Arguments = arguments ?? new string[0];
        }

        /// <summary>Gets the message id.</summary>
        public string MessageId { get; }

        /// <summary>Gets the message id of the help, if any.</summary>
        public string HelpId { get; }

        /// <summary>Gets the message's arguments.</summary>
        public string[] Arguments { get; }
    }

    /// <summary>
    /// A warning of the adapter, identified by a message id.
    /// </summary>
    public class TcGatewayAdapterWarning : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TcGatewayAdapterWarning"/> class.
        /// </summary>
        /// <param name="messageId">The message id.</param>
        public TcGatewayAdapterWarning(string messageId)
            : this(messageId, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TcGatewayAdapterWarning"/> class.
        /// </summary>
        /// <param name="messageId">The message id.</param>
        /// <param name="innerException">The cause.</param>
        public TcGatewayAdapterWarning(string messageId, Exception innerException)
            : this(messageId, null, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TcGatewayAdapterWarning"/> class.
        /// </summary>
        /// <param name="messageId">The message id.</param>
        /// <param name="arguments">The message's arguments.</param>
        public TcGatewayAdapterWarning(string messageId, string[] arguments)
            : this(messageId, arguments, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TcGatewayAdapterWarning"/> class.
        /// </summary>
        private TcGatewayAdapterWarning(string messageId, string[] arguments, Exception innerException)
            : base(messageId + (arguments == null ? string.Empty : " " + string.Concat(arguments)), innerException)
        {
            this.MessageId = messageId;
            this.Arguments = arguments ?? new string[0];
        }

        /// <summary>Gets the message id.</summary>
        public string MessageId { get; }

        /// <summary>Gets the message's arguments.</summary>
        public string[] Arguments { get; }
    }

    /// <summary>
    /// The server's own message behind an adapter error.
    /// </summary>
    public class TcGatewayAdapterInnerException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TcGatewayAdapterInnerException"/> class.
        /// </summary>
        /// <param name="message">The server's message.</param>
        public TcGatewayAdapterInnerException(string message)
            : base(message)
        {
        }
    }
}

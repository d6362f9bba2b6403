// Stand-in for the connection classes of the Teamcenter SOA client (Teamcenter is not available here).
// A Connection binds to the in-process Site of its server address instead of a server.
using System.IO;
using System.Net;
using Teamcenter.Schemas.Soa._2006_03.Exceptions;
using Teamcenter.Services.Loose.Core._2006_03.FileManagement;
using Teamcenter.Soa.Client.Model;
using Teamcenter.Soa.Exceptions;

namespace Teamcenter.Soa
{
    /// <summary>
    /// Constants of the SOA client.
    /// </summary>
    public static class SoaConstants
    {
        /// <summary>The REST binding.</summary>
        public const string REST = "REST";

        /// <summary>The HTTP protocol.</summary>
        public const string HTTP = "HTTP";

        /// <summary>The standard user name and password credential.</summary>
        public const int CLIENT_CREDENTIAL_TYPE_STD = 0;
    }
}

namespace Teamcenter.Soa.Client
{
    /// <summary>
    /// Gives the credentials for a login.
    /// </summary>
    public interface CredentialManager
    {
        /// <summary>Gets the kind of credential.</summary>
        int CredentialType { get; }

        /// <summary>
        /// Gets the credentials after the server refused the user.
        /// </summary>
        /// <param name="invalidUser">The server's error.</param>
        /// <returns>User, password, group, role and discriminator.</returns>
        string[] GetCredentials(InvalidUserException invalidUser);

        /// <summary>
        /// Gets the credentials after the server refused them.
        /// </summary>
        /// <param name="invalidCredentials">The server's error.</param>
        /// <returns>User, password, group, role and discriminator.</returns>
        string[] GetCredentials(InvalidCredentialsException invalidCredentials);

        /// <summary>
        /// Sets the group and role of the next login.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <param name="role">The role.</param>
        void SetGroupRole(string group, string role);

        /// <summary>
        /// Sets the user and password of the next login.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <param name="password">The password.</param>
        /// <param name="discriminator">The discriminator.</param>
        void SetUserPassword(string user, string password, string discriminator);
    }

    /// <summary>
    /// Handles the errors that a service request raises outside its response.
    /// </summary>
    public interface ExceptionHandler
    {
        /// <summary>
        /// Handles an internal server error.
        /// </summary>
        /// <param name="internalServerException">The error.</param>
        void HandleException(InternalServerException internalServerException);

        /// <summary>
        /// Handles a canceled request.
        /// </summary>
        /// <param name="canceledOperationException">The error.</param>
        void HandleException(CanceledOperationException canceledOperationException);
    }

    /// <summary>
    /// A software version.
    /// </summary>
    public class Version
    {
        /// <summary>The major version number.</summary>
        public int major;
    }

    /// <summary>
    /// A connection to a Teamcenter server; here, to the Site of its address.
    /// </summary>
    public class Connection
    {
        /// <summary>The option of the read and write timeout.</summary>
        public const string OPT_READ_WRITE_TIMEOUT = "OPT_READ_WRITE_TIMEOUT";

        /// <summary>
        /// Initializes a new instance of the <see cref="Connection"/> class.
        /// </summary>
        /// <param name="serverAddress">The server address.</param>
        /// <param name="cookies">The cookies.</param>
        /// <param name="credentialManager">The credential manager.</param>
        /// <param name="binding">The binding.</param>
        /// <param name="protocol">The protocol.</param>
        /// <param name="useCompression">Whether to compress.</param>
        public Connection(string serverAddress, CookieCollection cookies, CredentialManager credentialManager, string binding, string protocol, bool useCompression)
        {
            this.ServerAddress = serverAddress;
            this.Site = Site.Get(serverAddress);
            this.ClientMetaModel = new ClientMetaModel(this.Site);
        }

        /// <summary>Gets the server address.</summary>
        public string ServerAddress { get; }

        /// <summary>Gets or sets the handler of errors outside responses.</summary>
        public ExceptionHandler ExceptionHandler { get; set; }

        /// <summary>Gets the metamodel.</summary>
        public ClientMetaModel ClientMetaModel { get; }

        /// <summary>Gets the client's version.</summary>
        public Version ClientVersion { get; } = new Version { major = 11 };

        /// <summary>Gets the server's version.</summary>
        public Version ServerVersion => new Version { major = this.Site.ServerMajorVersion };

        /// <summary>Gets the site behind the server address.</summary>
        internal Site Site { get; }

        /// <summary>Gets or sets the logged in user.</summary>
        internal ModelObject User { get; set; }

        /// <summary>Gets or sets the session's group member.</summary>
        internal ModelObject GroupMember { get; set; }

        /// <summary>
        /// Sets an option; the in-process site answers at once, so no option changes what it does.
        /// </summary>
        /// <param name="name">The option.</param>
        /// <param name="value">The value.</param>
        public void SetOption(string name, string value)
        {
        }

        /// <summary>
        /// Gets the logged in user.
        /// </summary>
        /// <returns>The user.</returns>
        /// <exception cref="InvalidUserException">No user is logged in.</exception>
        internal ModelObject RequireUser()
        {
            return this.User ?? throw new InvalidUserException("No user is logged in.");
        }
    }

    /// <summary>
    /// Puts files into and gets them from the server's volumes.
    /// </summary>
    public class FileManagementUtility
    {
        private readonly Connection m_Connection;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileManagementUtility"/> class.
        /// </summary>
        /// <param name="connection">The connection.</param>
        public FileManagementUtility(Connection connection)
        {
            this.m_Connection = connection;
        }

        /// <summary>
        /// Uploads files and attaches them to datasets.
        /// </summary>
        /// <param name="inputs">The datasets and files.</param>
        /// <returns>The service data.</returns>
        public ServiceData PutFiles(GetDatasetWriteTicketsInputData[] inputs)
        {
            return this.m_Connection.Site.PutFiles(this.m_Connection, inputs);
        }

        /// <summary>
        /// Downloads files into the client cache.
        /// </summary>
        /// <param name="files">The file objects.</param>
        /// <returns>The downloaded files.</returns>
        public GetFileResponse GetFiles(ModelObject[] files)
        {
            return new GetFileResponse(this.m_Connection.Site.GetFiles(this.m_Connection, files));
        }
    }

    /// <summary>
    /// The files that a download gave.
    /// </summary>
    public class GetFileResponse
    {
        private readonly FileInfo[] m_Files;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetFileResponse"/> class.
        /// </summary>
        /// <param name="files">The files.</param>
        internal GetFileResponse(FileInfo[] files)
        {
            this.m_Files = files;
        }

        /// <summary>
        /// Gets the downloaded files.
        /// </summary>
        /// <returns>The files.</returns>
        public FileInfo[] GetFiles()
        {
            return this.m_Files;
        }
    }
}

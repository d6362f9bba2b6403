/*
 * Wraps one Teamcenter connection and its session service. The constructor builds the connection
 * around the credentials object and installs the rethrowing exception handler. Login reads the
 * tokens from the credentials, logs in and checks the server encoding, and Logout ends the
 * session. IsConnected and the session service are the shared state, and Login needs the service,
 * which Logout sets to null.
 */
using System;
using System.Net;
using Siemens.Automation.TcGateway.Basic;
using Siemens.Automation.TcGateway.Basic.TcAdapter.TcAdapter;
using Teamcenter.Soa;
using Teamcenter.Services.Strong.Core;
using Teamcenter.Services.Strong.Core._2006_03.Session;
using Teamcenter.Services.Strong.Core._2007_01.Session;
using Teamcenter.Soa.Client;
using Teamcenter.Soa.Client.Model;
using Teamcenter.Schemas.Soa._2006_03.Exceptions;

namespace Siemens.Automation.TcGateway.TcAdapter
{
    class TcAdapterUserSession : ITcAdapterUserSession
    {
        private Connection m_TcConnection;
        private SessionService m_SessionService;
        private bool m_IsConnected;
        /// <summary>
        /// Stays false until a Login finds a UTF-8 server encoding, and Login never sets it back to
        /// false.
        /// </summary>
        private bool m_IsTcServerUTF8Enabled = false;

        public TcAdapterUserSession(string tcConnectionString, TcAdapterCredentials tcAdapterCredentials)
        {
            // Create a connection instance: parameter 1 is the Teamcenter server address
            //								 parameter 2 is the CookieCollection
            //								 parameter 3 is the credential that tell how to authenticate when the user logs onto Teamcenter.
            //								 parameter 4 is used by the default implementation in the SDK to format the request and the response
            //								 parameter 5 is the transport protocol
            m_TcConnection = new Connection(tcConnectionString, new CookieCollection(), tcAdapterCredentials, SoaConstants.REST, SoaConstants.HTTP, false);
            // Create a SessionService
            m_SessionService = SessionService.getService(m_TcConnection);
            // Handle runtime exceptions with our exception handler
            TcConnection.ExceptionHandler = new TcAdapterExceptionHandler();
        }

        public SessionService SessionService
        {
            get { return m_SessionService; }
        }

        public bool IsConnected
        {
            get { return m_IsConnected; }
        }

        public Connection TcConnection
        {
            get { return m_TcConnection; }
        }

        public ModelObject SessionGroupMember
        {
            // Queries the session service on every read, so it needs the service that Logout sets
            // to null.
            get { return m_SessionService.GetSessionGroupMember().GroupMember; }
        }

        public ClientMetaModel ClientModel
        {
            get { return m_TcConnection.ClientMetaModel; }
        }

        public bool IsTcServerUTF8Enabled
        {
            get => m_IsTcServerUTF8Enabled;
            set => m_IsTcServerUTF8Enabled = value;
        }

        public LoginResponse Login(TcAdapterCredentials tcAdapterCredentials)
        {
            try
            {
                // The tokens are the user name, the plain-text password, the group, the role, and
                // the discriminator with the current UTC time appended as MMddHHmmss.
                var userInformation = tcAdapterCredentials.GetTokens();

                this.m_TcConnection.SetOption(Connection.OPT_READ_WRITE_TIMEOUT, "150000");
                // The fifth argument is passed empty and the timestamped discriminator goes last.
                var response = m_SessionService.Login(userInformation[0], userInformation[1], userInformation[2], userInformation[3], string.Empty, userInformation[4]);
                m_IsConnected = true;
                var tcInfo = m_SessionService.GetTCSessionInfo();

                // With no session info the null-conditional gives null, and the comparison with
                // true turns that into false, so the encoding check is skipped.
                if (tcInfo?.ExtraInfo.ContainsKey("TcServerEncoding") == true)
                {
                    var serverEncodinginfo = tcInfo.ExtraInfo["TcServerEncoding"].ToString().ToLowerInvariant();
                    // The value is lowercased first, so both "UTF-8" and "utf-8" match as a
                    // substring.
                    if (serverEncodinginfo.Contains("utf-8"))
                    {
                        IsTcServerUTF8Enabled = true;
                    }
                }
                return response;
            }
            catch (SoaException ce)
            {
                // Only the SoaException message is kept, wrapped in an inner exception under the
                // string "ConnectionError".
                var ex = new TcGatewayAdapterInnerException(ce.Message);
                throw new TcGatewayAdapterException("ConnectionError", ex);
            }
        }

        public bool Logout()
        {
            // The catch clears the state itself, and the finally clears it on every other path, so
            // each path ends with no service and IsConnected false.
            var isErr = false;
            try
            {
                m_SessionService.Logout();
            }
            catch (SoaException)
            {
                m_SessionService = null;
                m_IsConnected = false;
                isErr = true;
            }
            finally
            {
                // For an exception other than SoaException, isErr is still false, so this branch
                // clears the state before that exception propagates.
                if (!isErr)
                {
                    m_SessionService = null;
                    m_IsConnected = false;
                }
            }

            // Returns true when the server logout succeeded and false when it threw SoaException.
            return !isErr;
        }

    }
}

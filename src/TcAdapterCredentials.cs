using System;
using System.Collections.Generic;
using System.Security;
using Siemens.Automation.TcGateway.Basic;
using Teamcenter.Soa;
using Teamcenter.Soa.Client;
using Teamcenter.Schemas.Soa._2006_03.Exceptions;

namespace Siemens.Automation.TcGateway.TcAdapter
{
	/// <summary>
	/// This is an implementation for the Teamcenter.Soa.Client.CredentialManager interface.
	/// </summary>
	class TcAdapterCredentials : CredentialManager
	{
		private string m_LoginUserName = string.Empty;

		private SecureString m_LoginUserPassword;
        private SecureStringConverter m_SecureStringConverter;
        private SecureStringConverter SecureStringConverter
        {
            // Created on first use and reused for every later conversion.
            get { return m_SecureStringConverter ?? (m_SecureStringConverter = new SecureStringConverter()); }
        }
		private string m_Group = string.Empty;
		private string m_Role = string.Empty;
		private string m_Discriminator = "TC4TIA";
		private string m_Server = string.Empty;
        private string m_Instance = string.Empty;
        public string[] GetTokens()
        {
            // Tokens go out in the order user, password, group, role, discriminator. The
            // discriminator gets a UTC "MMddHHmmss" suffix each call, e.g. "TC4TIA" at 14:25:30
            // UTC on 15 March gives "TC4TIA0315142530", so two calls can differ.
            return new string[] { m_LoginUserName,
									SecureStringConverter.ConvertToString(m_LoginUserPassword),
									m_Group,
									m_Role,
									m_Discriminator + DateTime.UtcNow.ToString("MMddHHmmss", System.Globalization.CultureInfo.InvariantCulture) };
        }

        public string Instance
        {
            get => m_Instance;
            set => m_Instance = value;
        }

        public string Server
        {
            get => m_Server;
            set => m_Server = value;
        }

        public void FillCredentialParameters(Dictionary<string, string> connectionParameters, SecureString password)
        {
            // A null dictionary leaves all stored values unchanged, including the previous
            // password.
            if (null == connectionParameters)
            {
                return;
            }

            // The password is replaced whenever the dictionary is non-null, even if it has no
            // entries. Keys must match exactly and case-sensitively. Unknown keys are ignored, and
            // absent keys keep their earlier values.
            m_LoginUserPassword = password;
            foreach (var credentialsItem in connectionParameters)
            {
                switch (credentialsItem.Key)
                {
                    case ("UserName"):
                        {
                            m_LoginUserName = credentialsItem.Value;
                            break;
                        }
                    case ("Group"):
                        {
                            m_Group = credentialsItem.Value;
                            break;
                        }
                    case ("Role"):
                        {
                            m_Role = credentialsItem.Value;
                            break;
                        }
                    case ("Server"):
                        {
                            this.Server = credentialsItem.Value;
                            break;
                        }
                    case ("Instance"):
                        {
                            this.Instance = credentialsItem.Value;
                            break;
                        }
                }
            }
           
        }

        #region Interface implementation

        /// <summary>
        /// This method retrieves the type of credential information required for authentication.
        /// </summary>
        /// @return The identifier for the type of credential as defined in SoaConstants.
        int CredentialManager.CredentialType
        {
            get
            {
                return SoaConstants.CLIENT_CREDENTIAL_TYPE_STD;
            }
        }


		/// <summary>
		/// This method retrieves the credential information required for authentication.
		/// This method is invoked when the server throws an InvalidUserException
		/// </summary>
        /// <param name="invalidUser">
        /// InvalidUserException object which triggered this call.
        /// </param>
        /// <returns>
        /// A non-null array of String objects containing the user login name,
        /// password, group, role or any other information that was previously
        /// specified.
        /// </returns>
		string[] CredentialManager.GetCredentials(InvalidUserException invalidUser)
		{
            return GetTokens();
        }


        /// <summary>
        /// This method retrieves the credential information required for authentication.
        /// This method is invoked when the server throws an InvalidCredentialsException
        /// </summary>
        /// <param name="invalidCredentials">
        /// InvalidCredentialsException object which triggered this call.
        /// </param>
        /// <returns>
        /// A non-null array of String objects containing the user login name,
        /// password, group, role or any other information that was previously
        /// specified.
        /// </returns>
        /// @throws InvalidCredentialsException
        string[] CredentialManager.GetCredentials(InvalidCredentialsException invalidCredentials)
        {
            // A non-null exception is rethrown, so the stored tokens are only returned when the
            // argument is null.
            if (null != invalidCredentials)
            {
                throw invalidCredentials;
            }
            return GetTokens();
        }

		/// <summary>
		/// Sets the group and role to be used on the next login.
		/// </summary>
		/// <param name="group">
		/// User's group.
		/// </param>
		/// <param name="role">
		/// User's role.
		/// </param>
		void CredentialManager.SetGroupRole(string group, string role)
		{
            // Overrides any group and role set by FillCredentialParameters. The last call wins.
            m_Group = group;
            m_Role = role;
	    }
		/// <summary>
		/// Sets the user, password and discriminator to be used on 
		/// the next login.
		/// </summary>
		/// <param name="user">
		/// User name.
		/// </param>
		/// <param name="password">
		/// User's password.
		/// </param>
		/// <param name="discriminator">
		/// Qualifier used by LDAP server to further separate the Teamcenter community users.
		/// </param>
		void CredentialManager.SetUserPassword(string user, string password, string discriminator)
		{
            m_LoginUserName = user;
            // Stored only as a SecureString. The discriminator replaces the "TC4TIA" default and
            // becomes the prefix in GetTokens. A null discriminator leaves just the timestamp,
            // since string concatenation treats null as empty.
            m_LoginUserPassword = SecureStringConverter.ConvertToSecureString(password);
            m_Discriminator = discriminator;

        }
		#endregion Interface implementation
	}
}

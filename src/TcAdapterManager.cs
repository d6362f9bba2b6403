/*
 * Connects a gateway to a Teamcenter server through the SOA client library and exposes item,
 * revision and dataset operations such as create, revise, check in and out, search, download and
 * delete. Login needs a prior key exchange: GetPublicKey creates an RSA pair, SetDecryptionKey
 * unwraps an AES key with it, and Connect decrypts the password with that key and logs in. Connect
 * then builds the service wrappers and the TcAdapterCoreLogic instance that the operations
 * delegate to. Most operations check the connection, resolve the gateway object through
 * GetModelObjects, and turn SoaException into TcGatewayAdapterException via ThrowAdapterException,
 * which drops the session state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security;
using System.Text;
using Teamcenter.Schemas.Soa._2006_03.Exceptions;
using Teamcenter.Services.Strong.Cad._2007_01.DataManagement;
using Teamcenter.Services.Strong.Cad._2009_10.FileManagement;
using Teamcenter.Services.Strong.Core._2007_01.DataManagement;
using Teamcenter.Services.Strong.Core._2008_06.DataManagement;
using Teamcenter.Services.Strong.Core;
using Teamcenter.Services.Strong.Core._2006_03.DataManagement;
using Teamcenter.Services.Strong.Core._2005_03.DataManagement;
using Teamcenter.Soa.Client.Model;
using Teamcenter.Soa.Client.Model.Strong;
using Siemens.Automation.ComponentContracts;
using Siemens.Automation.TcGateway.Basic;


namespace Siemens.Automation.TcGateway.TcAdapter
{
    using System.IO;
    using System.Reflection;

    using Siemens.Automation.Diagnostics.Client;

    /// <summary>
    /// Tc Adapter Manager.
    /// </summary>
    /// <remarks>
    /// Implementation of the Gateway adpater interfaced based on the Tc Soa Client Library.
    /// </remarks>
    [InternalUse]
    public partial class TcAdapterManager : MarshalByRefObject, IGatewayAdapter, IAdapterConnectionHandler, IServerDataProvider, IGatewayLockManager, IGatewayObjectManager, ICryptoService
    {
        #region Private variables

        /// <summary>
        /// The RSA key size in bits.
        /// </summary>
        private int m_KeySize = 2048;

        /// <summary>
        /// The m_ tc adapter credentials.
        /// </summary>
        private TcAdapterCredentials m_TcAdapterCredentials;

        /// <summary>
        /// The m_ tc adapter user session.
        /// </summary>
        private ITcAdapterUserSession m_TcAdapterUserSession;

        /// <summary>
        /// The m_ tc adapter core logic.
        /// </summary>
        private TcAdapterCoreLogic m_TcAdapterCoreLogic;

        /// <summary>
        /// The m_ login response.
        /// </summary>
        private Teamcenter.Services.Strong.Core._2006_03.Session.LoginResponse m_LoginResponse;
        #endregion

        /// <summary>
        /// Gets or sets the AES.
        /// </summary>
        /// <value>
        /// The AES.
        /// </value>
        private AesCryptoServiceProvider Aes { get; set; }

        /// <summary>
        /// Gets or sets the rsa.
        /// </summary>
        /// <value>
        /// The rsa.
        /// </value>
        private RSACryptoServiceProvider Rsa { get; set; }

        /// <summary>
        /// Gets User Session from Tc
        /// </summary>
        internal ITcAdapterUserSession TcUserSession
        {
            get
            {
                // The session is built lazily, only when none exists yet and Connect has stored
                // credentials. Once built, it is reused until ClearAllSessionVariables sets the
                // field back to null.
                if (m_TcAdapterUserSession == null && m_TcAdapterCredentials != null)
                {
                    // Joins server and instance with exactly one slash after trimming slashes,
                    // backslashes and spaces at the join. For example, Server "srv/ " and Instance
                    // "/inst\" give "srv/inst". Server is trimmed only at its end, Instance at
                    // both ends.
                    var tcUrl = m_TcAdapterCredentials.Server.TrimEnd('/', ' ', '\\') + "/" + m_TcAdapterCredentials.Instance.Trim('/', ' ', '\\');
                    // Constructing the session does not log in. Connect calls Login on it, and
                    // IsConnected reports the session's own state.
                    m_TcAdapterUserSession = new TcAdapterUserSession(tcUrl, m_TcAdapterCredentials);
                }

                // Returns null when neither a session nor credentials exist, for example before
                // the first Connect or after the session fields were cleared.
                return m_TcAdapterUserSession;
            }
        }

        /// <summary>
        ///  Gets File Management Utility
        /// </summary>
        internal IFileManagementUtility FileManagement { get; set; }


        /// <summary>
        /// File management to be used in the gateway chain (Used by File Access Manager to get the values of Access and Attach URL).
        /// </summary>
        public Dictionary<string, string> ConnectionCredentials { get; set; }

        /// <summary>
        /// Gets Data Managmnet Class Instance
        /// </summary>
        internal ITcDataManagement DataManagement { get; set; }
        
        /// <summary>
        /// Get Tc Project
        /// </summary>
        internal ITeamcenterProjectManager TeamcenterProjectManager { get; set; }

        /// <summary>
        /// Gets Query Management Class Instance
        /// </summary>
        internal ITcQueryManagement QueryManagement { get; set; }

        /// <summary>
        /// Gets Reservation Management Class Instance
        /// </summary>
        internal ITcReservationManagement ReservationManagement { get; set; }

        /// <summary>
        /// Gets IRM Management Class Instance
        /// </summary>
        internal ITcIRMManagement IRMManagement { get; set; }

        #region IGatewayAdapter implmentation

        /// <summary>
        /// Connects to Teamcenter.
        /// </summary>
        /// <param name="connectionParameters">The distionary which contains connection parameters as key name and corresponding value in values.</param>
        /// <param name="encryptedPassword">The encrypted password to be used for authentication.</param>
        /// <returns>
        /// True if connection is successful.
        /// </returns>
        public bool Connect(Dictionary<string, string> connectionParameters, byte[] encryptedPassword)
        {
            // A null parameter map ends the attempt before any server work. The key material from
            // the preceding key exchange is still discarded, so GetPublicKey and SetDecryptionKey
            // must be repeated before a retry.
            if (connectionParameters == null)
            {
                this.ClearEncryptionVariables();
                return false;
            }

            try
            {
                // Credentials are stored before the password is decrypted, so the TcUserSession
                // getter can build the session from them when Login is called.
                m_TcAdapterCredentials = new TcAdapterCredentials();
                // Needs the Aes object set by SetDecryptionKey. Without it Aes is null, and the
                // resulting exception takes the generic catch path below, which disconnects and
                // writes a crash report.
                var password = this.Decrypt(encryptedPassword);
                m_TcAdapterCredentials.FillCredentialParameters(connectionParameters, password);

                // The first read of TcUserSession here creates the session object from the
                // credentials just filled.
                m_LoginResponse = TcUserSession.Login(m_TcAdapterCredentials);

                // Only major version numbers are compared, so differing minor versions are
                // accepted. A mismatch is raised after the login already succeeded, so the catch
                // below finds IsConnected true and logs out again.
                if (TcUserSession.TcConnection.ClientVersion.major != TcUserSession.TcConnection.ServerVersion.major)
                {
                    // The direction of the mismatch picks one of two message ids. For example,
                    // client major 13 against server major 12 yields the "greater" error.
                    if (TcUserSession.TcConnection.ClientVersion.major > TcUserSession.TcConnection.ServerVersion.major)
                    {
                        throw new TcGatewayAdapterException("TcClientMajorVersionGreaterError");
                    }

                    throw new TcGatewayAdapterException("TcClientMajorVersionLesserError");
                }

                // Order matters here. The file utility and service wrappers need the connection
                // made by Login, SetConnectionCredentials reads group and role through
                // DataManagement, and the core logic receives the wrappers created just before it.
                InitialiseFileManagementUtility();
                InitialiseServiceClasses();
                SetConnectionCredentials(m_LoginResponse, connectionParameters);

                InitialiseTcCoreLogicClass();

                // Role warnings are raised only when the login reports exactly one partial error
                // carrying exactly one code. Any other combination of partial errors is not
                // examined here.
                if (m_LoginResponse.ServiceData.sizeOfPartialErrors() == 1 && m_LoginResponse.ServiceData.GetPartialError(0).Codes.Length == 1)
                {
                    int tcErrorcode = m_LoginResponse.ServiceData.GetPartialError(0).Codes.First();
                    if (tcErrorcode == (int)EnumTcConnectionWarnings.NOUSERGROUPS ||
                        tcErrorcode == (int)EnumTcConnectionWarnings.NOGROUPROLES)
                    {
                        // The server's first message text becomes the inner exception, so the
                        // caller can show it under the RoleWarning id.
                        var tcErrorMessage = m_LoginResponse.ServiceData.GetPartialError(0).Messages[0];
                        var realException = new TcGatewayAdapterInnerException(tcErrorMessage);
                        throw new TcGatewayAdapterWarning("RoleWarning", realException);
                    }
                }

                // If the first created object is missing, the null-conditional makes the whole
                // expression null, which also produces the volume warning.
                if (m_LoginResponse.ServiceData.GetCreatedObject(0)?.GetProperty("volume").ModelObjectValue == null)
                {
                    // Warnings are thrown after the core logic is initialised, so the session
                    // stays logged in and usable. Connect then does not return true; the caller
                    // receives the warning instead.
                    throw new TcGatewayAdapterWarning("TcVolumeNullWarning");
                }
            }
            catch (TcGatewayAdapterException)
            {
                // Adapter errors can arise before or after a successful login. Logout is attempted
                // only when the session reports connected; otherwise only local state is dropped.
                if (IsConnected)
                {
                    Disconnect();
                }
                else
                {
                    ClearAllSessionVariables();
                }

                throw;
            }
            catch (TcGatewayAdapterWarning)
            {
                // Warnings keep the session: no disconnect or cleanup happens for them.
                throw;
            }
            catch (Exception exception)
            {
                // An unexpected failure logs out through Disconnect, or just clears state when not
                // connected. It then writes the crash report and rethrows the original exception.
                Disconnect();
                DiagnosticServices.GenerateCrashReport(exception);
                throw;
            }
            finally
            {
                // Runs on every exit, including success. The RSA and AES objects are disposed, so
                // each Connect needs a fresh key exchange.
                this.ClearEncryptionVariables();
            }

            // Reached only when login, the version check and initialisation all succeeded without
            // a warning.
            return true;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is connected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is connected; otherwise, <c>false</c>.
        /// </value>
        public bool IsConnected
        {
            get
            {
                // Connected means a session object exists and the session itself reports an active
                // connection. Unlike TcUserSession, this property never creates a session.
                return m_TcAdapterUserSession != null && m_TcAdapterUserSession.IsConnected;
            }
        }

        /// <summary>
        ///  Disconnect from Teamcenter.
        /// </summary>
        /// <returns>
        /// True if Disconnect is success.
        /// </returns>
        public bool Disconnect()
        {
            bool isDisconnectSuccess;
            // Reading TcUserSession here can create a session object from stored credentials. The
            // IsConnected check still prevents a logout on a session that never logged in, and
            // that case counts as success.
            if (this.TcUserSession == null || this.TcUserSession.SessionService == null || !this.IsConnected)
            {
                isDisconnectSuccess = true;
            }
            else
            {
                // The result reflects the server logout. Local state is cleared below whatever its
                // outcome.
                isDisconnectSuccess = TcUserSession.Logout();
            }

            // Clearing runs on both paths, so after Disconnect IsConnected is false and
            // TcUserSession returns null until Connect stores new credentials. Key material is not
            // touched here.
            this.ClearAllSessionVariables();
            return isDisconnectSuccess;
        }

        /// <summary>
        /// Get List of value data for the selected adaptation attribute.
        /// </summary>
        /// <param name="teamcenterObjectType">The selected teamcenter ObjectType.</param>
        /// <param name="propertyName">The selected propertyName.</param>
        /// <returns>
        /// it returns the list of value data for the selected adaptation attribute.
        /// </returns>
        public ITcPropertyListOfValues FetchLovData(string teamcenterObjectType, string propertyName)
        {
            // Throws NoConnectionError before any server call when there is no active session.
            this.ValidationForConnection();

            ITcPropertyListOfValues lovData = null;

            try
            {
                lovData = m_TcAdapterCoreLogic.FetchLovData(TcUserSession.TcConnection, teamcenterObjectType, propertyName);
            }
            catch (SoaException exception)
            {
                // ThrowAdapterException always throws, after clearing the session fields without a
                // server logout. The caller must Connect again before the next operation.
                this.ThrowAdapterException(exception.Message, "LovDataError");
            }
            catch (Exception genericException)
            {
                // GenerateCrashReport rethrows adapter exceptions and warnings itself. For
                // anything else it writes a report and returns, and this rethrow then preserves
                // the original stack.
                this.GenerateCrashReport(genericException);
                throw;
            }

            // Null is returned only if FetchLovData itself returned null, since every catch path
            // throws.
            return lovData;
        }

        /// <summary>
        /// Gets the team center folder hierarchy.
        /// </summary>
        /// <param name="currentFolder">The current folder.</param>
        /// <returns>ITeamcenterFolder.</returns>
        public ITeamcenterFolder GetTeamCenterFolderHierarchy(ITeamcenterFolder currentFolder)
        {
            this.ValidationForConnection();

            ITeamcenterFolder teamcenterHomeFolder = null;

            try
            {
                // The folder hierarchy is resolved relative to the logged-in user object taken
                // from the login response.
                teamcenterHomeFolder = m_TcAdapterCoreLogic.GetTeamcenterFolderHierarchy(m_LoginResponse.User, currentFolder);
            }
            catch (SoaException exception)
            {
                this.ThrowAdapterException(exception.Message, "FolderHeirarchyError");
            }
            catch (Exception genericException)
            {
                this.GenerateCrashReport(genericException);
                throw;
            }

            return teamcenterHomeFolder;
        }

        /// <summary>
        /// Get proejct list of current loggedin user.
        /// </summary>
        /// <returns> Dictionary of projects.</returns>
        public Dictionary<string, string> GetProjects()
        {
            Dictionary<string, string> dictProject = null;
            
            this.ValidationForConnection();

            try
            {
                // Projects are looked up for the user object from the login response. Keys and
                // values are whatever the core logic maps them to.
                dictProject = m_TcAdapterCoreLogic.GetTeamCenterUserProjects(m_LoginResponse.User);
            }
            catch (SoaException exception)
            {
                this.ThrowAdapterException(exception.Message, "GetUserTeamcenterProject");
            }
            catch (Exception genericException)
            {
                 this.GenerateCrashReport(genericException);
                throw;
            }

            return dictProject;
        }

        /// <summary>
        /// Method to generate Initial Item and ItemRevision Id using Autogenrator service.
        /// </summary>
        /// <param name="tcType">Teamcenter type.</param>
        /// <returns>
        /// Ids of Item and ItemRevision.
        /// </returns>
        public Dictionary<string, string> GetItemIdAndRevisionId(string tcType)
        {
            Dictionary<string, string> idDictionary = null;

            this.ValidationForConnection();

            try
            {
                // Id generation needs only the type name; no item is created here.
                idDictionary = this.m_TcAdapterCoreLogic.GenerateInitialItemAndItemRevisionId(tcType);
            }
            catch (SoaException exception)
            {
                this.ThrowAdapterException(exception.Message, "GenerateIdError");
            }
            catch (Exception genericException)
            {
                this.GenerateCrashReport(genericException);
                throw;
            }

            return idDictionary;
        }

        /// <summary>
        /// Checkout selected object.
        /// </summary>
        /// <param name="selectedObjectToBeCheckedOut">Object to be Checked out.</param>
        /// <returns>
        /// Checkout Success or not.
        /// </returns>
        public ITcGatewayObject CheckOut(ITcGatewayObject selectedObjectToBeCheckedOut)
        {
            // Null input returns null without checking the connection.
            if (selectedObjectToBeCheckedOut == null)
            {
                return null;
            }

            this.ValidationForConnection();

            try
            {
                // GetModelObjects returns item, revision and dataset in that order, with null for
                // parts whose id is empty. This checkout targets only the dataset entry.
                ModelObject[] foundModelObjects = GetModelObjects(selectedObjectToBeCheckedOut, "CheckInCheckOutError");
                m_TcAdapterCoreLogic.CheckOut(new[] { foundModelObjects[(int)CheckOutOrCheckIn.DatasetTypeObject] });
            }
            catch (SoaException exception)
            {
                this.ThrowAdapterException(exception.Message, "CheckInCheckOutError");
            }
            catch (Exception genericException)
            {
                this.GenerateCrashReport(genericException);
                throw;
            }

            // The input object itself is returned unchanged as the success result.
            return selectedObjectToBeCheckedOut;
        }

        /// <summary>
        /// Checkout selected object Item or Revision.
        /// </summary>
        /// <param name="selectedObjectToBeCheckedOut">Object to be Checked out.</param>
        /// <param name="checkoutObjectType">Object type to be checked ou.</param>
        /// <returns>
        /// Checkout Success or not.
        /// </returns>
        public bool CheckOutItemOrRevision(ITcGatewayObject selectedObjectToBeCheckedOut, int checkoutObjectType)
        {
            if (selectedObjectToBeCheckedOut == null)
            {
                return false;
            }

            this.ValidationForConnection();

            try
            {
                // checkoutObjectType indexes the three-element array from GetModelObjects. Values
                // outside 0 to 2 raise IndexOutOfRangeException, which follows the crash report
                // path and is rethrown.
                ModelObject[] foundModelObjects = GetModelObjects(selectedObjectToBeCheckedOut, "CheckInCheckOutError");
                m_TcAdapterCoreLogic.CheckOut(new[] { foundModelObjects[checkoutObjectType] });
                // Success returns inside the try. The false after the catch blocks is not reached,
                // because each catch throws.
                return true;
            }
            catch (SoaException exception)
            {
                this.ThrowAdapterException(exception.Message, "CheckInCheckOutError");
            }
            catch (Exception genericException)
            {
                this.GenerateCrashReport(genericException);
                throw;
            }

            return false;
        }

        /// <summary>
        /// Check in a selected object.
        /// </summary>
        /// <param name="selectedObjectToBeCheckedIn">Object to be Checked in.</param>
        /// <returns>
        /// Check-In success or not.
        /// </returns>
        public ITcGatewayObject CheckIn(ITcGatewayObject selectedObjectToBeCheckedIn)
        {
            if (selectedObjectToBeCheckedIn == null)
            {
                return null;
            }

            this.ValidationForConnection();

            try
            {
                ModelObject[] foundModelObjects = GetModelObjects(selectedObjectToBeCheckedIn, "CheckInCheckOutError");
                // Only the dataset entry is checked in, mirroring CheckOut.
                m_TcAdapterCoreLogic.CheckIn(new[] { foundModelObjects[(int)CheckOutOrCheckIn.DatasetTypeObject] });
            }
            catch (SoaException exception)
            {
                this.ThrowAdapterException(exception.Message, "CheckInCheckOutError");
            }
            catch (Exception genericException)
            {
                this.GenerateCrashReport(genericException);
                throw;
            }

            return selectedObjectToBeCheckedIn;
        }

        /// <summary>
        /// Check in a selected object Item or Revision.
        /// </summary>
        /// <param name="selectedObjectToBeCheckedIn">Object to be Checked in.</param>
        /// <param name="checkinObjectType">Object type to be checked in.</param>
        /// <returns>
        /// Check-In success or not.
        /// </returns>
        public ITcGatewayObject CheckInItemOrRevision(ITcGatewayObject selectedObjectToBeCheckedIn, int checkinObjectType)
        {
            if (selectedObjectToBeCheckedIn == null)
            {
                return null;
            }

            this.ValidationForConnection();

            try
            {
                ModelObject[] foundModelObjects = GetModelObjects(selectedObjectToBeCheckedIn, "CheckInCheckOutError");
                // Uses the same indexing rule as CheckOutItemOrRevision: the caller picks item,
                // revision or dataset by position.
                m_TcAdapterCoreLogic.CheckIn(new[] { foundModelObjects[checkinObjectType] });
            }
            catch (SoaException exception)
            {
                this.ThrowAdapterException(exception.Message, "CheckInCheckOutError");
            }
            catch (Exception genericException)
            {
                this.GenerateCrashReport(genericException);
                throw;
            }

            return selectedObjectToBeCheckedIn;
        }

        /// <summary>
        /// Creates the Tc item.
        /// </summary>
        /// <param name="tcGatewayObject">The tc gateway object to be saved.</param>
        /// <returns>True if save is successful.</returns>
        public IVersionInformation CreateItem(ITcGatewayObject tcGatewayObject)
        {
            if (tcGatewayObject == null)
            {
                return null;
            }

            this.ValidationForConnection();

            IVersionInformation versionInformation = null;

            try
            {
                // The parent folder is resolved first, so the new item is created under it. Both
                // calls use the user object from the login response.
                ModelObject parentFolderModelObject = m_TcAdapterCoreLogic.GetParentFolderModelObject(tcGatewayObject, m_LoginResponse.User);

                ModelObject[] modelObjects = m_TcAdapterCoreLogic.CreateItem(tcGatewayObject, parentFolderModelObject);
                // The cache object is shared with the core logic and replaced for each creation.
                // It holds the new item and revision while the later core-logic calls run.
                this.m_TcAdapterCoreLogic.m_CachedObjects = new TcAdapterCoreLogic.CachedObjects();
                this.m_TcAdapterCoreLogic.m_CachedObjects.Item = modelObjects[TcAdapterConstants.ItemIndex];
                this.m_TcAdapterCoreLogic.m_CachedObjects.Revision = modelObjects[TcAdapterConstants.ItemRevisionIndex];

                // Custom mapped attributes are written before the dataset is created. Null means
                // no extra attribute values are given, and the final true is passed unchanged to
                // the core logic.
                this.m_TcAdapterCoreLogic.SetCustomMappingProperties(tcGatewayObject, modelObjects, null, true);

                // The last argument is null because no existing dataset is given, unlike
                // CreateVersion, which passes the dataset it found.
                string versionId = this.m_TcAdapterCoreLogic.CreateDatasetAndUploadFile(modelObjects[TcAdapterConstants.ItemIndex], modelObjects[TcAdapterConstants.ItemRevisionIndex], tcGatewayObject, "CreateItemError", null);

                // Project association is skipped when the project list is null or empty.
                if (tcGatewayObject.Project != null && tcGatewayObject.Project.Count > 0)
                {
                    this.m_TcAdapterCoreLogic.AssociateItemToTeamcenterProjects(modelObjects[TcAdapterConstants.ItemIndex], tcGatewayObject.Project);
                }

                versionInformation = new VersionInformation();
                versionInformation.DatasetVersionId = versionId;
                // Item and revision ids are copied from the input, not read back from the server.
                versionInformation.ItemId = tcGatewayObject.ItemId;
                versionInformation.UniqueRevisionId = tcGatewayObject.RevisionId;

                // The shared cache is reset only on this success path. After an exception it still
                // holds the objects set above.
                this.m_TcAdapterCoreLogic.m_CachedObjects = null;
            }
            catch (SoaException exception)
            {
                this.ThrowAdapterException(exception.Message, "CreateItemError");
            }
            catch (Exception genericException)
            {
                this.GenerateCrashReport(genericException);
                throw;
            }

            return versionInformation;
        }

        /// <summary>
        /// Save new data version.
        /// </summary>
        /// <param name="versionObject">The version object to be saved.</param>
        /// <returns>Success status.</returns>
        /// <exception cref="TcGatewayAdapterException">In case action fails.</exception>
        public IVersionInformation CreateVersion(ITcGatewayObject versionObject)
        {
            if (versionObject == null)
            {
                return null;
            }

            this.ValidationForConnection();

            IVersionInformation versionInformation = null;

            try
            {
                // Item, revision and existing dataset must all resolve; otherwise GetModelObjects
                // throws a not-present error.
                ModelObject[] modelObjects = GetModelObjects(versionObject, "CreateVersionError");
                // A fresh, empty cache is installed before the upload, so the core logic does not
                // see objects from an earlier operation.
                m_TcAdapterCoreLogic.m_CachedObjects = new TcAdapterCoreLogic.CachedObjects();

                // The dataset found by GetModelObjects is passed as the last argument, where
                // CreateItem passes null.
                var versionId = m_TcAdapterCoreLogic.CreateDatasetAndUploadFile(modelObjects[TcAdapterConstants.ItemIndex], modelObjects[TcAdapterConstants.ItemRevisionIndex], versionObject, "CreateVersionError", modelObjects[TcAdapterConstants.DatasetIndex]);
                versionInformation = new VersionInformation();
                versionInformation.DatasetVersionId = versionId;
                versionInformation.ItemId = versionObject.ItemId;
        
                versionInformation.UniqueRevisionId = versionObject.RevisionId;
                m_TcAdapterCoreLogic.m_CachedObjects = null;
            }
            catch (SoaException exception)
            {
                this.ThrowAdapterException(exception.Message, "CreateVersionError");
            }
            catch (Exception genericException)
            {
                this.GenerateCrashReport(genericException);
                throw;
            }

            return versionInformation;
        }

        /// <summary>
        /// Create New Item Revision.
        /// </summary>
        /// <param name="revisionObject">The revision object to be saved.</param>
        /// <returns>Success status.</returns>
        /// <exception cref="TcGatewayAdapterException">In case action fails.</exception>
        public IVersionInformation Revise(ITcGatewayObject revisionObject)
        {
            if (revisionObject == null)
            {
                return null;
            }

            this.ValidationForConnection();

            IVersionInformation versionInformation = null;

            try
            {
                // Refuses a target revision id that already exists, before any model lookup. For
                // example, item "I1" with revision "B" fails when "I1/B" is already on the server.
                if (CheckIfRevisionExists(revisionObject.ItemId, revisionObject.RevisionId))
                {
                    // The string array supplies the pieces of the user message, alternating labels
                    // and ids.
                    throw new TcGatewayAdapterException("TcItemRevisionPresentError", new[] { "Item ID: ",  revisionObject.ItemId, " Revision: ", revisionObject.RevisionId });
                }

                // The revision-workflow flag makes GetModelObjects look up PreviousRevisionId
                // instead of RevisionId. modelObjects therefore holds the source revision the new
                // one is derived from.
                ModelObject[] modelObjects = GetModelObjects(revisionObject, "CreateRevisionError", true);
                
                versionInformation = new VersionInformation();
                // Revise returns the newly created revision. That revision, not the source, is
                // cached and receives the attributes and the file.
                var revisedItemRevision = this.m_TcAdapterCoreLogic.Revise(modelObjects[TcAdapterConstants.ItemIndex], modelObjects[TcAdapterConstants.ItemRevisionIndex], revisionObject);
                this.m_TcAdapterCoreLogic.m_CachedObjects = new TcAdapterCoreLogic.CachedObjects();
                this.m_TcAdapterCoreLogic.m_CachedObjects.Revision = revisedItemRevision;

                var customAttributeValuesToBeSet = new Hashtable();
               
                // The revision comment is stored in the t4tia_description attribute as a
                // single-element string vector, alongside the mapped attributes.
                customAttributeValuesToBeSet.Add("t4tia_description", new VecStruct { StringVec = new string[] { revisionObject.Comment } });

                // The attributes go onto the item and the new revision. False here, versus true in
                // CreateItem, is passed unchanged to the core logic.
                this.m_TcAdapterCoreLogic.SetCustomMappingProperties(revisionObject, new[] { modelObjects[TcAdapterConstants.ItemIndex], revisedItemRevision }, customAttributeValuesToBeSet, false);

                // The file is uploaded to the new revision, and the returned dataset version id is
                // reported to the caller.
                var versionId = this.m_TcAdapterCoreLogic.UploadFileToRevision(modelObjects[TcAdapterConstants.ItemIndex], revisedItemRevision, revisionObject);

                versionInformation.DatasetVersionId = versionId;
                versionInformation.UniqueRevisionId = revisionObject.RevisionId;
                this.m_TcAdapterCoreLogic.m_CachedObjects = null;
            }
            catch (SoaException exception)
            {
                this.ThrowAdapterException(exception.Message, "CreateRevisionError");
            }
            catch (Exception genericException)
            {
                this.GenerateCrashReport(genericException);
                throw;
            }

            return versionInformation;
        }

        /// <summary>
        /// Gets the next revision identifier.
        /// </summary>
        /// <param name="tcGatewayObject">The tc gateway object.</param>
        /// <returns>Next revision id.</returns>
        public IVersionInformation GetNextRevisionId(ITcGatewayObject tcGatewayObject)
        {
            if (tcGatewayObject == null)
            {
                return null;
            }

            this.ValidationForConnection();

            IVersionInformation versionInformation = null;

            try
            {
                ModelObject[] modelObjects = GetModelObjects(tcGatewayObject, "GenerateIdError");
                versionInformation = new VersionInformation();
                // Only the item entry is needed; the next revision id is generated from the item
                // and the gateway object.
                versionInformation.UniqueRevisionId = m_TcAdapterCoreLogic.GenerateNextRevisionId(modelObjects[TcAdapterConstants.ItemIndex], tcGatewayObject);
            }
            catch (SoaException exception)
            {
                ThrowAdapterException(exception.Message, "GenerateIdError");
            }
            catch (Exception genericException)
            {
                GenerateCrashReport(genericException);
                throw;
            }

            return versionInformation;
        }

        /// <summary>
        /// Gets the latest version number.
        /// </summary>
        /// <param name="tcGatewayObject">The tc gateway object.</param>
        /// <returns>Latest version Id.</returns>
        public IVersionInformation GetLatestVersionNumber(ITcGatewayObject tcGatewayObject)
        {
            if (tcGatewayObject == null)
            {
                return null;
            }

            this.ValidationForConnection();

            IVersionInformation versionInformation = null;
            try
            {
                ModelObject[] myModelObjects = GetModelObjects(tcGatewayObject, "GetLatestDatasetVersionInfoError");
                versionInformation = new VersionInformation();
                // The version number is read from the dataset of the resolved revision.
                versionInformation.DatasetVersionId = this.m_TcAdapterCoreLogic.GetLatestDatasetVersionNumber(myModelObjects[(int)CheckOutOrCheckIn.DatasetTypeObject]);
            }
            catch (SoaException exception)
            {
                this.ThrowAdapterException(exception.Message, "GetLatestDatasetVersionInfoError");
            }
            catch (Exception genericException)
            {
                this.GenerateCrashReport(genericException);
                throw;
            }

            return versionInformation;
        }

        /// <summary>
        /// Get the Total dataset version count for the Revision object.
        /// </summary>
        /// <param name="tcGatewayObject">Revision object for which dataset version count needs to be known.</param>
        /// <returns>Count of dataset versions.</returns>
        public int GetTotalDatasetVersionCount(ITcGatewayObject tcGatewayObject)
        {
            // Exceptions from the lookup reach the caller unchanged. No connection check or crash
            // report runs in this method.
            ModelObject[] myModelObjects = GetModelObjects(tcGatewayObject, "CreateRevisionError");
            return this.m_TcAdapterCoreLogic.GetTotalDatasetVersionCount(myModelObjects[(int)CheckOutOrCheckIn.DatasetTypeObject]);
        }

        /// <summary>
        /// Deletes the latest dataset version.
        /// </summary>
        /// <param name="tcGatewayObject">The tc gateway object.</param>
        /// <returns>Latest dataset revision number after rollback.</returns>
        public string DeleteLatestDatasetVersion(ITcGatewayObject tcGatewayObject)
        {
            if (tcGatewayObject == null)
            {
                return null;
            }

            var latestRevisionNumber = string.Empty;

            this.ValidationForConnection();

            try
            {
                ModelObject[] myModelObjects = GetModelObjects(tcGatewayObject, "CreateVersionError");
                TcAdapterCoreLogic.CachedObjects myCachedObjects = new TcAdapterCoreLogic.CachedObjects();
                // revisions_prop is refreshed before it is read, because the array length decides
                // which version is the latest.
                DataManagement.RefreshObjectProperty(new[] { myModelObjects[(int)CheckOutOrCheckIn.DatasetTypeObject] }, new[] { "revisions_prop" });
                // This is the number of dataset versions, and the last element is taken as the
                // latest. For example, three versions give index 2 below.
                int latestDatasetRevision = myModelObjects[(int)CheckOutOrCheckIn.DatasetTypeObject].GetProperty("revisions_prop").ModelObjectArrayValue.Length;
                myCachedObjects.Dataset[TcAdapterConstants.DatasetParentObject] = myModelObjects[(int)CheckOutOrCheckIn.DatasetTypeObject];
                myCachedObjects.Dataset[TcAdapterConstants.DatasetVersionObject] = myModelObjects[(int)CheckOutOrCheckIn.DatasetTypeObject].GetProperty("revisions_prop").ModelObjectArrayValue[latestDatasetRevision - 1];

                // RollBack receives the dataset and its latest version through the two cache
                // entries set above.
                this.m_TcAdapterCoreLogic.RollBack(myCachedObjects);

                // revision_number is reloaded after the rollback, so the returned value reflects
                // the state after deletion, as a decimal string such as "2".
                DataManagement.RefreshObjectProperty(new[] { myModelObjects[(int)CheckOutOrCheckIn.DatasetTypeObject] }, new[] { "revision_number" });
                latestRevisionNumber = System.Convert.ToString(myModelObjects[(int)CheckOutOrCheckIn.DatasetTypeObject].GetProperty("revision_number").IntValue);
            }
            catch (SoaException exception)
            {
                this.ThrowAdapterException(exception.Message, "CheckInCheckOutError");
            }
            catch (Exception genericException)
            {
                this.GenerateCrashReport(genericException);
                throw;
            }

            return latestRevisionNumber;
        }

        /// <summary>
        /// Get the related teamcenter projects list based on input.
        /// </summary>
        /// <param name="tcGatewayObject">Teamcenter item or revision element.</param>
        /// <returns>The list of project.</returns>
        public string[] GetRelatedTcProjects(ITcGatewayObject tcGatewayObject)
        {
            ModelObject[] myModelObjects = GetModelObjects(tcGatewayObject, "GetRevisionsError");
            // Both project properties are loaded, but only projects_list is read. It is split on
            // commas with empty pieces dropped, so "P1,,P2" gives ["P1","P2"], while spaces around
            // names are kept.
            DataManagement.RefreshObjectProperty(new[] { myModelObjects[(int)CheckOutOrCheckIn.DatasetTypeObject] }, new[] { "projects_list", "project_ids" });
            return myModelObjects[(int)CheckOutOrCheckIn.DatasetTypeObject].GetProperty("projects_list").StringValue.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Gets the search result.
        /// </summary>
        /// <param name="searchParams">The search parameters.</param>
        /// <returns>Search results.</returns>
        public List<ITcGatewayObject> GetSearchResult(ITcGatewaySearchParams searchParams)
        {
            this.ValidationForConnection();

            var searchResults = new List<ITcGatewayObject>();
            var queryPropertyValues = new List<string>();
            var queryPropertyNames = new List<string>();
            // Runs before the try block, so a null searchParams raises NullReferenceException
            // straight to the caller without a crash report. The true flag adds the type filter.
            this.PopulateQueryProperties(searchParams, queryPropertyNames, queryPropertyValues, true);

            try
            {
                // Names and values go to the named saved query as parallel arrays, so their
                // positions must match.
                ModelObject[] modelObjects = this.m_TcAdapterCoreLogic.ExecuteQueryAndGetObjects(queryPropertyNames.ToArray(), queryPropertyValues.ToArray(), "__T4Tia_ItemWithRevision", "GetSearchResultError");
                DataManagement.RefreshObjects(modelObjects);

                // Loads the three properties read in the loop below, and the returned service data
                // is checked for errors before any of them is read.
                ServiceData serviceData = DataManagement.RefreshObjectProperty(modelObjects, new[] { "item_id", "object_type", "t4tia_object_name" });
                this.m_TcAdapterCoreLogic.CheckForServiceError(serviceData, "GetSearchResultError", false);

                //Populate All the item objects with their properties
                foreach (ModelObject modelObject in modelObjects)
                {
                    ITcGatewayObject item = new TcGatewayObject();
                    item.ItemId = modelObject.GetProperty("item_id").StringValue;
                    item.Name = modelObject.GetProperty("t4tia_object_name").StringValue;

                    // Classification follows the type hierarchy: any type deriving from
                    // T4TiaLibrary is a library object, and every other type is a project object.
                    if (this.m_TcAdapterUserSession.ClientModel.GetType(modelObject.GetProperty("object_type").StringValue, this.m_TcAdapterUserSession.TcConnection).IsInstanceOf("T4TiaLibrary"))
                    {
                        item.Type = VersionedObjectType.LibraryObject;
                    }
                    else
                    {
                        item.Type = VersionedObjectType.ProjectObject;
                    }

                    // TeamcenterType keeps the exact server type name, while Type holds only the
                    // two-way classification.
                    item.TeamcenterType = modelObject.GetProperty("object_type").StringValue;
                    searchResults.Add(item);
                }
            }
            catch (SoaException exception)
            {
                this.ThrowAdapterException(exception.Message, "GetSearchResultError");
            }
            catch (Exception genericException)
            {
                this.GenerateCrashReport(genericException);
                throw;
            }

            return searchResults;
        }

        /// <summary>
        /// Get List of search result details.
        /// </summary>
        /// <param name="itemTcGatewayObject">The item object for for search result.</param>
        /// <param name="revisionSearchParam">The revision search parameter.</param>
        /// <returns>Search result of the particular objects of item or revision.</returns>
        public List<ITcGatewaySearchObject> GetSearchResultDetails(ITcGatewayObject itemTcGatewayObject, string revisionSearchParam)
        {
            if (itemTcGatewayObject == null)
            {
                // Unlike most methods here, a null item is an argument error rather than a null
                // result.
                throw new ArgumentNullException("itemTcGatewayObject");
            }

            this.ValidationForConnection();

            List<ITcGatewaySearchObject> searchResults = new List<ITcGatewaySearchObject>();

            try
            {
                // The query always filters by item id. The revision criterion is added only when a
                // value is given, so an empty value lists every revision of the item.
                var queryPropertyValues = new List<string> { itemTcGatewayObject.ItemId };
                var queryPropertyNames = new List<string> { "Item ID" };

                if (!string.IsNullOrEmpty(revisionSearchParam))
                {
                    queryPropertyNames.AddRange(new[] { "Revision" });
                    queryPropertyValues.AddRange(new[] { revisionSearchParam });
                }

                // Results are used in the order returned; the status loop below pairs them with
                // dataset entries by position.
                ModelObject[] modelObjects = this.m_TcAdapterCoreLogic.ExecuteQueryAndGetObjects(queryPropertyNames.ToArray(), queryPropertyValues.ToArray(), "__T4Tia_RevisionsOrderbyCreatedDateTime", "GetSearchResultError");

                ServiceData serviceData = DataManagement.RefreshObjects(modelObjects);
                m_TcAdapterCoreLogic.CheckForServiceError(serviceData, "GetSearchResultError", false);

                // A NullReferenceException while loading these properties is swallowed, and the
                // method continues with whatever was loaded.
                try
                {
                    // Loading dataset properties in rev object.
                    DataManagement.RefreshObjectProperty(modelObjects, new[] { "IMAN_specification", "item_id", "current_revision_id", "current_revision_id", "release_statuses", "checked_out_user" });
                }
                catch (NullReferenceException)
                {
                }

                // Keeping only the revisions of the requested item.
                modelObjects = modelObjects.Where(x => ((ItemRevision)x).Item_id.Equals(itemTcGatewayObject.ItemId)).ToArray();
                

                // SearchResult dataset related Properties
                Dictionary<string, ModelObject> dataSetModelObjects = this.GetDatasetModelObjects(modelObjects, itemTcGatewayObject);

                // Loading dataset properties in rev object 
                var datasetRevisionObjects = new List<ModelObject>();
                // Only revisions with a resolved dataset contribute objects to refresh; null
                // entries from failed lookups are skipped.
                foreach (var each in dataSetModelObjects)
                {
                    if (each.Value != null)
                    {
                        datasetRevisionObjects.Add(each.Value);
                    }
                }

                // Dataset objects are refreshed and checked for service errors before their
                // release status and checkout user are loaded.
                serviceData = DataManagement.RefreshObjects(datasetRevisionObjects.ToArray());
                this.m_TcAdapterCoreLogic.CheckForServiceError(serviceData, "GetSearchResultError", false);

                // Fetching Release status/ Checked out user info.
                DataManagement.RefreshObjectProperty(datasetRevisionObjects.ToArray(), new[] { "release_statuses", "checked_out_user" });

                // Fetching Release Status model Objects.

                var releaseStatusModelObjects = new List<ModelObject>();
                // Release status objects of both revisions and datasets go into one list, so all
                // their names load in a single call. GetTeamcenterStatus later compares these
                // names.
                AddReleaseStatusModelObjects(modelObjects, releaseStatusModelObjects);
                AddReleaseStatusModelObjects(datasetRevisionObjects.ToArray(), releaseStatusModelObjects);

                DataManagement.RefreshObjectProperty(releaseStatusModelObjects.ToArray(), new[] { "name" });

                // i pairs each dictionary entry with modelObjects[i]. The loop therefore relies on
                // the dictionary enumerating entries in the order GetDatasetModelObjects added
                // them, which is the order of modelObjects.
                int i = 0;
                foreach (var each in dataSetModelObjects)
                {
                    // Each result copies name and types from the requested item; only the revision
                    // id differs, taken from the dictionary key.
                    ITcGatewayObject myITcGatewayObject = new TcGatewayObject();
                    myITcGatewayObject.ItemId = itemTcGatewayObject.ItemId;
                    myITcGatewayObject.Name = itemTcGatewayObject.Name;
                    myITcGatewayObject.Type = itemTcGatewayObject.Type;
                    myITcGatewayObject.RevisionId = each.Key;
                    myITcGatewayObject.TeamcenterType = itemTcGatewayObject.TeamcenterType;

                    ITcGatewaySearchObject myITcGatewaySearchObject = new TcGatewaySearchObject();
                    myITcGatewaySearchObject.TcGatewayObject = myITcGatewayObject;

                    ModelObject datasetItemRevisionModelObject = each.Value;

                    // A revision without a resolvable dataset leaves DatasetStatus at its default.
                    if (null != datasetItemRevisionModelObject)
                    {
                        myITcGatewaySearchObject.DatasetStatus = this.GetTeamcenterStatus(datasetItemRevisionModelObject);
                    }

                    // Revision status is computed for every entry, whether or not a dataset
                    // exists.
                    myITcGatewaySearchObject.ItemRevisionStatus = this.GetTeamcenterStatus(modelObjects[i]);

                    searchResults.Add(myITcGatewaySearchObject);

                    i++;
                }
            }
            catch (SoaException exception)
            {
                this.ThrowAdapterException(exception.Message, "GetRevisionsError");
            }
            catch (Exception genericException)
            {
                this.GenerateCrashReport(genericException);
                throw;
            }

            return searchResults;
        }

        /// <summary>
        /// Gets the item object properties.
        /// </summary>
        /// <param name="itemTcGatewayObject">The item object for which item properties needed.</param>
        /// <returns>it returns the item object properties.</returns>
        public ITcGatewayObjectProperties GetItemObjectProperties(ITcGatewayObject itemTcGatewayObject)
        {
            if (itemTcGatewayObject == null)
            {
                throw new ArgumentNullException("itemTcGatewayObject");
            }

            this.ValidationForConnection();

            // This default is replaced inside the try on success. All error paths throw, so it is
            // never returned unfilled.
            ITcGatewayObjectProperties objectProperty = new TcGatewayObjectProperties();

            List<string> searchValues = new List<string>();
            List<string> searchCriteria = new List<string>();
            var searchParams = new TcGatewaySearchParams();
            searchParams.ItemId = itemTcGatewayObject.ItemId;
            searchParams.Type = itemTcGatewayObject.Type;
            // Only ItemId of these search params is read by PopulateQueryProperties, so the item
            // id becomes the single criterion, under the name ID. The Type set above and the false
            // flag add nothing.
            PopulateQueryProperties(searchParams, searchCriteria, searchValues, false);

            try
            {
                ModelObject[] searchedModelObjects = this.m_TcAdapterCoreLogic.ExecuteQueryAndGetObjects(searchCriteria.ToArray(), searchValues.ToArray(), "__T4Tia_ItemWithRevision", "GetSearchResultError");

                // An empty result becomes a not-present error naming the item id.
                if (searchedModelObjects.Length == 0)
                {
                    throw new TcGatewayAdapterException("TcItemNotPresentError", new[] { "Item ID: ", itemTcGatewayObject.ItemId });
                }
                
                // These properties are loaded before GetPropertiesForModelObject, which reads
                // release status, owner, modification date and type from them.
                ServiceData serviceData = DataManagement.RefreshObjectProperty(searchedModelObjects, new[] { "release_statuses", "owning_user", "last_mod_date", "object_type", "t4tia_description" });

                this.m_TcAdapterCoreLogic.CheckForServiceError(serviceData, "GetSearchResultError", false);

                // Only the first match is used when the query returns several objects.
                objectProperty = GetPropertiesForModelObject(searchedModelObjects[0]);
                objectProperty.Description = searchedModelObjects[0].GetProperty("t4tia_description").StringValue;

                // Deallocate memory of search result ModelObjects.
                DataManagement.UnloadObjects(searchedModelObjects);
            }
            catch (SoaException exception)
            {
                this.ThrowAdapterException(exception.Message, "GetSearchResultError");
            }
            catch (Exception genericException)
            {
                this.GenerateCrashReport(genericException);
                throw;
            }

            return objectProperty;
        }

        /// <summary>
        /// Gets the revision icon property object.
        /// </summary>
        /// <param name="itemTcGatewayObject">The item tc gateway object.</param>
        /// <returns>Revision and dataset icon properties.</returns>
        public List<ITcGatewayObjectProperties> GetRevisionAndDatasetObjectProperties(ITcGatewayObject itemTcGatewayObject)
        {
            if (itemTcGatewayObject == null)
            {
                throw new ArgumentNullException("itemTcGatewayObject");
            }

            this.ValidationForConnection();

            var objectProperty = new List<ITcGatewayObjectProperties>();

            // Item id and revision are always criteria here, so an empty RevisionId is still sent
            // as a value.
            var queryPropertyValues = new List<string> { itemTcGatewayObject.ItemId };
            var queryPropertyNames = new List<string> { "Item ID" };
            queryPropertyNames.AddRange(new[] { "Revision" });
            queryPropertyValues.AddRange(new[] { itemTcGatewayObject.RevisionId });

            try
            {
                ModelObject[] searchedModelObjects = this.m_TcAdapterCoreLogic.ExecuteQueryAndGetObjects(queryPropertyNames.ToArray(), queryPropertyValues.ToArray(), "__T4Tia_ItemRevision", "GetSearchResultError");

                if (searchedModelObjects.Length == 0)
                {
                    throw new TcGatewayAdapterException(
                                                        "TcItemRevisionNotPresentError",
                                                        new[] { "Item ID: ", itemTcGatewayObject.ItemId, " Revision: ", itemTcGatewayObject.RevisionId });
                }

                // current_revision_id and the properties read by GetPropertiesForModelObject are
                // loaded before the dataset lookup.
                DataManagement.RefreshObjectProperty(searchedModelObjects, new[] { "current_revision_id", "release_statuses", "owning_user", "last_mod_date", "t4tia_description" });

                var errorIdMessage = string.Empty;
                // A null result comes with a message id in errorIdMessage, which the branches
                // below turn into an exception.
                ModelObject datasetModelObject = this.m_TcAdapterCoreLogic.GetDatasetObject(searchedModelObjects[0], itemTcGatewayObject, out errorIdMessage, true);
                if (null == datasetModelObject)
                {
                    // Multiple datasets raise the help-enabled error, with the original id as
                    // second argument. Every other id is thrown as is.
                    if (errorIdMessage == "TcMultipleDatasetPresentError")
                    {
                        throw new TcGatewayAdapterException("AdapterErrorWithHelp", errorIdMessage, new[] { "Item ID: ", itemTcGatewayObject.ItemId, " Revision: ", itemTcGatewayObject.RevisionId });
                    }

                    throw new TcGatewayAdapterException(errorIdMessage, new[] { "Item ID: ", itemTcGatewayObject.ItemId, " Revision: ", itemTcGatewayObject.RevisionId });
                }

                DataManagement.RefreshObjectProperty(new[] { datasetModelObject }, new[] { "release_statuses", "owning_user", "last_mod_date", "t4tia_description" });

                ITcGatewayObjectProperties revisionObjectProperty = GetPropertiesForModelObject(searchedModelObjects[0]);
                // The revision entry is marked as not a dataset. The dataset entry keeps whatever
                // default IsDataset has.
                revisionObjectProperty.IsDataset = false;
                revisionObjectProperty.Description = searchedModelObjects[0].GetProperty("t4tia_description").StringValue; 
                // The list is built with the revision first and the dataset second. The icon line
                // below indexes these positions through IconPropertySetter.
                objectProperty.Add(revisionObjectProperty);

                ITcGatewayObjectProperties datasetObjectProperty = GetPropertiesForModelObject(datasetModelObject);
                datasetObjectProperty.Description = datasetModelObject.GetProperty("t4tia_description").StringValue;
                objectProperty.Add(datasetObjectProperty);

                // update the icon of dataset as per parent
                objectProperty[(int)IconPropertySetter.DataSet].Type = objectProperty[(int)IconPropertySetter.ItemRevision].Type;
            }
            catch (SoaException exception)
            {
                this.ThrowAdapterException(exception.Message, "GetSearchResultError");
            }
            catch (Exception genericException)
            {
                this.GenerateCrashReport(genericException);
                throw;
            }

            return objectProperty;
        }

        /// <summary>
        /// Method to get Teamcenter Types and subtypes
        /// </summary>
        /// <param name="type">Teamcenter Type for which subtypes need to be fetched</param>
        /// <returns>Dictiobary with key as Teamcenter Types and Subtypes and Value as SubTypeURLName</returns>
        public Dictionary<string, string> GetTypeAndSubtypes(string type)
        {
            var typeCollectionToBeReturned = new Dictionary<string, string>();

            try
            {
                // No connection check precedes this call. Before Connect, or after the session
                // fields are cleared, the core logic field is null, and the resulting exception
                // takes the generic path.
                typeCollectionToBeReturned = this.m_TcAdapterCoreLogic.GetTypesAndSubtypes(type);
            }
            catch (SoaException exception)
            {
                // Unlike most methods here, both failure paths log out through Disconnect before
                // reporting.
                Disconnect();
                this.ThrowAdapterException(exception.Message, "ConnectionError");
            }
            catch (Exception genericException)
            {
                Disconnect();
                this.GenerateCrashReport(genericException);
                throw;
            }

            return typeCollectionToBeReturned;
        }

        /// <summary>
        /// Method to get Teamcenter Types and subtypes
        /// </summary>
        /// <returns>Dictiobary with key as Teamcenter Types and Subtypes and Value as list of ITcAdditionalProperties.</returns>
        public Dictionary<string, List<ITcAdditionalProperties>> GetMappingPropertiesForAllTypes()
        {
            Dictionary<string, List<ITcAdditionalProperties>> customAttributes = new Dictionary<string, List<ITcAdditionalProperties>>();

            try
            {
                // Fills the supplied dictionary in place; the session is passed straight from the
                // field.
                this.m_TcAdapterCoreLogic.GetAllCustomAttributes(customAttributes, this.m_TcAdapterUserSession);
            }
            catch (SoaException exception)
            {
                ThrowAdapterException(exception.Message, "GetMappingAttributesError");
            }
            catch (Exception genericException)
            {
                GenerateCrashReport(genericException);
                throw;
            }

            return customAttributes;
        }

        /// <summary>
        /// Get the values of mapped attributes for given teamcenter object
        /// </summary>
        /// <param name="tcGatewayObject">Teamcenter item or revision element.</param>
        /// <returns>List of ITcAdditionalProperties with values populated</returns>
        public List<ITcAdditionalProperties> GetValuesOfMappedProperties(ITcGatewayObject tcGatewayObject)
        {
            if (tcGatewayObject == null)
            {
                return null;
            }

            this.ValidationForConnection();

            List<ITcAdditionalProperties> valueUpdatedCustomProperties = new List<ITcAdditionalProperties>();
            try
            {
                bool isItem = true;
                List<ModelObject> modelObjects;

                // An empty revision id selects item-level mapping with the item master form
                // relation. Otherwise revision-level mapping is used, with the revision master
                // form relation.
                if (string.IsNullOrEmpty(tcGatewayObject.RevisionId))
                {
                    var revisionSearchParamNames = new[] { "Item ID" };
                    var revisionSearchParamValues = new[] { tcGatewayObject.ItemId };
                    // The list holds the found object and, when one exists, its first master form.
                    // An empty list means the query found nothing.
                    modelObjects = this.GetModelObjectAndItsMasterObject(revisionSearchParamNames, revisionSearchParamValues, "__T4Tia_Item", "IMAN_master_form");
                    if (modelObjects.Count == 0)
                    {
                        throw new TcGatewayAdapterException("TcItemNotPresentError", new[] { "Item ID: ", tcGatewayObject.ItemId });
                    }
                }
                else
                {
                    isItem = false;
                    var revisionSearchParamNames = new[] { "Item ID", "Revision" };
                    var revisionSearchParamValues = new[] { tcGatewayObject.ItemId, tcGatewayObject.RevisionId };
                    modelObjects = this.GetModelObjectAndItsMasterObject(revisionSearchParamNames, revisionSearchParamValues, "__T4Tia_ItemRevision", "IMAN_master_form_rev");
                    if (modelObjects.Count == 0)
                    {
                        throw new TcGatewayAdapterException("TcItemRevisionNotPresentError", new[] { "Item ID: ", tcGatewayObject.ItemId, " Revision: ", tcGatewayObject.RevisionId });
                    }
                }

                List<string> itemOrRevisionProperties;
                List<string> masterFormProperties;
                // Returns the two mapping levels for item or revision. It also fills the
                // property-name lists to refresh, split by whether each property lives on the
                // object or on its form.
                List<TcPropertyMappingLevel> myTcPropertyMappingLevels = SetTcPropertyMappingLevels(tcGatewayObject, isItem, out itemOrRevisionProperties, out masterFormProperties);

                // The MappedAttributeGetterSettter members index both the level list and the model
                // object list, so those two lists must keep the same order.
                DataManagement.RefreshObjectProperty(new[] { modelObjects[(int)MappedAttributeGetterSettter.ItemOrRevision] }, itemOrRevisionProperties.ToArray());

                // A count of 2 means a master form was found. Without one, master form properties
                // are neither loaded nor filled.
                if (modelObjects.Count == 2)
                {
                    DataManagement.RefreshObjectProperty(new[] { modelObjects[(int)MappedAttributeGetterSettter.MasterForm] }, masterFormProperties.ToArray());
                }

                // The caller's AdditionalProperties list is filled in place and returned as the
                // same list.
                valueUpdatedCustomProperties = tcGatewayObject.AdditionalProperties;
                foreach (var additionalProperty in valueUpdatedCustomProperties)
                {
                    // Properties whose level matches neither level are left untouched.
                    if (additionalProperty.PropertyMappingLevel == myTcPropertyMappingLevels[(int)MappedAttributeGetterSettter.ItemOrRevision])
                    {
                        FillAdditionalAttributesValues(modelObjects[(int)MappedAttributeGetterSettter.ItemOrRevision], additionalProperty);
                    }
                    else if (modelObjects.Count == 2 && additionalProperty.PropertyMappingLevel == myTcPropertyMappingLevels[(int)MappedAttributeGetterSettter.MasterForm])
                    {
                        FillAdditionalAttributesValues(modelObjects[(int)MappedAttributeGetterSettter.MasterForm], additionalProperty);
                    }
                }
            }
            catch (SoaException exception)
            {
                this.ThrowAdapterException(exception.Message, "CheckInCheckOutError");
            }
            catch (Exception genericException)
            {
                this.GenerateCrashReport(genericException);
                throw;
            }

            return valueUpdatedCustomProperties;
        }

        /// <summary>
        /// Cancel check out for given teamcenter object.
        /// </summary>
        /// <param name="selectedObjectToBeCancelCheckOut">Teamcenter object element.</param>
        /// <returns>Success or in case of failure throwns an exception.</returns>
        public ITcGatewayObject CancelCheckOut(ITcGatewayObject selectedObjectToBeCancelCheckOut)
        {
            if (selectedObjectToBeCancelCheckOut == null)
            {
                return null;
            }

            this.ValidationForConnection();

            try
            {
                ModelObject[] foundModelObjects = GetModelObjects(selectedObjectToBeCancelCheckOut, "CheckInCheckOutError");
                this.m_TcAdapterCoreLogic.CancelCheckOut(new[] { foundModelObjects[(int)CheckOutOrCheckIn.DatasetTypeObject] });
            }
            catch (SoaException exception)
            {
                this.ThrowAdapterException(exception.Message, "CheckInCheckOutError");
            }
            catch (Exception genericException)
            {
                this.GenerateCrashReport(genericException);
                throw;
            }

            return selectedObjectToBeCancelCheckOut;
        }

        /// <summary>
        /// Determines whether [is check out by current logged in user] [the specified teamcenter object name].
        /// </summary>
        /// <param name="tcGatewayObject">The teamcenter item or revision.</param>
        /// <returns>True if item revision is checked out by same user.</returns>
        public bool IsCheckOutByCurrentLoggedInUser(ITcGatewayObject tcGatewayObject)
        {
            if (tcGatewayObject == null)
            {
                return false;
            }

            this.ValidationForConnection();

            var isCheckOut = false;
            try
            {
                ModelObject[] modelObjects = GetModelObjects(tcGatewayObject, "CreateRevisionError");
                // Passes false for the flag, where IsCheckOutByDifferentUser passes true for the
                // same dataset and user.
                isCheckOut = this.m_TcAdapterCoreLogic.IsCheckOutByCurrentLoggedInUser(modelObjects[(int)CheckOutOrCheckIn.DatasetTypeObject], this.m_LoginResponse.User, false, tcGatewayObject);
            }
            catch (SoaException exception)
            {
                this.ThrowAdapterException(exception.Message, "CheckInCheckOutError");
            }
            catch (Exception genericException)
            {
                this.GenerateCrashReport(genericException);
                throw;
            }

            return isCheckOut;
        }

        /// <summary>
        /// Determines whether [is check out by different user] [the specified teamcenter object name].
        /// </summary>
        /// <param name="tcGatewayObject">The teamcenter item or revision.</param>
        /// <returns>True if item revision is checked out by different user.</returns>
        public bool IsCheckOutByDifferentUser(ITcGatewayObject tcGatewayObject)
        {
            if (tcGatewayObject == null)
            {
                return false;
            }

            this.ValidationForConnection();

            var isCheckOutSameUser = false;
            try
            {
                ModelObject[] modelObjects = this.GetModelObjects(tcGatewayObject, "CreateRevisionError");
                // This method's answer is the core logic's result for flag true, inverted.
                isCheckOutSameUser = this.m_TcAdapterCoreLogic.IsCheckOutByCurrentLoggedInUser(modelObjects[(int)CheckOutOrCheckIn.DatasetTypeObject], this.m_LoginResponse.User, true, tcGatewayObject);
            }
            catch (SoaException exception)
            {
                this.ThrowAdapterException(exception.Message, "CheckInCheckOutError");
            }
            catch (Exception genericException)
            {
                this.GenerateCrashReport(genericException);
                throw;
            }

            return !isCheckOutSameUser;
        }

        /// <summary>
        /// Gets the data-set object in file as specified in DataSetPath.
        /// </summary>
        /// <param name="versionObject">The selected version for fetch operation.</param>
        /// <returns>IVersionInformation</returns>
        public IVersionInformation FetchObject(ITcGatewayObject versionObject)
        {
            if (versionObject == null)
            {
                return null;
            }

            this.ValidationForConnection();

            IVersionInformation versionInformation = null;

            try
            {
                ModelObject[] modelObjects = GetModelObjects(versionObject, "CreateRevisionError");
                versionInformation = new VersionInformation();
                // The download result is read by position: element 0 is the dataset version id,
                // element 1 the file name.
                string[] resultInformation = this.m_TcAdapterCoreLogic.DownloadDatasetFile(modelObjects[(int)CheckOutOrCheckIn.DatasetTypeObject], versionObject);
                
                versionInformation.DatasetVersionId = resultInformation[0];
                versionInformation.DataSetFileName = resultInformation[1];
            }
            catch (SoaException exception)
            {
                this.ThrowAdapterException(exception.Message, "FetchObjectError");
            }
            catch (Exception genericException)
            {
                this.GenerateCrashReport(genericException);
                throw;
            }

            return versionInformation;
        }

        /// <summary>
        /// Determines whether [is item with specified item identifier exists].
        /// </summary>
        /// <param name="itemId">The item identifier.</param>
        /// <returns>True if an item with same item id exists in TC.</returns>
        public bool IsItemExists(string itemId)
        {
            this.ValidationForConnection();

            try
            {
                var propertyName = new[] { "Item ID" };
                var propertyValue = new[] { itemId };

                var searchedModelObjects = this.m_TcAdapterCoreLogic.ExecuteQueryAndGetObject(propertyName, propertyValue, "__T4Tia_Item", "CreateItemError");
                // The item exists when the query returned an object; no properties are loaded.
                return searchedModelObjects != null;
            }
            catch (SoaException exception)
            {
                ThrowAdapterException(exception.Message, "CreateItemError");
                // ThrowAdapterException always throws, so this return is not reached.
                return false;
            }
            catch (Exception genericException)
            {
                this.GenerateCrashReport(genericException);
                throw;
            }
        }

        /// <summary>
        /// Determines whether [is revision with specified item and revision identifier exists].
        /// </summary>
        /// <param name="itemId">The item identifier.</param>
        /// <param name="revisionId">The revision identifier.</param>
        /// <returns>True if an item, revision with same item and revision id exists in TC.</returns>
        public bool IsRevisionExists(string itemId, string revisionId)
        {
            this.ValidationForConnection();

            try
            {
                return this.CheckIfRevisionExists(itemId, revisionId);
            }
            catch (SoaException exception)
            {
                this.ThrowAdapterException(exception.Message, "CreateRevisionError");
                return false;
            }
            catch (Exception genericException)
            {
                this.GenerateCrashReport(genericException);
                throw;
            }
        }

        /// <summary>
        /// Generates a new RSA key pair and exports its public key.
        /// </summary>
        /// <returns>returns the public Key</returns>
        public byte[] GetPublicKey()
        {
            try
            {
                // This static setting affects every RSACryptoServiceProvider created afterwards in
                // the process, selecting the user key store over the machine store.
                RSACryptoServiceProvider.UseMachineKeyStore = false;
                // Replacing the pair invalidates any symmetric key encrypted with the previous
                // public key.
                Rsa?.Dispose();
                // Each call creates a fresh pair of m_KeySize bits, which is 2048.
                Rsa = new RSACryptoServiceProvider(m_KeySize);
                // The key is not persisted in the key container, so disposing the provider
                // discards it.
                Rsa.PersistKeyInCsp = false;

                // False exports only the public part as a CSP blob. The private key stays in this
                // instance for SetDecryptionKey.
                return Rsa.ExportCspBlob(false);
            }
            catch (Exception exception)
            {
                this.GenerateCrashReport(exception);
                throw;
            }
        }

        /// <summary>
        /// Decrypts the encrypted symmetric key and sets it up for password decryption.
        /// </summary>
        /// <param name="encryptedSymmectricKey">Encrypted symmetric key data</param>
        public void SetDecryptionKey(byte[] encryptedSymmectricKey)
        {
            // Requires GetPublicKey first. Without it Rsa is null, and the failure is reported
            // through the crash report path and rethrown.
            try
            {
                // Decrypt the symmetric key using the RSA
                var decryptedKey = Rsa.Decrypt(encryptedSymmectricKey, false);

                // A new AES provider with default sizes decides how the decrypted blob is split.
                // With the defaults that is a 16-byte IV followed by a 32-byte key, 48 bytes in
                // all.
                Aes = new AesCryptoServiceProvider();

                var iv = new Byte[Aes.IV.Length];
                var key = new byte[Aes.Key.Length];
                // The first IV-length bytes become the IV and the next key-length bytes the key. A
                // blob shorter than their sum throws ArgumentException; any bytes beyond it are
                // ignored.
                Buffer.BlockCopy(decryptedKey, 0, iv, 0, iv.Length);
                Buffer.BlockCopy(decryptedKey, iv.Length, key, 0, key.Length);

                // Assigning IV and Key replaces the random values the provider generated when it
                // was created.
                Aes.IV = iv;
                Aes.Key = key;
            }
            catch (Exception exception)
            {
                this.GenerateCrashReport(exception);
                throw;
            }
        }

        /// <summary>
        /// Method for password decryption to prevent plain password passsing from TC client.
        /// </summary>
        /// <param name="encPassword">encrypted Password</param>
        /// <returns>decrypted passeord</returns>
        private SecureString Decrypt(byte[] encPassword)
        {
            // The plaintext is read character by character through the stream chain (memory, AES
            // decryptor, reader) and is never built as a string.
            using (var ms = new MemoryStream(encPassword))
            {
                using (var cs = new CryptoStream(ms, this.Aes.CreateDecryptor(), CryptoStreamMode.Read))
                {
                    // Encoding.Unicode reads little-endian UTF-16, which is two bytes for each
                    // character in the basic plane.
                    using (var br = new BinaryReader(cs, Encoding.Unicode))
                    {
                        return this.ReadSecureString(br);
                    }
                }
            }
        }

        /// <summary>
        /// For reading plain password from binary data after decryption.
        /// </summary>
        /// <param name="binaryReader">data stream.</param>
        /// <returns>Securestring.</returns>
        private SecureString ReadSecureString(BinaryReader binaryReader)
        {
            // The plaintext starts with a 4-byte little-endian character count; for example, bytes
            // 03 00 00 00 are followed by three UTF-16 characters. A zero or negative count reads
            // no characters.
            var length = binaryReader.ReadInt32();
            var plainPassword = new SecureString();
            for (var i = 0; i < length; i++)
            {
                // Reading past the end of the decrypted data throws EndOfStreamException.
                var plainChar = binaryReader.ReadChar();
                plainPassword.AppendChar(plainChar);
            }

            // Making the string read-only blocks further changes once it is handed to the
            // credentials.
            plainPassword.MakeReadOnly();
            return plainPassword;
        }

        /// <summary>
        /// Gets the revision information.
        /// </summary>
        /// <param name="tcGatewayObject">The tc gateway object.</param>
        /// <returns>Revision type property.</returns>
        public IVersionInformation GetRevisionInformation(ITcGatewayObject tcGatewayObject)
        {
            if (tcGatewayObject == null)
            {
                return null;
            }

            this.ValidationForConnection();

            IVersionInformation versionInformation = null;

            try
            {
                ModelObject[] modelObjects = this.GetModelObjects(tcGatewayObject, "CreateRevisionError");
                versionInformation = new VersionInformation();

                // Refreshes description and ids on the revision and item in one call, then checks
                // the service data before any of them is read.
                ServiceData serviceData = this.DataManagement.RefreshObjectProperty(new[] { modelObjects[(int)CheckOutOrCheckIn.RevisionTypeObject], modelObjects[(int)CheckOutOrCheckIn.ItemTypeObject] }, new[] { "t4tia_description", "item_revision_id", "item_id" });
                this.m_TcAdapterCoreLogic.CheckForServiceError(serviceData, "CreateRevisionError", false);

                versionInformation.Comments = modelObjects[(int)CheckOutOrCheckIn.RevisionTypeObject].GetProperty("t4tia_description").StringValue;
                // TeamcenterType comes from the item's SOA class name, while the revision type
                // takes the UIFValue of the revision's SOA type.
                versionInformation.TeamcenterType = modelObjects[(int)CheckOutOrCheckIn.ItemTypeObject].SoaType.ClassName;
                versionInformation.TeamcenterRevisionType = modelObjects[(int)CheckOutOrCheckIn.RevisionTypeObject].SoaType.UIFValue;
                versionInformation.ItemId = modelObjects[(int)CheckOutOrCheckIn.ItemTypeObject].GetProperty("item_id").StringValue;
                versionInformation.UniqueRevisionId = modelObjects[(int)CheckOutOrCheckIn.RevisionTypeObject].GetProperty("item_revision_id").StringValue;
            }
            catch (SoaException exception)
            {
                this.ThrowAdapterException(exception.Message, "GenerateIdError");
            }
            catch (Exception genericException)
            {
                this.GenerateCrashReport(genericException);
                throw;
            }

            return versionInformation;
        }

        # endregion

        /// <summary>
        /// Determines whether [is tc server utf8 enabled].
        /// </summary>
        /// <returns>True if enabled else false.</returns>
        public bool IsTcServerUTF8Enabled()
        {
            // Reads the field directly with no connection check, so a session object must already
            // exist.
            return m_TcAdapterUserSession.IsTcServerUTF8Enabled;
        }

        /// <summary>
        /// Deletes the item.
        /// </summary>
        /// <param name="tcGatewayObjectToBeDeleted">The tc gateway object to be deleted.</param>
        public void DeleteItem(ITcGatewayObject tcGatewayObjectToBeDeleted)
        {
            this.ValidationForConnection();

            try
            {
                // There is no null check on the input; GetModelObjects reads its ItemId directly.
                ModelObject[] modelObjects = this.GetModelObjects(tcGatewayObjectToBeDeleted, "CreateItemError");

                TcAdapterCoreLogic.CachedObjects myCachedObjects = new TcAdapterCoreLogic.CachedObjects();
                // The cache is filled with dataset, item and revision, and all three are handed to
                // RollBack.
                myCachedObjects.Dataset = new[] { modelObjects[(int)CheckOutOrCheckIn.DatasetTypeObject] };
                myCachedObjects.Item = modelObjects[(int)CheckOutOrCheckIn.ItemTypeObject];
                myCachedObjects.Revision = modelObjects[(int)CheckOutOrCheckIn.RevisionTypeObject];

                this.m_TcAdapterCoreLogic.RollBack(myCachedObjects);
            }
            catch (SoaException exception)
            {
                this.ThrowAdapterException(exception.Message, "CheckInCheckOutError");
            }
            catch (Exception genericException)
            {
                this.GenerateCrashReport(genericException);
                throw;
            }
        }

        /// <summary>
        /// Deletes the item revision.
        /// </summary>
        /// <param name="tcGatewayObjectToBeDeleted">The tc gateway object to be deleted.</param>
        public void DeleteItemRevision(ITcGatewayObject tcGatewayObjectToBeDeleted)
        {
            this.ValidationForConnection();

            try
            {
                ModelObject[] modelObjects = this.GetModelObjects(tcGatewayObjectToBeDeleted, "CreateItemError");

                TcAdapterCoreLogic.CachedObjects myCachedObjects = new TcAdapterCoreLogic.CachedObjects();
                myCachedObjects.Dataset = new[] { modelObjects[(int)CheckOutOrCheckIn.DatasetTypeObject] };
                // Item is left null, so unlike DeleteItem only the revision and its dataset are
                // handed to RollBack.
                myCachedObjects.Item = null;
                myCachedObjects.Revision = modelObjects[(int)CheckOutOrCheckIn.RevisionTypeObject];

                this.m_TcAdapterCoreLogic.RollBack(myCachedObjects);
            }
            catch (SoaException exception)
            {
                this.ThrowAdapterException(exception.Message, "CheckInCheckOutError");
            }
            catch (Exception genericException)
            {
                this.GenerateCrashReport(genericException);
                throw;
            }
        }

        /// <summary>
        /// Validates the save to item object.
        /// </summary>
        /// <param name="tcGatewayObject">The tc gateway object.</param>
        /// <exception cref="TcGatewayAdapterException">In case an object with same item Id exists.</exception>
        public void ValidateSaveToItemObject(ITcGatewayObject tcGatewayObject)
        {
            this.ValidationForConnection();

            try
            {
                // This error id makes GetModelObjects validate the dataset through
                // ValidateProperDatasetForSaveToItem instead of the normal lookup. The returned
                // objects are discarded; only exceptions matter.
                GetModelObjects(tcGatewayObject, "SaveToItemValidationError");
            }
            catch (SoaException exception)
            {
                this.ThrowAdapterException(exception.Message, "SaveToItemValidationError");
            }
            catch (Exception genericException)
            {
                this.GenerateCrashReport(genericException);
                throw;
            }
        }

        /// <summary>
        /// This is overrriden to prevent the proxy from expiring in between Gatway chain.
        /// </summary>
        /// <returns>Null</returns>
        public override object InitializeLifetimeService()
        {
            // A null lease means the remoting proxy to this MarshalByRefObject does not expire
            // while the gateway chain holds it.
            return null;
        }

        #region Private methods

        /// <summary>
        /// Gets the dataset model objects.
        /// </summary>
        /// <param name="revisionModelObjects">The revision model objects.</param>
        /// <param name="itemTcGatewayObject">The item tc gateway object.</param>
        /// <returns>Dictionary of string and ModelObject.</returns>
        private Dictionary<string, ModelObject> GetDatasetModelObjects(IEnumerable<ModelObject> revisionModelObjects, ITcGatewayObject itemTcGatewayObject)
        {
            // Keys are the displayable current_revision_id of each revision. Two revisions with
            // the same displayed id make Add throw ArgumentException.
            Dictionary<string, ModelObject> dataSetModelObjects = new Dictionary<string, ModelObject>();

            foreach (ModelObject revisionModelObject in revisionModelObjects)
            {
                ModelObject datasetItemRevision = null;

                try
                {
                    var errorIdMessage = string.Empty;
                    // A TcGatewayAdapterException during the lookup becomes a null entry, so one
                    // revision without a valid dataset does not stop the listing.
                    datasetItemRevision = this.m_TcAdapterCoreLogic.GetDatasetObject(revisionModelObject, itemTcGatewayObject, out errorIdMessage, false);
                }
                catch (TcGatewayAdapterException)
                {
                    datasetItemRevision = null;
                }

                dataSetModelObjects.Add(revisionModelObject.GetPropertyDisplayableValue("current_revision_id"), datasetItemRevision);
            }

            return dataSetModelObjects;
        }

        /// <summary>
        /// Gets the team center status.
        /// </summary>
        /// <param name="modelObject">The model object.</param>
        /// <returns>Team center status.</returns>
        private TeamcenterStatus GetTeamcenterStatus(ModelObject modelObject)
        {
            try
            {
                // The branches below read the code as follows: 1 means checked out by the current
                // user, -1 checked out by someone else, and 0 not checked out.
                int checkOut = this.m_TcAdapterCoreLogic.CheckCheckOutStatus(modelObject, this.m_LoginResponse.User);

                if (1 == checkOut)
                {
                    return TeamcenterStatus.CheckOutedByCurrentUser;
                }
                else if ((-1) == checkOut)
                {
                    return TeamcenterStatus.CheckOutedByOthers;
                }
                else if (0 == checkOut)
                {
                    // Released is reported only for objects that are not checked out. Any other
                    // code, or 0 without a matching release status, gives None.
                    if (this.IsTcmReleased(modelObject))
                    {
                        return TeamcenterStatus.Released;
                    }
                }
            }
            catch (Exception genericException)
            {
                this.GenerateCrashReport(genericException);
                throw;
            }

            return TeamcenterStatus.None;
        }

        /// <summary>
        /// Adds the release status model objects.
        /// </summary>
        /// <param name="parentModelObjects">The parent model objects.</param>
        /// <param name="releaseStatusModelObjects">The release status model objects.</param>
        private void AddReleaseStatusModelObjects(IEnumerable<ModelObject> parentModelObjects, List<ModelObject> releaseStatusModelObjects)
        {
            //// Fetching Release Status model Objects.
            foreach (ModelObject modelObject in parentModelObjects)
            {
                // Needs release_statuses loaded on each object. Statuses are appended without
                // removing duplicates.
                foreach (ModelObject releaseStatusModelObject in modelObject.GetProperty("release_statuses").ModelObjectArrayValue)
                {
                    releaseStatusModelObjects.Add(releaseStatusModelObject);
                }
            }
        }

        /// <summary>
        /// Determines whether one of the object's release statuses is TCM Released.
        /// </summary>
        /// <param name="modelObject">The model object, its release statuses loaded.</param>
        /// <returns>True if the object is TCM released.</returns>
        private bool IsTcmReleased(ModelObject modelObject)
        {
            // Needs both the status list and each status's name loaded. Returns true as soon as
            // one name equals the TcmReleased constant exactly.
            return modelObject.GetProperty(TcAdapterConstants.ReleaseStatus).ModelObjectArrayValue
                .Any(status => status.GetProperty(TcAdapterConstants.ReleaseStatusNameProperty).StringValue == TcAdapterConstants.TcmReleased);
        }

        /// <summary>
        /// Populates the query properties.
        /// </summary>
        /// <param name="searchParams">The search parameters.</param>
        /// <param name="queryPropertyNames">The query property names.</param>
        /// <param name="queryPropertyValues">The query property values.</param>
        /// <param name="typeToBeConsider">if set to <c>true</c> [type to be consider].</param>
        private void PopulateQueryProperties(ITcGatewaySearchParams searchParams, List<string> queryPropertyNames, List<string> queryPropertyValues, bool typeToBeConsider = false)
        {
            // Type is added only when requested and a type list exists. Each type gets a leading
            // semicolon, so ["A","B"] gives ";A;B", and an empty list still adds Type with an
            // empty value.
            if (typeToBeConsider && searchParams.TeamcenterTypes != null)
            {
                var tcTypeString = string.Empty;
                foreach (string tcType in searchParams.TeamcenterTypes)
                {
                    tcTypeString = tcTypeString + ";" + tcType;
                }

                queryPropertyNames.Add("Type");
                queryPropertyValues.Add(tcTypeString);
            }

            if (!string.IsNullOrEmpty(searchParams.ItemId))
            {
                // Each criterion appends its value and name in the same step, keeping the two
                // lists aligned by position. Null or empty fields are skipped.
                queryPropertyValues.Add(searchParams.ItemId);
                // The item id goes under the name ID here, while the direct lookups elsewhere use
                // "Item ID".
                queryPropertyNames.Add("ID");
            }

            if (!string.IsNullOrEmpty(searchParams.ItemName))
            {
                queryPropertyValues.Add(searchParams.ItemName);
                queryPropertyNames.Add("Name");
            }

            if (!string.IsNullOrEmpty(searchParams.TiaName))
            {
                queryPropertyValues.Add(searchParams.TiaName);
                queryPropertyNames.Add("TIA Object Name");
            }

            if (!string.IsNullOrEmpty(searchParams.RevisionId))
            {
                queryPropertyValues.Add(searchParams.RevisionId);
                queryPropertyNames.Add("Revision");
            }
        }

        /// <summary>
        /// Fill Model Object's properties in Tc Gateway Object
        /// </summary>
        /// <param name="searchedItemModelObject">Modelobject whose property needs to be populated in TC gateway object</param>
        /// <returns>TC gateway  Object</returns>
        private ITcGatewayObjectProperties GetPropertiesForModelObject(ModelObject searchedItemModelObject)
        {
            ITcGatewayObjectProperties objectProperty = new TcGatewayObjectProperties();

            // The object is refreshed before object_type is read. last_mod_date, owning_user and
            // release_statuses are read without being loaded here, so callers refresh them first.
            DataManagement.RefreshObjects(new[] { searchedItemModelObject });
            var objectType = this.m_TcAdapterUserSession.ClientModel.GetType(searchedItemModelObject.GetProperty("object_type").StringValue, this.m_TcAdapterUserSession.TcConnection);

            // The project test covers both project item and project revision types. Every other
            // type is classified as a library object, the reverse default of GetSearchResult.
            if (objectType.IsInstanceOf("T4TiaProjectRevision") || objectType.IsInstanceOf("T4TiaProject"))
            {
                objectProperty.Type = VersionedObjectType.ProjectObject;
            }
            else
            {
                objectProperty.Type = VersionedObjectType.LibraryObject;
            }

            objectProperty.LastModified = this.GetDateTimeValue(searchedItemModelObject);
            objectProperty.OwningUser = this.GetOwningUserName(searchedItemModelObject);
            objectProperty.ReadWriteAccess = this.GetReadWriteAccess(searchedItemModelObject);

            var checkoutStatus = this.GetCheckoutStatusWithUserName(new[] { searchedItemModelObject });

            objectProperty.DisplayName = searchedItemModelObject.SoaType.UIFValue;

            // Check object is checkedOut, if yes then add it to status.
            if (checkoutStatus.Count > 0)
            {
                // A checkout takes precedence: the status becomes the first checkout user as
                // "name( id )", and the release check is skipped.
                objectProperty.Status = checkoutStatus.ElementAt(0);
                return objectProperty;
            }

            var releaseStatusModelObjects = new List<ModelObject>();
            AddReleaseStatusModelObjects(new[] { searchedItemModelObject }, releaseStatusModelObjects);
            // Status names must be loaded before IsTcmReleased compares them.
            DataManagement.RefreshObjectProperty(releaseStatusModelObjects.ToArray(), new[] { "name" });

            // Check object is released, if yes then set its status.
            if (this.IsTcmReleased(searchedItemModelObject))
            {
                objectProperty.Status = "Released";
            }
            else
            {
                objectProperty.Status = "None";
            }

            return objectProperty;
        }

        /// <summary>
        /// Gets the read write access.
        /// </summary>
        /// <param name="searchedItemModelObject">The searched item model object.</param>
        /// <returns>Tc read/write access of object for loggedin user.</returns>
        private TcReadWriteAccess GetReadWriteAccess(ModelObject searchedItemModelObject)
        {
            // Access is evaluated for the session's group member, not for the user object.
            return this.m_TcAdapterCoreLogic.GetReadWriteAccess(this.m_TcAdapterUserSession.SessionGroupMember, searchedItemModelObject);
        }

        /// <summary>
        /// Gets the date time value.
        /// </summary>
        /// <param name="searchedModelObject">The searched model object.</param>
        /// <returns>Teamcenter last modified date and time.</returns>
        private string GetDateTimeValue(ModelObject searchedModelObject)
        {
            // Both parts are formatted with the current thread culture and joined with two spaces.
            var lastModifiedDate = searchedModelObject.GetProperty("last_mod_date").DateValue.ToShortDateString();
            var lastModifiedTime = searchedModelObject.GetProperty("last_mod_date").DateValue.ToLongTimeString();
            return lastModifiedDate + "  " + lastModifiedTime;
        }

        /// <summary>
        /// Gets the name of the owning user.
        /// </summary>
        /// <param name="modelObject">The model object.</param>
        /// <returns>The teamcenter user Id.</returns>
        private string GetOwningUserName(ModelObject modelObject)
        {
            // Reads owning_user, which the caller must have loaded, then loads user_name and
            // user_id on the referenced user.
            ModelObject userObject = modelObject.GetProperty("owning_user").ModelObjectValue;
            DataManagement.RefreshObjectProperty(new[] { userObject }, new[] { "user_name", "user_id" });
            // The result is name, "( ", id, " )"; for example, user_name "U" and user_id "u1" give
            // "U( u1 )".
            return userObject.GetProperty("user_name").StringValue + "( " + userObject.GetProperty("user_id").StringValue + " )";
        }

        /// <summary>
        /// Gets the checkout status with user name.
        /// </summary>
        /// <param name="modelObjects">The model objects.</param>
        /// <returns>Checkout status.</returns>
        private List<string> GetCheckoutStatusWithUserName(ModelObject[] modelObjects)
        {
            var checkoutStatus = new List<string>();
            // The core logic loads checked_out_user before it is read below.
            this.m_TcAdapterCoreLogic.LoadCheckedOutUserProperty(modelObjects);

            foreach (ModelObject modelObject in modelObjects)
            {
                ModelObject checkoutUser = modelObject.GetProperty("checked_out_user").ModelObjectValue;
                // Objects that are not checked out have a null user and add nothing, so an empty
                // list means none is checked out.
                if (null != checkoutUser)
                {
                    checkoutStatus.Add(checkoutUser.GetProperty("user_name").StringValue + "( " + checkoutUser.GetProperty("user_id").StringValue + " )");
                }
            }

            return checkoutStatus;
        }

        /// <summary>
        /// Clear all session variable objects.
        /// </summary>
        private void ClearAllSessionVariables()
        {
            // Only local references are dropped, with no server logout. The encryption objects are
            // left for ClearEncryptionVariables.
            this.m_TcAdapterUserSession = null;
            this.m_TcAdapterCredentials = null;
            this.FileManagement = null;
            this.ConnectionCredentials = null;
            this.QueryManagement = null;
            this.m_TcAdapterCoreLogic = null;
            this.TeamcenterProjectManager = null;
            this.m_LoginResponse = null;
            this.ReservationManagement = null;
            this.IRMManagement = null;
        }

        /// <summary>
        /// Disposes the AES and Rsa objects
        /// </summary>
        private void ClearEncryptionVariables()
        {
            // Each object is disposed and then nulled, so a second call does nothing and the next
            // Connect must follow a new key exchange.
            if (this.Aes != null)
            {
                this.Aes.Dispose();
                this.Aes = null;
            }

            if (this.Rsa != null)
            {
                this.Rsa.Dispose();
                this.Rsa = null;
            }
        }

        /// <summary>
        /// Create Filemanagement utility class object
        /// </summary>
        private void InitialiseFileManagementUtility()
        {
            try
            {
                // The utility is created only when absent. ClearAllSessionVariables resets it, so
                // each new connection builds its own.
                if (this.FileManagement == null)
                {
                    this.FileManagement = new TcFileManagementUtility(TcUserSession);
                }
            }
            catch (SoaException exception)
            {
                Exception inner = exception;
                StringBuilder errorString = new StringBuilder();
                string lastErrorMessage = string.Empty;
                // Walks the inner exception chain and skips a message equal to the one just added.
                // For example, "A", "A", "B" yield "A" and "B" on separate lines, while "A", "B",
                // "A" keeps all three.
                while (inner != null)
                {
                    if (!lastErrorMessage.Equals(inner.Message))
                    {
                        lastErrorMessage = inner.Message;
                        errorString.AppendLine(lastErrorMessage);
                    }

                    inner = inner.InnerException;
                }

                var realException = new TcGatewayAdapterInnerException(errorString.ToString());
                // The collected text becomes the inner exception under ConnectionError. Connect's
                // adapter-exception catch then logs out.
                throw new TcGatewayAdapterException("ConnectionError", realException);
            }
            catch (Exception genericException)
            {
                this.GenerateCrashReport(genericException);
                throw;
            }
        }

        /// <summary>
        /// Create Teamcenter Service class instances
        /// </summary>
        private void InitialiseServiceClasses()
        {
            // Each wrapper is built on the same logged-in connection. They must exist before
            // SetConnectionCredentials and InitialiseTcCoreLogicClass use them.
            this.DataManagement = new TcDataManagement(TcUserSession.TcConnection);
            this.TeamcenterProjectManager = new TeamcenterProjectManagement(TcUserSession.TcConnection);
            this.QueryManagement = new TcQueryManagement(TcUserSession.TcConnection);
            this.ReservationManagement = new TcReservationManagement(TcUserSession.TcConnection);
            this.IRMManagement = new TcIRMManagement(TcUserSession.TcConnection);
        }

        /// <summary>
        /// Set the Connection Credentials
        /// </summary>
        /// <param name="response">Response current login response from tc.</param>
        /// <param name="connectionParameters">Connection parameter map.</param>
        private void SetConnectionCredentials(Teamcenter.Services.Strong.Core._2006_03.Session.LoginResponse response, Dictionary<string, string> connectionParameters)
        {
            // The caller's dictionary is stored by reference, so the Group and Role entries
            // written below also appear in the map passed to Connect.
            this.ConnectionCredentials = connectionParameters;
            ModelObject groupMemberObject = response.GroupMember;

            // the_role and the_group are loaded on the group member first. role_name and name are
            // then read from the referenced role and group objects.
            this.DataManagement.RefreshObjectProperty(new[] { groupMemberObject }, new[] { "the_role", "the_group" });

            string currentRole = groupMemberObject.GetProperty("the_role").ModelObjectValue.GetProperty("role_name").StringValue;
            string currentGroup = groupMemberObject.GetProperty("the_group").ModelObjectValue.GetProperty("name").StringValue;

            this.ConnectionCredentials["Group"] = currentGroup;
            this.ConnectionCredentials["Role"] = currentRole;
        }

        /// <summary>
        /// Initialise TcCore Logic Class.
        /// </summary>
        private void InitialiseTcCoreLogicClass()
        {
            // The core logic receives FileManagement and the wrappers created in
            // InitialiseServiceClasses. ClearAllSessionVariables drops it, so every new connection
            // rebuilds it.
            m_TcAdapterCoreLogic = new TcAdapterCoreLogic(DataManagement, TeamcenterProjectManager, QueryManagement, FileManagement, ReservationManagement, IRMManagement);
        }

        /// <summary>
        /// Throw error to client with message id.
        /// </summary>
        /// <param name="errorString">Error String repversenting message id in resource(messages.properties).</param>
        /// <param name="messageId">Message id to identify  in resource(messages.properties).</param>
        private void ThrowAdapterException(string errorString, string messageId)
        {
            // Clearing first makes IsConnected false, so later calls fail with NoConnectionError
            // until Connect runs again. The server session is not logged out.
            ClearAllSessionVariables();
            var realException = new TcGatewayAdapterInnerException(errorString);
            throw new TcGatewayAdapterException(messageId, realException);
        }

        /// <summary>
        /// Check whether Adapter is connected to TC environment. Return Error Message ID.
        /// </summary>
        private void ValidationForConnection()
        {
            // Connection state is the only precondition checked here.
            if (!this.IsConnected)
            {
                throw new TcGatewayAdapterException("NoConnectionError");
            }
        }

        #endregion


        /// <summary>
        ///  Fetch Teamcenter Model Objects for a given ITcGatewayObject.
        /// </summary>
        /// <param name="tcGatewayObject">Teamcenter object element.</param>
        /// <param name="errorMessageId">Error id string to be passed to user in case of error.</param>
        /// <param name="isRevisionWorkflow">True if method is called for revision workflow</param>
        /// <returns>ModelObject[].</returns>
        internal ModelObject[] GetModelObjects(ITcGatewayObject tcGatewayObject, string errorMessageId, bool isRevisionWorkflow = false)
        {
            // Each slot stays null when its id is empty, so callers get nulls rather than
            // exceptions for parts they did not specify.
            ModelObject itemModelObject = null;
            ModelObject revisionModelObject = null;
            ModelObject datasetModelObject = null;

            // When an item id is given, the item must exist; otherwise a not-present error is
            // thrown.
            if (!string.IsNullOrEmpty(tcGatewayObject.ItemId))
            {
                var propertyName = new[] { "Item ID" };
                var propertyValue = new[] { tcGatewayObject.ItemId };

                itemModelObject = this.m_TcAdapterCoreLogic.ExecuteQueryAndGetObject(propertyName, propertyValue, "__T4Tia_Item", errorMessageId);

                if (itemModelObject == null)
                {
                    throw new TcGatewayAdapterException("TcItemNotPresentError", new[] { "Item ID: ", tcGatewayObject.ItemId });
                }
            }
 
            // In the revision workflow, the previous revision (the one being revised from) is
            // looked up instead of the target RevisionId.
            string rev = tcGatewayObject.RevisionId;

            if (isRevisionWorkflow)
            {
                rev = tcGatewayObject.PreviousRevisionId;
            }

            if (!string.IsNullOrEmpty(rev))
            {
                var propertyName = new[] { "Item ID", "Revision" };
                var propertyValue = new[] { tcGatewayObject.ItemId, rev };

                // The revision query also sends the item id, even when it was empty and the item
                // lookup was skipped.
                revisionModelObject = this.m_TcAdapterCoreLogic.ExecuteQueryAndGetObject(propertyName, propertyValue, "__T4Tia_ItemRevision", errorMessageId);

                if (revisionModelObject == null)
                {
                    throw new TcGatewayAdapterException("TcItemRevisionNotPresentError", new[] { "Item ID: ", tcGatewayObject.ItemId, " Revision: ", rev });
                }

                // Only the SaveToItemValidationError id switches to save-to-item dataset
                // validation; every other id uses GetDatasetObject.
                if (string.Equals(errorMessageId, "SaveToItemValidationError"))
                {
                    datasetModelObject = this.m_TcAdapterCoreLogic.ValidateProperDatasetForSaveToItem(tcGatewayObject, revisionModelObject);
                }
                else
                {
                    string errorIdMessage;
                    datasetModelObject = this.m_TcAdapterCoreLogic.GetDatasetObject(revisionModelObject, tcGatewayObject, out errorIdMessage, true);
                    if (null == datasetModelObject)
                    {
                        if (errorIdMessage == "TcMultipleDatasetPresentError")
                        {
                            // Same mapping as GetRevisionAndDatasetObjectProperties: multiple
                            // datasets get the help variant, and every other reason is thrown
                            // under its own id.
                            throw new TcGatewayAdapterException("AdapterErrorWithHelp", errorIdMessage, new[] { "Item ID: ", tcGatewayObject.ItemId, " Revision: ", rev });
                        }

                        throw new TcGatewayAdapterException(errorIdMessage, new[] { "Item ID: ", tcGatewayObject.ItemId, " Revision: ", rev });
                    }
                }
            }

            // The order is fixed as item, revision, dataset. Callers index it through
            // CheckOutOrCheckIn and TcAdapterConstants values.
            return new[] { itemModelObject, revisionModelObject, datasetModelObject };
        }

        /// <summary>
        /// Checks if revison exists.
        /// </summary>
        /// <param name="itemId">The item identifier.</param>
        /// <param name="revisionId">The revision identifier.</param>
        /// <returns>True if exists else false.</returns>
        internal bool CheckIfRevisionExists(string itemId, string revisionId)
        {
            bool isRevisionExists = false;

            // A null or empty revision id counts as not existing, and no query is sent.
            if (!string.IsNullOrEmpty(revisionId))
            {
                var propertyName = new[] { "Item ID", "Revision" };
                var propertyValue = new[] { itemId, revisionId };

                var revisionModelObject = this.m_TcAdapterCoreLogic.ExecuteQueryAndGetObject(propertyName, propertyValue, "__T4Tia_ItemRevision", "CreateRevisionError");

                if (revisionModelObject != null)
                {
                    isRevisionExists = true;
                }
            }

            return isRevisionExists;
        }

        /// <summary>
        /// Generates the crash report.
        /// </summary>
        /// <param name="exception">The exception.</param>
        private void GenerateCrashReport(Exception exception)
        {
            // Adapter exceptions and warnings are rethrown here, so they reach the caller without
            // a crash report. Because this throw happens inside the caller's catch block, the
            // caller's own rethrow is skipped.
            TcGatewayAdapterException tcGatewayAdapterException = exception as TcGatewayAdapterException;
            if (tcGatewayAdapterException != null)
            {
                throw tcGatewayAdapterException;
            }

            TcGatewayAdapterWarning tcGatewayAdapterWarning = exception as TcGatewayAdapterWarning;
            if (tcGatewayAdapterWarning != null)
            {
                throw tcGatewayAdapterWarning;
            }

            // Only other exceptions are reported. The method then returns, and the caller rethrows
            // the original.
            DiagnosticServices.GenerateCrashReport(exception);
        }

        /// <summary>
        /// Fills the mapped attribute values.
        /// </summary>
        /// <param name="modelObject">The model object.</param>
        /// <param name="tcAdditionalProperty">The teamcenter custom property.</param>
        private void FillAdditionalAttributesValues(ModelObject modelObject, ITcAdditionalProperties tcAdditionalProperty)
        {
            foreach (ITcProperty iTcProperty in tcAdditionalProperty.MappedPropertiesList)
            {
                // Properties that are null on the server are skipped and keep their previous
                // Value.
                if (!modelObject.GetProperty(iTcProperty.Name).IsNull)
                {
                    // Text properties take the display string; other types go through the core
                    // logic's typed conversion.
                    if (iTcProperty.PropertyType == TcMappedAttributeType.Text)
                    {
                        iTcProperty.Value = modelObject.GetPropertyDisplayableValue(iTcProperty.Name);
                    }
                    else
                    {
                        iTcProperty.Value = this.m_TcAdapterCoreLogic.GetPropertyValue(modelObject, iTcProperty.PropertyType, iTcProperty.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the model object and its master object.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="propertiesValues">The properties values.</param>
        /// <param name="queryName">Name of the query.</param>
        /// <param name="formRelationName">Name of the form relation.</param>
        /// <returns>Null If model object not exists.</returns>
        private List<ModelObject> GetModelObjectAndItsMasterObject(string[] properties, string[] propertiesValues, string queryName, string formRelationName)
        {
            var modelObjects = new List<ModelObject>();
            var foundModelObject = this.m_TcAdapterCoreLogic.ExecuteQueryAndGetObject(properties, propertiesValues, queryName, "GetSearchResultError");

            if (null != foundModelObject)
            {
                // The form relation is loaded and checked for service errors before its array is
                // read.
                var serviceData = this.DataManagement.RefreshObjectProperty(new[] { foundModelObject }, new[] { formRelationName });
                this.m_TcAdapterCoreLogic.CheckForServiceError(serviceData, "GetSearchResultError", false);
                var formModelObject = foundModelObject.GetProperty(formRelationName)?.ModelObjectArrayValue;

                modelObjects.Add(foundModelObject);
                // Only the first related form is used. With no form, the list holds just the found
                // object.
                if (formModelObject != null && formModelObject.Length != 0)
                {
                    modelObjects.Add(formModelObject[0]);
                }
            }

            return modelObjects;
        }

        /// <summary>
        /// Sets the tc property mapping levels.
        /// </summary>
        /// <param name="tcGatewayObject">The tc gateway object.</param>
        /// <param name="isItem">if set to <c>true</c> [is item].</param>
        /// <param name="itemOrRevisionProperties">The item or revision properties.</param>
        /// <param name="masterFormProperties">The master form properties.</param>
        /// <returns>TcPropertyMappingLevel types.</returns>
        private List<TcPropertyMappingLevel> SetTcPropertyMappingLevels(ITcGatewayObject tcGatewayObject, bool isItem, out List<string> itemOrRevisionProperties, out List<string> masterFormProperties)
        {
            var myTcPropertyMappingLevels = new List<TcPropertyMappingLevel>();
            itemOrRevisionProperties = new List<string>();
            masterFormProperties = new List<string>();
            // Item mapping uses the item and item master form levels, and revision mapping the
            // revision and revision master form levels, in that order.
            if (isItem)
            {
                myTcPropertyMappingLevels.Add(TcPropertyMappingLevel.Item);
                myTcPropertyMappingLevels.Add(TcPropertyMappingLevel.Item_Master_Form);
            }
            else
            {
                myTcPropertyMappingLevels.Add(TcPropertyMappingLevel.ItemRevison);
                myTcPropertyMappingLevels.Add(TcPropertyMappingLevel.ItemRevision_Master_Form);
            }

            foreach (var eachAdditionalProperty in tcGatewayObject.AdditionalProperties)
            {
                if (eachAdditionalProperty.PropertyMappingLevel == myTcPropertyMappingLevels[(int)MappedAttributeGetterSettter.ItemOrRevision])
                {
                    foreach (var eachMappedProperty in eachAdditionalProperty.MappedPropertiesList)
                    {
                        itemOrRevisionProperties.Add(eachMappedProperty.Name);
                    }
                    // continue skips the else-if, so each additional property feeds at most one of
                    // the two lists.
                    continue;
                }
                else if (eachAdditionalProperty.PropertyMappingLevel == myTcPropertyMappingLevels[(int)MappedAttributeGetterSettter.MasterForm])
                {
                    foreach (var eachMappedProperty in eachAdditionalProperty.MappedPropertiesList)
                    {
                        // A name can repeat if several additional properties map the same
                        // property; it is passed to the refresh as is.
                        masterFormProperties.Add(eachMappedProperty.Name);
                    }
                }
            }

            return myTcPropertyMappingLevels;
        }
    }
}

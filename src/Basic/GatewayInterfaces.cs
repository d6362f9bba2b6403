using System.Collections.Generic;

namespace Siemens.Automation.TcGateway.Basic
{
    /// <summary>
    /// Connection handling of a gateway adapter.
    /// </summary>
    public interface IAdapterConnectionHandler
    {
        /// <summary>
        /// Gets or sets the parameters of the current connection.
        /// </summary>
        Dictionary<string, string> ConnectionCredentials { get; set; }

        /// <summary>
        /// Gets a value indicating whether the adapter is connected.
        /// </summary>
        bool IsConnected { get; }

        /// <summary>
        /// Connects to the server.
        /// </summary>
        /// <param name="connectionParameters">The connection parameters.</param>
        /// <param name="encryptedPassword">The encrypted password.</param>
        /// <returns>True if connected.</returns>
        bool Connect(Dictionary<string, string> connectionParameters, byte[] encryptedPassword);

        /// <summary>
        /// Disconnects from the server.
        /// </summary>
        /// <returns>True if disconnected.</returns>
        bool Disconnect();

        /// <summary>
        /// Determines whether the server is UTF-8 enabled.
        /// </summary>
        /// <returns>True if enabled.</returns>
        bool IsTcServerUTF8Enabled();
    }

    /// <summary>
    /// Key exchange for the password handed to Connect.
    /// </summary>
    public interface ICryptoService
    {
        /// <summary>
        /// Generates a key pair and returns its public key.
        /// </summary>
        /// <returns>The public key.</returns>
        byte[] GetPublicKey();

        /// <summary>
        /// Sets the symmetric key, encrypted with the public key.
        /// </summary>
        /// <param name="encryptedSymmectricKey">The encrypted symmetric key.</param>
        void SetDecryptionKey(byte[] encryptedSymmectricKey);
    }

    /// <summary>
    /// Check-out and check-in of server objects.
    /// </summary>
    public interface IGatewayLockManager
    {
        /// <summary>
        /// Checks out the dataset of an object.
        /// </summary>
        /// <param name="selectedObjectToBeCheckedOut">The object.</param>
        /// <returns>The object.</returns>
        ITcGatewayObject CheckOut(ITcGatewayObject selectedObjectToBeCheckedOut);

        /// <summary>
        /// Checks out the item, revision or dataset of an object.
        /// </summary>
        /// <param name="selectedObjectToBeCheckedOut">The object.</param>
        /// <param name="checkoutObjectType">The level to check out.</param>
        /// <returns>True if checked out.</returns>
        bool CheckOutItemOrRevision(ITcGatewayObject selectedObjectToBeCheckedOut, int checkoutObjectType);

        /// <summary>
        /// Checks in the dataset of an object.
        /// </summary>
        /// <param name="selectedObjectToBeCheckedIn">The object.</param>
        /// <returns>The object.</returns>
        ITcGatewayObject CheckIn(ITcGatewayObject selectedObjectToBeCheckedIn);

        /// <summary>
        /// Checks in the item, revision or dataset of an object.
        /// </summary>
        /// <param name="selectedObjectToBeCheckedIn">The object.</param>
        /// <param name="checkinObjectType">The level to check in.</param>
        /// <returns>The object.</returns>
        ITcGatewayObject CheckInItemOrRevision(ITcGatewayObject selectedObjectToBeCheckedIn, int checkinObjectType);

        /// <summary>
        /// Cancels the check-out of the dataset of an object.
        /// </summary>
        /// <param name="selectedObjectToBeCancelCheckOut">The object.</param>
        /// <returns>The object.</returns>
        ITcGatewayObject CancelCheckOut(ITcGatewayObject selectedObjectToBeCancelCheckOut);

        /// <summary>
        /// Determines whether the logged in user checked out the object.
        /// </summary>
        /// <param name="tcGatewayObject">The object.</param>
        /// <returns>True if checked out by the logged in user.</returns>
        bool IsCheckOutByCurrentLoggedInUser(ITcGatewayObject tcGatewayObject);

        /// <summary>
        /// Determines whether another user checked out the object.
        /// </summary>
        /// <param name="tcGatewayObject">The object.</param>
        /// <returns>True unless checked out by the logged in user.</returns>
        bool IsCheckOutByDifferentUser(ITcGatewayObject tcGatewayObject);
    }

    /// <summary>
    /// Creation, versioning and removal of server objects.
    /// </summary>
    public interface IGatewayObjectManager
    {
        /// <summary>
        /// Creates an item with its revision and dataset.
        /// </summary>
        /// <param name="tcGatewayObject">The object to create.</param>
        /// <returns>The version created.</returns>
        IVersionInformation CreateItem(ITcGatewayObject tcGatewayObject);

        /// <summary>
        /// Saves a new dataset version.
        /// </summary>
        /// <param name="versionObject">The object to save.</param>
        /// <returns>The version created.</returns>
        IVersionInformation CreateVersion(ITcGatewayObject versionObject);

        /// <summary>
        /// Creates a new revision.
        /// </summary>
        /// <param name="revisionObject">The object to revise.</param>
        /// <returns>The version created.</returns>
        IVersionInformation Revise(ITcGatewayObject revisionObject);

        /// <summary>
        /// Copies the dataset's file into the object's archive path.
        /// </summary>
        /// <param name="versionObject">The object to fetch.</param>
        /// <returns>The version fetched.</returns>
        IVersionInformation FetchObject(ITcGatewayObject versionObject);

        /// <summary>
        /// Deletes the latest dataset version.
        /// </summary>
        /// <param name="tcGatewayObject">The object.</param>
        /// <returns>The latest version number left.</returns>
        string DeleteLatestDatasetVersion(ITcGatewayObject tcGatewayObject);

        /// <summary>
        /// Deletes an item.
        /// </summary>
        /// <param name="tcGatewayObjectToBeDeleted">The object.</param>
        void DeleteItem(ITcGatewayObject tcGatewayObjectToBeDeleted);

        /// <summary>
        /// Deletes an item revision.
        /// </summary>
        /// <param name="tcGatewayObjectToBeDeleted">The object.</param>
        void DeleteItemRevision(ITcGatewayObject tcGatewayObjectToBeDeleted);

        /// <summary>
        /// Validates that an object can be saved to an existing item.
        /// </summary>
        /// <param name="tcGatewayObject">The object.</param>
        void ValidateSaveToItemObject(ITcGatewayObject tcGatewayObject);
    }

    /// <summary>
    /// Data read from the server.
    /// </summary>
    public interface IServerDataProvider
    {
        /// <summary>
        /// Gets the list of values of a property.
        /// </summary>
        /// <param name="teamcenterObjectType">The type.</param>
        /// <param name="propertyName">The property.</param>
        /// <returns>The list of values.</returns>
        ITcPropertyListOfValues FetchLovData(string teamcenterObjectType, string propertyName);

        /// <summary>
        /// Gets the home folder, or the subfolders of a folder.
        /// </summary>
        /// <param name="currentFolder">The folder, or null for the home folder.</param>
        /// <returns>The folder.</returns>
        ITeamcenterFolder GetTeamCenterFolderHierarchy(ITeamcenterFolder currentFolder);

        /// <summary>
        /// Gets the projects of the logged in user.
        /// </summary>
        /// <returns>Project ids and names.</returns>
        Dictionary<string, string> GetProjects();

        /// <summary>
        /// Generates a new item id and revision id.
        /// </summary>
        /// <param name="tcType">The item type.</param>
        /// <returns>The ids.</returns>
        Dictionary<string, string> GetItemIdAndRevisionId(string tcType);

        /// <summary>
        /// Gets the next revision id.
        /// </summary>
        /// <param name="tcGatewayObject">The object.</param>
        /// <returns>The next revision id.</returns>
        IVersionInformation GetNextRevisionId(ITcGatewayObject tcGatewayObject);

        /// <summary>
        /// Gets the latest dataset version number.
        /// </summary>
        /// <param name="tcGatewayObject">The object.</param>
        /// <returns>The version.</returns>
        IVersionInformation GetLatestVersionNumber(ITcGatewayObject tcGatewayObject);

        /// <summary>
        /// Gets the number of dataset versions.
        /// </summary>
        /// <param name="tcGatewayObject">The object.</param>
        /// <returns>The count.</returns>
        int GetTotalDatasetVersionCount(ITcGatewayObject tcGatewayObject);

        /// <summary>
        /// Gets the projects the object is assigned to.
        /// </summary>
        /// <param name="tcGatewayObject">The object.</param>
        /// <returns>The project ids.</returns>
        string[] GetRelatedTcProjects(ITcGatewayObject tcGatewayObject);

        /// <summary>
        /// Searches items.
        /// </summary>
        /// <param name="searchParams">The search parameters.</param>
        /// <returns>The items found.</returns>
        List<ITcGatewayObject> GetSearchResult(ITcGatewaySearchParams searchParams);

        /// <summary>
        /// Gets the revisions of an item with their states.
        /// </summary>
        /// <param name="itemTcGatewayObject">The item.</param>
        /// <param name="revisionSearchParam">The revision, or empty for all.</param>
        /// <returns>The revisions found.</returns>
        List<ITcGatewaySearchObject> GetSearchResultDetails(ITcGatewayObject itemTcGatewayObject, string revisionSearchParam);

        /// <summary>
        /// Gets the properties of an item.
        /// </summary>
        /// <param name="itemTcGatewayObject">The item.</param>
        /// <returns>The properties.</returns>
        ITcGatewayObjectProperties GetItemObjectProperties(ITcGatewayObject itemTcGatewayObject);

        /// <summary>
        /// Gets the properties of a revision and its dataset.
        /// </summary>
        /// <param name="itemTcGatewayObject">The revision.</param>
        /// <returns>The revision's and the dataset's properties.</returns>
        List<ITcGatewayObjectProperties> GetRevisionAndDatasetObjectProperties(ITcGatewayObject itemTcGatewayObject);

        /// <summary>
        /// Gets a type and its subtypes.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>Type names and display names.</returns>
        Dictionary<string, string> GetTypeAndSubtypes(string type);

        /// <summary>
        /// Gets the mapped properties of the types asked for.
        /// </summary>
        /// <returns>Mapped properties by type.</returns>
        Dictionary<string, List<ITcAdditionalProperties>> GetMappingPropertiesForAllTypes();

        /// <summary>
        /// Reads the values of the mapped properties.
        /// </summary>
        /// <param name="tcGatewayObject">The item or revision.</param>
        /// <returns>The properties with their values.</returns>
        List<ITcAdditionalProperties> GetValuesOfMappedProperties(ITcGatewayObject tcGatewayObject);

        /// <summary>
        /// Determines whether an item exists.
        /// </summary>
        /// <param name="itemId">The item id.</param>
        /// <returns>True if it exists.</returns>
        bool IsItemExists(string itemId);

        /// <summary>
        /// Determines whether a revision exists.
        /// </summary>
        /// <param name="itemId">The item id.</param>
        /// <param name="revisionId">The revision id.</param>
        /// <returns>True if it exists.</returns>
        bool IsRevisionExists(string itemId, string revisionId);

        /// <summary>
        /// Gets the revision's information.
        /// </summary>
        /// <param name="tcGatewayObject">The revision.</param>
        /// <returns>The information.</returns>
        IVersionInformation GetRevisionInformation(ITcGatewayObject tcGatewayObject);
    }

    /// <summary>
    /// A gateway adapter: all that the gateway host calls.
    /// </summary>
    public interface IGatewayAdapter : IAdapterConnectionHandler, IServerDataProvider, IGatewayLockManager, IGatewayObjectManager, ICryptoService
    {
    }
}

using System.Collections.Generic;

namespace Siemens.Automation.TcGateway.Basic
{
    /// <summary>
    /// A TIA library or project as the gateway hands it to the adapter.
    /// </summary>
    public interface ITcGatewayObject
    {
        /// <summary>Gets or sets the item id.</summary>
        string ItemId { get; set; }

        /// <summary>Gets or sets the name.</summary>
        string Name { get; set; }

        /// <summary>Gets or sets the revision id.</summary>
        string RevisionId { get; set; }

        /// <summary>Gets or sets the revision id that a revise starts from.</summary>
        string PreviousRevisionId { get; set; }

        /// <summary>Gets or sets the Teamcenter item type.</summary>
        string TeamcenterType { get; set; }

        /// <summary>Gets or sets whether it is a library or a project.</summary>
        VersionedObjectType Type { get; set; }

        /// <summary>Gets or sets the mapped properties.</summary>
        List<ITcAdditionalProperties> AdditionalProperties { get; set; }

        /// <summary>Gets or sets the path of the archive file, or the folder to fetch into.</summary>
        string ArchiveFilePath { get; set; }

        /// <summary>Gets or sets the comment.</summary>
        string Comment { get; set; }

        /// <summary>Gets or sets the unique id of the folder to create in.</summary>
        string FolderId { get; set; }

        /// <summary>Gets or sets the projects, id to name.</summary>
        Dictionary<string, string> Project { get; set; }
    }

    /// <summary>
    /// A TIA library or project as the gateway hands it to the adapter.
    /// </summary>
    public class TcGatewayObject : ITcGatewayObject
    {
        /// <inheritdoc/>
        public string ItemId { get; set; }

        /// <inheritdoc/>
        public string Name { get; set; }

        /// <inheritdoc/>
        public string RevisionId { get; set; }

        /// <inheritdoc/>
        public string PreviousRevisionId { get; set; }

        /// <inheritdoc/>
        public string TeamcenterType { get; set; }

        /// <inheritdoc/>
        public VersionedObjectType Type { get; set; }

        /// <inheritdoc/>
        public List<ITcAdditionalProperties> AdditionalProperties { get; set; }

        /// <inheritdoc/>
        public string ArchiveFilePath { get; set; }

        /// <inheritdoc/>
        public string Comment { get; set; }

        /// <inheritdoc/>
        public string FolderId { get; set; }

        /// <inheritdoc/>
        public Dictionary<string, string> Project { get; set; }
    }

    /// <summary>
    /// The parameters of a search.
    /// </summary>
    public interface ITcGatewaySearchParams
    {
        /// <summary>Gets or sets the item id.</summary>
        string ItemId { get; set; }

        /// <summary>Gets or sets the item name.</summary>
        string ItemName { get; set; }

        /// <summary>Gets or sets the TIA object name.</summary>
        string TiaName { get; set; }

        /// <summary>Gets or sets the revision id.</summary>
        string RevisionId { get; set; }

        /// <summary>Gets or sets the Teamcenter types to search.</summary>
        List<string> TeamcenterTypes { get; set; }

        /// <summary>Gets or sets whether libraries or projects are searched.</summary>
        VersionedObjectType Type { get; set; }
    }

    /// <summary>
    /// The parameters of a search.
    /// </summary>
    public class TcGatewaySearchParams : ITcGatewaySearchParams
    {
        /// <inheritdoc/>
        public string ItemId { get; set; }

        /// <inheritdoc/>
        public string ItemName { get; set; }

        /// <inheritdoc/>
        public string TiaName { get; set; }

        /// <inheritdoc/>
        public string RevisionId { get; set; }

        /// <inheritdoc/>
        public List<string> TeamcenterTypes { get; set; }

        /// <inheritdoc/>
        public VersionedObjectType Type { get; set; }
    }

    /// <summary>
    /// A revision found, with the states of the revision and its dataset.
    /// </summary>
    public interface ITcGatewaySearchObject
    {
        /// <summary>Gets or sets the object.</summary>
        ITcGatewayObject TcGatewayObject { get; set; }

        /// <summary>Gets or sets the state of the dataset.</summary>
        TeamcenterStatus DatasetStatus { get; set; }

        /// <summary>Gets or sets the state of the revision.</summary>
        TeamcenterStatus ItemRevisionStatus { get; set; }
    }

    /// <summary>
    /// A revision found, with the states of the revision and its dataset.
    /// </summary>
    public class TcGatewaySearchObject : ITcGatewaySearchObject
    {
        /// <inheritdoc/>
        public ITcGatewayObject TcGatewayObject { get; set; }

        /// <inheritdoc/>
        public TeamcenterStatus DatasetStatus { get; set; }

        /// <inheritdoc/>
        public TeamcenterStatus ItemRevisionStatus { get; set; }
    }

    /// <summary>
    /// The properties of an item, revision or dataset.
    /// </summary>
    public interface ITcGatewayObjectProperties
    {
        /// <summary>Gets or sets the description.</summary>
        string Description { get; set; }

        /// <summary>Gets or sets the display name of the type.</summary>
        string DisplayName { get; set; }

        /// <summary>Gets or sets the last modification date and time.</summary>
        string LastModified { get; set; }

        /// <summary>Gets or sets the owning user, "name( id )".</summary>
        string OwningUser { get; set; }

        /// <summary>Gets or sets the access of the logged in user.</summary>
        TcReadWriteAccess ReadWriteAccess { get; set; }

        /// <summary>Gets or sets the state: None, Released or the checking-out user.</summary>
        string Status { get; set; }

        /// <summary>Gets or sets whether it is a library or a project.</summary>
        VersionedObjectType Type { get; set; }

        /// <summary>Gets or sets whether these are a dataset's properties.</summary>
        bool IsDataset { get; set; }
    }

    /// <summary>
    /// The properties of an item, revision or dataset.
    /// </summary>
    public class TcGatewayObjectProperties : ITcGatewayObjectProperties
    {
        /// <inheritdoc/>
        public string Description { get; set; }

        /// <inheritdoc/>
        public string DisplayName { get; set; }

        /// <inheritdoc/>
        public string LastModified { get; set; }

        /// <inheritdoc/>
        public string OwningUser { get; set; }

        /// <inheritdoc/>
        public TcReadWriteAccess ReadWriteAccess { get; set; }

        /// <inheritdoc/>
        public string Status { get; set; }

        /// <inheritdoc/>
        public VersionedObjectType Type { get; set; }

        /// <inheritdoc/>
        public bool IsDataset { get; set; }
    }

    /// <summary>
    /// Information on a version, a revision or new ids.
    /// </summary>
    public interface IVersionInformation
    {
        /// <summary>Gets or sets the comments.</summary>
        string Comments { get; set; }

        /// <summary>Gets or sets the name of the fetched file.</summary>
        string DataSetFileName { get; set; }

        /// <summary>Gets or sets the dataset version number.</summary>
        string DatasetVersionId { get; set; }

        /// <summary>Gets or sets the item id.</summary>
        string ItemId { get; set; }

        /// <summary>Gets or sets the display name of the revision type.</summary>
        string TeamcenterRevisionType { get; set; }

        /// <summary>Gets or sets the item type.</summary>
        string TeamcenterType { get; set; }

        /// <summary>Gets or sets the revision id.</summary>
        string UniqueRevisionId { get; set; }
    }

    /// <summary>
    /// Information on a version, a revision or new ids.
    /// </summary>
    public class VersionInformation : IVersionInformation
    {
        /// <inheritdoc/>
        public string Comments { get; set; }

        /// <inheritdoc/>
        public string DataSetFileName { get; set; }

        /// <inheritdoc/>
        public string DatasetVersionId { get; set; }

        /// <inheritdoc/>
        public string ItemId { get; set; }

        /// <inheritdoc/>
        public string TeamcenterRevisionType { get; set; }

        /// <inheritdoc/>
        public string TeamcenterType { get; set; }

        /// <inheritdoc/>
        public string UniqueRevisionId { get; set; }
    }

    /// <summary>
    /// A folder of the user's Home folder hierarchy.
    /// </summary>
    public interface ITeamcenterFolder
    {
        /// <summary>Gets or sets the name.</summary>
        string FolderName { get; set; }

        /// <summary>Gets or sets the unique id.</summary>
        string FolderUniqueId { get; set; }

        /// <summary>Gets or sets the parent folder.</summary>
        ITeamcenterFolder Parent { get; set; }

        /// <summary>Gets the subfolders.</summary>
        List<ITeamcenterFolder> Children { get; }
    }

    /// <summary>
    /// A folder of the user's Home folder hierarchy.
    /// </summary>
    public class TeamcenterFolder : ITeamcenterFolder
    {
        /// <inheritdoc/>
        public string FolderName { get; set; }

        /// <inheritdoc/>
        public string FolderUniqueId { get; set; }

        /// <inheritdoc/>
        public ITeamcenterFolder Parent { get; set; }

        /// <inheritdoc/>
        public List<ITeamcenterFolder> Children { get; } = new List<ITeamcenterFolder>();
    }
}

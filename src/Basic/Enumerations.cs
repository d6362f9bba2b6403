namespace Siemens.Automation.TcGateway.Basic
{
    /// <summary>
    /// Whether an object is a TIA library or a TIA project.
    /// </summary>
    public enum VersionedObjectType
    {
        /// <summary>A TIA library.</summary>
        LibraryObject,

        /// <summary>A TIA project.</summary>
        ProjectObject,

        /// <summary>A TIA library.</summary>
        LibraryVersionedObjectType = LibraryObject,

        /// <summary>A TIA project.</summary>
        ProjectVersionedObjectType = ProjectObject
    }

    /// <summary>
    /// The level a mapped property is on.
    /// </summary>
    public enum TcPropertyMappingLevel
    {
        /// <summary>The item.</summary>
        ItemLevel,

        /// <summary>The item master form.</summary>
        ItemMasterFormLevel,

        /// <summary>The item revision.</summary>
        ItemRevisionLevel,

        /// <summary>The item revision master form.</summary>
        ItemRevisionMasterFormLevel,

        /// <summary>The item.</summary>
        Item = ItemLevel,

        /// <summary>The item master form.</summary>
        Item_Master_Form = ItemMasterFormLevel,

        /// <summary>The item revision.</summary>
        ItemRevison = ItemRevisionLevel,

        /// <summary>The item revision master form.</summary>
        ItemRevision_Master_Form = ItemRevisionMasterFormLevel
    }

    /// <summary>
    /// The value type of a mapped property, numbered as Teamcenter's property value types.
    /// </summary>
    public enum TcMappedAttributeType
    {
        /// <summary>A character.</summary>
        CharType = 1,

        /// <summary>A date and time.</summary>
        DataTimeType = 2,

        /// <summary>A double.</summary>
        DoubleType = 3,

        /// <summary>A float.</summary>
        FloatType = 4,

        /// <summary>An integer.</summary>
        IntType = 5,

        /// <summary>A boolean.</summary>
        BoolType = 6,

        /// <summary>A string.</summary>
        StringType = 8,

        /// <summary>A text.</summary>
        Text = 12
    }

    /// <summary>
    /// How a list of values is used.
    /// </summary>
    public enum ListofValuesUsage
    {
        /// <summary>A range between a lower and an upper limit.</summary>
        RangeUsage = 2
    }

    /// <summary>
    /// The state of a revision or dataset.
    /// </summary>
    public enum TeamcenterStatus
    {
        /// <summary>Neither checked out nor released.</summary>
        None,

        /// <summary>Released.</summary>
        Released,

        /// <summary>Checked out by the logged in user.</summary>
        CheckOutedByCurrentUser,

        /// <summary>Checked out by another user.</summary>
        CheckOutedByOthers
    }

    /// <summary>
    /// The access of the logged in user to an object.
    /// </summary>
    public enum TcReadWriteAccess
    {
        /// <summary>Write access.</summary>
        NoAccess,

        /// <summary>Read access only.</summary>
        ReadOrCopy
    }

    /// <summary>
    /// The level of an object, an index into the item, revision and dataset objects.
    /// </summary>
    public enum ObjectLevel
    {
        /// <summary>The item.</summary>
        Item = 0,

        /// <summary>The revision.</summary>
        RevisionObject = 1,

        /// <summary>The dataset.</summary>
        DatasetObject = 2
    }

    /// <summary>
    /// The object to check out or in, an index into the item, revision and dataset objects.
    /// </summary>
    public enum CheckOutOrCheckIn
    {
        /// <summary>The item.</summary>
        ItemTypeObject = 0,

        /// <summary>The revision.</summary>
        RevisionTypeObject = 1,

        /// <summary>The dataset.</summary>
        DatasetTypeObject = 2
    }

    /// <summary>
    /// The index of the revision's and the dataset's properties.
    /// </summary>
    public enum IconPropertySetter
    {
        /// <summary>The revision.</summary>
        ItemRevision = 0,

        /// <summary>The dataset.</summary>
        DataSet = 1
    }

    /// <summary>
    /// The index of the item or revision level and the master form level.
    /// </summary>
    public enum MappedAttributeGetterSettter
    {
        /// <summary>The item or revision.</summary>
        ItemOrRevision = 0,

        /// <summary>The master form.</summary>
        MasterForm = 1
    }

    /// <summary>
    /// Teamcenter's warnings at login.
    /// </summary>
    public enum EnumTcConnectionWarnings
    {
        /// <summary>The user lacks the role asked for in the group.</summary>
        NOGROUPROLES = 214102,

        /// <summary>The user is not in the group asked for.</summary>
        NOUSERGROUPS = 214109
    }
}

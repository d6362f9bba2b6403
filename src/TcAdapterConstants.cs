/*
 * Collects the adapter's fixed values in one static class so every caller uses the same literal:
 * connection parameter keys, Teamcenter type and dataset names, model object property names, saved
 * query names, numeric property kinds and list positions, and message codes. Nothing here runs or
 * holds state; each member is a const, so it can also serve as a switch label or attribute
 * argument. Several members carry the same string value, so pick a member by the object being
 * read, not by its value.
 */
using System;

namespace Siemens.Automation.TcGateway.TcAdapter
{
   /// <summary>
   /// Static, so it cannot be instantiated; members are reached as TcAdapterConstants.Member.
   /// </summary>
   internal static class TcAdapterConstants
   {
      #region Constant Variables

      /// <summary>
      /// Parameter Names for connection
      /// </summary>
      public const string UserName = "UserName";
      public const string Password = "Password";
      public const string Server = "Server";
      public const string Instance = "Instance";
      public const string Group = "Group";
      public const string Role = "Role";
      public const string User = "User";
      /// <summary>
      /// Unlike the parameter keys around it, this value is not the same as its member name, so
      /// code that expects a key equal to the name will not find it.
      /// </summary>
      public const string Discriminator = "TC4TIA";
      public const string ItemId = "ItemId";
      public const string RevisionId = "RevisionId";
      /// <summary>
      /// Exact status text; it differs from TcmReleased ("TCM Released"), and the == operator on
      /// strings is case- and space-sensitive, so the two never match each other.
      /// </summary>
      public const string ReleasedStatus = "Released";
      public const string ObjectStatusNone = "None";
      /// <summary>
      /// The asterisks on both sides make this a search pattern rather than a type name like the
      /// exact names around it.
      /// </summary>
      public const string FolderSearchString = "*Folder*";
      /// <summary>
      /// A display-style label with a space; the property name for the same idea is OwningUser
      /// ("owning_user"), and the two are not interchangeable.
      /// </summary>
      public const string OwningUserParameterName = "Owning User";
      public const string TcLibraryType = "T4TiaLibrary";
      public const string TcProjectType = "T4TiaProject";
      public const string TiaItemDataset = "TiaItemDataset";
      public const string Zip = "Zip";
      /// <summary>
      /// Differs from Zip only in case and wording, so an ordinal comparison treats "Zip" and
      /// "ZIPFILE" as different values.
      /// </summary>
      public const string ZipFile = "ZIPFILE";
      public const string Name = "Name";
      public const string Type = "Type";
      /// <summary>
      /// Display-style label "Item ID"; the property name is ItemIdProperty ("item_id").
      /// </summary>
      public const string ItemObjectId = "Item ID";
      public const string TcLibraryRevisionType = "T4TiaLibraryRevision";
      public const string TcProjectRevisionType = "T4TiaProjectRevision";
      /// <summary>
      /// Project and library each have their own dataset and dataset-reference names; using the
      /// Project name for a library object mixes the two kinds.
      /// </summary>
      public const string T4TiaProjectDataset = "T4TiaProjectDataset";
      public const string T4TiaLibraryDataset = "T4TiaLibraryDataset";
      public const string T4TiaProjectDatasetReference = "T4TiaProjectDatasetReference";
      public const string T4TiaLibraryDatasetReference = "T4TiaLibraryDatasetReference";


      /// <summary>
      /// Constant variables for Teamcnenter Model Object Property names
      /// </summary>
      public const string RoleProperty = "the_role";
      public const string GroupProperty = "the_group";
      public const string RoleNameProperty = "role_name";
      /// <summary>
      /// Same value "name" as ReleaseStatusNameProperty; both exist so each object kind reads
      /// through its own member.
      /// </summary>
      public const string GroupNameProperty = "name";
      public const string Contents = "contents";
      public const string HomeFolder = "home_folder";
      public const string ObjectString = "object_string";
      public const string ObjectName = "object_name";
      public const string ObjectType = "object_type";
	  public const string NewStuff = "Newstuff";
	   public const string ImanSpecification = "IMAN_specification";	
      public const string ItemIdProperty = "item_id";
      public const string CurrentRevisionIdProperty = "current_revision_id";
      public const string RevisionList = "revision_list";
      public const string ReleaseStatus = "release_statuses";
      /// <summary>
      /// These saved query names share the __T4Tia_ prefix; GeneralQueryName is the only query name
      /// here without it.
      /// </summary>
      public const string ItemQueryName = "__T4Tia_Item";
      public const string ItemRevisionQueryName = "__T4Tia_ItemRevision";
      public const string SearchQueryId = "__T4Tia_ItemWithRevision";
      public const string ItemRevisionOrderBy = "__T4Tia_RevisionsOrderbyCreatedDateTime";
      public const string Revision = "Revision";
      public const string CheckedOutUser = "checked_out_user";
      /// <summary>
      /// Same value "user_name" as tcUser_Name; two members name one property string.
      /// </summary>
      public const string CheckOutUserName = "user_name";
      public const string HighestRevProp = "highest_rev_prop";
      public const string RevisionsProp = "revisions_prop";
      public const string RefList = "ref_list";
      public const string OriginalFileName = "original_file_name";
      public const string TiaObjectName = "t4tia_object_name";
      public const string TiaDescription = "t4tia_description";
      public const string ReleaseStatusNameProperty = "name";
      public const string TcmReleased = "TCM Released";
      public const string OwningUser = "owning_user";
      public const string LastModifiedDate = "last_mod_date";
      public const string UserId = "user_id";
      public const string tcUser_Name = "user_name";
      public const string ItemsTag = "items_tag";
      public const string RevisionNumberProp = "revision_number";
      public const string ItemRevisionId = "item_revision_id";
      public const string RevisionRelation = "revision";
      public const string VolumeProperty = "volume";
      /// <summary>
      /// The three dots are part of the literal, so trimming them changes the name.
      /// </summary>
      public const string GeneralQueryName = "General...";
      public const string ItemTypeName = "item_type_name";
      public const string MappingParts = "mapping_parts";
      /// <summary>
      /// The lov_ property names are kept together; the lower and upper limit names are separate
      /// from lov_values.
      /// </summary>
      public const string LovValueDescriptions = "lov_value_descriptions";
      public const string LovUsage = "lov_usage";
      public const string LovValues = "lov_values";
      public const string LovLowerLimit = "lov_lower_limit";
      public const string LovUpperLimit = "lov_upper_limit";
      public const string Required = "required";
      public const string PropertyName = "property_name";
      public const string RelationshipName = "relationship_name";
      public const string TypeName = "type_name";
      /// <summary>
      /// Generic type names, distinct from the project- and library-specific types above.
      /// </summary>
      public const string ItemRevision = "ItemRevision";
      public const string Item = "Item";
      public const string IMANMasterForm = "IMAN_master_form";
      public const string IMANMasterFormRev = "IMAN_master_form_rev";
      public const string CadMaster = "cad_master";

      /// <summary>
      /// Teamcenter Constants
      /// </summary>
      public const int AttributeProperty = 1;
      public const int CompoundProperty = 4;
      public const int RuntimeProperty = 5;
      public const int TypeReference = 9;
      public const int UntypeReference = 10;
      public const int ExternalReference = 11;
      /// <summary>
      /// Literal numeric codes; changing one changes every place that compares against it.
      /// </summary>
      public const int ErrorCodeForWrongRole = 214102;
      public const int ErrorCodeForEmptyGroup = 214109;
      /// <summary>
      /// Zero-based positions. Several share a value (ItemIndex and DatasetParentObject are both 0;
      /// ItemRevisionIndex and DatasetVersionObject are both 1), so each must be used with the list
      /// it was named for.
      /// </summary>
      public const int DatasetIndex = 2;
      public const int ItemRevisionIndex = 1;
      public const int DatasetParentObject = 0;
      public const int DatasetVersionObject = 1;
      public const int ItemIndex = 0;

      /// <summary>
      /// Message Codes
      /// </summary>
      public const string FeedBackServiceId = "Siemens.Automation.TcGateway.Basic.CommonFeedback";
      /// <summary>
      /// Each message code's value equals its member name, so a code read back as text maps
      /// straight to the member.
      /// </summary>
      public const string ConnectionError = "ConnectionError";

      public const string GenerateIdError = "GenerateIdError";

      public const string GetUserTeamcenterProject = "GetUserTeamcenterProject";

      public const string CreateItemError = "CreateItemError";

      public const string AssociateItemToTeamcenterProjectError = "AssociateItemToTeamcenterProjectError";

      public const string CheckInCheckOutError = "CheckInCheckOutError";

      public const string FolderHeirarchyError = "FolderHeirarchyError";

      public const string LovDataError = "LovDataError";

      public const string CreateVersionError = "CreateVersionError";

      public const string CreateRevisionError = "CreateRevisionError";

      public const string FetchObjectError = "FetchObjectError";

      public const string GetLatestDatasetVersionInfoError = "GetLatestDatasetVersionInfoError";

      public const string SetPropertiesError = "SetPropertiesError";

      public const string GetRevisionsError = "GetRevisionsError";

      public const string GetSearchResultError = "GetSearchResultError";

      public const string InvalidFileAttachedToDataset = "InvalidFileAttachedToDataset";

      public const string UploadError = "UploadError";

      public const string GetMappingAttributesError = "GetMappingAttributesError";

      public const string AdapterErrorWithHelp = "AdapterErrorWithHelp";

      public const string RoleWarning = "RoleWarning";

      public const string SaveToItemValidationError = "SaveToItemValidationError";

      public const string NoConnectionError = "NoConnectionError";

      public const string TcProjectCheckOutByOtherUser = "TcProjectCheckOutByOtherUser";

      public const string TcLibraryCheckOutByOtherUser = "TcLibraryCheckOutByOtherUser";

      public const string TcDatasetInvalidError = "TcDatasetInvalidError";

      public const string TcDatasetNotPresentError = "TcDatasetNotPresentError";

      public const string TcMultipleDatasetPresentError = "TcMultipleDatasetPresentError";

      public const string TcItemNotPresentError = "TcItemNotPresentError";

      public const string TcMultipleDatasetFilesError ="TcMultipleDatasetFilesError";

      public const string TcItemRevisionNotPresentError = "TcItemRevisionNotPresentError";

      public const string TcItemRevisionPresentError = "TcItemRevisionPresentError";

      public const string TcTypeError = "TcTypeError";

      public const string SearchQueryNotFoundError = "SearchQueryNotFoundError";
      
      public const string LibraryRevisionNotFoundError = "LibraryRevisionNotFoundError";

      /// <summary>
      /// The trailing space here and the leading space in RevisionLabel let plain concatenation
      /// read correctly: "Item ID: " + "1000" + " Revision: " + "A" gives "Item ID: 1000 Revision:
      /// A".
      /// </summary>
      public const string ItemIdLabel = "Item ID: ";

      public const string RevisionLabel = " Revision: ";

      public const string TcUTF8Error = "TcUTF8Error";

      public const string TcTypeMismatchError = "TcTypeMismatchError";

      public const string DataSetNameMismatchError = "DataSetNameMismatchError";

      public const string DataSetNameMismatchErrorForLibrary = "DataSetNameMismatchErrorForLibrary";

      public const string TiaDataSetNotAvailableError = "TiaDataSetNotAvailableError";

      public const string TcVolumeNullWarning = "TcVolumeNullWarning";

      public const string TcClientMajorVersionGreaterError = "TcClientMajorVersionGreaterError";

      public const string TcClientMajorVersionLesserError = "TcClientMajorVersionLesserError";
      #endregion
   }
}

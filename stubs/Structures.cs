// Stand-in for the request and response structures of the Teamcenter SOA services (Teamcenter is not available here).
using System;
using System.Collections;
using Teamcenter.Soa.Client.Model;
using Teamcenter.Soa.Client.Model.Strong;

namespace Teamcenter.Services.Loose.Core._2006_03.FileManagement
{
    /// <summary>The files to attach to a dataset.</summary>
    public class GetDatasetWriteTicketsInputData
    {
        /// <summary>Gets or sets the dataset.</summary>
        public Dataset Dataset { get; set; }

        /// <summary>Gets or sets whether a new version is made.</summary>
        public bool CreateNewVersion { get; set; }

        /// <summary>Gets or sets the files.</summary>
        public DatasetFileInfo[] DatasetFileInfos { get; set; }
    }

    /// <summary>A file to attach to a dataset.</summary>
    public class DatasetFileInfo
    {
        /// <summary>Gets or sets the local path of the file.</summary>
        public string FileName { get; set; }

        /// <summary>Gets or sets the named reference to attach it under.</summary>
        public string NamedReferencedName { get; set; }

        /// <summary>Gets or sets whether a same-named file is replaced.</summary>
        public bool AllowReplace { get; set; }

        /// <summary>Gets or sets whether the file is text.</summary>
        public bool IsText { get; set; }
    }
}

namespace Teamcenter.Services.Strong.Core._2006_03.DataManagement
{
    /// <summary>A relation between two objects.</summary>
    public class Relationship
    {
        /// <summary>Gets or sets the primary object.</summary>
        public ModelObject PrimaryObject { get; set; }

        /// <summary>Gets or sets the secondary object.</summary>
        public ModelObject SecondaryObject { get; set; }

        /// <summary>Gets or sets the relation type.</summary>
        public string RelationType { get; set; }
    }

    /// <summary>The response of CreateRelations.</summary>
    public class CreateRelationsResponse
    {
        /// <summary>Gets or sets the service data.</summary>
        public ServiceData ServiceData { get; set; }
    }

    /// <summary>A request for new item ids.</summary>
    public class GenerateItemIdsAndInitialRevisionIdsProperties
    {
        /// <summary>Gets or sets the item type.</summary>
        public string ItemType { get; set; }

        /// <summary>Gets or sets how many ids.</summary>
        public int Count { get; set; }
    }

    /// <summary>The response of GenerateItemIdsAndInitialRevisionIds.</summary>
    public class GenerateItemIdsAndInitialRevisionIdsResponse
    {
        /// <summary>Gets or sets the ids, an array of <see cref="ItemIdsAndInitialRevisionIds"/> per request index.</summary>
        public Hashtable OutputItemIdsAndInitialRevisionIds { get; set; }

        /// <summary>Gets or sets the service data.</summary>
        public ServiceData ServiceData { get; set; }
    }

    /// <summary>A new item id with its first revision id.</summary>
    public class ItemIdsAndInitialRevisionIds
    {
        /// <summary>Gets or sets the item id.</summary>
        public string NewItemId { get; set; }

        /// <summary>Gets or sets the revision id.</summary>
        public string NewRevId { get; set; }
    }

    /// <summary>A request for the next revision id of an item.</summary>
    public class GenerateRevisionIdsProperties
    {
        /// <summary>Gets or sets the item.</summary>
        public ModelObject Item { get; set; }

        /// <summary>Gets or sets the item type.</summary>
        public string ItemType { get; set; }
    }

    /// <summary>The response of GenerateRevisionIds.</summary>
    public class GenerateRevisionIdsResponse
    {
        /// <summary>Gets or sets the ids, a <see cref="RevisionIds"/> per request index.</summary>
        public Hashtable OutputRevisionIds { get; set; }

        /// <summary>Gets or sets the service data.</summary>
        public ServiceData ServiceData { get; set; }
    }

    /// <summary>A new revision id.</summary>
    public class RevisionIds
    {
        /// <summary>Gets or sets the revision id.</summary>
        public string NewRevId { get; set; }
    }

    /// <summary>The properties of an item to create with CreateItems.</summary>
    public class ItemProperties
    {
    }

    /// <summary>The response of CreateItems.</summary>
    public class CreateItemsResponse
    {
    }
}

namespace Teamcenter.Services.Strong.Core._2007_01.DataManagement
{
    /// <summary>Property values as strings.</summary>
    public class VecStruct
    {
        /// <summary>Gets or sets the values.</summary>
        public string[] StringVec { get; set; }
    }

    /// <summary>The response of GetItemCreationRelatedInfo.</summary>
    public class GetItemCreationRelatedInfoResponse
    {
        /// <summary>Gets or sets the revision type.</summary>
        public string RevTypeName { get; set; }

        /// <summary>Gets or sets the master forms: the item's, then the revision's.</summary>
        public FormAttributesInfo[] FormAttrs { get; set; }
    }

    /// <summary>A master form type.</summary>
    public class FormAttributesInfo
    {
        /// <summary>Gets or sets the form type.</summary>
        public string FormType { get; set; }
    }
}

namespace Teamcenter.Services.Strong.Core._2007_09.DataManagement
{
    /// <summary>The files to remove from a dataset.</summary>
    public class RemoveNamedReferenceFromDatasetInfo
    {
        /// <summary>Gets or sets the dataset.</summary>
        public Dataset Dataset { get; set; }

        /// <summary>Gets or sets the files.</summary>
        public NamedReferenceInfo[] NrInfo { get; set; }
    }

    /// <summary>A file to remove from a dataset.</summary>
    public class NamedReferenceInfo
    {
        /// <summary>Gets or sets the file object.</summary>
        public ModelObject TargetObject { get; set; }

        /// <summary>Gets or sets the named reference.</summary>
        public string Type { get; set; }

        /// <summary>Gets or sets whether the file object is deleted too.</summary>
        public bool DeleteTarget { get; set; }
    }

    /// <summary>The preferences of ExpandGRMRelationsForPrimary.</summary>
    public class ExpandGRMRelationsPref2
    {
    }

    /// <summary>The response of ExpandGRMRelationsForPrimary.</summary>
    public class ExpandGRMRelationsResponse2
    {
    }
}

namespace Teamcenter.Services.Strong.Core._2008_06.DataManagement
{
    /// <summary>An object to create.</summary>
    public class CreateIn
    {
        /// <summary>Gets or sets the input.</summary>
        public CreateInput Data { get; set; }
    }

    /// <summary>The type and property values of an object to create, and the objects to create with it.</summary>
    public class CreateInput
    {
        /// <summary>Gets or sets the type.</summary>
        public string BoName { get; set; }

        /// <summary>Gets or sets the string values.</summary>
        public Hashtable StringProps { get; set; } = new Hashtable();

        /// <summary>Gets or sets the boolean values.</summary>
        public Hashtable BoolProps { get; set; } = new Hashtable();

        /// <summary>Gets or sets the double values.</summary>
        public Hashtable DoubleProps { get; set; } = new Hashtable();

        /// <summary>Gets or sets the float values.</summary>
        public Hashtable FloatProps { get; set; } = new Hashtable();

        /// <summary>Gets or sets the integer values.</summary>
        public Hashtable IntProps { get; set; } = new Hashtable();

        /// <summary>Gets or sets the date values.</summary>
        public Hashtable DateProps { get; set; } = new Hashtable();

        /// <summary>Gets or sets the inputs of the objects to create with it, an array per relation.</summary>
        public Hashtable CompoundCreateInput { get; set; } = new Hashtable();
    }

    /// <summary>The response of CreateObjects.</summary>
    public class CreateResponse
    {
        /// <summary>Gets or sets the objects created per input.</summary>
        public CreateOut[] Output { get; set; }

        /// <summary>Gets or sets the service data.</summary>
        public ServiceData ServiceData { get; set; }
    }

    /// <summary>The objects created for one input.</summary>
    public class CreateOut
    {
        /// <summary>Gets or sets the objects.</summary>
        public ModelObject[] Objects { get; set; }
    }

    /// <summary>A revision to make.</summary>
    public class ReviseInfo
    {
        /// <summary>Gets or sets the client id.</summary>
        public string ClientId { get; set; }

        /// <summary>Gets or sets the revision to revise.</summary>
        public ItemRevision BaseItemRevision { get; set; }

        /// <summary>Gets or sets the new revision id.</summary>
        public string NewRevId { get; set; }

        /// <summary>Gets or sets how related objects are copied.</summary>
        public DeepCopyData[] DeepCopyInfo { get; set; }
    }

    /// <summary>How a related object is copied on revise.</summary>
    public class DeepCopyData
    {
        /// <summary>Gets or sets the related object.</summary>
        public ModelObject OtherSideObjectTag { get; set; }

        /// <summary>Gets or sets the relation type.</summary>
        public string RelationTypeName { get; set; }

        /// <summary>Gets or sets the name of a copy.</summary>
        public string NewName { get; set; }

        /// <summary>Gets or sets the copy action.</summary>
        public int Action { get; set; }

        /// <summary>Gets or sets whether the revision is the primary object.</summary>
        public bool IsTargetPrimary { get; set; }

        /// <summary>Gets or sets whether the copy is required.</summary>
        public bool IsRequired { get; set; }

        /// <summary>Gets or sets whether relations are copied.</summary>
        public bool CopyRelations { get; set; }
    }

    /// <summary>The response of Revise2.</summary>
    public class ReviseResponse2
    {
        /// <summary>Gets or sets the new revisions, a <see cref="ReviseOutput"/> per client id.</summary>
        public Hashtable ReviseOutputMap { get; set; }

        /// <summary>Gets or sets the service data.</summary>
        public ServiceData ServiceData { get; set; }
    }

    /// <summary>A new revision.</summary>
    public class ReviseOutput
    {
        /// <summary>Gets or sets the new revision.</summary>
        public ItemRevision NewItemRev { get; set; }
    }
}

namespace Teamcenter.Services.Strong.Core._2010_04.DataManagement
{
    /// <summary>A type whose subtypes are asked for.</summary>
    public class BOWithExclusionIn
    {
        /// <summary>Gets or sets the type.</summary>
        public string BoTypeName { get; set; }
    }

    /// <summary>The response of FindDisplayableSubBusinessObjectsWithDisplayNames.</summary>
    public class DisplayableSubBusinessObjectsResponse
    {
        /// <summary>Gets or sets the types per input.</summary>
        public DisplayableSubBOsOutput[] Output { get; set; }

        /// <summary>Gets or sets the service data.</summary>
        public ServiceData ServiceData { get; set; }
    }

    /// <summary>A type and its subtypes.</summary>
    public class DisplayableSubBOsOutput
    {
        /// <summary>Gets or sets the types.</summary>
        public BOWithDisplayName[] DisplayableBOTypeNames { get; set; }
    }

    /// <summary>A type with its display name.</summary>
    public class BOWithDisplayName
    {
        /// <summary>Gets or sets the type.</summary>
        public string BoName { get; set; }

        /// <summary>Gets or sets the display name.</summary>
        public string BoDisplayName { get; set; }
    }
}

namespace Teamcenter.Services.Strong.Core._2006_03.Session
{
    using Teamcenter.Soa.Client.Model.Strong;

    /// <summary>The response of Login.</summary>
    public class LoginResponse
    {
        /// <summary>Gets or sets the user.</summary>
        public User User { get; set; }

        /// <summary>Gets or sets the session's group member.</summary>
        public ModelObject GroupMember { get; set; }

        /// <summary>Gets or sets the service data.</summary>
        public ServiceData ServiceData { get; set; }
    }
}

namespace Teamcenter.Services.Strong.Core._2007_01.Session
{
    /// <summary>The response of GetSessionGroupMember.</summary>
    public class GetSessionGroupMemberResponse
    {
        /// <summary>Gets or sets the session's group member.</summary>
        public ModelObject GroupMember { get; set; }
    }

    /// <summary>The response of GetTCSessionInfo.</summary>
    public class GetTCSessionInfoResponse
    {
        /// <summary>Gets or sets further information, such as TcServerEncoding.</summary>
        public Hashtable ExtraInfo { get; set; }
    }
}

namespace Teamcenter.Services.Strong.Core._2007_09.ProjectLevelSecurity
{
    /// <summary>Objects to assign to projects.</summary>
    public class AssignedOrRemovedObjects
    {
        /// <summary>Gets or sets the objects to assign.</summary>
        public ModelObject[] ObjectToAssign { get; set; }

        /// <summary>Gets or sets the projects.</summary>
        public TC_Project[] Projects { get; set; }
    }
}

namespace Teamcenter.Services.Strong.Core._2009_10.ProjectLevelSecurity
{
    /// <summary>A request for a user's projects.</summary>
    public class UserProjectsInfoInput
    {
        /// <summary>Gets or sets the user.</summary>
        public User User { get; set; }

        /// <summary>Gets or sets whether only active projects are given.</summary>
        public bool ActiveProjectsOnly { get; set; }

        /// <summary>Gets or sets whether only projects the user is privileged in are given.</summary>
        public bool PrivilegedProjectsOnly { get; set; }
    }

    /// <summary>The response of GetUserProjects.</summary>
    public class UserProjectsInfoResponse
    {
        /// <summary>Gets or sets the projects per input.</summary>
        public UserProjectsInfo[] UserProjectInfos { get; set; }

        /// <summary>Gets or sets the service data.</summary>
        public ServiceData ServiceData { get; set; }
    }

    /// <summary>The projects of a user.</summary>
    public class UserProjectsInfo
    {
        /// <summary>Gets or sets the projects.</summary>
        public ProjectInfo[] ProjectsInfo { get; set; }
    }

    /// <summary>A project.</summary>
    public class ProjectInfo
    {
        /// <summary>Gets or sets the project.</summary>
        public TC_Project Project { get; set; }
    }
}

namespace Teamcenter.Services.Strong.Core._2013_05.LOV
{
    /// <summary>The object and operation a list of values is asked for.</summary>
    public class LOVInput
    {
        /// <summary>Gets or sets the type.</summary>
        public string BoName { get; set; }

        /// <summary>Gets or sets the operation.</summary>
        public string OperationName { get; set; }
    }

    /// <summary>The paging of a list of values.</summary>
    public class LovFilterData
    {
        /// <summary>Gets or sets the most values in all.</summary>
        public int MaxResults { get; set; }

        /// <summary>Gets or sets the values a page.</summary>
        public int NumberToReturn { get; set; }
    }

    /// <summary>A request for the list of values of a property.</summary>
    public class InitialLovData
    {
        /// <summary>Gets or sets the property.</summary>
        public string PropertyName { get; set; }

        /// <summary>Gets or sets the paging.</summary>
        public LovFilterData FilterData { get; set; }

        /// <summary>Gets or sets the object and operation.</summary>
        public LOVInput LovInput { get; set; }
    }

    /// <summary>A page of a list of values.</summary>
    public class LOVSearchResults
    {
        /// <summary>Gets or sets the column names.</summary>
        public LOVBehaviorData BehaviorData { get; set; }

        /// <summary>Gets or sets the rows of this page.</summary>
        public LOVValueRow[] LovValues { get; set; }

        /// <summary>Gets or sets whether pages follow.</summary>
        public bool MoreValuesExist { get; set; }

        /// <summary>Gets or sets where the next page starts.</summary>
        public LOVData LovData { get; set; }
    }

    /// <summary>How a list of values is read.</summary>
    public class LOVBehaviorData
    {
        /// <summary>Gets or sets the column names.</summary>
        public LOVColumnNames ColumnNames { get; set; }
    }

    /// <summary>The column names of a list of values.</summary>
    public class LOVColumnNames
    {
        /// <summary>Gets or sets the column of the values.</summary>
        public string LovValueProp { get; set; }

        /// <summary>Gets or sets the column of the descriptions.</summary>
        public string LovDescrProp { get; set; }
    }

    /// <summary>A row of a list of values.</summary>
    public class LOVValueRow
    {
        /// <summary>Gets or sets the values, an object[] per column.</summary>
        public Hashtable PropInternalValues { get; set; }

        /// <summary>Gets or sets the display values, a string[] per column.</summary>
        public Hashtable PropDisplayValues { get; set; }
    }

    /// <summary>Where the next page of a list of values starts.</summary>
    public class LOVData
    {
        /// <summary>Gets or sets the list of values.</summary>
        internal ModelObject Lov { get; set; }

        /// <summary>Gets or sets the index of the next row.</summary>
        internal int Start { get; set; }

        /// <summary>Gets or sets the rows a page.</summary>
        internal int PageSize { get; set; }
    }
}

namespace Teamcenter.Services.Strong.Cad._2007_01.DataManagement
{
    /// <summary>An attribute value of a dataset.</summary>
    public class AttributeInfo
    {
        /// <summary>Gets or sets the property.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the value.</summary>
        public string Value { get; set; }
    }

    /// <summary>The response of CreateOrUpdateParts.</summary>
    public class CreateOrUpdatePartsResponse
    {
        /// <summary>Gets or sets the output per part.</summary>
        public CreateOrUpdatePartsOutput[] Output { get; set; }

        /// <summary>Gets or sets the service data.</summary>
        public ServiceData ServiceData { get; set; }
    }

    /// <summary>The output of a part.</summary>
    public class CreateOrUpdatePartsOutput
    {
        /// <summary>Gets or sets the datasets.</summary>
        public DatasetOutput[] DatasetOutput { get; set; }
    }

    /// <summary>A dataset created or updated.</summary>
    public class DatasetOutput
    {
        /// <summary>Gets or sets the dataset.</summary>
        public Dataset Dataset { get; set; }
    }
}

namespace Teamcenter.Services.Strong.Cad._2007_12.DataManagement
{
    /// <summary>The preferences of CreateOrUpdateParts.</summary>
    public class CreateOrUpdatePartsPref
    {
        /// <summary>Gets or sets whether the last modification date may be overwritten.</summary>
        public bool OverwriteForLastModDate { get; set; }
    }
}

namespace Teamcenter.Services.Strong.Cad._2008_03.DataManagement
{
    using Teamcenter.Services.Strong.Cad._2007_01.DataManagement;

    /// <summary>A part: item, revision and datasets.</summary>
    public class PartInfo3
    {
        /// <summary>Gets or sets the item.</summary>
        public ItemInfo ItemInput { get; set; } = new ItemInfo();

        /// <summary>Gets or sets the revision.</summary>
        public ItemRevInfo ItemRevInput { get; set; } = new ItemRevInfo();

        /// <summary>Gets or sets the datasets.</summary>
        public DatasetInfo3[] DatasetInput { get; set; }
    }

    /// <summary>The item of a part.</summary>
    public class ItemInfo
    {
        /// <summary>Gets or sets the item.</summary>
        public Item Item { get; set; }

        /// <summary>Gets or sets the item id.</summary>
        public string ItemId { get; set; }
    }

    /// <summary>The revision of a part.</summary>
    public class ItemRevInfo
    {
        /// <summary>Gets or sets the revision.</summary>
        public ItemRevision ItemRevision { get; set; }
    }

    /// <summary>A dataset of a part.</summary>
    public class DatasetInfo3
    {
        /// <summary>Gets or sets the existing dataset, if any.</summary>
        public Dataset Dataset { get; set; }

        /// <summary>Gets or sets whether a new version of the existing dataset is made.</summary>
        public bool CreateNewVersion { get; set; }

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the dataset type.</summary>
        public string Type { get; set; }

        /// <summary>Gets or sets the relation to the revision.</summary>
        public string ItemRevRelationName { get; set; }

        /// <summary>Gets or sets the attribute values.</summary>
        public AttributeInfo[] AttrList { get; set; }
    }
}

namespace Teamcenter.Services.Strong.Cad._2011_06.DataManagement
{
    /// <summary>The response of GetAllAttrMappings2.</summary>
    public class GetAllAttrMappingsResponse
    {
        /// <summary>Gets or sets the mappings.</summary>
        public AttrMappingInfo[] AttrMappingInfos { get; set; }

        /// <summary>Gets or sets the service data.</summary>
        public ServiceData ServiceData { get; set; }
    }

    /// <summary>An attribute mapping.</summary>
    public class AttrMappingInfo
    {
        /// <summary>Gets or sets the mapping's definition object.</summary>
        public ModelObject CadAttrMappingDefinition { get; set; }

        /// <summary>Gets or sets the mapped property's descriptor.</summary>
        public PropDescriptor PropDesc { get; set; }
    }

    /// <summary>The descriptor of a mapped property.</summary>
    public class PropDescriptor
    {
        /// <summary>Gets or sets whether it holds a list.</summary>
        public bool IsArray { get; set; }

        /// <summary>Gets or sets the kind (1 attribute, 2 reference, 4 compound, 5 runtime).</summary>
        public int PropType { get; set; }

        /// <summary>Gets or sets the value type.</summary>
        public int PropValueType { get; set; }

        /// <summary>Gets or sets whether it is displayed.</summary>
        public bool IsDisplayable { get; set; }

        /// <summary>Gets or sets whether it can be changed.</summary>
        public bool IsModifiable { get; set; }

        /// <summary>Gets or sets its list of values.</summary>
        public ModelObject Lov { get; set; }
    }
}

namespace Teamcenter.Services.Strong.Administration._2006_03.IRM
{
    /// <summary>The response of CheckAccessorsPrivileges.</summary>
    public class CheckAccessorsPrivilegesResponse
    {
        /// <summary>Gets or sets the privileges per object.</summary>
        public PrivilegeReport[] PrivilegeReports { get; set; }
    }

    /// <summary>The privileges on one object.</summary>
    public class PrivilegeReport
    {
        /// <summary>Gets or sets the privileges, in the order asked.</summary>
        public Privilege[] PrivilegeInfos { get; set; }
    }

    /// <summary>A privilege and whether it is granted.</summary>
    public class Privilege
    {
        /// <summary>Gets or sets the privilege.</summary>
        public string PrivilegeName { get; set; }

        /// <summary>Gets or sets whether it is granted.</summary>
        public bool Verdict { get; set; }
    }
}

namespace Teamcenter.Services.Strong.Query._2006_03.SavedQuery
{
    /// <summary>The response of GetSavedQueries.</summary>
    public class GetSavedQueriesResponse
    {
        /// <summary>Gets or sets the queries.</summary>
        public SavedQueryObject[] Queries { get; set; }

        /// <summary>Gets or sets the service data.</summary>
        public ServiceData ServiceData { get; set; }
    }

    /// <summary>A saved query.</summary>
    public class SavedQueryObject
    {
        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the query object.</summary>
        public ImanQuery Query { get; set; }
    }
}

namespace Teamcenter.Services.Strong.Query._2007_09.SavedQuery
{
    /// <summary>The response of ExecuteSavedQueries.</summary>
    public class SavedQueriesResponse
    {
        /// <summary>Gets or sets the results per query.</summary>
        public QueryResults[] ArrayOfResults { get; set; }

        /// <summary>Gets or sets the service data.</summary>
        public ServiceData ServiceData { get; set; }
    }

    /// <summary>The results of a query.</summary>
    public class QueryResults
    {
        /// <summary>Gets or sets the unique ids of the objects found.</summary>
        public string[] ObjectUIDS { get; set; }
    }
}

namespace Teamcenter.Services.Strong.Query._2008_06.SavedQuery
{
    /// <summary>A query to run.</summary>
    public class QueryInput
    {
        /// <summary>Gets or sets the query.</summary>
        public ImanQuery Query { get; set; }

        /// <summary>Gets or sets the entries.</summary>
        public string[] Entries { get; set; }

        /// <summary>Gets or sets the values, one per entry.</summary>
        public string[] Values { get; set; }

        /// <summary>Gets or sets the most objects to return.</summary>
        public int MaxNumToReturn { get; set; }
    }
}

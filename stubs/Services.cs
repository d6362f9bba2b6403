// Stand-in for the Teamcenter SOA services (Teamcenter is not available here): each call does its work on the
// in-process Site of the connection's server address.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Teamcenter.Schemas.Soa._2006_03.Exceptions;
using Teamcenter.Services.Strong.Core._2006_03.DataManagement;
using Teamcenter.Services.Strong.Core._2007_01.DataManagement;
using Teamcenter.Services.Strong.Core._2007_09.DataManagement;
using Teamcenter.Services.Strong.Core._2008_06.DataManagement;
using Teamcenter.Services.Strong.Core._2010_04.DataManagement;
using Teamcenter.Soa.Client;
using Teamcenter.Soa.Client.Model;
using Teamcenter.Soa.Client.Model.Strong;

namespace Teamcenter.Services
{
    /// <summary>
    /// A service of the stand-in: it works on the site of its connection.
    /// </summary>
    /// <typeparam name="TService">The service.</typeparam>
    public abstract class Service<TService>
        where TService : Service<TService>, new()
    {
        /// <summary>Gets the connection.</summary>
        protected Connection Connection { get; private set; }

        /// <summary>
        /// Gets the service of a connection.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <returns>The service.</returns>
        public static TService getService(Connection connection)
        {
            var service = new TService();
            service.Connection = connection;
            return service;
        }
    }
}

namespace Teamcenter.Services.Strong.Core
{
    using Teamcenter.Services.Strong.Core._2006_03.Session;
    using Teamcenter.Services.Strong.Core._2007_01.Session;
    using Teamcenter.Services.Strong.Core._2007_09.ProjectLevelSecurity;
    using Teamcenter.Services.Strong.Core._2009_10.ProjectLevelSecurity;
    using Teamcenter.Services.Strong.Core._2013_05.LOV;

    /// <summary>
    /// Login, logout and session information.
    /// </summary>
    public class SessionService : Service<SessionService>
    {
        /// <summary>
        /// Logs a user in.
        /// </summary>
        /// <param name="username">The user id.</param>
        /// <param name="password">The password.</param>
        /// <param name="group">The group, or empty for the default.</param>
        /// <param name="role">The role, or empty for the default.</param>
        /// <param name="locale">The locale.</param>
        /// <param name="sessionDiscriminator">The session discriminator.</param>
        /// <returns>The user, the group member and partial errors for a group or role not had.</returns>
        public LoginResponse Login(string username, string password, string group, string role, string locale, string sessionDiscriminator)
        {
            return this.Connection.Site.Login(this.Connection, username, password, group, role);
        }

        /// <summary>
        /// Gets the session's group member.
        /// </summary>
        /// <returns>The group member.</returns>
        public GetSessionGroupMemberResponse GetSessionGroupMember()
        {
            this.Connection.RequireUser();
            return new GetSessionGroupMemberResponse { GroupMember = this.Connection.GroupMember };
        }

        /// <summary>
        /// Gets information on the session and server.
        /// </summary>
        /// <returns>The information; ExtraInfo holds TcServerEncoding.</returns>
        public GetTCSessionInfoResponse GetTCSessionInfo()
        {
            this.Connection.RequireUser();
            return new GetTCSessionInfoResponse { ExtraInfo = new Hashtable { { "TcServerEncoding", this.Connection.Site.Encoding } } };
        }

        /// <summary>
        /// Ends the session.
        /// </summary>
        /// <returns>The service data.</returns>
        public ServiceData Logout()
        {
            this.Connection.RequireUser();
            this.Connection.User = null;
            this.Connection.GroupMember = null;
            return new ServiceData();
        }
    }

    /// <summary>
    /// Loading, creating, changing and deleting business objects.
    /// </summary>
    public class DataManagementService : Service<DataManagementService>
    {
        private Site Site => this.Connection.Site;

        /// <summary>
        /// Loads objects by unique id.
        /// </summary>
        /// <param name="uids">The unique ids.</param>
        /// <returns>The objects as plain objects; a partial error for each unknown id.</returns>
        public ServiceData LoadObjects(string[] uids)
        {
            this.Connection.RequireUser();
            var serviceData = new ServiceData();
            foreach (var uid in uids)
            {
                if (this.Site.Objects.TryGetValue(uid, out var modelObject))
                {
                    serviceData.AddPlain(modelObject);
                }
                else
                {
                    serviceData.AddError(ErrorCodes.NotFound, "No object has the id " + uid + ".");
                }
            }

            return serviceData;
        }

        /// <summary>
        /// Refreshes objects; the properties read are always current.
        /// </summary>
        /// <param name="objects">The objects.</param>
        /// <returns>A partial error for each object that no longer exists.</returns>
        public ServiceData RefreshObjects(ModelObject[] objects)
        {
            return this.CheckExisting(objects);
        }

        /// <summary>
        /// Loads properties of objects; the properties read are always current.
        /// </summary>
        /// <param name="objects">The objects.</param>
        /// <param name="attributes">The properties.</param>
        /// <returns>A partial error for each object that no longer exists.</returns>
        public ServiceData GetProperties(ModelObject[] objects, string[] attributes)
        {
            return this.CheckExisting(objects);
        }

        /// <summary>
        /// Unloads objects from the client; nothing to do here.
        /// </summary>
        /// <param name="objects">The objects.</param>
        /// <returns>The service data.</returns>
        public ServiceData UnloadObjects(ModelObject[] objects)
        {
            // Teamcenter removes the objects from the client's model cache. This stub leaves them
            // as they are and never reports an error.
            return new ServiceData();
        }

        /// <summary>
        /// Gives new item ids, each with the first revision id.
        /// </summary>
        /// <param name="properties">The item types and counts.</param>
        /// <returns>The ids per input index.</returns>
        public GenerateItemIdsAndInitialRevisionIdsResponse GenerateItemIdsAndInitialRevisionIds(GenerateItemIdsAndInitialRevisionIdsProperties[] properties)
        {
            this.Connection.RequireUser();
            var response = new GenerateItemIdsAndInitialRevisionIdsResponse { ServiceData = new ServiceData(), OutputItemIdsAndInitialRevisionIds = new Hashtable() };
            for (var index = 0; index < properties.Length; index++)
            {
                if (!this.Site.Types.TryGetValue(properties[index].ItemType ?? string.Empty, out var type) || !type.IsInstanceOf("Item"))
                {
                    response.ServiceData.AddError(ErrorCodes.UnknownType, "The item type " + properties[index].ItemType + " does not exist.");
                    continue;
                }

                response.OutputItemIdsAndInitialRevisionIds[index] = Enumerable.Range(0, properties[index].Count)
                    .Select(_ => new ItemIdsAndInitialRevisionIds { NewItemId = this.Site.NextItemId(), NewRevId = "A" }).ToArray();
            }

            return response;
        }

        /// <summary>
        /// Gives the revision id after each item's highest.
        /// </summary>
        /// <param name="properties">The items.</param>
        /// <returns>The ids per input index.</returns>
        public GenerateRevisionIdsResponse GenerateRevisionIds(GenerateRevisionIdsProperties[] properties)
        {
            this.Connection.RequireUser();
            var response = new GenerateRevisionIdsResponse { ServiceData = new ServiceData(), OutputRevisionIds = new Hashtable() };
            for (var index = 0; index < properties.Length; index++)
            {
                if (this.Site.CheckUsable(properties[index].Item, this.Connection, response.ServiceData, false))
                {
                    var highest = this.Site.ListOf(properties[index].Item, "revision_list").Select(r => (string)r.Values["item_revision_id"])
                        .OrderBy(id => id.Length).ThenBy(id => id, StringComparer.Ordinal).LastOrDefault();
                    response.OutputRevisionIds[index] = new RevisionIds { NewRevId = NextRevisionId(highest) };
                }
            }

            return response;
        }

        /// <summary>
        /// Gives the revision type and master form types of an item type.
        /// </summary>
        /// <param name="typeName">The item type.</param>
        /// <param name="parentObject">The object the item is created in.</param>
        /// <returns>The revision type and the item's and revision's master form types.</returns>
        public GetItemCreationRelatedInfoResponse GetItemCreationRelatedInfo(string typeName, ModelObject parentObject)
        {
            this.Connection.RequireUser();
            return new GetItemCreationRelatedInfoResponse
            {
                RevTypeName = typeName + "Revision",
                FormAttrs = new[] { new FormAttributesInfo { FormType = typeName + " Master" }, new FormAttributesInfo { FormType = typeName + "Revision Master" } }
            };
        }

        /// <summary>
        /// Creates objects with the objects of their compound inputs: revision and master forms.
        /// </summary>
        /// <param name="inputs">The inputs.</param>
        /// <returns>Per input the objects created: item, item master form, revision, revision master form.</returns>
        public CreateResponse CreateObjects(CreateIn[] inputs)
        {
            var user = this.Connection.RequireUser();
            var response = new CreateResponse { ServiceData = new ServiceData() };
            response.Output = inputs.Select(input =>
            {
                var created = new List<ModelObject>();
                if (this.Site.Validate(input.Data, response.ServiceData))
                {
                    this.Site.Build(input.Data, null, null, user, created);
                    created.ForEach(response.ServiceData.AddCreated);
                }

                return new CreateOut { Objects = created.ToArray() };
            }).ToArray();
            return response;
        }

        /// <summary>
        /// Creates items; no operation of the adapter reaches it.
        /// </summary>
        /// <param name="properties">The items.</param>
        /// <param name="container">The container.</param>
        /// <param name="relation">The relation.</param>
        /// <returns>Never.</returns>
        public CreateItemsResponse CreateItems(ItemProperties[] properties, ModelObject container, string relation)
        {
            // Teamcenter's CreateItems creates the items. This stub always throws
            // NotSupportedException instead.
            throw new NotSupportedException("CreateItems is not part of the stand-in.");
        }

        /// <summary>
        /// Sets properties, converting each value to the property's type.
        /// </summary>
        /// <param name="objects">The objects.</param>
        /// <param name="attributes">The values by property, each a <see cref="VecStruct"/>.</param>
        /// <returns>A partial error for each value that does not fit and each object that can't be changed.</returns>
        public ServiceData SetProperties(ModelObject[] objects, Hashtable attributes)
        {
            this.Connection.RequireUser();
            var serviceData = new ServiceData();
            foreach (var modelObject in objects.Where(o => this.Site.CheckUsable(o, this.Connection, serviceData, true)))
            {
                var values = new Dictionary<string, object>();
                foreach (DictionaryEntry entry in attributes)
                {
                    var strings = ((VecStruct)entry.Value).StringVec;
                    if (this.Site.TryConvert(modelObject.SoaType, (string)entry.Key, strings.Length == 1 ? strings[0] : (object)strings, out var converted))
                    {
                        values[(string)entry.Key] = converted;
                    }
                    else
                    {
                        serviceData.AddError(ErrorCodes.ValueMisfit, "The value " + string.Join(",", strings) + " does not fit the property " + entry.Key + ".", modelObject);
                    }
                }

                if (values.Count == attributes.Count)
                {
                    foreach (var value in values)
                    {
                        this.Site.Set(modelObject, value.Key, value.Value);
                    }
                }
            }

            return serviceData;
        }

        /// <summary>
        /// Creates relations of the kinds "contents" and "IMAN_specification".
        /// </summary>
        /// <param name="relationships">The relations.</param>
        /// <returns>The service data.</returns>
        public CreateRelationsResponse CreateRelations(Relationship[] relationships)
        {
            return new CreateRelationsResponse { ServiceData = this.ChangeRelations(relationships, (list, secondary) => list.Add(secondary)) };
        }

        /// <summary>
        /// Deletes relations of the kinds "contents" and "IMAN_specification".
        /// </summary>
        /// <param name="relationships">The relations.</param>
        /// <returns>The service data.</returns>
        public ServiceData DeleteRelations(Relationship[] relationships)
        {
            return this.ChangeRelations(relationships, (list, secondary) => list.Remove(secondary));
        }

        /// <summary>
        /// Deletes objects with what they own.
        /// </summary>
        /// <param name="objects">The objects.</param>
        /// <returns>A partial error for each object that can't be deleted.</returns>
        public ServiceData DeleteObjects(ModelObject[] objects)
        {
            this.Connection.RequireUser();
            var serviceData = new ServiceData();
            var deletable = objects.Where(o => this.Site.CheckUsable(o, this.Connection, serviceData, true)).ToList();
            foreach (var modelObject in deletable.ToList())
            {
                var dataset = this.Site.Objects.Values.FirstOrDefault(o => o.Values.GetValueOrDefault("revisions_prop") is List<ModelObject> versions && versions.Contains(modelObject));
                if (dataset != null && this.Site.ListOf(dataset, "revisions_prop").Count == 1)
                {
                    serviceData.AddError(ErrorCodes.LastVersion, "The last version of a dataset can't be deleted.", modelObject);
                    deletable.Remove(modelObject);
                }
            }

            deletable.ForEach(this.Site.Delete);
            return serviceData;
        }

        /// <summary>
        /// Revises item revisions; no related object is copied.
        /// </summary>
        /// <param name="reviseInfos">The revisions and new revision ids.</param>
        /// <returns>The new revisions by client id; a partial error for each revision id in use.</returns>
        public ReviseResponse2 Revise2(ReviseInfo[] reviseInfos)
        {
            var user = this.Connection.RequireUser();
            var response = new ReviseResponse2 { ServiceData = new ServiceData(), ReviseOutputMap = new Hashtable() };
            foreach (var reviseInfo in reviseInfos.Where(r => this.Site.CheckUsable(r.BaseItemRevision, this.Connection, response.ServiceData, false)))
            {
                var baseRevision = reviseInfo.BaseItemRevision;
                var item = (ModelObject)baseRevision.Values["items_tag"];
                if (this.Site.ListOf(item, "revision_list").Any(r => string.Equals((string)r.Values["item_revision_id"], reviseInfo.NewRevId, StringComparison.OrdinalIgnoreCase)))
                {
                    response.ServiceData.AddError(ErrorCodes.IdInUse, "The revision " + reviseInfo.NewRevId + " of " + item.Values["item_id"] + " exists.", baseRevision);
                    continue;
                }

                var revision = this.Site.Create(baseRevision.SoaType.Name, user, ("item_id", item.Values["item_id"]), ("item_revision_id", reviseInfo.NewRevId), ("items_tag", item), ("object_name", baseRevision.Values.GetValueOrDefault("object_name")));
                foreach (var form in this.Site.ListOf(baseRevision, "IMAN_master_form_rev"))
                {
                    this.Site.ListOf(revision, "IMAN_master_form_rev").Add(this.Site.Create(form.SoaType.Name, user, ("object_name", revision.Values["object_name"])));
                }

                this.Site.ListOf(item, "revision_list").Add(revision);
                response.ReviseOutputMap[reviseInfo.ClientId] = new ReviseOutput { NewItemRev = (ItemRevision)revision };
            }

            return response;
        }

        /// <summary>
        /// Removes files from the last versions of datasets.
        /// </summary>
        /// <param name="inputs">The datasets and files.</param>
        /// <returns>The service data.</returns>
        public ServiceData RemoveNamedReferenceFromDataset(RemoveNamedReferenceFromDatasetInfo[] inputs)
        {
            this.Connection.RequireUser();
            var serviceData = new ServiceData();
            foreach (var input in inputs.Where(i => this.Site.CheckUsable(i.Dataset, this.Connection, serviceData, true)))
            {
                var references = this.Site.ListOf(this.Site.ListOf(input.Dataset, "revisions_prop").Last(), "ref_list");
                foreach (var namedReference in input.NrInfo)
                {
                    references.Remove(namedReference.TargetObject);
                    if (namedReference.DeleteTarget)
                    {
                        this.Site.Delete(namedReference.TargetObject);
                    }
                }
            }

            return serviceData;
        }

        /// <summary>
        /// Gives a type and all its descendants with their display names.
        /// </summary>
        /// <param name="inputs">The types.</param>
        /// <returns>The types per input.</returns>
        public DisplayableSubBusinessObjectsResponse FindDisplayableSubBusinessObjectsWithDisplayNames(BOWithExclusionIn[] inputs)
        {
            this.Connection.RequireUser();
            var response = new DisplayableSubBusinessObjectsResponse { ServiceData = new ServiceData() };
            response.Output = inputs.Select(input =>
            {
                if (!this.Site.Types.ContainsKey(input.BoTypeName ?? string.Empty))
                {
                    response.ServiceData.AddError(ErrorCodes.UnknownType, "The type " + input.BoTypeName + " does not exist.");
                }

                return new DisplayableSubBOsOutput
                {
                    DisplayableBOTypeNames = this.Site.Types.Values.Where(t => t.IsInstanceOf(input.BoTypeName))
                        .Select(t => new BOWithDisplayName { BoName = t.Name, BoDisplayName = t.UIFValue }).ToArray()
                };
            }).ToArray();
            return response;
        }

        /// <summary>
        /// Expands relations; no operation of the adapter reaches it.
        /// </summary>
        /// <param name="objects">The objects.</param>
        /// <param name="preference">The preference.</param>
        /// <returns>Never.</returns>
        public ExpandGRMRelationsResponse2 ExpandGRMRelationsForPrimary(ModelObject[] objects, ExpandGRMRelationsPref2 preference)
        {
            // Teamcenter's ExpandGRMRelationsForPrimary returns the related objects. This stub
            // always throws NotSupportedException instead.
            throw new NotSupportedException("ExpandGRMRelationsForPrimary is not part of the stand-in.");
        }

        /// <summary>
        /// Gives the revision id that follows another: A, B ... Z, AA, AB ...
        /// </summary>
        /// <param name="revisionId">The revision id, or null for none.</param>
        /// <returns>The next revision id.</returns>
        private static string NextRevisionId(string revisionId)
        {
            var characters = (revisionId ?? string.Empty).ToCharArray();
            for (var index = characters.Length - 1; index >= 0; index--)
            {
                if (characters[index] < 'Z')
                {
                    characters[index]++;
                    return new string(characters);
                }

                characters[index] = 'A';
            }

            return "A" + new string(characters);
        }

        private ServiceData CheckExisting(ModelObject[] objects)
        {
            this.Connection.RequireUser();
            var serviceData = new ServiceData();
            foreach (var modelObject in objects.Where(o => o != null))
            {
                this.Site.CheckUsable(modelObject, this.Connection, serviceData, false);
            }

            return serviceData;
        }

        private ServiceData ChangeRelations(Relationship[] relationships, Action<List<ModelObject>, ModelObject> change)
        {
            this.Connection.RequireUser();
            var serviceData = new ServiceData();
            foreach (var relationship in relationships)
            {
                if (relationship.RelationType != "contents" && relationship.RelationType != "IMAN_specification")
                {
                    serviceData.AddError(ErrorCodes.UnknownRelation, "The relation " + relationship.RelationType + " is not supported.");
                }
                else if (this.Site.CheckUsable(relationship.PrimaryObject, this.Connection, serviceData, true) && this.Site.CheckUsable(relationship.SecondaryObject, this.Connection, serviceData, false))
                {
                    change(this.Site.ListOf(relationship.PrimaryObject, relationship.RelationType), relationship.SecondaryObject);
                }
            }

            return serviceData;
        }
    }

    /// <summary>
    /// Check-out and check-in.
    /// </summary>
    public class ReservationService : Service<ReservationService>
    {
        /// <summary>
        /// Checks objects out to the session user.
        /// </summary>
        /// <param name="objects">The objects.</param>
        /// <param name="comment">The comment.</param>
        /// <param name="changeId">The change id.</param>
        /// <returns>A partial error for each object already checked out.</returns>
        public ServiceData Checkout(ModelObject[] objects, string comment, string changeId)
        {
            return this.Reserve(objects, true);
        }

        /// <summary>
        /// Checks objects in.
        /// </summary>
        /// <param name="objects">The objects.</param>
        /// <returns>A partial error for each object not checked out by the session user.</returns>
        public ServiceData Checkin(ModelObject[] objects)
        {
            return this.Reserve(objects, false);
        }

        /// <summary>
        /// Cancels check-outs.
        /// </summary>
        /// <param name="objects">The objects.</param>
        /// <returns>A partial error for each object not checked out by the session user.</returns>
        public ServiceData CancelCheckout(ModelObject[] objects)
        {
            return this.Reserve(objects, false);
        }

        private ServiceData Reserve(ModelObject[] objects, bool isCheckOut)
        {
            var user = this.Connection.RequireUser();
            var serviceData = new ServiceData();
            foreach (var modelObject in objects.Where(o => this.Connection.Site.CheckUsable(o, this.Connection, serviceData, false)))
            {
                var holder = modelObject.Values.GetValueOrDefault("checked_out_user");
                if (isCheckOut ? holder != null : holder != user)
                {
                    serviceData.AddError(ErrorCodes.CheckOutState, modelObject.GetPropertyDisplayableValue("object_string") + (isCheckOut ? " is already checked out." : " is not checked out by you."), modelObject);
                    continue;
                }

                this.Connection.Site.Set(modelObject, "checked_out_user", isCheckOut ? user : null);
            }

            return serviceData;
        }
    }

    /// <summary>
    /// Projects and the objects assigned to them.
    /// </summary>
    public class ProjectLevelSecurityService : Service<ProjectLevelSecurityService>
    {
        /// <summary>
        /// Assigns objects to projects; the session user must be privileged in each.
        /// </summary>
        /// <param name="inputs">The objects and projects.</param>
        /// <returns>A partial error for each project the user is not privileged in.</returns>
        public ServiceData AssignOrRemoveObjects(AssignedOrRemovedObjects[] inputs)
        {
            var user = this.Connection.RequireUser();
            var site = this.Connection.Site;
            var serviceData = new ServiceData();
            foreach (var input in inputs)
            {
                foreach (var project in input.Projects)
                {
                    if (!site.ListOf(project, "privileged_members").Contains(user))
                    {
                        serviceData.AddError(ErrorCodes.NotPrivileged, "The user " + user.Values["user_id"] + " is not privileged in the project " + project.Project_id + ".", project);
                        continue;
                    }

                    foreach (var modelObject in input.ObjectToAssign.Where(o => !site.ListOf(o, "project_list").Contains(project)))
                    {
                        site.ListOf(modelObject, "project_list").Add(project);
                    }
                }
            }

            return serviceData;
        }

        /// <summary>
        /// Gives the projects a user is a member of.
        /// </summary>
        /// <param name="inputs">The users and filters.</param>
        /// <returns>The projects per input.</returns>
        public UserProjectsInfoResponse GetUserProjects(UserProjectsInfoInput[] inputs)
        {
            this.Connection.RequireUser();
            var site = this.Connection.Site;
            return new UserProjectsInfoResponse
            {
                ServiceData = new ServiceData(),
                UserProjectInfos = inputs.Select(input => new UserProjectsInfo
                {
                    ProjectsInfo = site.Objects.Values.OfType<TC_Project>()
                        .Where(p => site.ListOf(p, "team_members").Contains(input.User)
                            && (!input.ActiveProjectsOnly || p.GetProperty("is_active").BoolValue)
                            && (!input.PrivilegedProjectsOnly || site.ListOf(p, "privileged_members").Contains(input.User)))
                        .Select(p => new ProjectInfo { Project = p }).ToArray()
                }).ToArray()
            };
        }
    }

    /// <summary>
    /// Lists of values of properties.
    /// </summary>
    public class LOVService : Service<LOVService>
    {
        /// <summary>
        /// Gives the first page of the list of values attached to a property.
        /// </summary>
        /// <param name="initialData">The type, property and page size.</param>
        /// <returns>The first page.</returns>
        /// <exception cref="SoaException">The property has no list of values.</exception>
        public LOVSearchResults GetInitialLOVValues(InitialLovData initialData)
        {
            this.Connection.RequireUser();
            var type = this.Connection.ClientMetaModel.GetType(initialData.LovInput.BoName, this.Connection);
            var lov = type?.GetPropDesc(initialData.PropertyName)?.Lov;
            if (lov == null)
            {
                throw new SoaException("The property " + initialData.PropertyName + " of " + initialData.LovInput.BoName + " has no list of values.");
            }

            return Page(new LOVData { Lov = lov, Start = 0, PageSize = initialData.FilterData.NumberToReturn });
        }

        /// <summary>
        /// Gives the next page of a list of values.
        /// </summary>
        /// <param name="lovData">Where the page starts.</param>
        /// <returns>The page.</returns>
        public LOVSearchResults GetNextLOVValues(LOVData lovData)
        {
            this.Connection.RequireUser();
            return Page(lovData);
        }

        private static LOVSearchResults Page(LOVData lovData)
        {
            var values = (object[])lovData.Lov.Values["lov_values"];
            var descriptions = (string[])lovData.Lov.Values["lov_value_descriptions"];
            var end = lovData.PageSize > 0 ? Math.Min(values.Length, lovData.Start + lovData.PageSize) : values.Length;
            return new LOVSearchResults
            {
                BehaviorData = new LOVBehaviorData { ColumnNames = new LOVColumnNames { LovValueProp = "lov_values", LovDescrProp = "lov_value_descriptions" } },
                LovValues = Enumerable.Range(lovData.Start, end - lovData.Start).Select(index => new LOVValueRow
                {
                    PropInternalValues = new Hashtable { { "lov_values", new[] { values[index] } }, { "lov_value_descriptions", new object[] { descriptions[index] } } },
                    PropDisplayValues = new Hashtable { { "lov_values", new[] { Convert.ToString(values[index], CultureInfo.InvariantCulture) } }, { "lov_value_descriptions", new[] { descriptions[index] } } }
                }).ToArray(),
                MoreValuesExist = end < values.Length,
                LovData = new LOVData { Lov = lovData.Lov, Start = end, PageSize = lovData.PageSize }
            };
        }
    }
}

namespace Teamcenter.Services.Strong.Cad
{
    using Teamcenter.Services.Strong.Cad._2007_01.DataManagement;
    using Teamcenter.Services.Strong.Cad._2007_12.DataManagement;
    using Teamcenter.Services.Strong.Cad._2008_03.DataManagement;
    using Teamcenter.Services.Strong.Cad._2011_06.DataManagement;

    /// <summary>
    /// Parts with their datasets, and attribute mappings.
    /// </summary>
    public class DataManagementService : Service<DataManagementService>
    {
        /// <summary>
        /// Creates datasets on revisions, or adds a version to an existing dataset.
        /// </summary>
        /// <param name="partInputs">The parts.</param>
        /// <param name="preference">The preference.</param>
        /// <returns>The datasets per part.</returns>
        public CreateOrUpdatePartsResponse CreateOrUpdateParts(PartInfo3[] partInputs, CreateOrUpdatePartsPref preference)
        {
            var user = this.Connection.RequireUser();
            var site = this.Connection.Site;
            var response = new CreateOrUpdatePartsResponse { ServiceData = new ServiceData() };
            response.Output = partInputs.Select(part => new CreateOrUpdatePartsOutput
            {
                DatasetOutput = part.DatasetInput.Select(input =>
                {
                    var dataset = input.Dataset;
                    if (dataset == null)
                    {
                        if (!site.Types.TryGetValue(input.Type ?? string.Empty, out var type) || !type.IsInstanceOf("Dataset"))
                        {
                            response.ServiceData.AddError(ErrorCodes.UnknownType, "The dataset type " + input.Type + " does not exist.");
                            return null;
                        }

                        if (!site.CheckUsable(part.ItemRevInput.ItemRevision, this.Connection, response.ServiceData, true))
                        {
                            return null;
                        }

                        dataset = (Dataset)site.CreateDataset(part.ItemRevInput.ItemRevision, input.Type, input.Name, input.ItemRevRelationName, user);
                    }
                    else if (!site.CheckUsable(dataset, this.Connection, response.ServiceData, true))
                    {
                        return null;
                    }
                    else if (input.CreateNewVersion)
                    {
                        site.AddVersion(dataset, user);
                    }

                    foreach (var attribute in input.AttrList ?? new AttributeInfo[0])
                    {
                        if (site.TryConvert(dataset.SoaType, attribute.Name, attribute.Value, out var converted))
                        {
                            site.Set(dataset, attribute.Name, converted);
                        }
                        else
                        {
                            response.ServiceData.AddError(ErrorCodes.ValueMisfit, "The value " + attribute.Value + " does not fit the property " + attribute.Name + ".", dataset);
                        }
                    }

                    return new DatasetOutput { Dataset = dataset };
                }).ToArray()
            }).ToArray();
            return response;
        }

        /// <summary>
        /// Gives the site's attribute mappings with the descriptors of the mapped properties.
        /// </summary>
        /// <returns>The mappings; a partial error for each whose property does not exist.</returns>
        public GetAllAttrMappingsResponse GetAllAttrMappings2()
        {
            this.Connection.RequireUser();
            var site = this.Connection.Site;
            var response = new GetAllAttrMappingsResponse { ServiceData = new ServiceData() };
            var infos = new List<AttrMappingInfo>();
            foreach (var definition in site.Objects.Values.Where(o => o.SoaType.Name == "AttrMappingDefinition").OrderBy(o => o.Uid, StringComparer.Ordinal))
            {
                var parts = site.ListOf(definition, "mapping_parts");
                var itemType = (string)definition.Values["item_type_name"];
                var owner = parts.Count == 3 ? (string)parts[1].Values["type_name"] : (string)parts[0].Values["property_name"];
                owner = owner == "Item" ? itemType : owner == "ItemRevision" ? itemType + "Revision" : owner;
                var description = (site.Types.GetValueOrDefault(owner))?.GetPropDesc((string)parts.Last().Values["property_name"]);
                if (description == null)
                {
                    response.ServiceData.AddError(ErrorCodes.NotFound, "The mapped property " + parts.Last().Values["property_name"] + " of " + owner + " does not exist.", definition);
                    continue;
                }

                infos.Add(new AttrMappingInfo
                {
                    CadAttrMappingDefinition = definition,
                    PropDesc = new PropDescriptor
                    {
                        IsArray = description.IsArray,
                        PropType = description.PropType,
                        PropValueType = description.ValueType,
                        IsDisplayable = description.IsDisplayable,
                        IsModifiable = description.IsModifiable,
                        Lov = description.Lov
                    }
                });
            }

            response.AttrMappingInfos = infos.ToArray();
            return response;
        }
    }
}

namespace Teamcenter.Services.Strong.Administration
{
    using Teamcenter.Services.Strong.Administration._2006_03.IRM;

    /// <summary>
    /// Access rules.
    /// </summary>
    public class IRMService : Service<IRMService>
    {
        /// <summary>
        /// Tells which privileges a group member has on objects: READ always, WRITE to the owning user
        /// while the object has no release status.
        /// </summary>
        /// <param name="groupMember">The group member.</param>
        /// <param name="objects">The objects.</param>
        /// <param name="privilegeNames">The privileges.</param>
        /// <returns>A report per object with the privileges in the order asked.</returns>
        public CheckAccessorsPrivilegesResponse CheckAccessorsPrivileges(ModelObject groupMember, ModelObject[] objects, string[] privilegeNames)
        {
            this.Connection.RequireUser();
            var user = groupMember.Values["user"];
            return new CheckAccessorsPrivilegesResponse
            {
                PrivilegeReports = objects.Select(modelObject => new PrivilegeReport
                {
                    PrivilegeInfos = privilegeNames.Select(name => new Privilege
                    {
                        PrivilegeName = name,
                        Verdict = name == "READ" || (name == "WRITE" && modelObject.Values.GetValueOrDefault("owning_user") == user && modelObject.GetProperty("release_statuses").ModelObjectArrayValue.Length == 0)
                    }).ToArray()
                }).ToArray()
            };
        }
    }
}

namespace Teamcenter.Services.Strong.Query
{
    using Teamcenter.Services.Strong.Query._2006_03.SavedQuery;
    using Teamcenter.Services.Strong.Query._2007_09.SavedQuery;
    using Teamcenter.Services.Strong.Query._2008_06.SavedQuery;

    /// <summary>
    /// Saved queries.
    /// </summary>
    public class SavedQueryService : Service<SavedQueryService>
    {
        /// <summary>
        /// Gives the site's saved queries.
        /// </summary>
        /// <returns>The queries.</returns>
        public GetSavedQueriesResponse GetSavedQueries()
        {
            this.Connection.RequireUser();
            return new GetSavedQueriesResponse
            {
                ServiceData = new ServiceData(),
                Queries = this.Connection.Site.Objects.Values.OfType<ImanQuery>().Select(q => new SavedQueryObject { Name = (string)q.Values["object_name"], Query = q }).ToArray()
            };
        }

        /// <summary>
        /// Runs saved queries. A value's alternatives are separated by ';', '*' matches any run of
        /// characters, case is ignored and empty alternatives are left out.
        /// </summary>
        /// <param name="inputs">The queries with their entries and values.</param>
        /// <returns>The unique ids found per query; a partial error for each entry a query lacks.</returns>
        public SavedQueriesResponse ExecuteSavedQueries(QueryInput[] inputs)
        {
            this.Connection.RequireUser();
            var site = this.Connection.Site;
            var response = new SavedQueriesResponse { ServiceData = new ServiceData() };
            response.ArrayOfResults = inputs.Select(input =>
            {
                var entries = (Dictionary<string, string>)input.Query.Values["query_entries"];
                var criteria = new List<(string Path, Regex[] Patterns)>();
                for (var index = 0; index < input.Entries.Length; index++)
                {
                    if (!entries.TryGetValue(input.Entries[index], out var path))
                    {
                        response.ServiceData.AddError(ErrorCodes.UnknownEntry, "The query " + input.Query.Values["object_name"] + " has no entry " + input.Entries[index] + ".", input.Query);
                        return new QueryResults { ObjectUIDS = new string[0] };
                    }

                    var patterns = (input.Values[index] ?? string.Empty).Split(';').Where(v => v.Length > 0)
                        .Select(v => new Regex("^" + Regex.Escape(v).Replace("\\*", ".*") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline)).ToArray();
                    if (patterns.Length > 0)
                    {
                        criteria.Add((path, patterns));
                    }
                }

                var sort = (string)input.Query.Values["query_sort"] ?? "creation_date";
                var found = site.Objects.Values
                    .Where(o => o.SoaType.IsInstanceOf((string)input.Query.Values["query_class"]) && criteria.All(c => PathValues(site, o, c.Path).Any(v => c.Patterns.Any(p => p.IsMatch(v)))))
                    .OrderBy(o => site.Read(o, sort)).ThenBy(o => o.Uid, StringComparer.Ordinal)
                    .Take(input.MaxNumToReturn);
                return new QueryResults { ObjectUIDS = found.Select(o => o.Uid).ToArray() };
            }).ToArray();
            return response;
        }

        private static IEnumerable<string> PathValues(Site site, ModelObject modelObject, string path)
        {
            var names = path.Split('.');
            IEnumerable<ModelObject> current = new[] { modelObject };
            foreach (var name in names.Take(names.Length - 1))
            {
                current = current.SelectMany(o => site.Read(o, name) is ModelObject single ? new[] { single } : (site.Read(o, name) as IEnumerable<ModelObject>) ?? new ModelObject[0]).ToList();
            }

            return current.Select(o => site.Read(o, names.Last())).Where(v => v != null).Select(v => Convert.ToString(v, CultureInfo.InvariantCulture));
        }
    }
}

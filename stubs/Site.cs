// Stand-in for the Teamcenter server: an in-process site that keeps its objects in memory and its files in a
// volume folder. A Connection binds to the site of its server address; the first connection to an address loads
// the site from site.json beside the assemblies. Tests may arrange server state through it, as an administrator would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using Teamcenter.Services.Strong.Core._2008_06.DataManagement;
using Teamcenter.Soa.Client.Model;
using Teamcenter.Soa.Client.Model.Strong;

namespace Teamcenter.Soa.Client
{
    /// <summary>
    /// An in-process Teamcenter site: types, users, projects, queries, mappings and business objects.
    /// </summary>
    public class Site
    {
        /// <summary>The relations whose objects are deleted with their owner.</summary>
        private static readonly string[] s_OwnedProperties = { "revision_list", "IMAN_master_form", "IMAN_master_form_rev", "IMAN_specification", "revisions_prop", "ref_list" };

        /// <summary>The types that every site has.</summary>
        private static readonly string[] s_SystemTypes = { "User", "Group", "Role", "GroupMember", "ReleaseStatus", "ImanFile", "ImanVolume", "TC_Project", "ImanQuery", "ListOfValues", "AttrMappingDefinition", "AttrMappingPart" };

        private static readonly Dictionary<string, Site> s_Sites = new Dictionary<string, Site>();

        private readonly Dictionary<string, ModelObject> m_Users = new Dictionary<string, ModelObject>();
        private readonly Dictionary<ModelObject, string> m_Passwords = new Dictionary<ModelObject, string>();
        private readonly Dictionary<ModelObject, List<KeyValuePair<string, List<string>>>> m_Memberships = new Dictionary<ModelObject, List<KeyValuePair<string, List<string>>>>();
        private readonly Dictionary<string, ModelObject> m_Groups = new Dictionary<string, ModelObject>();
        private readonly Dictionary<string, ModelObject> m_Roles = new Dictionary<string, ModelObject>();
        private ModelObject m_Volume;
        private int m_NextUid;
        private int m_NextItemId;
        private DateTime m_Clock;

        /// <summary>
        /// Initializes a new instance of the <see cref="Site"/> class.
        /// </summary>
        private Site()
        {
            this.VolumePath = Path.Combine(Path.GetTempPath(), "tc-site-volumes", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.VolumePath);
            AppDomain.CurrentDomain.ProcessExit += (sender, arguments) => Directory.Delete(this.VolumePath, true);
            foreach (var typeName in s_SystemTypes)
            {
                this.Types.Add(typeName, new SoaType { Name = typeName, UIFValue = typeName });
            }
        }

        /// <summary>Gets or sets the server's major version.</summary>
        public int ServerMajorVersion { get; set; }

        /// <summary>Gets the server's encoding.</summary>
        internal string Encoding { get; private set; }

        /// <summary>Gets the types by name.</summary>
        internal Dictionary<string, SoaType> Types { get; } = new Dictionary<string, SoaType>();

        /// <summary>Gets the live objects by unique id.</summary>
        internal Dictionary<string, ModelObject> Objects { get; } = new Dictionary<string, ModelObject>();

        /// <summary>Gets the folder that holds the volume's files.</summary>
        internal string VolumePath { get; }

        /// <summary>
        /// Gets the site of a server address, loading it from site.json on first use.
        /// </summary>
        /// <param name="serverAddress">The server address.</param>
        /// <returns>The site.</returns>
        public static Site Get(string serverAddress)
        {
            lock (s_Sites)
            {
                if (!s_Sites.TryGetValue(serverAddress, out var site))
                {
                    site = new Site();
                    site.Load(Path.Combine(AppContext.BaseDirectory, "site.json"));
                    s_Sites.Add(serverAddress, site);
                }

                return site;
            }
        }

        /// <summary>
        /// Attaches a list of values to a property of a type.
        /// </summary>
        /// <param name="typeName">The type.</param>
        /// <param name="propertyName">The property, own or inherited.</param>
        /// <param name="usage">0 exhaustive, 1 suggestive, 2 range.</param>
        /// <param name="values">The values.</param>
        /// <param name="descriptions">The descriptions, one per value.</param>
        /// <param name="lowerLimit">The lower limit of a range.</param>
        /// <param name="upperLimit">The upper limit of a range.</param>
        public void AddListOfValues(string typeName, string propertyName, int usage, string[] values, string[] descriptions, string lowerLimit = null, string upperLimit = null)
        {
            var description = this.Types[typeName].GetPropDesc(propertyName);
            description.Lov = this.Create("ListOfValues", null, ("object_name", typeName + "." + propertyName), ("lov_usage", usage), ("lov_values", values.Cast<object>().ToArray()), ("lov_value_descriptions", descriptions), ("lov_lower_limit", lowerLimit), ("lov_upper_limit", upperLimit));
        }

        /// <summary>
        /// Adds an attribute mapping.
        /// </summary>
        /// <param name="itemType">The item type it maps for.</param>
        /// <param name="path">The parts, separated by '/': a property name, or "relation:type" for a related form.</param>
        /// <param name="required">Whether a value is required.</param>
        /// <param name="cadMaster">Whether the CAD side masters the value.</param>
        public void AddAttrMapping(string itemType, string path, bool required, bool cadMaster)
        {
            var parts = path.Split('/').Select(part =>
            {
                var relation = part.Split(':');
                return relation.Length == 2
                    ? this.Create("AttrMappingPart", null, ("property_name", relation[0]), ("relationship_name", relation[0]), ("type_name", relation[1]))
                    : this.Create("AttrMappingPart", null, ("property_name", part));
            });
            this.Create("AttrMappingDefinition", null, ("item_type_name", itemType), ("required", required), ("cad_master", cadMaster), ("mapping_parts", parts.ToList()));
        }

        /// <summary>
        /// Reads a property's current value, deriving those that Teamcenter derives.
        /// </summary>
        /// <param name="modelObject">The object.</param>
        /// <param name="name">The property.</param>
        /// <returns>The value, or null.</returns>
        internal object Read(ModelObject modelObject, string name)
        {
            var versions = modelObject.Values.TryGetValue("revisions_prop", out var list) ? (List<ModelObject>)list : null;
            switch (name)
            {
                case "object_string":
                    return this.Read(modelObject, "object_name");
                case "current_revision_id":
                    return this.Read(modelObject, "item_revision_id");
                case "projects_list":
                    var item = this.ItemOf(modelObject);
                    var projects = this.ListOf(modelObject, "project_list").Union(item == null ? new List<ModelObject>() : this.ListOf(item, "project_list"));
                    return string.Join(",", projects.Select(p => this.Read(p, "project_id")));
                case "revision_number":
                case "ref_list":
                    return versions == null ? modelObject.Values.GetValueOrDefault(name) : versions.Count == 0 ? null : this.Read(versions.Last(), name);
                case "highest_rev_prop":
                    return versions?.Max(v => (int)v.Values["revision_number"]);
                default:
                    return modelObject.Values.GetValueOrDefault(name);
            }
        }

        /// <summary>
        /// Gets a list-valued property, creating it empty when it is not set.
        /// </summary>
        /// <param name="modelObject">The object.</param>
        /// <param name="name">The property.</param>
        /// <returns>The list itself.</returns>
        internal List<ModelObject> ListOf(ModelObject modelObject, string name)
        {
            if (!(modelObject.Values.GetValueOrDefault(name) is List<ModelObject> list))
            {
                list = new List<ModelObject>();
                modelObject.Values[name] = list;
            }

            return list;
        }

        /// <summary>
        /// Creates an object.
        /// </summary>
        /// <param name="typeName">The type.</param>
        /// <param name="owner">The owning user.</param>
        /// <param name="values">The property values.</param>
        /// <returns>The object.</returns>
        internal ModelObject Create(string typeName, ModelObject owner, params (string Name, object Value)[] values)
        {
            var type = this.Types[typeName];
            ModelObject modelObject = type.IsInstanceOf("Item") ? new Item()
                : type.IsInstanceOf("ItemRevision") ? new ItemRevision()
                : type.IsInstanceOf("Dataset") ? new Dataset()
                : type.IsInstanceOf("Folder") ? new Folder()
                : type.IsInstanceOf("User") ? new User()
                : type.IsInstanceOf("TC_Project") ? new TC_Project()
                : type.IsInstanceOf("ImanQuery") ? new ImanQuery()
                : new ModelObject();
            // Uids here are "Q" and a six-digit counter, so the third object a site creates is
            // Q000003. Teamcenter's own uids are opaque strings that the server assigns, so
            // nothing should depend on this pattern.
            modelObject.Uid = "Q" + (++this.m_NextUid).ToString("D6", CultureInfo.InvariantCulture);
            modelObject.SoaType = type;
            modelObject.Site = this;
            var now = this.Now();
            modelObject.Values["object_type"] = typeName;
            modelObject.Values["owning_user"] = owner;
            modelObject.Values["creation_date"] = now;
            modelObject.Values["last_mod_date"] = now;
            foreach (var value in values)
            {
                modelObject.Values[value.Name] = value.Value;
            }

            this.Objects.Add(modelObject.Uid, modelObject);
            return modelObject;
        }

        /// <summary>
        /// Sets a property and the last modification date.
        /// </summary>
        /// <param name="modelObject">The object.</param>
        /// <param name="name">The property.</param>
        /// <param name="value">The value, already converted.</param>
        internal void Set(ModelObject modelObject, string name, object value)
        {
            modelObject.Values[name] = value;
            modelObject.Values["last_mod_date"] = this.Now();
        }

        /// <summary>
        /// Converts a value to the type of a property of a type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="name">The property; one the type does not define keeps the value as given.</param>
        /// <param name="value">The value.</param>
        /// <param name="converted">The converted value.</param>
        /// <returns>False if the value does not fit.</returns>
        internal bool TryConvert(SoaType type, string name, object value, out object converted)
        {
            converted = value;
            var description = type.GetPropDesc(name);
            if (description == null || value == null)
            {
                return true;
            }

            if (value is string text && text.Length == 0 && description.ValueType != 8 && description.ValueType != 12)
            {
                converted = null;
                return true;
            }

            try
            {
                var culture = CultureInfo.InvariantCulture;
                switch (description.ValueType)
                {
                    case 1:
                        converted = Convert.ToChar(value, culture);
                        break;
                    case 2:
                        converted = Convert.ToDateTime(value, culture);
                        break;
                    case 3:
                        converted = Convert.ToDouble(value, culture);
                        break;
                    case 4:
                        converted = Convert.ToSingle(value, culture);
                        break;
                    case 5:
                        converted = Convert.ToInt32(value, culture);
                        break;
                    case 6:
                        converted = Convert.ToBoolean(value, culture);
                        break;
                    case 8:
                    case 12:
                        converted = Convert.ToString(value, culture);
                        break;
                }

                return true;
            }
            catch (Exception exception) when (exception is FormatException || exception is InvalidCastException || exception is OverflowException)
            {
                return false;
            }
        }

        /// <summary>
        /// Checks that an object exists and, for a change, that no other user has it checked out.
        /// </summary>
        /// <param name="modelObject">The object.</param>
        /// <param name="connection">The connection of the caller.</param>
        /// <param name="serviceData">The service data that takes the partial error.</param>
        /// <param name="isChange">Whether the object is to be changed.</param>
        /// <returns>True if the object may be used.</returns>
        internal bool CheckUsable(ModelObject modelObject, Connection connection, ServiceData serviceData, bool isChange)
        {
            if (modelObject == null || modelObject.IsDeleted)
            {
                serviceData.AddError(ErrorCodes.NotFound, "The object does not exist.", modelObject);
                return false;
            }

            var holder = modelObject.Values.GetValueOrDefault("checked_out_user") as ModelObject;
            if (isChange && holder != null && holder != connection.User)
            {
                serviceData.AddError(ErrorCodes.CheckedOutByOther, modelObject.GetPropertyDisplayableValue("object_string") + " is checked out by " + holder.Values["user_id"] + ".", modelObject);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Deletes an object with what it owns and removes every reference to it.
        /// </summary>
        /// <param name="modelObject">The object.</param>
        internal void Delete(ModelObject modelObject)
        {
            if (modelObject.IsDeleted)
            {
                return;
            }

            modelObject.IsDeleted = true;
            this.Objects.Remove(modelObject.Uid);
            foreach (var name in s_OwnedProperties)
            {
                foreach (var owned in this.ListOf(modelObject, name).ToList())
                {
                    this.Delete(owned);
                }
            }

            if (modelObject.Values.GetValueOrDefault("file_path") is string path && File.Exists(path))
            {
                File.Delete(path);
            }

            foreach (var other in this.Objects.Values)
            {
                foreach (var entry in other.Values.ToList())
                {
                    if (entry.Value == modelObject)
                    {
                        other.Values.Remove(entry.Key);
                    }
                    else if (entry.Value is List<ModelObject> list)
                    {
                        list.Remove(modelObject);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the item that an item, revision or dataset belongs to.
        /// </summary>
        /// <param name="modelObject">The object.</param>
        /// <returns>The item, or null.</returns>
        internal ModelObject ItemOf(ModelObject modelObject)
        {
            if (modelObject.SoaType.IsInstanceOf("Item"))
            {
                return modelObject;
            }

            if (modelObject.SoaType.IsInstanceOf("ItemRevision"))
            {
                return modelObject.Values.GetValueOrDefault("items_tag") as ModelObject;
            }

            var revision = this.Objects.Values.FirstOrDefault(o => o.Values.GetValueOrDefault("IMAN_specification") is List<ModelObject> list && list.Contains(modelObject));
            return revision == null ? null : this.ItemOf(revision);
        }

        /// <summary>
        /// Validates the input of an object to create and of the objects to create with it.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="serviceData">The service data that takes the partial errors.</param>
        /// <returns>True if all can be created.</returns>
        internal bool Validate(CreateInput input, ServiceData serviceData)
        {
            if (input.BoName == null || !this.Types.TryGetValue(input.BoName, out var type))
            {
                serviceData.AddError(ErrorCodes.UnknownType, "The type " + input.BoName + " does not exist.");
                return false;
            }

            var isValid = true;
            var itemId = input.StringProps["item_id"] as string;
            if (type.IsInstanceOf("Item") && itemId != null && this.FindItem(itemId) != null)
            {
                serviceData.AddError(ErrorCodes.IdInUse, "The item ID " + itemId + " is already used.");
                isValid = false;
            }

            foreach (DictionaryEntry entry in Values(input))
            {
                if (!this.TryConvert(type, (string)entry.Key, entry.Value, out _))
                {
                    serviceData.AddError(ErrorCodes.ValueMisfit, "The value " + entry.Value + " does not fit the property " + entry.Key + " of " + type.Name + ".");
                    isValid = false;
                }
            }

            foreach (DictionaryEntry compound in input.CompoundCreateInput)
            {
                foreach (var child in (CreateInput[])compound.Value)
                {
                    isValid &= this.Validate(child, serviceData);
                }
            }

            return isValid;
        }

        /// <summary>
        /// Creates a validated object and the objects to create with it: master forms and revisions.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="relation">The relation to the parent, or null.</param>
        /// <param name="parent">The object it is created with, or null.</param>
        /// <param name="owner">The owning user.</param>
        /// <param name="created">The created objects, in order of creation.</param>
        internal void Build(CreateInput input, string relation, ModelObject parent, ModelObject owner, List<ModelObject> created)
        {
            var modelObject = this.Create(input.BoName, owner);
            foreach (DictionaryEntry entry in Values(input))
            {
                this.TryConvert(modelObject.SoaType, (string)entry.Key, entry.Value, out var converted);
                modelObject.Values[(string)entry.Key] = converted;
            }

            if (parent != null)
            {
                var parentName = parent.Values.GetValueOrDefault("object_name");
                if (relation == "revision")
                {
                    modelObject.Values["item_id"] = parent.Values["item_id"];
                    modelObject.Values["items_tag"] = parent;
                    modelObject.Values.TryAdd("object_name", parentName);
                    this.ListOf(parent, "revision_list").Add(modelObject);
                }
                else
                {
                    modelObject.Values.TryAdd("object_name", parentName);
                    this.ListOf(parent, relation).Add(modelObject);
                }
            }

            created.Add(modelObject);
            foreach (var name in new[] { "IMAN_master_form", "IMAN_master_form_rev", "revision" })
            {
                if (input.CompoundCreateInput[name] is CreateInput[] children)
                {
                    foreach (var child in children)
                    {
                        this.Build(child, name, modelObject, owner, created);
                    }
                }
            }
        }

        /// <summary>
        /// Finds a live item by id.
        /// </summary>
        /// <param name="itemId">The item id.</param>
        /// <returns>The item, or null.</returns>
        internal ModelObject FindItem(string itemId)
        {
            return this.Objects.Values.FirstOrDefault(o => o.SoaType.IsInstanceOf("Item") && string.Equals(o.Values.GetValueOrDefault("item_id") as string, itemId, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Gives the next unused item id.
        /// </summary>
        /// <returns>The item id.</returns>
        internal string NextItemId()
        {
            string itemId;
            do
            {
                itemId = (this.m_NextItemId++).ToString("D6", CultureInfo.InvariantCulture);
            }
            while (this.FindItem(itemId) != null);
            return itemId;
        }

        /// <summary>
        /// Creates a dataset with its first version on a revision.
        /// </summary>
        /// <param name="revision">The revision.</param>
        /// <param name="typeName">The dataset type.</param>
        /// <param name="name">The name.</param>
        /// <param name="relation">The relation to the revision.</param>
        /// <param name="owner">The owning user.</param>
        /// <returns>The dataset.</returns>
        internal ModelObject CreateDataset(ModelObject revision, string typeName, string name, string relation, ModelObject owner)
        {
            var dataset = this.Create(typeName, owner, ("object_name", name));
            this.ListOf(dataset, "revisions_prop").Add(this.Create(typeName, owner, ("object_name", name), ("revision_number", 1)));
            this.ListOf(revision, relation ?? "IMAN_specification").Add(dataset);
            return dataset;
        }

        /// <summary>
        /// Adds a version to a dataset whose files start as copies of the last version's.
        /// </summary>
        /// <param name="dataset">The dataset.</param>
        /// <param name="owner">The owning user.</param>
        internal void AddVersion(ModelObject dataset, ModelObject owner)
        {
            var last = this.ListOf(dataset, "revisions_prop").Last();
            var version = this.Create(dataset.SoaType.Name, owner, ("object_name", dataset.Values["object_name"]), ("revision_number", (int)this.Read(dataset, "highest_rev_prop") + 1));
            foreach (var file in this.ListOf(last, "ref_list"))
            {
                var copy = this.CreateFile((string)file.Values["original_file_name"], (string)file.Values["named_reference"], owner);
                File.Copy((string)file.Values["file_path"], (string)copy.Values["file_path"]);
                this.ListOf(version, "ref_list").Add(copy);
            }

            this.ListOf(dataset, "revisions_prop").Add(version);
            dataset.Values["last_mod_date"] = this.Now();
        }

        /// <summary>
        /// Creates a file object whose file is to be written to its path in the volume.
        /// </summary>
        /// <param name="originalFileName">The file's name.</param>
        /// <param name="namedReference">The named reference it is attached under.</param>
        /// <param name="owner">The owning user.</param>
        /// <returns>The file object.</returns>
        internal ModelObject CreateFile(string originalFileName, string namedReference, ModelObject owner)
        {
            var file = this.Create("ImanFile", owner, ("original_file_name", originalFileName), ("named_reference", namedReference));
            file.Values["file_path"] = Path.Combine(this.VolumePath, file.Uid);
            return file;
        }

        /// <summary>
        /// Copies files into the volume and attaches them to the last versions of datasets.
        /// </summary>
        /// <param name="connection">The connection of the caller.</param>
        /// <param name="inputs">The datasets and files.</param>
        /// <returns>The service data.</returns>
        internal ServiceData PutFiles(Connection connection, Services.Loose.Core._2006_03.FileManagement.GetDatasetWriteTicketsInputData[] inputs)
        {
            // This copies the caller's files straight into a local folder. In Teamcenter the
            // client gets write tickets and uploads the files through FMS; only the FCCException
            // type is taken from that path here.
            var user = connection.RequireUser();
            var serviceData = new ServiceData();
            foreach (var input in inputs)
            {
                if (!this.CheckUsable(input.Dataset, connection, serviceData, true))
                {
                    continue;
                }

                var references = this.ListOf(this.ListOf(input.Dataset, "revisions_prop").Last(), "ref_list");
                foreach (var fileInfo in input.DatasetFileInfos)
                {
                    if (fileInfo.FileName == null)
                    {
                        throw new ArgumentNullException(nameof(fileInfo.FileName));
                    }

                    if (user.Values.GetValueOrDefault("volume") == null)
                    {
                        throw new FMS.FCCProxy.ClientCache.FCCException("The user " + user.Values["user_id"] + " has no volume.");
                    }

                    if (!File.Exists(fileInfo.FileName))
                    {
                        throw new FMS.FCCProxy.ClientCache.FCCException("The file " + fileInfo.FileName + " does not exist.");
                    }

                    var name = Path.GetFileName(fileInfo.FileName);
                    foreach (var replaced in references.Where(f => fileInfo.AllowReplace && (string)f.Values["original_file_name"] == name).ToList())
                    {
                        this.Delete(replaced);
                    }

                    var file = this.CreateFile(name, fileInfo.NamedReferencedName, user);
                    File.Copy(fileInfo.FileName, (string)file.Values["file_path"]);
                    references.Add(file);
                }
            }

            return serviceData;
        }

        /// <summary>
        /// Copies files from the volume into the connection's client cache.
        /// </summary>
        /// <param name="connection">The connection of the caller.</param>
        /// <param name="files">The file objects.</param>
        /// <returns>The copied files.</returns>
        internal FileInfo[] GetFiles(Connection connection, ModelObject[] files)
        {
            connection.RequireUser();
            // Each call copies into a new folder under the volume, standing in for the FMS client
            // cache. That cache is shared and kept between calls in Teamcenter.
            var cache = Path.Combine(this.VolumePath, "cache", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(cache);
            return files.Select(file =>
            {
                var path = file.Values.GetValueOrDefault("file_path") as string;
                if (file.IsDeleted || !File.Exists(path))
                {
                    throw new FMS.FCCProxy.ClientCache.FCCException("The file " + file.Values.GetValueOrDefault("original_file_name") + " is not in the volume.");
                }

                var target = Path.Combine(cache, (string)file.Values["original_file_name"]);
                File.Copy(path, target, true);
                return new FileInfo(target);
            }).ToArray();
        }

        /// <summary>
        /// Logs a user in on a connection.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="userId">The user id.</param>
        /// <param name="password">The password.</param>
        /// <param name="group">The group, or empty for the user's default.</param>
        /// <param name="role">The role, or empty for the user's default in the group.</param>
        /// <returns>The user, group member and partial errors.</returns>
        internal Services.Strong.Core._2006_03.Session.LoginResponse Login(Connection connection, string userId, string password, string group, string role)
        {
            if (!Uri.TryCreate(connection.ServerAddress, UriKind.Absolute, out var address) || (address.Scheme != Uri.UriSchemeHttp && address.Scheme != Uri.UriSchemeHttps))
            {
                throw new Schemas.Soa._2006_03.Exceptions.SoaException("The server " + connection.ServerAddress + " can't be reached.", "ConnectionException");
            }

            if (userId == null || !this.m_Users.TryGetValue(userId, out var user) || this.m_Passwords[user] != password)
            {
                throw new Schemas.Soa._2006_03.Exceptions.InvalidCredentialsException("The login attempt failed: either the user ID or the password is invalid.");
            }

            var serviceData = new ServiceData();
            var memberships = this.m_Memberships[user];
            var membership = memberships.FirstOrDefault(m => m.Key == group);
            if (membership.Key == null)
            {
                if (!string.IsNullOrEmpty(group))
                {
                    serviceData.AddError(ErrorCodes.NoUserGroups, "The user " + userId + " is not a member of the group " + group + ".");
                }

                membership = memberships[0];
            }

            var roleName = role;
            if (!membership.Value.Contains(role))
            {
                if (!string.IsNullOrEmpty(role))
                {
                    serviceData.AddError(ErrorCodes.NoGroupRoles, "The user " + userId + " has no role " + role + " in the group " + membership.Key + ".");
                }

                roleName = membership.Value[0];
            }

            connection.User = user;
            connection.GroupMember = this.Create("GroupMember", null, ("the_group", this.m_Groups[membership.Key]), ("the_role", this.m_Roles[roleName]), ("user", user));
            serviceData.AddCreated(user);
            return new Services.Strong.Core._2006_03.Session.LoginResponse { User = (User)user, GroupMember = connection.GroupMember, ServiceData = serviceData };
        }

        /// <summary>
        /// Gives the time of a change, later than any before.
        /// </summary>
        /// <returns>The time.</returns>
        private DateTime Now()
        {
            var now = DateTime.Now;
            this.m_Clock = now > this.m_Clock ? now : this.m_Clock.AddMilliseconds(1);
            return this.m_Clock;
        }

        /// <summary>
        /// Gets all property values of a create input.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>The values by property.</returns>
        private static IEnumerable Values(CreateInput input)
        {
            return new[] { input.StringProps, input.BoolProps, input.DoubleProps, input.FloatProps, input.IntProps, input.DateProps }.SelectMany(table => table.Cast<DictionaryEntry>()).ToList();
        }

        /// <summary>
        /// Loads the site's data.
        /// </summary>
        /// <param name="path">The site file.</param>
        private void Load(string path)
        {
            using var document = JsonDocument.Parse(File.ReadAllText(path));
            var root = document.RootElement;
            this.ServerMajorVersion = root.GetProperty("serverMajorVersion").GetInt32();
            this.Encoding = root.GetProperty("encoding").GetString();
            this.m_NextItemId = root.GetProperty("nextItemId").GetInt32();
            this.m_Volume = this.Create("ImanVolume", null, ("object_name", "volume"));

            foreach (var element in root.GetProperty("types").EnumerateArray())
            {
                var type = new SoaType { Name = element.GetProperty("name").GetString(), UIFValue = element.GetProperty("display").GetString() };
                type.Parent = element.TryGetProperty("parent", out var parent) ? this.Types[parent.GetString()] : null;
                if (element.TryGetProperty("props", out var properties))
                {
                    foreach (var property in properties.EnumerateObject())
                    {
                        var definition = property.Value;
                        type.Properties.Add(property.Name, new PropertyDescription
                        {
                            UiName = definition.GetProperty("display").GetString(),
                            ValueType = Number(definition, "valueType", 8),
                            PropType = Number(definition, "kind", 1),
                            MaxLength = Number(definition, "maxLength", 0),
                            MinValue = Text(definition, "min"),
                            MaxValue = Text(definition, "max"),
                            InitialValue = Text(definition, "initial"),
                            Required = Flag(definition, "required", false),
                            IsArray = Flag(definition, "array", false),
                            IsDisplayable = Flag(definition, "displayable", true),
                            IsModifiable = Flag(definition, "modifiable", true)
                        });
                    }
                }

                this.Types.Add(type.Name, type);
            }

            foreach (var lov in root.GetProperty("lovs").EnumerateArray())
            {
                this.AddListOfValues(
                    lov.GetProperty("type").GetString(),
                    lov.GetProperty("property").GetString(),
                    lov.GetProperty("usage").GetInt32(),
                    lov.GetProperty("values").EnumerateArray().Select(v => v.GetString()).ToArray(),
                    lov.GetProperty("descriptions").EnumerateArray().Select(v => v.GetString()).ToArray(),
                    Text(lov, "lower"),
                    Text(lov, "upper"));
            }

            foreach (var element in root.GetProperty("users").EnumerateArray())
            {
                var userId = element.GetProperty("id").GetString();
                var user = this.Create("User", null, ("user_id", userId), ("user_name", element.GetProperty("name").GetString()), ("object_name", userId), ("volume", Flag(element, "volume", true) ? this.m_Volume : null));
                var home = this.Create("Folder", user, ("object_name", "Home"));
                user.Values["home_folder"] = home;
                this.AddFolders(home, element.GetProperty("folders"), user);
                this.m_Users.Add(userId, user);
                this.m_Passwords.Add(user, element.GetProperty("password").GetString());
                this.m_Memberships.Add(user, element.GetProperty("groups").EnumerateObject().Select(g => new KeyValuePair<string, List<string>>(g.Name, g.Value.EnumerateArray().Select(r => r.GetString()).ToList())).ToList());
                foreach (var membership in this.m_Memberships[user])
                {
                    this.m_Groups.TryAdd(membership.Key, this.Create("Group", null, ("name", membership.Key), ("object_name", membership.Key)));
                    foreach (var role in membership.Value)
                    {
                        this.m_Roles.TryAdd(role, this.Create("Role", null, ("role_name", role), ("object_name", role)));
                    }
                }
            }

            foreach (var element in root.GetProperty("projects").EnumerateArray())
            {
                var project = this.Create("TC_Project", null, ("project_id", element.GetProperty("id").GetString()), ("project_name", element.GetProperty("name").GetString()), ("object_name", element.GetProperty("name").GetString()), ("is_active", element.GetProperty("active").GetBoolean()));
                foreach (var member in element.GetProperty("members").EnumerateObject())
                {
                    this.ListOf(project, "team_members").Add(this.m_Users[member.Name]);
                    if (member.Value.GetBoolean())
                    {
                        this.ListOf(project, "privileged_members").Add(this.m_Users[member.Name]);
                    }
                }
            }

            foreach (var element in root.GetProperty("queries").EnumerateArray())
            {
                this.Create("ImanQuery", null, ("object_name", element.GetProperty("name").GetString()), ("query_class", element.GetProperty("class").GetString()), ("query_sort", Text(element, "sort")), ("query_entries", element.GetProperty("entries").EnumerateObject().ToDictionary(e => e.Name, e => e.Value.GetString())));
            }

            foreach (var element in root.GetProperty("attrMappings").EnumerateArray())
            {
                this.AddAttrMapping(element.GetProperty("itemType").GetString(), element.GetProperty("path").GetString(), Flag(element, "required", false), Flag(element, "cadMaster", true));
            }

            foreach (var element in root.GetProperty("items").EnumerateArray())
            {
                this.AddItem(element);
            }
        }

        /// <summary>
        /// Adds folders, and their subfolders, to a folder.
        /// </summary>
        /// <param name="parent">The folder.</param>
        /// <param name="folders">The folders' data.</param>
        /// <param name="owner">The owning user.</param>
        private void AddFolders(ModelObject parent, JsonElement folders, ModelObject owner)
        {
            foreach (var element in folders.EnumerateArray())
            {
                var folder = this.Create("Folder", owner, ("object_name", element.GetProperty("name").GetString()));
                this.ListOf(parent, "contents").Add(folder);
                if (element.TryGetProperty("folders", out var subfolders))
                {
                    this.AddFolders(folder, subfolders, owner);
                }
            }
        }

        /// <summary>
        /// Adds an item with its revisions, datasets and files to its owner's folder.
        /// </summary>
        /// <param name="element">The item's data.</param>
        private void AddItem(JsonElement element)
        {
            var owner = this.m_Users[element.GetProperty("owner").GetString()];
            var typeName = element.GetProperty("type").GetString();
            var name = element.GetProperty("name").GetString();
            var input = new CreateInput { BoName = typeName };
            input.StringProps.Add("item_id", element.GetProperty("id").GetString());
            input.StringProps.Add("object_name", name);
            input.StringProps.Add("t4tia_object_name", name);
            input.CompoundCreateInput.Add("IMAN_master_form", new[] { new CreateInput { BoName = typeName + " Master" } });
            var created = new List<ModelObject>();
            this.Build(input, null, null, owner, created);
            var item = created[0];
            var folder = this.ListOf((ModelObject)owner.Values["home_folder"], "contents").First(f => (string)f.Values["object_name"] == element.GetProperty("folder").GetString());
            this.ListOf(folder, "contents").Add(item);
            var released = this.Create("ReleaseStatus", null, ("name", "TCM Released"), ("object_name", "TCM Released"));
            this.ListOf(item, "release_statuses").Add(released);

            foreach (var revisionElement in element.GetProperty("revisions").EnumerateArray())
            {
                var revisionInput = new CreateInput { BoName = typeName + "Revision" };
                revisionInput.StringProps.Add("item_revision_id", revisionElement.GetProperty("id").GetString());
                revisionInput.CompoundCreateInput.Add("IMAN_master_form_rev", new[] { new CreateInput { BoName = typeName + "Revision Master" } });
                this.Build(revisionInput, "revision", item, owner, created);
                var revision = created[created.Count - 2];
                this.ListOf(revision, "release_statuses").Add(released);
                foreach (var datasetElement in revisionElement.GetProperty("datasets").EnumerateArray())
                {
                    var dataset = this.CreateDataset(revision, datasetElement.GetProperty("type").GetString(), name, null, owner);
                    this.ListOf(dataset, "release_statuses").Add(released);
                    var fileName = datasetElement.GetProperty("file").GetString();
                    var file = this.CreateFile(fileName, datasetElement.GetProperty("reference").GetString(), owner);
                    File.WriteAllText((string)file.Values["file_path"], datasetElement.GetProperty("content").GetString());
                    this.ListOf(this.ListOf(dataset, "revisions_prop").Last(), "ref_list").Add(file);
                }
            }
        }

        /// <summary>Reads an optional number.</summary>
        private static int Number(JsonElement element, string name, int otherwise) => element.TryGetProperty(name, out var value) ? value.GetInt32() : otherwise;

        /// <summary>Reads an optional text.</summary>
        private static string Text(JsonElement element, string name) => element.TryGetProperty(name, out var value) ? value.GetString() : null;

        /// <summary>Reads an optional flag.</summary>
        private static bool Flag(JsonElement element, string name, bool otherwise) => element.TryGetProperty(name, out var value) ? value.GetBoolean() : otherwise;
    }

    /// <summary>
    /// The error codes of the site's partial errors.
    /// </summary>
    internal static class ErrorCodes
    {
        /// <summary>The object does not exist.</summary>
        public const int NotFound = 515024;

        /// <summary>The type does not exist.</summary>
        public const int UnknownType = 515001;

        /// <summary>The id is already used.</summary>
        public const int IdInUse = 48079;

        /// <summary>The value does not fit the property.</summary>
        public const int ValueMisfit = 515036;

        /// <summary>Another user has the object checked out.</summary>
        public const int CheckedOutByOther = 32009;

        /// <summary>The object is or is not checked out.</summary>
        public const int CheckOutState = 32011;

        /// <summary>The query has no such entry.</summary>
        public const int UnknownEntry = 515052;

        /// <summary>The user is not privileged in the project.</summary>
        public const int NotPrivileged = 101009;

        /// <summary>The relation is not supported.</summary>
        public const int UnknownRelation = 35010;

        /// <summary>The last version of a dataset can't be deleted.</summary>
        public const int LastVersion = 38223;

        /// <summary>The user is not in the group.</summary>
        public const int NoUserGroups = 214109;

        /// <summary>The user has not the role in the group.</summary>
        public const int NoGroupRoles = 214102;
    }
}

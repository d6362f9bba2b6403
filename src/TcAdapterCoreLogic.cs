namespace Siemens.Automation.TcGateway.TcAdapter
{
	using System;
	using Siemens.Automation.TcGateway.Basic;
	using Siemens.Automation.ComponentContracts;
	using System.Collections.Generic;
	using Teamcenter.Soa.Client.Model;
	using Teamcenter.Soa.Client.Model.Strong;
	using System.Collections;
	using Teamcenter.Services.Strong.Core._2006_03.DataManagement;
	using Teamcenter.Services.Strong.Core._2007_09.DataManagement;
	using Teamcenter.Services.Strong.Cad._2007_12.DataManagement;
	using Teamcenter.Services.Strong.Cad._2008_03.DataManagement;
	using Teamcenter.Services.Loose.Core._2006_03.FileManagement;
	using Teamcenter.Services.Strong.Core._2010_04.DataManagement;
	using System.Linq;
	using Teamcenter.Services.Strong.Query;
	using Teamcenter.Services.Strong.Core._2006_03.ReservationService;
	using Teamcenter.Soa.Client;
	using Teamcenter.Schemas.Soa._2006_03.Exceptions;
	using Teamcenter.Services.Strong.Core._2007_09.SavedQuery;
	using Teamcenter.FMS.FCCProxy.ClientCache;
	using System.IO;
	using Teamcenter.Services.Strong.Core;
	using Teamcenter.Services.Strong.Core._2006_03.LOV;
	using Teamcenter.Services.Strong.Core._2013_05.LOV;
	using Teamcenter.Services.Strong.Core._2009_10.SessionManagement;
	using Teamcenter.Services.Strong.Core._2009_10.ProjectLevelSecurity;
	using Teamcenter.Services.Strong.Core._2007_09.ProjectLevelSecurity;
	using Teamcenter.Services.Strong.Administration._2006_03.IRM;
	using Teamcenter.Services.Strong.Cad._2011_06.DataManagement;
	using Teamcenter.Soa.Internal.Client.Model;
	using System.Text.RegularExpressions;
	using System.Text;
	using System.Globalization;
	using Teamcenter.Services.Strong.Administration;
	using Teamcenter.Services.Strong.Core._2008_06.DataManagement;
	using Teamcenter.Services.Strong.Query._2006_03.SavedQuery;
	using Teamcenter.Services.Strong.Core._2007_01.DataManagement;

	/// <summary>
	/// This class is singleton and is disposed at the termination of the application.
	/// </summary>
	internal class TcAdapterCoreLogic
	{
		/// <summary>
		/// An object of type LOV Service
		/// </summary>
		private LOVService lovService;

		/// <summary>
		/// Gets or sets the Teamcenter Data Management object
		/// </summary>
		private ITcDataManagement TcDataManagement
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the Teamcenter Project Manager object
		/// </summary>
		private ITeamcenterProjectManager TeamcenterProjectManager
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the Teamcenter Query Management object
		/// </summary>
		private ITcQueryManagement TcQueryManagement
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the TcFile Management object
		/// </summary>
		private IFileManagementUtility TcFileManagement
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the Teamcenter Reservation Management object
		/// </summary>
		private ITcReservationManagement TcReservationManagement
		{
			get;
			set;
		}

        /// <summary>
        /// Gets or sets the Teamcenter IRM management object.
        /// </summary>
        private ITcIRMManagement TcIRMManagement
        {
            get;
            set;
        }
        /// <summary>
        /// This caches the items and revision objects created which are used in RollBack Operation.
        /// </summary>
        public CachedObjects m_CachedObjects;

		/// <summary>
		/// This caches the item type objects to differentiate from other types
		/// </summary>
		private List<string> listOfTcItemTypes = new List<string>();

		/// <summary>
		/// This is used to cache the folder objects for hierarchy
		/// </summary>
		private Dictionary<string, ModelObject> m_TeamcenterFolderCache = new Dictionary<string, ModelObject>();

		/// <summary>
		/// Initializes a new instance of the <see cref="TcAdapterCoreLogic" /> class
		/// </summary>
		/// <param name="tcDataManagement">Teamcenter data management object.</param>
		/// <param name="teamcenterProjectManager">Teamcenter project manager object.</param>
		/// <param name="tcQueryManagement">Teamcenter query management object.</param>
		/// <param name="tcFileManagement">Teamcenter file management object.</param>
		/// <param name="tcReservation">Teamcenter reservation management object.</param>
        /// <param name="tcIRMManagement">Teamcenter IRM management object.</param>
		public TcAdapterCoreLogic(ITcDataManagement tcDataManagement, ITeamcenterProjectManager teamcenterProjectManager, ITcQueryManagement tcQueryManagement, IFileManagementUtility tcFileManagement, ITcReservationManagement tcReservation, ITcIRMManagement tcIRMManagement)
		{
			this.TcDataManagement = tcDataManagement;
			this.TeamcenterProjectManager = teamcenterProjectManager;
			this.TcQueryManagement = tcQueryManagement;
			this.TcFileManagement = tcFileManagement;
			this.TcReservationManagement = tcReservation;
            this.TcIRMManagement = tcIRMManagement;
		}

		/// <summary>
		/// This method is used to get new Item Id and Item Revision Id generated by server
		/// </summary>
		/// <param name="versionedObjectType">Specify whether it is library or project</param>
		/// <returns>Item id and Item-Revion id as dictionary entries</returns>
		public Dictionary<string, string> GenerateInitialItemAndItemRevisionId(string versionedObjectType)
		{
			// Exactly one id pair is requested for the given item type.
			GenerateItemIdsAndInitialRevisionIdsProperties itemIdsAndInitialRevisionIdsProperties = new GenerateItemIdsAndInitialRevisionIdsProperties();
			itemIdsAndInitialRevisionIdsProperties.Count = 1;
			itemIdsAndInitialRevisionIdsProperties.ItemType = versionedObjectType;
			GenerateItemIdsAndInitialRevisionIdsProperties[] ids = new GenerateItemIdsAndInitialRevisionIdsProperties[] { itemIdsAndInitialRevisionIdsProperties };

			GenerateItemIdsAndInitialRevisionIdsResponse idsAndInitialRevisionIdsResponse = this.TcDataManagement.GenerateItemIdsAndInitialRevisionIds(ids);

            this.CheckForServiceError(idsAndInitialRevisionIdsResponse.ServiceData, "GenerateIdError");

			Hashtable itemRevisionIds = idsAndInitialRevisionIdsResponse.OutputItemIdsAndInitialRevisionIds;

			ItemIdsAndInitialRevisionIds generatedIds = null;

			// With one request there is one entry. If there were more, the last one enumerated
			// would win.
			foreach (object listOfItemIdsGenerated in itemRevisionIds.Values)
			{
				generatedIds = ((ItemIdsAndInitialRevisionIds[])listOfItemIdsGenerated)[0];
			}

			Dictionary<string, string> idsDictionary = new Dictionary<string, string>();

			// An empty response yields an empty dictionary, so callers must check for the keys.
			if (generatedIds != null)
			{
				idsDictionary.Add("ItemId", generatedIds.NewItemId);
				idsDictionary.Add("RevisionId", generatedIds.NewRevId);
			}

			return idsDictionary;
		}

		/// <summary>
		/// This method is used to get the Teamcenter Projects list of user
		/// </summary>
		/// <param name="user">ModelObject User</param>
		/// <returns>Dictionary of projects</returns>
		public Dictionary<string, string> GetTeamCenterUserProjects(ModelObject user)
		{
			Dictionary<string, string> teamcenterProjectsOfUser;
			UserProjectsInfoInput[] userProjectsInputArray = new UserProjectsInfoInput[]
			{
				new UserProjectsInfoInput()
				{
					User = user as User,
					ActiveProjectsOnly = true,
					PrivilegedProjectsOnly = true
				}
			};

			// Only active projects on which the user is privileged are returned. Index 0 is read
			// because one input was sent.
			UserProjectsInfoResponse userProjectsInputResponse = this.TeamcenterProjectManager.GetUserProjects(userProjectsInputArray);
            this.CheckForServiceError(userProjectsInputResponse.ServiceData, "GetUserTeamcenterProject");

			List<ModelObject> refreshObjects = new List<ModelObject>();
			foreach (ProjectInfo info in userProjectsInputResponse.UserProjectInfos[0].ProjectsInfo)
			{
				refreshObjects.Add(info.Project);
			}

			// Projects are refreshed before Project_id and Project_name are read below.
			ServiceData refreshServiceData = this.TcDataManagement.RefreshObjects(refreshObjects.ToArray());
            this.CheckForServiceError(refreshServiceData, "GetUserTeamcenterProject");

			teamcenterProjectsOfUser = new Dictionary<string, string>();
			Dictionary<string, TC_Project> cacheProjectDictionary = new Dictionary<string, TC_Project>();
			foreach (ProjectInfo info in userProjectsInputResponse.UserProjectInfos[0].ProjectsInfo)
			{
				// Dictionary.Add throws if a project id appears twice.
				teamcenterProjectsOfUser.Add(info.Project.Project_id, info.Project.Project_name);
				cacheProjectDictionary.Add(info.Project.Project_id, info.Project);
			}

			// The whole cache is replaced. GetTeamcenterProjects resolves ids only through it, so
			// this must run before AssociateItemToTeamcenterProjects.
			this.TeamcenterProjectManager.CacheProjects = cacheProjectDictionary;
			return teamcenterProjectsOfUser;
		}

		/// <summary>
		/// This method is used to get the Model object of parent folder
		/// </summary>
		/// <param name="tcGatewayObject">ITcGatewayObject tcGatewayObject</param>
		/// <param name="user">ModelObject User</param>
		/// <returns>Model Object</returns>
		public ModelObject GetParentFolderModelObject(ITcGatewayObject tcGatewayObject, ModelObject user)
		{
			ModelObject modelObject = null;
			// An empty FolderId means the user's home folder. Any other id is found only if
			// GetTeamcenterFolderHierarchy has already cached it, and otherwise the result is
			// null.
			if (string.IsNullOrEmpty(tcGatewayObject.FolderId))
			{
				modelObject = user.GetProperty("home_folder").ModelObjectValue;
			}
			else if(this.m_TeamcenterFolderCache != null && this.m_TeamcenterFolderCache.ContainsKey(tcGatewayObject.FolderId))
			{
				modelObject = this.m_TeamcenterFolderCache[tcGatewayObject.FolderId];
			}

			return modelObject;
		}

		/// <summary>
		/// Creates the item.
		/// </summary>
		/// <param name="tcGatewayObject">ITcGatewayObject tcGatewayObject</param>
		/// <param name="parent">Model object of parent</param>
		/// <returns>Model objects</returns>
		public ModelObject[] CreateItem(ITcGatewayObject tcGatewayObject, ModelObject parent)
		{
			// One CreateObjects call builds the item, its master form, its revision and the
			// revision's master form as nested compound inputs.
			Teamcenter.Services.Strong.Core._2008_06.DataManagement.CreateIn createItemInput = new CreateIn();
			Teamcenter.Services.Strong.Core._2008_06.DataManagement.CreateInput item = new Teamcenter.Services.Strong.Core._2008_06.DataManagement.CreateInput();
			item.BoName = this.GetTeamcenterObjectType(tcGatewayObject);
			GetItemCreationRelatedInfoResponse relatedInfoOutPut = this.TcDataManagement.GetItemCreationRelatedInfo(item.BoName, null);

			// These are loosely typed because they are not valid types as per the server for all the sites (as they are not attached to the datamodel definitions)
			string itemRevisionType = relatedInfoOutPut.RevTypeName;
			// Index 0 is used as the item master form type and index 1 as the revision master form
			// type. Fewer than two entries throw IndexOutOfRangeException.
			string itemMasterFormType = relatedInfoOutPut.FormAttrs[0].FormType;
			string itemRevisionMasterFormType = relatedInfoOutPut.FormAttrs[1].FormType;

			// item
			this.FillInputObject(tcGatewayObject, item, TcPropertyMappingLevel.ItemLevel);
			if (item.StringProps.ContainsKey("t4tia_description"))
			{
				item.StringProps["t4tia_description"] = tcGatewayObject.Comment;
			}
			else
			{
				item.StringProps.Add("t4tia_description", tcGatewayObject.Comment);
			}

			if (item.StringProps.ContainsKey("item_id"))
			{
				item.StringProps["item_id"] = tcGatewayObject.ItemId;
			}
			else
			{
				item.StringProps.Add("item_id", tcGatewayObject.ItemId);
			}

			if (item.StringProps.ContainsKey("object_name"))
			{
				item.StringProps["object_name"] = tcGatewayObject.Name;
			}
			else
			{
				item.StringProps.Add("object_name", tcGatewayObject.Name);
			}

			// The name is written both to object_name and to t4tia_object_name.
			if (item.StringProps.ContainsKey("t4tia_object_name"))
			{
				item.StringProps["t4tia_object_name"] = tcGatewayObject.Name;
			}
			else
			{
				item.StringProps.Add("t4tia_object_name", tcGatewayObject.Name);
			}

			// item revision
			Teamcenter.Services.Strong.Core._2008_06.DataManagement.CreateInput itemRevision = new Teamcenter.Services.Strong.Core._2008_06.DataManagement.CreateInput();
			itemRevision.BoName = itemRevisionType;
			this.FillInputObject(tcGatewayObject, itemRevision, TcPropertyMappingLevel.ItemRevisionLevel);
			if (itemRevision.StringProps.ContainsKey("t4tia_description"))
			{
				itemRevision.StringProps["t4tia_description"] = tcGatewayObject.Comment;
			}
			else
			{
				itemRevision.StringProps.Add("t4tia_description", tcGatewayObject.Comment);
			}

			if (itemRevision.StringProps.ContainsKey("item_revision_id"))
			{
				itemRevision.StringProps["item_revision_id"] = tcGatewayObject.RevisionId;
			}
			else
			{
				itemRevision.StringProps.Add("item_revision_id", tcGatewayObject.RevisionId);
			}

			// masterform on item revision
			Teamcenter.Services.Strong.Core._2008_06.DataManagement.CreateInput itemRevisionMaster = new Teamcenter.Services.Strong.Core._2008_06.DataManagement.CreateInput();
			itemRevisionMaster.BoName = itemRevisionMasterFormType;
			this.FillInputObject(tcGatewayObject, itemRevisionMaster, TcPropertyMappingLevel.ItemRevisionMasterFormLevel);
			Hashtable createCompoundInputForItemRevisionMaster = new Hashtable();
			// The revision master form hangs under the revision, and the revision hangs under the
			// item.
			createCompoundInputForItemRevisionMaster.Add("IMAN_master_form_rev", new Teamcenter.Services.Strong.Core._2008_06.DataManagement.CreateInput[] { itemRevisionMaster });
			itemRevision.CompoundCreateInput = createCompoundInputForItemRevisionMaster;

			Hashtable createCompoundInputForItemMaster = new Hashtable();
			createCompoundInputForItemMaster.Add("revision", new Teamcenter.Services.Strong.Core._2008_06.DataManagement.CreateInput[] { itemRevision });

			// masterform on item
			Teamcenter.Services.Strong.Core._2008_06.DataManagement.CreateInput itemMaster = new Teamcenter.Services.Strong.Core._2008_06.DataManagement.CreateInput();
			itemMaster.BoName = itemMasterFormType;
			this.FillInputObject(tcGatewayObject, itemMaster, TcPropertyMappingLevel.ItemMasterFormLevel);
			createCompoundInputForItemMaster.Add("IMAN_master_form", new Teamcenter.Services.Strong.Core._2008_06.DataManagement.CreateInput[] { itemMaster });
			item.CompoundCreateInput = createCompoundInputForItemMaster;

			// creation of item
			createItemInput.Data = item;

			CreateResponse createObjectResponse = this.TcDataManagement.CreateObjects(new CreateIn[] { createItemInput });
			try
			{
                this.CheckForServiceError(createObjectResponse.ServiceData, "CreateItemError");
			}
			catch (TcGatewayAdapterException)
			{
				// In the output, Objects[0] is the item and Objects[2] the revision. Rollback runs
				// only when at least three objects came back, and the original exception is
				// rethrown either way.
				if (createObjectResponse.Output != null && createObjectResponse.Output.Length > 0 && createObjectResponse.Output[0] != null && createObjectResponse.Output[0].Objects.Length > 2)
				{
					CachedObjects cache = new CachedObjects();
					cache.Item = createObjectResponse.Output[0].Objects[0];
					cache.Revision = createObjectResponse.Output[0].Objects[2];
					this.RollBack(cache);
				}

				throw;
			}

			// creation of relation on item to parent
			List<Teamcenter.Services.Strong.Core._2006_03.DataManagement.Relationship> relation = new List<Teamcenter.Services.Strong.Core._2006_03.DataManagement.Relationship>();
			Teamcenter.Services.Strong.Core._2006_03.DataManagement.Relationship dataManagementRelationship = new Teamcenter.Services.Strong.Core._2006_03.DataManagement.Relationship();
			dataManagementRelationship.PrimaryObject = parent;
			dataManagementRelationship.RelationType = "contents";
			dataManagementRelationship.SecondaryObject = createObjectResponse.Output[0].Objects[0];
			relation.Add(dataManagementRelationship);
			try
			{
				// Errors from this refresh and from CreateRelations both reach the catch below, so
				// the new item and revision are removed if linking them to the folder fails.
				this.RefreshPropertiesForHierarchyCreation(parent, false);
				ServiceData dataOfRelations = this.TcDataManagement.CreateRelations(relation.ToArray());
                this.CheckForServiceError(dataOfRelations, "CreateItemError");
			}
			catch (TcGatewayAdapterException)
			{
				if (createObjectResponse.Output.Length > 0 && createObjectResponse.Output[0] != null && createObjectResponse.Output[0].Objects.Length > 2)
				{
					CachedObjects cache = new CachedObjects();
					cache.Item = createObjectResponse.Output[0].Objects[0];
					cache.Revision = createObjectResponse.Output[0].Objects[2];
					this.RollBack(cache);
				}

				throw;
			}

			// The result is returned in ItemIndex and ItemRevisionIndex order.
			return new ModelObject[] { createObjectResponse.Output[0].Objects[0], createObjectResponse.Output[0].Objects[2] };
		}

		/// <summary>
		/// This method is used to set mapped properties in teamcenter
		/// </summary>
		/// <param name="tcGatewayObject">Teamcenter Gateway Object</param>
		/// <param name="itemAndItemRevision">Item and Item-Revion object of model object type</param>
		/// <param name="reviseObjectProperty">ReviseObjectProperty of hash table type</param>
		/// <param name="isItemCreation">Flag to specify whether its for Item Creation of Item Revisison Creation</param>
		internal void SetCustomMappingProperties(ITcGatewayObject tcGatewayObject, ModelObject[] itemAndItemRevision, Hashtable reviseObjectProperty, bool isItemCreation)
		{
			// For each level, the last AdditionalProperties entry of that level replaces any
			// earlier one.
			Hashtable itemProperties = new Hashtable();
			Hashtable itemRevisionProperties = new Hashtable();
			Hashtable itemMasterProperties = new Hashtable();
			Hashtable itemRevisionMasterProperties = new Hashtable();

			if (tcGatewayObject.AdditionalProperties != null)
			{
				foreach (ITcAdditionalProperties iTcAdditionalProperties in tcGatewayObject.AdditionalProperties)
				{
					if (iTcAdditionalProperties.PropertyMappingLevel == TcPropertyMappingLevel.ItemLevel)
					{
						itemProperties = this.GetHashTableProperties(iTcAdditionalProperties.MappedPropertiesList, isItemCreation);
					}

					if (iTcAdditionalProperties.PropertyMappingLevel == TcPropertyMappingLevel.ItemMasterFormLevel)
					{
						itemMasterProperties = this.GetHashTableProperties(iTcAdditionalProperties.MappedPropertiesList, isItemCreation);
					}

					if (iTcAdditionalProperties.PropertyMappingLevel == TcPropertyMappingLevel.ItemRevisionLevel)
					{
						itemRevisionProperties = this.GetHashTableProperties(iTcAdditionalProperties.MappedPropertiesList, isItemCreation);
					}

					if (iTcAdditionalProperties.PropertyMappingLevel == TcPropertyMappingLevel.ItemRevisionMasterFormLevel)
					{
						itemRevisionMasterProperties = this.GetHashTableProperties(iTcAdditionalProperties.MappedPropertiesList, isItemCreation);
					}
				}
			}

			// Mapped revision values win over reviseObjectProperty entries with the same key.
			if (reviseObjectProperty != null)
			{
				foreach (DictionaryEntry revisePropertyEntry in reviseObjectProperty)
				{
					if (!itemRevisionProperties.ContainsKey(revisePropertyEntry.Key))
					{
						itemRevisionProperties.Add(revisePropertyEntry.Key, revisePropertyEntry.Value);
					}
				}
			}

			// setting of item level properties in server
			if (itemProperties.Count > 0)
			{
				this.SetPropertiesInServer(new ModelObject[] { itemAndItemRevision[TcAdapterConstants.ItemIndex] }, itemProperties);
			}

			// setting of item master properties in server
			if (itemMasterProperties.Count > 0)
			{
				// The master form relation is refreshed before it is read. Every form in the
				// relation receives the same values.
				this.TcDataManagement.RefreshObjectProperty(new ModelObject[] { itemAndItemRevision[TcAdapterConstants.ItemIndex] }, new string[] { "IMAN_master_form" });
				ModelObject[] itemMasterObject = itemAndItemRevision[TcAdapterConstants.ItemIndex].GetProperty("IMAN_master_form").ModelObjectArrayValue;
				this.SetPropertiesInServer(itemMasterObject, itemMasterProperties);
			}

			// setting of item revision properties in server
			if (itemRevisionProperties.Count > 0)
			{
				this.SetPropertiesInServer(new ModelObject[] { itemAndItemRevision[TcAdapterConstants.ItemRevisionIndex] }, itemRevisionProperties);
			}

			// setting of item revision master properties in server
			if (itemRevisionMasterProperties.Count > 0)
			{
				this.TcDataManagement.RefreshObjectProperty(new ModelObject[] { itemAndItemRevision[TcAdapterConstants.ItemRevisionIndex] }, new string[] { "IMAN_master_form_rev" });
				ModelObject[] itemRevisionMasterObject = itemAndItemRevision[TcAdapterConstants.ItemRevisionIndex].GetProperty("IMAN_master_form_rev").ModelObjectArrayValue;
				this.SetPropertiesInServer(itemRevisionMasterObject, itemRevisionMasterProperties);
			}
		}

		/// <summary>
		/// This method is used to get teamcenter properties dictionary
		/// </summary>
		/// <param name="listProperties">List of properties</param>
		/// <returns>Properties collection</returns>
		private Dictionary<string, Dictionary<string, string>> GetTeamcenterPropertiesDictionary(List<ITcProperty> listProperties)
		{
			// Non-compound properties are grouped by the PropertyType name, for example
			// {"StringType": {"a": "x"}}. Within a type, the first occurrence of a name wins.
			Dictionary<string, Dictionary<string, string>> teamcenterPropertiesCollection = new Dictionary<string, Dictionary<string, string>>();
			foreach (ITcProperty tcProperty in listProperties)
			{
				if (!tcProperty.IsCompoundProperty)
				{
					// boolean properties
					if (tcProperty.PropertyType == TcMappedAttributeType.BoolType)
					{
						// Bool values are taken even when read-only. Other types are taken only
						// when writable.
						if (teamcenterPropertiesCollection.ContainsKey(TcMappedAttributeType.BoolType.ToString()))
						{
							if (!teamcenterPropertiesCollection[tcProperty.PropertyType.ToString()].ContainsKey(tcProperty.Name))
							{
								// bool.Parse accepts only true/false in any case and throws
								// FormatException otherwise. A null value becomes an empty string.
								teamcenterPropertiesCollection[TcMappedAttributeType.BoolType.ToString()].Add(tcProperty.Name, tcProperty.Value == null ? string.Empty : bool.Parse(tcProperty.Value.ToString()) ? "true" : "false");
							}
						}
						else
						{
							Dictionary<string, string> propertyDictionary = new Dictionary<string, string>();
							propertyDictionary.Add(tcProperty.Name, tcProperty.Value == null ? string.Empty : bool.Parse(tcProperty.Value.ToString()) ? "true" : "false");
							teamcenterPropertiesCollection.Add(TcMappedAttributeType.BoolType.ToString(), propertyDictionary);
						}
					}
					else
					{
						if (!tcProperty.IsReadOnly)
						{
							if (teamcenterPropertiesCollection.ContainsKey(tcProperty.PropertyType.ToString()))
							{
								if (!teamcenterPropertiesCollection[tcProperty.PropertyType.ToString()].ContainsKey(tcProperty.Name))
								{
									teamcenterPropertiesCollection[tcProperty.PropertyType.ToString()].Add(tcProperty.Name, tcProperty.Value == null ? string.Empty : tcProperty.Value.ToString());
								}
							}
							else
							{
								Dictionary<string, string> propertyDictionary = new Dictionary<string, string>();
								propertyDictionary.Add(tcProperty.Name, tcProperty.Value == null ? string.Empty : tcProperty.Value.ToString());
								teamcenterPropertiesCollection.Add(tcProperty.PropertyType.ToString(), propertyDictionary);
							}
						}
					}
				}
			}

			return teamcenterPropertiesCollection;
		}
		
		/// <summary>
		/// This method is used to get hash table properties
		/// </summary>
		/// <param name="listProperties">List of properties</param>
		/// <param name="isItemCreation">Flag to specify whether its a item creation or item revision creation</param>
		/// <returns>Hash table</returns>
		private Hashtable GetHashTableProperties(List<ITcProperty> listProperties, bool isItemCreation)
		{
			// With isItemCreation set, only compound properties are taken, because FillInputObject
			// already puts the non-compound ones into the create input. Each value is a
			// one-element string array.
			Hashtable itemProperties = new Hashtable();
			foreach (ITcProperty tcProperty in listProperties)
			{
				// When a name repeats, its first occurrence is kept.
				if (!itemProperties.ContainsKey(tcProperty.Name))
				{
					if (isItemCreation)
					{
						if (tcProperty.IsCompoundProperty)
						{
							if (tcProperty.PropertyType == TcMappedAttributeType.BoolType)
							{
								itemProperties.Add(tcProperty.Name, new VecStruct() { StringVec = new string[] { tcProperty.Value == null ? string.Empty : bool.Parse(tcProperty.Value.ToString()) ? "true" : "false" } });
							}
							else
							{
								if (!tcProperty.IsReadOnly)
								{
									itemProperties.Add(tcProperty.Name, new VecStruct() { StringVec = new string[] { tcProperty.Value == null ? string.Empty : tcProperty.Value.ToString() } });
								}
							}
						}
					}
					else
					{
						if (tcProperty.PropertyType == TcMappedAttributeType.BoolType)
						{
							itemProperties.Add(tcProperty.Name, new VecStruct() { StringVec = new string[] { tcProperty.Value == null ? string.Empty : bool.Parse(tcProperty.Value.ToString()) ? "true" : "false" } });
						}
						else
						{
							if (!tcProperty.IsReadOnly)
							{
								itemProperties.Add(tcProperty.Name, new VecStruct() { StringVec = new string[] { tcProperty.Value == null ? string.Empty : tcProperty.Value.ToString() } });
							}
						}
					}
				}
			}

			return itemProperties;
		}
		
		/// <summary>
		/// This method is used to set properties in the server
		/// </summary>
		/// <param name="modelObjects">Array of model objects</param>
		/// <param name="hashProperties">Hash table properties</param>
		private void SetPropertiesInServer(ModelObject[] modelObjects, Hashtable hashProperties)
		{
			// On error, everything cached in m_CachedObjects is rolled back, then the exception is
			// rethrown. With no cache set, RollBack does nothing.
			ServiceData propertiesServiceData = this.TcDataManagement.SetProperties(modelObjects, hashProperties);
            try
            {
                this.CheckForServiceError(propertiesServiceData, "SetPropertiesError");
            }
            catch (TcGatewayAdapterException)
            {
                this.RollBack(this.m_CachedObjects);
                throw;
            }
		}

		/// <summary>
		/// 1. This method will create the dataset and loads the file to the server
		/// 2. IF datasetObject === null Then create datasetObject, else create new version of dataset
		/// 3. Returns the newly generated latest revision number
		/// </summary>
		/// <param name="inputItem">Inpur Model Object </param>
		/// <param name="inputItemRevision">Input item-revision model object</param>
		/// <param name="tcGatewayObject">Gateway Interface</param>
		/// <param name="operationErrorId">This is errorId to be thrown when exception is caught</param>
		/// <param name="datasetObject">In Save operation will pass a valid dataset object</param> 
		/// <returns>returns the newly generated latest revision number from dataset</returns>
		public string CreateDatasetAndUploadFile(ModelObject inputItem, ModelObject inputItemRevision, ITcGatewayObject tcGatewayObject, string operationErrorId, ModelObject datasetObject)
		{
			// Create of dataset and upload ERLs
			Teamcenter.Services.Strong.Cad._2007_12.DataManagement.CreateOrUpdatePartsPref partsPreferences = new Teamcenter.Services.Strong.Cad._2007_12.DataManagement.CreateOrUpdatePartsPref();
			partsPreferences.OverwriteForLastModDate = true;
			Teamcenter.Services.Strong.Cad._2008_03.DataManagement.PartInfo3 partInfo = new Teamcenter.Services.Strong.Cad._2008_03.DataManagement.PartInfo3();
			partInfo.ItemInput.Item = inputItem as Item;
			partInfo.ItemRevInput.ItemRevision = inputItemRevision as ItemRevision;
			partInfo.DatasetInput = new Teamcenter.Services.Strong.Cad._2008_03.DataManagement.DatasetInfo3[] { this.GetDatasetInput(tcGatewayObject) };
			Teamcenter.Services.Strong.Cad._2008_03.DataManagement.PartInfo3[] uploadInput = new Teamcenter.Services.Strong.Cad._2008_03.DataManagement.PartInfo3[] { partInfo };

			bool createNewVersion = false;
			// A non-null dataset makes CreateOrUpdateParts add a version to it instead of creating
			// a new dataset.
			if (datasetObject != null)
			{
				uploadInput[0].DatasetInput[0].CreateNewVersion = true;
				uploadInput[0].DatasetInput[0].Dataset = (Dataset)datasetObject;
				createNewVersion = true;
			}

			Teamcenter.Services.Strong.Cad._2007_01.DataManagement.CreateOrUpdatePartsResponse updatedPartsResponse = this.TcDataManagement.CreateOrUpdateParts(uploadInput, partsPreferences);
            this.CheckForServiceError(updatedPartsResponse.ServiceData, operationErrorId);

			// highest_rev_prop and revisions_prop must be loaded before Highest_rev_prop and
			// Revisions_prop are read below.
			ServiceData refreshServiceData = this.TcDataManagement.RefreshObjectProperty(new ModelObject[] { updatedPartsResponse.Output[0].DatasetOutput[0].Dataset }, new string[] { "highest_rev_prop", "revision_number", "revisions_prop" });
            this.CheckForServiceError(refreshServiceData, operationErrorId);

			int datasetRevisionNumber = updatedPartsResponse.Output[0].DatasetOutput[0].Dataset.Highest_rev_prop;

			// Caching of objects for rollBack operation
			if (!createNewVersion)
			{
				this.m_CachedObjects.Dataset[TcAdapterConstants.DatasetParentObject] = updatedPartsResponse.Output[0].DatasetOutput[0].Dataset;
			}
			else
			{
				foreach (ModelObject obj in updatedPartsResponse.Output[0].DatasetOutput[0].Dataset.Revisions_prop)
				{
					if (obj.GetProperty("revision_number").IntValue == datasetRevisionNumber)
					{
						this.m_CachedObjects.Dataset[TcAdapterConstants.DatasetParentObject] = updatedPartsResponse.Output[0].DatasetOutput[0].Dataset;
						this.m_CachedObjects.Dataset[TcAdapterConstants.DatasetVersionObject] = obj;
						break;
					}
				}
			}

			// Older zap/zal references are removed before the upload. DownloadDatasetFile fails
			// with TcMultipleDatasetFilesError when more than one matching file is present.
			if (createNewVersion)
			{
				this.DeleteNameReference(updatedPartsResponse.Output[0].DatasetOutput[0].Dataset, tcGatewayObject);
			}

			// Upload the ERL/ZAL/ZAP file to the dataset
			this.UploadFileToDataSet(updatedPartsResponse.Output[0], tcGatewayObject, tcGatewayObject.ArchiveFilePath);

			// Return the generated dataset revision number.
			return Convert.ToString(datasetRevisionNumber);
		}

		/// <summary>
		/// This method will upload the file to server
		/// </summary>
		/// <param name="inputItem">Inpur Model Object</param>
		/// <param name="inputItemRevision">Input item-revision model object</param>
		/// <param name="tcGatewayObject">Gateway Interface</param>
		/// <returns>The generated revision number of that datasetdataset</returns>
		public string UploadFileToRevision(ModelObject inputItem, ModelObject inputItemRevision, ITcGatewayObject tcGatewayObject)
		{
			// This differs from CreateDatasetAndUploadFile in also passing ItemId, always creating
			// a dataset, and caching only slot 0. Item and Revision in m_CachedObjects stay as the
			// caller set them.
			Teamcenter.Services.Strong.Cad._2007_12.DataManagement.CreateOrUpdatePartsPref partsPreferences = new Teamcenter.Services.Strong.Cad._2007_12.DataManagement.CreateOrUpdatePartsPref();
			partsPreferences.OverwriteForLastModDate = true;
			Teamcenter.Services.Strong.Cad._2008_03.DataManagement.PartInfo3 partInfo = new Teamcenter.Services.Strong.Cad._2008_03.DataManagement.PartInfo3();
			partInfo.ItemInput.Item = inputItem as Item;
			partInfo.ItemInput.ItemId = tcGatewayObject.ItemId;
			partInfo.ItemRevInput.ItemRevision = inputItemRevision as ItemRevision;
			partInfo.DatasetInput = new Teamcenter.Services.Strong.Cad._2008_03.DataManagement.DatasetInfo3[] { this.GetDatasetInput(tcGatewayObject) };
			Teamcenter.Services.Strong.Cad._2008_03.DataManagement.PartInfo3[] uploadInput = new Teamcenter.Services.Strong.Cad._2008_03.DataManagement.PartInfo3[] { partInfo };

			ServiceData refreshServiceDataOfRev = this.TcDataManagement.RefreshObjectProperty(new ModelObject[] { inputItemRevision }, new string[] { "IMAN_specification" });
            this.CheckForServiceError(refreshServiceDataOfRev, "CreateRevisionError");
			Teamcenter.Services.Strong.Cad._2007_01.DataManagement.CreateOrUpdatePartsResponse updatedPartsResponse = this.TcDataManagement.CreateOrUpdateParts(uploadInput, partsPreferences);
            this.CheckForServiceError(updatedPartsResponse.ServiceData, "CreateRevisionError");
			this.m_CachedObjects.Dataset[TcAdapterConstants.DatasetParentObject] = updatedPartsResponse.Output[0].DatasetOutput[0].Dataset;
			this.UploadFileToDataSet(updatedPartsResponse.Output[0], tcGatewayObject, tcGatewayObject.ArchiveFilePath);
            // highest_rev_prop is refreshed only after the upload, so the returned number reflects
            // the dataset as it stands after it.
            ServiceData refreshServiceData = this.TcDataManagement.RefreshObjectProperty(new ModelObject[] { updatedPartsResponse.Output[0].DatasetOutput[0].Dataset }, new string[] { "highest_rev_prop" });
            this.CheckForServiceError(refreshServiceData, "CreateRevisionError");
            return Convert.ToString(updatedPartsResponse.Output[0].DatasetOutput[0].Dataset.Highest_rev_prop);
		}

		/// <summary>
		/// This method is used to associate item to Teamcenter projects
		/// </summary>
		/// <param name="item">Model object of item</param>
		/// <param name="dictionaryProjects">Dictionary of projects</param>
		public void AssociateItemToTeamcenterProjects(ModelObject item, Dictionary<string, string> dictionaryProjects)
		{
			TC_Project[] tcProjects = this.GetTeamcenterProjects(dictionaryProjects);

			// Ids not in the project cache are dropped. When none remain, no call is made.
			if (tcProjects.Length > 0)
			{
				AssignedOrRemovedObjects assignedOrRemovedObjects = new AssignedOrRemovedObjects();
				assignedOrRemovedObjects.ObjectToAssign = new ModelObject[] { item };
				assignedOrRemovedObjects.Projects = tcProjects;
				AssignedOrRemovedObjects[] addObjects = new AssignedOrRemovedObjects[] { assignedOrRemovedObjects };
				ServiceData response = this.TeamcenterProjectManager.AssignOrRemoveObjects(addObjects);
				try
				{
                    this.CheckForServiceError(response, "AssociateItemToTeamcenterProjectError");
				}
				catch (TcGatewayAdapterException)
				{
					this.RollBack(this.m_CachedObjects);
					throw;
				}
			}
		}


		/// <summary>
		/// This method is used to get teamcenter project
		/// </summary>
		/// <param name="dictionary">Dictionary objects</param>
		/// <returns>TC projects array</returns>
		public TC_Project[] GetTeamcenterProjects(Dictionary<string, string> dictionary)
		{
			List<TC_Project> tcProjectList = new List<TC_Project>();
			if (this.TeamcenterProjectManager.CacheProjects != null && this.TeamcenterProjectManager.CacheProjects.Count > 0)
			{
				// Only the keys are used. Project names in the values are ignored.
				foreach (var key in dictionary.Keys)
				{
					if (this.TeamcenterProjectManager.CacheProjects.ContainsKey(key))
					{
						tcProjectList.Add(this.TeamcenterProjectManager.CacheProjects[key]);
					}
				}
			}

			return tcProjectList.ToArray();
		}

		/// <summary>
		/// This method is used to check for service errors
		/// </summary>
		/// <param name="serviceData">Service data object</param>
		/// <param name="messageId">Message Id</param>
		/// <param name="isWarning">Flag for warning</param>
		public void CheckForServiceError(ServiceData serviceData, string messageId, bool isWarning = false)
        {
            // This returns silently when there are no partial errors. Otherwise it always throws,
            // so code after a call runs only on a clean response.
            int n = serviceData.sizeOfPartialErrors();
            if (n == 0)
            {
                return;
            }

            List<int> errorCodes = new List<int>();
            List<string> errorMessages = new List<string>();

            // Codes are de-duplicated across all partial errors, and only the first message seen
            // for each code is kept.
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < serviceData.GetPartialError(i).ErrorValues.Length; j++)
                {
                    if (!errorCodes.Contains(serviceData.GetPartialError(i).ErrorValues[j].Code))
                    {
                        errorCodes.Add(serviceData.GetPartialError(i).ErrorValues[j].Code);
                        errorMessages.Add(serviceData.GetPartialError(i).ErrorValues[j].Message);
                    }
                }
            }

            StringBuilder errorBuilder = new StringBuilder(string.Empty);
            for (int i = 0; i < errorCodes.Count; i++)
            {
                // Each line reads like "Error code: 5;  text". The text goes into the inner
                // exception, and messageId is the outward message key.
                errorBuilder.Append("Error code: " + errorCodes[i] + ";  " + errorMessages[i]);
                errorBuilder.AppendLine();
            }

            var exception = new TcGatewayAdapterInnerException(errorBuilder.ToString());

            // isWarning only chooses the exception type. Both types stop the caller the same way
            // unless it catches them.
            if (isWarning)
            {
                throw new TcGatewayAdapterWarning(messageId, exception);
            }
            else
            {
                throw new TcGatewayAdapterException(messageId, exception);
            }
        }

		/// <summary>
		/// This method will return the mapped teamcenter type form TcGatewayObject
		/// </summary>
		/// <param name="tcGatewayObject">Gateway Interface</param>
		/// <returns>The mapped teamcenter type</returns>
		public string GetTeamcenterObjectType(ITcGatewayObject tcGatewayObject)
		{
			return tcGatewayObject.TeamcenterType;
		}

		/// <summary>
		/// This method is used to execute the Tc query and gives the Model object.
		/// </summary>
		/// <param name="queryName">Teamcenter Query Name.</param>
		/// <param name="propertiesName">Properties name array.</param>
		/// <param name="propertiesValue">Properties value array.</param>
		/// <param name="errorMessageId">Error message id in case of exception</param>
		/// <returns>Model object.</returns>
		public ModelObject ExecuteQueryAndGetObject(string[] propertiesName, string[] propertiesValue, string queryName, string errorMessageId)
		{
			// All saved queries are fetched on every call. An unknown query name throws
			// SearchQueryNotFoundError.
			GetSavedQueriesResponse getSavedQueriesResponse = this.TcQueryManagement.GetSavedQueries();
            this.CheckForServiceError(getSavedQueriesResponse.ServiceData, errorMessageId);
			ImanQuery imanQuery = this.TcQueryManagement.GetSavedQueryObject(queryName, getSavedQueriesResponse);
			if (imanQuery == null)
			{
				throw new TcGatewayAdapterException("SearchQueryNotFoundError");
			}

			Teamcenter.Services.Strong.Query._2007_09.SavedQuery.SavedQueriesResponse executeSavedQueryResponse = this.TcQueryManagement.ExecuteSavedQuery(imanQuery, propertiesName, propertiesValue, 1);
            this.CheckForServiceError(executeSavedQueryResponse.ServiceData, errorMessageId);

			// The query is capped at one result. The object is returned only for exactly one
			// result set holding exactly one uid, and null otherwise.
			if (executeSavedQueryResponse.ArrayOfResults.Length == 1 && executeSavedQueryResponse.ArrayOfResults[0].ObjectUIDS.Length == 1)
			{
				return this.TcDataManagement.LoadObject(executeSavedQueryResponse.ArrayOfResults[0].ObjectUIDS[0]).GetPlainObject(0);
			}

			return null;
		}

		/// <summary>
		/// This method is used to execute the Tc query and gives the Model objects.
		/// </summary>
		/// <param name="queryName">Teamcenter Query Name.</param>
		/// <param name="propertiesName">Properties name array.</param>
		/// <param name="propertiesValue">Properties values array.</param>
		/// <param name="errorMessageId">Error message id in case of exception</param>
		/// <returns>Model object.</returns>
		public ModelObject[] ExecuteQueryAndGetObjects(string[] propertiesName, string[] propertiesValue, string queryName, string errorMessageId)
		{
			GetSavedQueriesResponse getSavedQueriesResponse = this.TcQueryManagement.GetSavedQueries();
            this.CheckForServiceError(getSavedQueriesResponse.ServiceData, errorMessageId);
			ImanQuery imanQuery = this.TcQueryManagement.GetSavedQueryObject(queryName, getSavedQueriesResponse);
			if (imanQuery == null)
			{
				throw new TcGatewayAdapterException("SearchQueryNotFoundError");
			}

			List<ModelObject> models = new List<ModelObject>();

			// The result count is uncapped. Only the first result set is read, and uids whose load
			// reports partial errors are skipped silently.
			Teamcenter.Services.Strong.Query._2007_09.SavedQuery.SavedQueriesResponse executeSavedQueryResponse = this.TcQueryManagement.ExecuteSavedQuery(imanQuery, propertiesName, propertiesValue, int.MaxValue);
            this.CheckForServiceError(executeSavedQueryResponse.ServiceData, errorMessageId);

			if (executeSavedQueryResponse.ArrayOfResults.Length > 0)
			{
				foreach (string itemUid in executeSavedQueryResponse.ArrayOfResults[0].ObjectUIDS)
				{
					ServiceData service = this.TcDataManagement.LoadObject(itemUid);
					if (service.sizeOfPartialErrors() <= 0)
					{
						models.Add(service.GetPlainObject(0));
					}
				}
			}

			return models.ToArray();
		}

		/// <summary>
		/// This method is used to get the desired dataset object from an item revision.
		/// </summary>
		/// <param name="itemRevisionObject">Item Revision object model object</param>
		/// <param name="tcObject">TcGatewayObject</param>
		/// <param name="errorMessageId">Error message id in case of exception</param>
		/// <param name="loadImanspecification">Flag whether to load iman specification of not.</param>
		/// <returns>Dataset Object if any to load else null</returns>
		public ModelObject GetDatasetObject(ModelObject itemRevisionObject, ITcGatewayObject tcObject, out string errorMessageId, bool loadImanspecification = true)
		{
			// Missing or ambiguous datasets do not throw. The method returns null and sets
			// errorMessageId.
			ModelObject[] specifications = null;
			errorMessageId = string.Empty;
			try
			{
				// Pass false only when IMAN_specification is already loaded on the revision.
				if (loadImanspecification)
				{
					this.TcDataManagement.RefreshObjectProperty(new ModelObject[] { itemRevisionObject }, new string[] { "IMAN_specification", "item_id", "current_revision_id" });
				}

				specifications = itemRevisionObject.GetProperty("IMAN_specification").ModelObjectArrayValue;
			}
			catch (NullReferenceException)
			{
				specifications = itemRevisionObject.GetProperty("IMAN_specification").ModelObjectArrayValue;
			}

			ModelObject specification = null;
			List<ModelObject> specificationObjects = new List<ModelObject>();
			string datasetType = this.GetDatasetTypeName(tcObject.Type);
			foreach (ModelObject spec in specifications)
			{
				// The match is on SoaType.Name against the dataset type for the object's kind.
				if (spec != null && spec.SoaType.Name == datasetType)
				{
					specificationObjects.Add(spec);
				}
			}

			if (specificationObjects.Count == 1)
			{
				// The single candidate is refreshed before object_string is read. The name
				// comparison is ordinal and case-sensitive.
				this.TcDataManagement.RefreshObjects(new ModelObject[] { specificationObjects[0] });
				if (specificationObjects[0].GetProperty("object_string").StringValue.Equals(tcObject.Name))
				{
					specification = specificationObjects[0];
				}
			}

			if (specification == null)
			{
				// Zero candidates, or one with the wrong name, gives TcDatasetInvalidError. More
				// than one candidate gives TcMultipleDatasetPresentError.
				if (specificationObjects.Count == 0 || specificationObjects.Count == 1)
				{
					errorMessageId = "TcDatasetInvalidError";
				}

				if (specificationObjects.Count > 1)
				{
					errorMessageId = "TcMultipleDatasetPresentError";
				}
			}

			return specification;
		}

		/// <summary>
		/// This method is used to Validate Proper Dataset For Save To Item
		/// </summary>
		/// <param name="tcGatewayObject">The Gateway interface</param>
		/// <param name="itemRevisionObject">Teamcenter Item revision model object</param>
		/// <returns>Validated model object</returns>
		public ModelObject ValidateProperDatasetForSaveToItem(ITcGatewayObject tcGatewayObject, ModelObject itemRevisionObject)
		{
			// Unlike GetDatasetObject, this throws and matches on SoaType.ClassName. The checks
			// run in order: no dataset at all, no dataset of either kind, none of the requested
			// kind, several of that kind, then a name mismatch.
			this.TcDataManagement.RefreshObjectProperty(new ModelObject[] { itemRevisionObject }, new string[] { "IMAN_specification" });
			ModelObject[] specifications = itemRevisionObject.GetProperty("IMAN_specification").ModelObjectArrayValue;
			List<ModelObject> specificationObjects = new List<ModelObject>();

			// A null array skips the first check but still ends in TiaDataSetNotAvailableError
			// below.
			if (specifications != null)
			{
				if (!specifications.Any())
				{
					throw new TcGatewayAdapterException("TiaDataSetNotAvailableError", new string[] { "Item ID: ", tcGatewayObject.ItemId, " Revision: ", tcGatewayObject.RevisionId });
				}

				foreach (ModelObject spec in specifications)
				{
					if (spec != null)
					{
						if (spec.SoaType.ClassName == "T4TiaProjectDataset" || spec.SoaType.ClassName == "T4TiaLibraryDataset")
						{
							specificationObjects.Add(spec);
						}
					}
				}
			}

			if (specificationObjects.Count == 0)
			{
				throw new TcGatewayAdapterException("TiaDataSetNotAvailableError", new string[] { "Item ID: ", tcGatewayObject.ItemId, " Revision: ", tcGatewayObject.RevisionId });
			}

			specificationObjects = specificationObjects.Where(s => s.SoaType.ClassName == this.GetDatasetTypeName(tcGatewayObject.Type)).ToList();
			if (!specificationObjects.Any())
			{
				throw new TcGatewayAdapterException("TcTypeMismatchError", new string[] { "Item ID: ", tcGatewayObject.ItemId, " Revision: ", tcGatewayObject.RevisionId });
			}

			if (specificationObjects.Count > 1)
			{
				throw new TcGatewayAdapterException("TcMultipleDatasetPresentError", new string[] { "Item ID: ", tcGatewayObject.ItemId, " Revision: ", tcGatewayObject.RevisionId });
			}

			ServiceData refreshServiceDataForSpec = this.TcDataManagement.RefreshObjects(new ModelObject[] { specificationObjects[0] });
            this.CheckForServiceError(refreshServiceDataForSpec, "SaveToItemValidationError");
			if (!specificationObjects[0].GetProperty("object_string").StringValue.Equals(tcGatewayObject.Name))
			{
				// The mismatch message differs for projects and libraries.
				if (tcGatewayObject.Type == VersionedObjectType.ProjectVersionedObjectType)
				{
					throw new TcGatewayAdapterException("DataSetNameMismatchError", new string[] { "Item ID: ", tcGatewayObject.ItemId, " Revision: ", tcGatewayObject.RevisionId });
				}

				throw new TcGatewayAdapterException("DataSetNameMismatchErrorForLibrary", new string[] { "Item ID: ", tcGatewayObject.ItemId, " Revision: ", tcGatewayObject.RevisionId });
			}

			return specificationObjects[0];
		}

		/// <summary>
		/// This method is used to check out
		/// </summary>
		/// <param name="modelObjects">Model objects to be checkout</param>
		public void CheckOut(ModelObject[] modelObjects)
		{
			ServiceData response = this.TcReservationManagement.CheckOut(modelObjects);
            this.CheckForServiceError(response, "CheckInCheckOutError");
		}

		/// <summary>
		/// This method is used to check in
		/// </summary>
		/// <param name="modelObjects">Model objects to be checkin</param>
		public void CheckIn(ModelObject[] modelObjects)
		{
			ServiceData response = this.TcReservationManagement.CheckIn(modelObjects);
            this.CheckForServiceError(response, "CheckInCheckOutError");
		}

		/// <summary>
		/// This method is used to cancel the checkedout model objects
		/// </summary>
		/// <param name="modelObjects">Model objects to be checkin</param>
		public void CancelCheckOut(ModelObject[] modelObjects)
		{
			ServiceData response = this.TcReservationManagement.CancelCheckOut(modelObjects);
            this.CheckForServiceError(response, "CheckInCheckOutError");
		}

		/// <summary>
		/// This method is used to fetch the LOV data
		/// </summary>
		/// <param name="connection">Teamcenter connection object</param>
		/// <param name="teamcenterObjectType">Teamcenter type object</param>
		/// <param name="propertyName">Property name</param>
		/// <returns>list of values</returns>
		public ITcPropertyListOfValues FetchLovData(Connection connection, string teamcenterObjectType, string propertyName)
		{
			// The service is built from the first connection passed and reused afterwards, even if
			// a later call passes another connection.
			if (this.lovService == null)
			{
				this.lovService = LOVService.getService(connection);
			}

			LOVInput lovInput = new LOVInput();
			lovInput.BoName = teamcenterObjectType;
			lovInput.OperationName = "Create";
			// Values arrive in pages of up to 5000. The loop below keeps fetching while
			// MoreValuesExist.
			LovFilterData lovFilterData = new LovFilterData { MaxResults = 5000, NumberToReturn = 5000 };
			InitialLovData initialLovData = new InitialLovData { PropertyName = propertyName, FilterData = lovFilterData, LovInput = lovInput };
			ITcPropertyListOfValues tcPropertyListOfValues = new TcPropertyListOfValues();

			LOVSearchResults lovResult = lovService.GetInitialLOVValues(initialLovData);
			LOVBehaviorData behaviorData = lovResult.BehaviorData;

			string lovValuePropertyName = behaviorData.ColumnNames.LovValueProp;
			string lovValueDescriptionPropertyName = behaviorData.ColumnNames.LovDescrProp;

			foreach (LOVValueRow lovValueRow in lovResult.LovValues)
			{
				// Only the first element of each value array is taken.
				tcPropertyListOfValues.ListOfValues.Add(((object[])lovValueRow.PropInternalValues[lovValuePropertyName])[0]);
				tcPropertyListOfValues.ListOfDisplayValues.Add(((string[])lovValueRow.PropDisplayValues[lovValuePropertyName])[0]);
				// Descriptions are added only when a description column exists, and then they line
				// up index for index with the values.
				if (!string.IsNullOrWhiteSpace(lovValueDescriptionPropertyName))
				{
					tcPropertyListOfValues.ListOfDescriptions.Add(((string[])lovValueRow.PropDisplayValues[lovValueDescriptionPropertyName])[0]);
				}
			}

			while (lovResult.MoreValuesExist)
			{
				lovResult = lovService.GetNextLOVValues(lovResult.LovData);
				foreach (LOVValueRow lovValueRow in lovResult.LovValues)
				{
					tcPropertyListOfValues.ListOfValues.Add(((object[])lovValueRow.PropInternalValues[lovValuePropertyName])[0]);
					tcPropertyListOfValues.ListOfDisplayValues.Add(((string[])lovValueRow.PropDisplayValues[lovValuePropertyName])[0]);
					if (!string.IsNullOrWhiteSpace(lovValueDescriptionPropertyName))
					{
						tcPropertyListOfValues.ListOfDescriptions.Add(((string[])lovValueRow.PropDisplayValues[lovValueDescriptionPropertyName])[0]);
					}
				}
			}

			return tcPropertyListOfValues;
		}

		/// <summary>
		/// This method is used to fetch the teamcenter folder
		/// </summary>
		/// <param name="user">Model object of user</param>
		/// <param name="currentFolder">Current teamcenter folder</param>
		/// <returns>Teamcenter folder hierarchy</returns>
		public ITeamcenterFolder GetTeamcenterFolderHierarchy(ModelObject user, ITeamcenterFolder currentFolder)
		{
			// With no current folder, this returns only the home folder node, without children.
			// Passing that node back loads one level of children per call.
			if (currentFolder == null)
			{
				ModelObject moHomeFolder = user.GetProperty("home_folder").ModelObjectValue;

				this.RefreshPropertiesForHierarchyCreation(moHomeFolder);
                
                string folderUID = moHomeFolder.Uid;

				// The home folder is cached by UID so GetParentFolderModelObject can resolve it
				// later.
				if (!this.m_TeamcenterFolderCache.ContainsKey(folderUID))
				{
					this.m_TeamcenterFolderCache.Add(folderUID, moHomeFolder);
				}

				currentFolder = new TeamcenterFolder
				{
					FolderName = moHomeFolder.GetProperty("object_name").StringValue,
					FolderUniqueId = folderUID,
					Parent = null
				};

				return currentFolder;
			}

			// The folder is loaded by UID and refreshed so that contents is current.
			ServiceData service = this.TcDataManagement.LoadObject(currentFolder.FolderUniqueId);
	        this.CheckForServiceError(service, "FolderHeirarchyError");
	        ModelObject loadedFolderObject = service.GetPlainObject(0);
            ServiceData refreshServiceData = this.TcDataManagement.RefreshObjects(new ModelObject[] { loadedFolderObject });
            this.CheckForServiceError(refreshServiceData, "FolderHeirarchyError");
            ModelObject[] contentsModelObjects = loadedFolderObject.GetProperty("contents").ModelObjectArrayValue;

	        this.FillFolderChildren(contentsModelObjects, currentFolder);

	        return currentFolder;
		}

		/// <summary>
		/// This method is used to fetch the next revision Id
		/// </summary>
		/// <param name="itemModelObject">Model object of item</param>
		/// <param name="tcGatewayObject">Teamcenter gateway object</param>
		/// <returns>Next revision Id</returns>
		public string GenerateNextRevisionId(ModelObject itemModelObject, ITcGatewayObject tcGatewayObject)
		{
			GenerateRevisionIdsProperties[] revisionIdsProperties = new GenerateRevisionIdsProperties[1];
			revisionIdsProperties[0] = new GenerateRevisionIdsProperties
			{
				Item = itemModelObject,
				ItemType = this.GetTeamcenterObjectType(tcGatewayObject)
			};

			GenerateRevisionIdsResponse revisionIdsResponse = this.TcDataManagement.GenerateRevisionIds(revisionIdsProperties);
            this.CheckForServiceError(revisionIdsResponse.ServiceData, "CreateRevisionError");
			return ((RevisionIds)revisionIdsResponse.OutputRevisionIds[0]).NewRevId;
		}

		/// <summary>
		/// Method is used to create an item revision
		/// </summary>
		/// <param name="itemObject">Teamcenter item object</param>
		/// <param name="itemRev">Teamcenter item revision object</param>
		/// <param name="revisionObject">Teamcenter gateway object</param>
		/// <returns>Model object</returns>
		public ModelObject Revise(ModelObject itemObject, ModelObject itemRev, ITcGatewayObject revisionObject)
		{
			// The new revision id is revisionObject.RevisionId. The copy rule attaches the dataset
			// found by GetDatasetObject through IMAN_specification.
			ReviseInfo[] reviseInfos = new ReviseInfo[1];
			ItemRevision itemRevision = (ItemRevision)itemRev;
			DeepCopyData deepCopyData = new DeepCopyData();
			deepCopyData.CopyRelations = false;
			deepCopyData.Action = 2;
			deepCopyData.IsRequired = false;
			deepCopyData.IsTargetPrimary = true;
			deepCopyData.NewName = "TiaItemDataset";
			deepCopyData.RelationTypeName = "IMAN_specification";
			string errorMessageId = string.Empty;
			ModelObject specification = this.GetDatasetObject(itemRev, revisionObject, out errorMessageId);
			deepCopyData.OtherSideObjectTag = specification;

			reviseInfos[0] = new ReviseInfo();
			reviseInfos[0].BaseItemRevision = itemRevision;
			List<DeepCopyData> deepCopyInfos = new List<DeepCopyData>();
			deepCopyInfos.Add(deepCopyData);
			reviseInfos[0].DeepCopyInfo = deepCopyInfos.ToArray();
			reviseInfos[0].ClientId = "TC4TIA";
			reviseInfos[0].NewRevId = revisionObject.RevisionId;
			
			ReviseResponse2 res = this.TcDataManagement.Revise2(reviseInfos);

			if (res != null)
			{
				// An empty output map throws any reported service error. If none is reported, the
				// result is null.
				if (res.ReviseOutputMap.Count < 1)
				{
					this.TcDataManagement.RefreshObjects(new ModelObject[] { itemObject });
                    this.CheckForServiceError(res.ServiceData, "CreateRevisionError");

					return null;
				}
			}

            Item item = (Item)itemObject;

            // The new revision is taken as the last entry of revision_list after the refresh.
            this.TcDataManagement.RefreshObjectProperty(new ModelObject[] { itemObject }, new string[] { "revision_list" });

			return item.Revision_list[item.Revision_list.Length - 1];
		}

		/// <summary>
		/// This method gets the new revision id from item revision
		/// </summary>
		/// <param name="itemRevision">Model object of revision</param>
		/// <returns>Revision id</returns>
		public string GetRevisionId(ModelObject itemRevision)
		{
			this.TcDataManagement.RefreshObjectProperty(new ModelObject[] { itemRevision }, new string[] { "current_revision_id" });
            // The id is read as its display string.
            return itemRevision.GetPropertyDisplayableValue("current_revision_id");
		}

		/// <summary>
		/// This method tells whether dataset is checkout by the current login user
		/// </summary>
		/// <param name="modelObject">Model object whose handled</param>
		/// <param name="user">User model objecr</param>
		/// <param name="exceptionToBeThrown">Flag to throw exception or not</param>
        /// <param name="tcGatewayObject">Gateway object</param>
		/// <returns>Tells whether current user has checked out the dataset</returns>
		public bool IsCheckOutByCurrentLoggedInUser(ModelObject modelObject, ModelObject user, bool exceptionToBeThrown, ITcGatewayObject tcGatewayObject)
		{
			// The whole object and then checked_out_user are refreshed, so the decision uses
			// server state.
			bool modelObjectCheckedOut = false;

			ServiceData refreshServiceData = this.TcDataManagement.RefreshObjects(new ModelObject[] { modelObject });
            this.CheckForServiceError(refreshServiceData, "CheckInCheckOutError");
			ServiceData checkedOutServiceData = this.TcDataManagement.RefreshObjectProperty(new ModelObject[] { modelObject }, new string[] { "checked_out_user" });
            this.CheckForServiceError(checkedOutServiceData, "CheckInCheckOutError");

			ModelObject checkedOutUser = modelObject.GetProperty("checked_out_user").ModelObjectValue;
			if (user.Equals(checkedOutUser))
			{
				modelObjectCheckedOut = true;
			}
			
			// A reservation by another user throws a warning only when exceptionToBeThrown is set.
			// The message carries that user's name followed by ".". An object nobody has checked
			// out just returns false.
			if (!modelObjectCheckedOut && exceptionToBeThrown && checkedOutUser != null)
			{
				ServiceData userNameServiceData = this.TcDataManagement.RefreshObjectProperty(new ModelObject[] { checkedOutUser }, new string[] { "user_name" });
                this.CheckForServiceError(userNameServiceData, "CheckInCheckOutError");
                string exceptionMessage = "TcLibraryCheckOutByOtherUser";
                if (tcGatewayObject.Type == Basic.VersionedObjectType.ProjectVersionedObjectType)
                {
                    exceptionMessage = "TcProjectCheckOutByOtherUser";
                }

                throw new TcGatewayAdapterWarning(exceptionMessage, new string[] { checkedOutUser.GetProperty("user_name").StringValue + "." });
			}

			return modelObjectCheckedOut;
		}

		/// <summary>
		/// This method gives whether the item is checkedout or not
		/// </summary>
		/// <param name="modelObject">Model object of item</param>
		/// <param name="user">Model objet of user</param>
		/// <returns>Status of checkout</returns>
		public int CheckCheckOutStatus(ModelObject modelObject, ModelObject user)
		{
			// The result is 1 when checked out by this user, 0 when nobody holds it, and -1 when
			// someone else does. The property is read without a refresh, so it must already be
			// loaded, for example by LoadCheckedOutUserProperty.
			int result = 0;

			ModelObject checkedOutUser = modelObject.GetProperty("checked_out_user").ModelObjectValue;
			if (checkedOutUser != null && user.Equals(checkedOutUser))
			{
				result = 1;
			}

			if (checkedOutUser == null)
			{
				result = 0;
			}

			if (checkedOutUser != null && !user.Equals(checkedOutUser))
			{
				result = -1;
			}

			return result;
		}

		/// <summary>
		/// This method gets the latest revision number of the dataset.
		/// </summary>
		/// <param name="datasetModelObject">Dataset model object</param>
		/// <returns>The latest revision number of the dataset</returns>
		public string GetLatestDatasetVersionNumber(ModelObject datasetModelObject)
		{
			ServiceData refreshServiceDataOnRevNumber = this.TcDataManagement.RefreshObjectProperty(new ModelObject[] { datasetModelObject }, new string[] { "revision_number" });
            this.CheckForServiceError(refreshServiceDataOnRevNumber, "GetLatestDatasetVersionInfoError");
			return Convert.ToString(datasetModelObject.GetProperty("revision_number").IntValue);
		}

		/// <summary>
		/// This method gets the count of the total version of the dataset.
		/// </summary>
		/// <param name="datasetModelObject">Dataset model object</param>
		/// <returns>The total dataset version count</returns>
		public int GetTotalDatasetVersionCount(ModelObject datasetModelObject)
		{
			ServiceData refreshServiceDataTotalVersions = this.TcDataManagement.RefreshObjectProperty(new ModelObject[] { datasetModelObject }, new string[] { "revisions_prop" });
            this.CheckForServiceError(refreshServiceDataTotalVersions, "checked_out_user");
			ModelObject[] allVersions = datasetModelObject.GetProperty("revisions_prop")
			                                              .ModelObjectArrayValue;
			return allVersions.Length;
		}

		/// <summary>
		/// This methodd dowload and saves the file to the required location
		/// </summary>
		/// <param name="modelObject">Model object of the object to be downloaded</param>
		/// <param name="versionObject">TcGateway object</param>
		/// <returns>Teamcenter file.</returns>
		public string[] DownloadDatasetFile(ModelObject modelObject, ITcGatewayObject versionObject)
		{
			// The result is [0] the dataset revision_number and [1] the original file name.
			string[] downloadedData = new string[2];

			// Now load the contents revision.
			ServiceData serviceData = this.TcDataManagement.RefreshObjectProperty(new ModelObject[] { modelObject }, new string[] { "ref_list", "highest_rev_prop", "revision_number" });
            this.CheckForServiceError(serviceData, "checked_out_user");

			ModelObject[] referencedFiles = modelObject.GetProperty("ref_list").ModelObjectArrayValue;

			ServiceData originalFileNameData = this.TcDataManagement.RefreshObjectProperty(referencedFiles, new string[] { "original_file_name" });
			this.CheckForServiceError(originalFileNameData, "checked_out_user");

			// Return the original file name, which should the tia portal file
			string errorId = string.Empty;
            string originalFileName = this.GetTiaPortalFileNameWithinDataSet(versionObject.Name, referencedFiles, versionObject.Type, out errorId);
			if (string.IsNullOrEmpty(originalFileName))
			{
				throw new TcGatewayAdapterException(errorId, new string[] { "Item ID: ", versionObject.ItemId, " Revision: ", versionObject.RevisionId });
			}

    		// Download the tia portal files residing within the dataset
            GetFileResponse response;
            FileInfo[] teamcenterFile;
            try
            {
                // First returns the referenced file whose original name equals the chosen one.
                response = this.TcFileManagement.GetFilesFromServer(new ModelObject[] { referencedFiles.First(s => s.GetProperty("original_file_name").StringValue == originalFileName) });
            }
            catch (FCCException fcce)
            {
                TcGatewayAdapterInnerException tcae = new TcGatewayAdapterInnerException(fcce.Message);
                throw new TcGatewayAdapterException("FetchObjectError", tcae);
            }
            catch (SoaException soae)
            {
                // A lost connection is rethrown as a plain SoaException so callers can tell it
                // from a fetch failure. Other SOA and file-cache errors become FetchObjectError.
                if (soae.Localpart.Equals("ConnectionException"))
                {
                    throw new SoaException(soae.Message);
                }

                TcGatewayAdapterInnerException tcae = new TcGatewayAdapterInnerException(soae.Message);
                throw new TcGatewayAdapterException("FetchObjectError", tcae);
            }

			teamcenterFile = response.GetFiles();
			if (teamcenterFile.Length == 0)
			{
				throw new TcGatewayAdapterException("TcDatasetInvalidError", new string[] { "Item ID: ", versionObject.ItemId, " Revision: ", versionObject.RevisionId });
			}

			string fileName = teamcenterFile[0].FullName;

			// Move the file to the defined path
			string archivedPath = Path.Combine(versionObject.ArchiveFilePath, originalFileName);
			// The copy overwrites any existing file of that name. Setting the attributes to Normal
			// clears the read-only flag the copy may carry.
			File.Copy(fileName, archivedPath, true);
			File.SetAttributes(archivedPath, FileAttributes.Normal);
			downloadedData[0] = Convert.ToString(modelObject.GetProperty("revision_number").IntValue);
			downloadedData[1] = originalFileName;
			return downloadedData;
		}

		/// <summary>
		/// This method is used to get a valid portal file within the data set
		/// </summary>
		/// <param name="itemName">Teamcenter item name</param>
		/// <param name="dataSetContents">Dataset contents</param>
		/// <param name="type">Type of teamcenter object</param>
		/// <param name="errorId">Error Id in case teamcenter file within dataset is not portal file</param>
		/// <returns>String of zap/zal file within the dataset</returns>
		private string GetTiaPortalFileNameWithinDataSet(string itemName, ModelObject[] dataSetContents, VersionedObjectType type, out string errorId)
		{
			string itemFileName = string.Empty;
			errorId = string.Empty;

			// Based on type decide which extension to look upon
			string extension = type == VersionedObjectType.LibraryVersionedObjectType ? "zal" : "zap";

			// Get the File nameList of the zal/zap exntesions
			List<string> fileNameList = (from s in dataSetContents
										 select s.GetProperty("original_file_name").StringValue).Where(s => Regex.IsMatch(s.ToLower(CultureInfo.InvariantCulture), @".+[.]" + extension + @"\d+.*$")).ToList();

			// If more than one zap/zal file present, return errorId = "TcMultipleDatasetFilesError", else return the only file present
			if (fileNameList.Count > 1)
			{
				errorId = "TcMultipleDatasetFilesError";
			}
			else if (fileNameList.Count == 1)
			{
				// The name before the last dot is compared with the item name, both lower-cased.
				// "Plant.zap15" matches the item "plant", but "plant.zap15.bak" gives
				// "plant.zap15" and fails with InvalidFileAttachedToDataset.
				string datasetFileExtensionTrimmed = fileNameList.First().ToLower(CultureInfo.InvariantCulture);
				itemName = itemName.ToLower(CultureInfo.InvariantCulture);
				if (string.Equals(datasetFileExtensionTrimmed.Substring(0, datasetFileExtensionTrimmed.LastIndexOf('.')), itemName, StringComparison.CurrentCulture))
				{
					itemFileName = fileNameList.First();
				}
				else
				{
					errorId = "InvalidFileAttachedToDataset";
				}
			}
			else
			{
				errorId = "InvalidFileAttachedToDataset";
			}

			// Empty on every failure, with errorId saying why: more than one candidate, none, or a
			// name mismatch.
			return itemFileName;
		}

		/// <summary>
		/// This method is used to load the checked out user property
		/// </summary>
		/// <param name="modelObjects">Model objects</param>
		public void LoadCheckedOutUserProperty(ModelObject[] modelObjects)
		{
			ServiceData serviceData = this.TcDataManagement.RefreshObjectProperty(modelObjects, new string[] { "checked_out_user" });
            this.CheckForServiceError(serviceData, "CheckInCheckOutError");
		}

		/// <summary>
		/// This method is used to fetch children types for actual types
		/// </summary>
		/// <param name="tcType">Teamcenter type</param>
		/// <returns>Sub types dictionary</returns>
		public Dictionary<string, string> GetTypesAndSubtypes(string tcType)
		{
			// Each call appends the returned types to listOfTcItemTypes, which gates
			// GetAllCustomAttributes. Dictionary.Add throws if the server returns the same BoName
			// twice.
			Dictionary<string, string> typesAndSubTypes = new Dictionary<string, string>();
			DisplayableSubBusinessObjectsResponse subBusinessObjectsResponse = this.TcDataManagement.FindDisplayableSubBusinessObjectsWithDisplayNames(tcType);
            this.CheckForServiceError(subBusinessObjectsResponse.ServiceData, "ConnectionError");

			for (int i = subBusinessObjectsResponse.Output[0].DisplayableBOTypeNames.Length; i > 0; i--)
			{
				typesAndSubTypes.Add(subBusinessObjectsResponse.Output[0].DisplayableBOTypeNames[i - 1].BoName, subBusinessObjectsResponse.Output[0].DisplayableBOTypeNames[i - 1].BoDisplayName);
				this.listOfTcItemTypes.Add(subBusinessObjectsResponse.Output[0].DisplayableBOTypeNames[i - 1].BoName);
			}

			// The result is sorted by display name.
			return typesAndSubTypes.OrderBy(pair => pair.Value).ToDictionary(t => t.Key, t => t.Value);
		}

		/// <summary>
		/// This method is used to fetch all custom attributes
		/// </summary>
		/// <param name="dicAdditionalAttributes">Additional attributes Dictionary</param>
		/// <param name="userSession">User Session object</param>
		/// <returns>Additional attributes</returns>
		public Dictionary<string, List<ITcAdditionalProperties>> GetAllCustomAttributes(Dictionary<string, List<ITcAdditionalProperties>> dicAdditionalAttributes, ITcAdapterUserSession userSession)
		{
			// Definitions are refreshed before item_type_name, mapping_parts, required and
			// cad_master are read here and in GetCustomAttributesDictionary.
			GetAllAttrMappingsResponse getAllAttrMappingsResponse = this.TcDataManagement.GetAllAttrMappings2();
			List<ModelObject> attrMappingListModelObject = new List<ModelObject>();
			List<PropDescriptor> propertyDescriptorList = new List<PropDescriptor>();
			List<ModelObject> mappingParts = new List<ModelObject>();
			List<ModelObject> lovModelObjectList = new List<ModelObject>();

			for (int i = 0; i < getAllAttrMappingsResponse.AttrMappingInfos.Count<AttrMappingInfo>(); i++)
			{
				attrMappingListModelObject.Add(getAllAttrMappingsResponse.AttrMappingInfos[i].CadAttrMappingDefinition);
			}
			
			this.TcDataManagement.RefreshObjectProperty(attrMappingListModelObject.ToArray(), new string[] { "required", "item_type_name", "mapping_parts", "cad_master" });
			// A partial error counts only when its object belongs to a type in listOfTcItemTypes.
			// Such an error throws a TcGatewayAdapterWarning at once and abandons the rest of the
			// method.
			int serviceDataCount = getAllAttrMappingsResponse.ServiceData.sizeOfPartialErrors();
			if (serviceDataCount != 0)
			{
				for (int i = 0; i < serviceDataCount; i++)
				{
					string itemTypeName = getAllAttrMappingsResponse.ServiceData.GetPartialError(i).AssociatedObject.GetProperty("item_type_name").StringValue;
					if (this.listOfTcItemTypes.Contains(itemTypeName))
					{
                        this.CheckForServiceError(getAllAttrMappingsResponse.ServiceData, "GetMappingAttributesError", true);
					}
				}
			}

			List<ModelObject> cadAttrMappingDefinitionList = new List<ModelObject>();
			for (int i = 0; i < getAllAttrMappingsResponse.AttrMappingInfos.Count<AttrMappingInfo>(); i++)
			{
				// Only types collected by GetTypesAndSubtypes pass, so that method must run first.
				// The definition and descriptor lists grow together and stay index-aligned.
				if (this.listOfTcItemTypes.Contains(getAllAttrMappingsResponse.AttrMappingInfos[i].CadAttrMappingDefinition.GetProperty("item_type_name").StringValue))
				{
					cadAttrMappingDefinitionList.Add(getAllAttrMappingsResponse.AttrMappingInfos[i].CadAttrMappingDefinition);
					propertyDescriptorList.Add(getAllAttrMappingsResponse.AttrMappingInfos[i].PropDesc);
					if (getAllAttrMappingsResponse.AttrMappingInfos[i].PropDesc.Lov != null)
					{
						lovModelObjectList.Add(getAllAttrMappingsResponse.AttrMappingInfos[i].PropDesc.Lov);
					}
				}
			}

			if (lovModelObjectList.Any())
			{
				// LOV limits are loaded here so that GetTcProperty can read lov_usage and the
				// range limits without another server call.
				this.TcDataManagement.RefreshObjectProperty(lovModelObjectList.ToArray(), new string[] { "lov_value_descriptions", "lov_usage", "lov_values", "lov_lower_limit", "lov_upper_limit" });
			}

			foreach (ModelObject attribute in cadAttrMappingDefinitionList)
			{
				foreach (ModelObject part in attribute.GetProperty("mapping_parts").ModelObjectArrayValue)
				{
					mappingParts.Add(part);
				}
			}

			// property_name, relationship_name and type_name are loaded for GetMappingLevel and
			// GetCustomAttributesDictionary.
			this.TcDataManagement.RefreshObjectProperty(mappingParts.ToArray(), new string[] { "property_name", "relationship_name", "type_name" });

			return this.GetCustomAttributesDictionary(cadAttrMappingDefinitionList, propertyDescriptorList, dicAdditionalAttributes, userSession);
		}

		/// <summary>
		/// This method is used to upload files to dataset
		/// </summary>
		/// <param name="datasetObjects">Model objects of dataset</param>
		/// <param name="tcObject">Gateway object</param>
		/// <param name="datasetFilePath">Dataset path</param>
		private void UploadFileToDataSet(Teamcenter.Services.Strong.Cad._2007_01.DataManagement.CreateOrUpdatePartsOutput datasetObjects, ITcGatewayObject tcObject, string datasetFilePath)
		{
			// file upload to the dataset
			DatasetFileInfo datasetFileInfo = new DatasetFileInfo();
			// The file goes into the dataset or version just returned by CreateOrUpdateParts, so
			// no further version is requested here.
			GetDatasetWriteTicketsInputData ticketsInputData = new GetDatasetWriteTicketsInputData();
			ticketsInputData.CreateNewVersion = false;
			ticketsInputData.Dataset = datasetObjects.DatasetOutput[0].Dataset;
			// AllowReplace lets the upload overwrite a reference of the same name.
			datasetFileInfo.AllowReplace = true;
			datasetFileInfo.FileName = datasetFilePath;
			datasetFileInfo.IsText = false;
			datasetFileInfo.NamedReferencedName = this.GetNamedReference(tcObject.Type);
			DatasetFileInfo[] infos = new DatasetFileInfo[] { datasetFileInfo };
			ticketsInputData.DatasetFileInfos = infos;
			GetDatasetWriteTicketsInputData[] getDatasetWriteTicketsInputDatas = new GetDatasetWriteTicketsInputData[] { ticketsInputData };
			try
			{
				// Every failure below rolls back m_CachedObjects before throwing, except a lost
				// connection. That is rethrown as a bare SoaException with no rollback.
				ServiceData commitData = this.TcFileManagement.PutFilesToServer(getDatasetWriteTicketsInputDatas);
                this.CheckForServiceError(commitData, "UploadError");
			}
			catch (FCCException fcce)
			{
				this.RollBack(this.m_CachedObjects);
				TcGatewayAdapterInnerException tcae = new TcGatewayAdapterInnerException(fcce.Message);
				throw new TcGatewayAdapterException("UploadError", tcae);
			}
			catch (SoaException soae)
			{
				if (soae.Localpart.Equals("ConnectionException"))
				{
					throw new SoaException(soae.Message);
				}

				this.RollBack(this.m_CachedObjects);
				TcGatewayAdapterInnerException tcae = new TcGatewayAdapterInnerException(soae.Message);
				throw new TcGatewayAdapterException("UploadError", tcae);
			}
			catch (ArgumentNullException ane)
			{
				this.RollBack(this.m_CachedObjects);
				TcGatewayAdapterInnerException tcae = new TcGatewayAdapterInnerException(ane.Message);
				throw new TcGatewayAdapterException("UploadError", tcae);
			}
			catch (KeyNotFoundException)
			{
				this.RollBack(this.m_CachedObjects);
				throw new TcGatewayAdapterException("TcUTF8Error");
			}
		}

		/// <summary>
		/// This method is used to get created input object of dataset
		/// </summary>
		/// <param name="tcObject">Gateway object</param>
		/// <returns>Dataset info</returns>
		private Teamcenter.Services.Strong.Cad._2008_03.DataManagement.DatasetInfo3 GetDatasetInput(ITcGatewayObject tcObject)
		{
			// The dataset is attached through IMAN_specification, which is where GetDatasetObject
			// and ValidateProperDatasetForSaveToItem look for it.
			Teamcenter.Services.Strong.Cad._2008_03.DataManagement.DatasetInfo3 datasetInfo = new Teamcenter.Services.Strong.Cad._2008_03.DataManagement.DatasetInfo3();
			datasetInfo.Name = tcObject.Name;
			datasetInfo.Type = this.GetDatasetTypeName(tcObject.Type);

			datasetInfo.ItemRevRelationName = "IMAN_specification";
			// The description attribute is sent only for a non-blank comment.
			if (!string.IsNullOrWhiteSpace(tcObject.Comment))
			{
				datasetInfo.AttrList = new Teamcenter.Services.Strong.Cad._2007_01.DataManagement.AttributeInfo[]
				{
					new Teamcenter.Services.Strong.Cad._2007_01.DataManagement.AttributeInfo
					{
						Name = "t4tia_description",
						Value = tcObject.Comment
					}
				};
			}

			return datasetInfo;
		}

		/// <summary>
		/// This method is used to refresh the properties because of hierarchy creation.
		/// </summary>
		/// <param name="modelObject"> Model object to be refrreshed</param>
		/// <param name="contentsToBeRefreshed">Flag to refresh content to true or false</param>
		private void RefreshPropertiesForHierarchyCreation(ModelObject modelObject, bool contentsToBeRefreshed = true)
		{
			// A NullReferenceException is ignored, but service errors still throw
			// FolderHeirarchyError. A false flag skips loading contents and object_name.
			try
			{
				ServiceData sd = this.TcDataManagement.RefreshObjects(new ModelObject[] { modelObject });
                this.CheckForServiceError(sd, "FolderHeirarchyError");
				if (contentsToBeRefreshed)
				{
					ServiceData sdProp = this.TcDataManagement.RefreshObjectProperty(new ModelObject[] { modelObject }, new string[] { "contents", "object_name" });
                    this.CheckForServiceError(sdProp, "FolderHeirarchyError");
				}
			}
			catch (NullReferenceException)
			{
			}
		}

		/// <summary>
		/// This method is used to fill children of folder
		/// </summary>
		/// <param name="folderChildrenModelObjects">Model object containing folder children</param>
		/// <param name="parentFolder">Parent folder.</param>
		private void FillFolderChildren(IEnumerable<ModelObject> folderChildrenModelObjects, ITeamcenterFolder parentFolder)
		{
			// Only Folder children are kept. Each is cached by UID and refreshed so its
			// object_name can be read.
			List<ITeamcenterFolder> folderChildren = new List<ITeamcenterFolder>();

			foreach (ModelObject folderChildModelObject in folderChildrenModelObjects)
			{
				if (folderChildModelObject != null && folderChildModelObject is Teamcenter.Soa.Client.Model.Strong.Folder)
				{
                    if (!this.m_TeamcenterFolderCache.ContainsKey(folderChildModelObject.Uid))
                    {
                        this.m_TeamcenterFolderCache.Add(folderChildModelObject.Uid, folderChildModelObject);
                    }

                    this.RefreshPropertiesForHierarchyCreation(folderChildModelObject);

                    ITeamcenterFolder folderChild = new TeamcenterFolder();
					folderChild.FolderName = folderChildModelObject.GetProperty("object_name").StringValue;
					folderChild.FolderUniqueId = folderChildModelObject.Uid;
					folderChild.Parent = parentFolder;
					folderChildren.Add(folderChild);
				}
			}

			// Children are replaced, not appended, so expanding a folder twice does not duplicate
			// them.
			parentFolder.Children.Clear();
			parentFolder.Children.AddRange(folderChildren);
		}

		/// <summary>
		/// This method is used to rollback the changes
		/// </summary>
		/// <param name="cachedObjects">Cached objects</param>
		public void RollBack(CachedObjects cachedObjects)
		{
			// At most one branch below runs, because their conditions on Dataset slot 0, Revision
			// and Item rule each other out. When only Item is set, nothing is deleted.
			if (cachedObjects == null)
			{
				return;
			}

			// This is the case of an item and revision with no dataset. Only the item is passed to
			// DeleteObjects.
			if (cachedObjects.Dataset[TcAdapterConstants.DatasetParentObject] == null && cachedObjects.Revision != null && cachedObjects.Item != null)
			{
				this.TcDataManagement.DeleteObjects(new ModelObject[] { cachedObjects.Item });
			}

			// This is the case of a new version on an existing dataset, as cached by
			// CreateDatasetAndUploadFile. The parent is checked in so the version in slot 1 can be
			// deleted, then checked out again, so the dataset ends up reserved as before.
			if (cachedObjects.Dataset[TcAdapterConstants.DatasetParentObject] != null && cachedObjects.Revision == null && cachedObjects.Item == null)
			{
				this.TcReservationManagement.CheckIn(new ModelObject[] { cachedObjects.Dataset[TcAdapterConstants.DatasetParentObject] });
				this.TcDataManagement.DeleteObjects(new ModelObject[] { cachedObjects.Dataset[TcAdapterConstants.DatasetVersionObject] });
				this.TcReservationManagement.CheckOut(new ModelObject[] { cachedObjects.Dataset[TcAdapterConstants.DatasetParentObject] });
			}

			// A dataset under a new item and revision. The IMAN_specification relation is removed
			// before the three objects are deleted together.
			if (cachedObjects.Dataset[TcAdapterConstants.DatasetParentObject] != null && cachedObjects.Revision != null && cachedObjects.Item != null)
			{
				Teamcenter.Services.Strong.Core._2006_03.DataManagement.Relationship specRelationship = new Teamcenter.Services.Strong.Core._2006_03.DataManagement.Relationship();
				specRelationship.PrimaryObject = cachedObjects.Revision;
				specRelationship.SecondaryObject = cachedObjects.Dataset[TcAdapterConstants.DatasetParentObject];
				specRelationship.RelationType = "IMAN_specification";
				this.TcDataManagement.DeleteRelation(new Teamcenter.Services.Strong.Core._2006_03.DataManagement.Relationship[] { specRelationship });
				this.TcDataManagement.DeleteObjects(new ModelObject[] { cachedObjects.Item, cachedObjects.Revision, cachedObjects.Dataset[TcAdapterConstants.DatasetParentObject] });
			}

			// A dataset under a new revision of an existing item. The item is kept, and only the
			// relation, the revision and the dataset go.
			if (cachedObjects.Dataset[TcAdapterConstants.DatasetParentObject] != null && cachedObjects.Revision != null && cachedObjects.Item == null)
			{
				Teamcenter.Services.Strong.Core._2006_03.DataManagement.Relationship specRelationship = new Teamcenter.Services.Strong.Core._2006_03.DataManagement.Relationship();
				specRelationship.PrimaryObject = cachedObjects.Revision;
				specRelationship.SecondaryObject = cachedObjects.Dataset[TcAdapterConstants.DatasetParentObject];
				specRelationship.RelationType = "IMAN_specification";
				this.TcDataManagement.DeleteRelation(new Teamcenter.Services.Strong.Core._2006_03.DataManagement.Relationship[] { specRelationship });
				this.TcDataManagement.DeleteObjects(new ModelObject[] { cachedObjects.Revision, cachedObjects.Dataset[TcAdapterConstants.DatasetParentObject] });
			}

			if (cachedObjects.Dataset[TcAdapterConstants.DatasetParentObject] == null && cachedObjects.Item == null && cachedObjects.Revision != null)
			{
				this.TcDataManagement.DeleteObjects(new ModelObject[] { cachedObjects.Revision });
			}
		}

		/// <summary>
		/// This method is used to get teamcenter's ReadWrite access
		/// </summary>
		/// <param name="groupMember">Model object of groupmember</param>
		/// <param name="searchedItemModelObject">Model object of item</param>
		/// <returns>Read write access enum</returns>
		internal TcReadWriteAccess GetReadWriteAccess(ModelObject groupMember, ModelObject searchedItemModelObject)
		{
			// READ and WRITE are asked for one object, and only the first report is read. The
			// result is only ever ReadOrCopy or NoAccess.
			bool read = false;
			CheckAccessorsPrivilegesResponse checkAccessorsPrivilegesResponse = this.TcIRMManagement.CheckAccessorsPrivileges(groupMember, new ModelObject[] { searchedItemModelObject }, new string[] { "READ", "WRITE" });
			foreach (Privilege privilege in checkAccessorsPrivilegesResponse.PrivilegeReports[0].PrivilegeInfos)
			{
				if (privilege.PrivilegeName == "WRITE")
				{
					if (privilege.Verdict)
					{
						read = false;
						break;
					}
				}
				else if (privilege.PrivilegeName == "READ")
				{
					if (privilege.Verdict)
					{
						read = true;
					}
				}
			}

			if (read)
			{
				return TcReadWriteAccess.ReadOrCopy;
			}

			return TcReadWriteAccess.NoAccess;
		}

		/// <summary>
		/// This method is used to get the custom attributes dictionary
		/// </summary>
		/// <param name="lstCadAttrMappingDefinitionList">List of model objects of cad attribute definition</param>
		/// <param name="lstPropertyDescriptors">List of property discriptors</param>
		/// <param name="dicAdditionAttributes">Dictionary of additional attributes</param>
		/// <param name="userSession">User session object</param>
		/// <returns>Additional attributes dictionary</returns>
		private Dictionary<string, List<ITcAdditionalProperties>> GetCustomAttributesDictionary(List<ModelObject> lstCadAttrMappingDefinitionList, List<PropDescriptor> lstPropertyDescriptors, Dictionary<string, List<ITcAdditionalProperties>> dicAdditionAttributes, ITcAdapterUserSession userSession)
		{
			// iterator indexes both lists, which GetAllCustomAttributes builds in parallel, so
			// entry i of lstPropertyDescriptors describes definition i.
			for (int iterator = 0; iterator < lstCadAttrMappingDefinitionList.Count; iterator++)
			{
				string tcType = lstCadAttrMappingDefinitionList[iterator].GetProperty("item_type_name").StringValue;
				if (this.listOfTcItemTypes.Contains(tcType))
				{
					List<ITcAdditionalProperties> additionalItemProperties = null;
					dicAdditionAttributes.TryGetValue(tcType, out additionalItemProperties);
					// The first usable definition for a type creates that type's dictionary entry.
					// A definition that fails GetMappingLevel or GetTcProperty adds nothing, and a
					// later one may still create the entry.
					if (additionalItemProperties == null)
					{
						ITcAdditionalProperties customAttributes = new TcAdditionalProperties();
						ModelObject[] mappingParts = lstCadAttrMappingDefinitionList[iterator].GetProperty("mapping_parts").ModelObjectArrayValue;
						string tcTypeName = string.Empty;
						string displayName = string.Empty;
						TcPropertyMappingLevel mappingLevel;
						if (this.GetMappingLevel(mappingParts, out tcTypeName, out displayName, out mappingLevel, userSession, tcType))
						{
							string attributeName = mappingParts[mappingParts.Length - 1].GetProperty("property_name").StringValue;
							bool isRequired = lstCadAttrMappingDefinitionList[iterator].GetProperty("required").BoolValue;
							bool isReadOnly = !lstCadAttrMappingDefinitionList[iterator].GetProperty("cad_master").BoolValue;
							if (this.SetAdditionalAttributes(customAttributes, mappingLevel, tcTypeName, lstPropertyDescriptors[iterator], attributeName, isRequired, isReadOnly, userSession))
							{
								customAttributes.Name = tcTypeName;
								customAttributes.DisplayName = displayName;
								additionalItemProperties = new List<ITcAdditionalProperties>();
								additionalItemProperties.Add(customAttributes);
								dicAdditionAttributes.Add(tcType, additionalItemProperties);
							}
						}
					}
					else
					{
						ModelObject[] mappingParts = lstCadAttrMappingDefinitionList[iterator].GetProperty("mapping_parts").ModelObjectArrayValue;
						string tcTypeName = string.Empty;
						string displayName = string.Empty;
						TcPropertyMappingLevel mappingLevel;
						if (this.GetMappingLevel(mappingParts, out tcTypeName, out displayName, out mappingLevel, userSession, tcType))
						{
							string attributeName = mappingParts[mappingParts.Length - 1].GetProperty("property_name").StringValue;
							int masterListLength = 1;

							// AddProperty decides per group whether to add to that group, start a
							// new group, or keep walking. Its false result ends this loop.
							foreach (ITcAdditionalProperties additionalProperties in additionalItemProperties)
							{
								bool isRequired = lstCadAttrMappingDefinitionList[iterator].GetProperty("required").BoolValue;
								bool isReadOnly = !lstCadAttrMappingDefinitionList[iterator].GetProperty("cad_master").BoolValue;
								if (!this.AddProperty(additionalProperties, mappingLevel, ref masterListLength, tcTypeName, attributeName, displayName, isRequired, isReadOnly, additionalItemProperties, lstPropertyDescriptors[iterator], userSession))
								{
									break;
								}
							}
						}
					}
				}
			}

			// Each group ends up sorted by display name, using the current culture, whatever order
			// the definitions arrived in.
			foreach (List<ITcAdditionalProperties> additionalProperties in dicAdditionAttributes.Values)
			{
				foreach (ITcAdditionalProperties additionalObject in additionalProperties)
				{
					additionalObject.MappedPropertiesList.Sort((a1, a2) => string.Compare(a1.DisplayName, a2.DisplayName, StringComparison.CurrentCulture));
				}
			}

			return dicAdditionAttributes;
		}

		/// <summary>
		/// This method is used to add new additional properties
		/// </summary>
		/// <param name="properties">Properties to be set</param>
		/// <param name="level">Property level</param>
		/// <param name="masterListLength">Length of master property list</param>
		/// <param name="tcTypeName">TC type Name</param>
		/// <param name="propertyName">Property Name</param>
		/// <param name="displayName">Property displayname</param>
		/// <param name="isRequired">Property is required or not</param>
		/// <param name="isReadOnly">Property is readonly or not</param>
		/// <param name="lstMasterAdditionalProperties">LIst of master additional property.</param>
		/// <param name="propertyDescriptor">Property descriptor</param>
		/// <param name="userSession">User session object</param>
		/// <returns>True if property is added else false</returns>
		private bool AddProperty(ITcAdditionalProperties properties, TcPropertyMappingLevel level, ref int masterListLength, string tcTypeName, string propertyName, string displayName, bool isRequired, bool isReadOnly, List<ITcAdditionalProperties> lstMasterAdditionalProperties, PropDescriptor propertyDescriptor, ITcAdapterUserSession userSession)
		{
			// Returns false once the attribute has been placed, which tells the caller to stop its
			// loop, and true to let the caller try the next group. The caller loops with foreach
			// over lstMasterAdditionalProperties, so every path that adds to that list must return
			// false, or the next step of that foreach would throw InvalidOperationException.
			ITcProperty attribute;
			if (properties.PropertyMappingLevel == level)
			{
				attribute = this.GetTcProperty(propertyDescriptor, tcTypeName, propertyName, isRequired, isReadOnly, userSession);
				if (attribute == null)
				{
					// An unusable descriptor at the matching level still returns true, so the
					// caller goes on to the remaining groups.
					return true;
				}

				properties.MappedPropertiesList.Add(attribute);
				return false;
			}
			else
			{
				// masterListLength counts the groups already visited without a level match. A new
				// group is appended only when the walk has reached the last group. Example: with
				// groups at ItemLevel and ItemRevisionLevel and a new ItemMasterFormLevel
				// attribute, the first group makes the count 2 and returns true, and the second
				// group finds 2 equal to Count, so it appends a third group.
				if (masterListLength == lstMasterAdditionalProperties.Count())
				{
					ITcAdditionalProperties customAttributes = new TcAdditionalProperties();
					if (!this.SetAdditionalAttributes(customAttributes, level, tcTypeName, propertyDescriptor, propertyName, isRequired, isReadOnly, userSession))
					{
						return true;
					}

					customAttributes.Name = tcTypeName;
					customAttributes.DisplayName = displayName;
					lstMasterAdditionalProperties.Add(customAttributes);
					return false;
				}
				else
				{
					masterListLength = masterListLength + 1;
					return true;
				}
			}
		}
		
		/// <summary>
		/// This method is used to get the mapping level of an object
		/// </summary>
		/// <param name="userSession">User session object</param>
		/// <param name="tcTypeName">TcType name</param>
		/// <param name="displayName">Displayname string</param>
		/// <param name="mappingLevel">Mapping level</param>
		/// <param name="mappingParts">Model object of mapping parts</param>
		/// <param name="tcItemType">Teamcenter item type</param>
		/// <returns>True if mapping level isfound else false</returns>
		private bool GetMappingLevel(ModelObject[] mappingParts, out string tcTypeName, out string displayName, out TcPropertyMappingLevel mappingLevel, ITcAdapterUserSession userSession, string tcItemType)
		{
			// This returns false for any other number of parts, or when a named type is unknown to
			// the client meta model. The out values then keep their defaults.
			bool attributeFound = false;
			mappingLevel = TcPropertyMappingLevel.ItemLevel;
			tcTypeName = string.Empty;
			displayName = string.Empty;
			ClientMetaModel meta = userSession.TcConnection.ClientMetaModel;
			if (mappingParts.Length == 2)
			{
				tcTypeName = mappingParts[0].GetProperty("property_name").StringValue;
				// The generic names are swapped for the concrete type. Example: with tcItemType
				// "T4TiaProject", "ItemRevision" becomes "T4TiaProjectRevision".
				if (tcTypeName.Equals("Item", StringComparison.OrdinalIgnoreCase))
				{
					tcTypeName = tcItemType;
				}
				else if (tcTypeName.Equals("ItemRevision", StringComparison.OrdinalIgnoreCase))
				{
					tcTypeName = tcItemType + "Revision";
				}

				SoaType propType = meta.GetType(tcTypeName, userSession.TcConnection);
				if (propType == null)
				{
					return attributeFound;
				}

				displayName = propType.UIFValue;
				// ItemRevision is tested before Item.
				if (propType.IsInstanceOf("ItemRevision"))
				{
					mappingLevel = TcPropertyMappingLevel.ItemRevisionLevel;
					attributeFound = true;
				}
				else if (propType.IsInstanceOf("Item"))
				{
					mappingLevel = TcPropertyMappingLevel.ItemLevel;
					attributeFound = true;
				}
			}
			else if (mappingParts.Length == 3)
			{
				// For three parts, part one names the owning object, part two gives the form type
				// and its relation, and part three, read by the caller, gives the property.
				string mappingPartOne = mappingParts[0].GetProperty("property_name").StringValue;
				SoaType typeMappingPartOne = meta.GetType(mappingPartOne, userSession.TcConnection);
				if (typeMappingPartOne == null)
				{
					return attributeFound;
				}

				tcTypeName = mappingParts[1].GetProperty("type_name").StringValue;
				SoaType typeMappingPartTwo = meta.GetType(tcTypeName, userSession.TcConnection);
				if (typeMappingPartTwo == null)
				{
					return attributeFound;
				}

				displayName = typeMappingPartTwo.UIFValue;
				string relationshipName = mappingParts[1].GetProperty("relationship_name").StringValue;
				// Both master form levels are recognised through the "IMAN_master_form" relation
				// name. The owner type decides which level applies.
				if (relationshipName == "IMAN_master_form" && typeMappingPartOne.IsInstanceOf("ItemRevision"))
				{
					mappingLevel = TcPropertyMappingLevel.ItemRevisionMasterFormLevel;
					attributeFound = true;
				}
				else if (relationshipName == "IMAN_master_form" && typeMappingPartOne.IsInstanceOf("Item"))
				{
					mappingLevel = TcPropertyMappingLevel.ItemMasterFormLevel;
					attributeFound = true;
				}
			}

			return attributeFound;
		}
		
		/// <summary>
		/// This method is used to convert teamcenter's type value to portal type
		/// </summary>
		/// <param name="value">Teamcenter type value</param>
		/// <returns>Portal type</returns>
		private TcMappedAttributeType GetPropertyType(int value)
		{
			// This is a plain cast, so TcMappedAttributeType numbers must equal the server's
			// value-type codes. There is no range check.
			return (TcMappedAttributeType)value;
		}

		/// <summary>
		/// This method is used to set the additional attributes
		/// </summary>
		/// <param name="additionalItemProperties">List of attributes</param>
		/// <param name="level">Property level as teamcenter's object per SOA</param>
		/// <param name="tcType">Type name</param>
		/// <param name="propertyDescriptor">Property descriptor</param>
		/// <param name="attributeName">Attribute Name</param>
		/// <param name="isRequired">Flag to specify whether its required</param>
		/// <param name="isReadOnly">Flag to specify whether its readonly</param>
		/// <param name="userSession">User session object</param>
		/// <returns>True if additional attribute is set else false</returns>
		private bool SetAdditionalAttributes(ITcAdditionalProperties additionalItemProperties, TcPropertyMappingLevel level, string tcType, PropDescriptor propertyDescriptor, string attributeName, bool isRequired, bool isReadOnly, ITcAdapterUserSession userSession)
		{
			bool propertyFound = false;
			// On success the list is replaced by this one attribute and the level is set. On
			// failure the object is left untouched.
			ITcProperty attribute = this.GetTcProperty(propertyDescriptor, tcType, attributeName, isRequired, isReadOnly, userSession);
			if (attribute == null)
			{
				return propertyFound;
			}

			propertyFound = true;
			additionalItemProperties.MappedPropertiesList.Clear();
			additionalItemProperties.MappedPropertiesList.Add(attribute);
			additionalItemProperties.PropertyMappingLevel = level;
			return propertyFound;
		}

		/// <summary>
		/// This method is used to get teamcenter's property.
		/// </summary>
		/// <param name="propertyDescriptor">Property discriptor</param>
		/// <param name="tcType">TcType</param>
		/// <param name="isRequired">Flag to specify whether its required</param>
		/// <param name="userSession">User session object </param>
		/// <param name="attributeName">Attribute name</param>
		/// <param name="isReadOnly">Flag to check whether its readonly</param>
		/// <returns>"ITcProperty" object</returns>
		private ITcProperty GetTcProperty(PropDescriptor propertyDescriptor, string tcType, string attributeName, bool isRequired, bool isReadOnly, ITcAdapterUserSession userSession)
		{
			// Only scalar, displayable attribute, compound or runtime properties
			// (TcAdapterConstants 1, 4, 5) are kept. Reference value types (9, 10, 11) are
			// skipped, as are types or properties unknown to the client model. All of these return
			// null.
			if (propertyDescriptor.IsArray)
			{
				return null;
			}

			if (propertyDescriptor.PropType != TcAdapterConstants.AttributeProperty && propertyDescriptor.PropType != TcAdapterConstants.CompoundProperty && propertyDescriptor.PropType != TcAdapterConstants.RuntimeProperty)
			{
				return null;
			}

			if (propertyDescriptor.PropValueType == TcAdapterConstants.TypeReference || propertyDescriptor.PropValueType == TcAdapterConstants.UntypeReference || propertyDescriptor.PropValueType == TcAdapterConstants.ExternalReference)
			{
				return null;
			}

			if (!propertyDescriptor.IsDisplayable)
			{
				return null;
			}

			SoaType propertyType = userSession.ClientModel.GetType(tcType, userSession.TcConnection);
			if (propertyType == null)
			{
				return null;
			}

			PropertyDescription description = propertyType.GetPropDesc(attributeName);
			if (description == null)
			{
				return null;
			}

			ITcProperty customAttribute = new TcProperty();
			customAttribute.Value = description.InitialValue;
			customAttribute.LowerBound = description.MinValue;
			customAttribute.UpperBound = description.MaxValue;
			customAttribute.MaxFieldLength = description.MaxLength;
			customAttribute.DisplayName = description.UiName;
			customAttribute.Name = attributeName;
			customAttribute.PropertyType = this.GetPropertyType(propertyDescriptor.PropValueType);
			// A property is required if either the mapping or the property description says so. It
			// is read-only if the mapping is not cad_master or the descriptor is not modifiable.
			customAttribute.IsRequired = isRequired || description.Required;

			if (propertyDescriptor.PropType == TcAdapterConstants.CompoundProperty)
			{
				customAttribute.IsCompoundProperty = true;
			}

			customAttribute.IsReadOnly = isReadOnly || !propertyDescriptor.IsModifiable;

			ModelObject lovModelObject = propertyDescriptor.Lov;
			if (lovModelObject == null)
			{
				customAttribute.LovAttributeValue = null;
			}
			else
			{
				ITcPropertyListOfValues lovAttributeValue = new TcPropertyListOfValues();
				lovAttributeValue.LOVUsage = (ListofValuesUsage)lovModelObject.GetProperty("lov_usage").IntValue;
				// Limits are read only for RangeUsage. The list of values itself is not filled
				// here; FetchLovData supplies it.
				if (lovAttributeValue.LOVUsage == ListofValuesUsage.RangeUsage)
				{
					lovAttributeValue.LowerLimit = this.GetObjectValue(lovModelObject, customAttribute.PropertyType, Operation.GetLowerLimit);
					lovAttributeValue.UpperLimit = this.GetObjectValue(lovModelObject, customAttribute.PropertyType, Operation.GetUpperLimit);
				}

				customAttribute.LovAttributeValue = lovAttributeValue;
			}

			return customAttribute;
		}
		
		/// <summary>
		/// This method fetches the property value from model object
		/// </summary>
		/// <param name="modelObject">Teamcenter model object</param>
		/// <param name="propertyType">Property type</param>
		/// <param name="operationName">Operation Name</param>
		/// <returns>Property value</returns>
		private object GetObjectValue(ModelObject modelObject, TcMappedAttributeType propertyType, Operation operationName)
		{
			object value = null;

			if (operationName == Operation.GetLowerLimit)
			{
				value = this.GetPropertyValue(modelObject, propertyType, "lov_lower_limit");
			}

			if (operationName == Operation.GetUpperLimit)
			{
				value = this.GetPropertyValue(modelObject, propertyType, "lov_upper_limit");
			}

			return value;
		}

		/// <summary>
		/// This method is used to get Property value from model object
		/// </summary>
		/// <param name="modelObject">Teamcenter model object</param>
		/// <param name="propertyType">Property type</param>
		/// <param name="propertyName">Property name</param>
		/// <returns>property value</returns>
		internal object GetPropertyValue(ModelObject modelObject, TcMappedAttributeType propertyType, string propertyName)
		{
			object value = null;
			// An unset property gives null, and so does a type with no case below.
			if (modelObject.GetProperty(propertyName).IsNull)
			{
				return null;
			}

			switch (propertyType)
			{
				case TcMappedAttributeType.StringType:
					value = modelObject.GetProperty(propertyName).StringValue;
					break;
				case TcMappedAttributeType.IntType:
					value = modelObject.GetProperty(propertyName).IntValue;
					break;
				case TcMappedAttributeType.BoolType:
					value = modelObject.GetProperty(propertyName).BoolValue;
					break;
				case TcMappedAttributeType.DataTimeType:
					value = modelObject.GetProperty(propertyName).DateValue;
					break;
				case TcMappedAttributeType.CharType:
					value = modelObject.GetProperty(propertyName).CharValue;
					break;
				case TcMappedAttributeType.DoubleType:
					value = modelObject.GetProperty(propertyName).DoubleValue;
					break;
				case TcMappedAttributeType.FloatType:
					value = modelObject.GetProperty(propertyName).FloatValue;
					break;
			}

			return value;
		}

		/// <summary>
		/// This method is used to get Dataset type
		/// </summary>
		/// <param name="type">Teamcenter object type</param>
		/// <returns>Dataset type name</returns>
		private string GetDatasetTypeName(VersionedObjectType type)
		{
			// Any kind other than library maps to the project dataset type.
			string datasetType = "T4TiaProjectDataset";
			if (type == VersionedObjectType.LibraryVersionedObjectType)
			{
				datasetType = "T4TiaLibraryDataset";
			}

			return datasetType;
		}

		/// <summary>
		/// This method is used to get named references
		/// </summary>
		/// <param name="type">Teamcenter type</param>
		/// <returns>Named reference string</returns>
		private string GetNamedReference(VersionedObjectType type)
		{
			string namedReference = "T4TiaProjectDatasetReference";
			if (type == VersionedObjectType.LibraryVersionedObjectType)
			{
				namedReference = "T4TiaLibraryDatasetReference";
			}

			return namedReference;
		}

		/// <summary>
		/// This method is used to fill input objects
		/// </summary>
		/// <param name="tcGatewayObject">Model object</param>
		/// <param name="input">Create input object</param>
		/// <param name="level">Property level as per teamcenter</param>
		private void FillInputObject(ITcGatewayObject tcGatewayObject, Teamcenter.Services.Strong.Core._2008_06.DataManagement.CreateInput input, TcPropertyMappingLevel level)
		{
			// When several groups share a level, the last one wins, as in
			// GetTeamcenterPropertiesDictionary callers.
			if (tcGatewayObject.AdditionalProperties == null)
			{
				return;
			}

			Dictionary<string, Dictionary<string, string>> teamcenterProperties = new Dictionary<string, Dictionary<string, string>>();
			foreach (ITcAdditionalProperties tcAdditionalProperties in tcGatewayObject.AdditionalProperties)
			{
				if (tcAdditionalProperties.PropertyMappingLevel == level)
				{
					teamcenterProperties = this.GetTeamcenterPropertiesDictionary(tcAdditionalProperties.MappedPropertiesList);
				}
			}

			Hashtable stringProps = new Hashtable();
			Hashtable boolProps = new Hashtable();
			Hashtable doubleProps = new Hashtable();
			Hashtable intProps = new Hashtable();
			Hashtable dateProps = new Hashtable();
			Hashtable floatProps = new Hashtable();
			foreach (KeyValuePair<string, Dictionary<string, string>> collection in teamcenterProperties)
			{
				if (collection.Key.Equals(TcMappedAttributeType.StringType.ToString()))
				{
					foreach (KeyValuePair<string, string> value in collection.Value)
					{
						stringProps.Add(value.Key, value.Value);
					}
				}

				if (collection.Key.Equals(TcMappedAttributeType.BoolType.ToString()))
				{
					foreach (KeyValuePair<string, string> value in collection.Value)
					{
						boolProps.Add(value.Key, value.Value);
					}
				}

				// Char values are sent as strings in StringProps.
				if (collection.Key.Equals(TcMappedAttributeType.CharType.ToString()))
				{
					foreach (KeyValuePair<string, string> value in collection.Value)
					{
						stringProps.Add(value.Key, value.Value);
					}
				}

				if (collection.Key.Equals(TcMappedAttributeType.DoubleType.ToString()))
				{
					foreach (KeyValuePair<string, string> value in collection.Value)
					{
						// Empty numeric and date values are skipped, not sent as zero. Parsing
						// uses the current culture, so "1,5" gives 1.5 under a comma-decimal
						// culture and 15 under en-US.
						if (!string.IsNullOrEmpty(value.Value))
						{
							doubleProps.Add(value.Key, Convert.ToDouble(value.Value));
						}
					}
				}

				if (collection.Key.Equals(TcMappedAttributeType.IntType.ToString()))
				{
					foreach (KeyValuePair<string, string> value in collection.Value)
					{
						if (!string.IsNullOrEmpty(value.Value))
						{
							intProps.Add(value.Key, Convert.ToInt32(value.Value));
						}
					}
				}

				if (collection.Key.Equals(TcMappedAttributeType.DataTimeType.ToString()))
				{
					foreach (KeyValuePair<string, string> value in collection.Value)
					{
						if (!string.IsNullOrEmpty(value.Value))
						{
							dateProps.Add(value.Key, Convert.ToDateTime(value.Value));
						}
					}
				}

				if (collection.Key.Equals(TcMappedAttributeType.FloatType.ToString()))
				{
					foreach (KeyValuePair<string, string> value in collection.Value)
					{
						if (!string.IsNullOrEmpty(value.Value))
						{
							floatProps.Add(value.Key, float.Parse(value.Value));
						}
					}
				}
			}

			// Each table is assigned only when non-empty, so an empty category leaves that member
			// of the input as it was.
			if (stringProps.Count > 0)
			{
				input.StringProps = stringProps;
			}

			if (boolProps.Count > 0)
			{
				input.BoolProps = boolProps;
			}

			if (dateProps.Count > 0)
			{
				input.DateProps = dateProps;
			}

			if (doubleProps.Count > 0)
			{
				input.DoubleProps = doubleProps;
			}

			if (intProps.Count > 0)
			{
				input.IntProps = intProps;
			}

			if (floatProps.Count > 0)
			{
				input.FloatProps = floatProps;
			}
		}

		/// <summary>
		/// This method is used to delete named references
		/// </summary>
		/// <param name="modelObject">Teamcenter object</param>
		/// <param name="gatewayObject">Gateway object</param>
		private void DeleteNameReference(ModelObject modelObject, ITcGatewayObject gatewayObject)
		{
			// ref_list and original_file_name are loaded before the file names are filtered.
			this.TcDataManagement.RefreshObjectProperty(new ModelObject[] { modelObject }, new string[] { "ref_list", "highest_rev_prop" });
			ModelObject[] referencedFiles = modelObject.GetProperty("ref_list").ModelObjectArrayValue;

			this.TcDataManagement.RefreshObjectProperty(referencedFiles, new string[] { "original_file_name" });

			string extension = gatewayObject.Type == VersionedObjectType.LibraryVersionedObjectType ? "zal" : "zap";
			List<string> fileNameList = (from s in referencedFiles
										 select s.GetProperty("original_file_name").StringValue).Where(s => Regex.IsMatch(s.ToLower(CultureInfo.InvariantCulture), @".+[.]" + extension + @"\d*$")).ToList();
			
			List<NamedReferenceInfo> namedReferenceInfo = new List<NamedReferenceInfo>();
			RemoveNamedReferenceFromDatasetInfo info = new RemoveNamedReferenceFromDatasetInfo();
			info.Dataset = modelObject as Dataset;
			foreach (string fileName in fileNameList)
			{
				NamedReferenceInfo namedReference = new NamedReferenceInfo();
				// DeleteTarget removes the file object as well as the reference.
				namedReference.DeleteTarget = true;
				namedReference.TargetObject = referencedFiles.First(s => s.GetProperty("original_file_name").StringValue == fileName);
				namedReference.Type = this.GetNamedReference(gatewayObject.Type);
				namedReferenceInfo.Add(namedReference);
			}

			info.NrInfo = namedReferenceInfo.ToArray();

			this.TcDataManagement.RemoveNamedReferenceFromDataset(new RemoveNamedReferenceFromDatasetInfo[] { info });
		}

		/// <summary>
		/// This is the internal class to cache the objects to be roll backed in case of error
		/// </summary>
		[InternalUse]
		public class CachedObjects
		{
			/// <summary>
			/// This object is used to cache the Item object.
			/// </summary>
			public ModelObject Item;

			/// <summary>
			/// This object is used to cache the ItemRevision object.
			/// </summary>
			public ModelObject Revision;

			/// <summary>
			/// This object is used to cache the Dataset object.
			/// </summary>
			public ModelObject[] Dataset = new ModelObject[2];
		}

		/// <summary>
		/// This is an internal enum to differentiate a function based on operation name string
		/// </summary>
		internal enum Operation
		{
			/// <summary>
			/// This corresponds to operation name = "GetLowerLimit"
			/// </summary>
			GetLowerLimit = 1,

			/// <summary>
			/// This corresponds to operation name = "GetUpperLimit"
			/// </summary>
			GetUpperLimit = 2
		}
	}
}

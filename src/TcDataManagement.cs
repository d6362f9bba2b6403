/*
 * Forwards data-management calls to Teamcenter through two service objects that the constructor
 * gets from the same connection. The core service handles properties, refresh, items, relations,
 * revisions, deletion, loading and object creation, and the CAD service handles parts and
 * attribute mappings. Most methods pass their arguments through and return the service's result. A
 * few wrap a single value into the array or input structure the service expects, or return only
 * part of the response.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Siemens.Automation.TcGateway.Basic.TcAdapter.TcAdapter;
using Siemens.Automation.TcGateway.TcAdapter;
using Teamcenter.Services.Strong.Cad;
using Teamcenter.Services.Strong.Core;
using Teamcenter.Services.Strong.Core._2006_03.DataManagement;
using Teamcenter.Services.Strong.Core._2007_01.DataManagement;
using Teamcenter.Services.Strong.Core._2007_09.DataManagement;
using Teamcenter.Services.Strong.Core._2008_06.DataManagement;
using Teamcenter.Services.Strong.Cad._2007_12.DataManagement;
using Teamcenter.Services.Strong.Core._2010_04.DataManagement;
using Teamcenter.Services.Strong.Cad._2008_03.DataManagement;
using Teamcenter.Soa.Client;
using Teamcenter.Soa.Client.Model;
using Teamcenter.Soa.Client.Model.Strong;
namespace Siemens.Automation.TcGateway.TcAdapter
{
    class TcDataManagement : ITcDataManagement
    {
        /// <summary>
        /// This is the CAD data-management service, and only CreateOrUpdateParts and
        /// GetAllAttrMappings2 use it.
        /// </summary>
        internal Teamcenter.Services.Strong.Cad.DataManagementService DatamanagementServiceForDataset { get; set; }
        /// <summary>
        /// This is the core data-management service, and every other method here uses it.
        /// </summary>
        internal Teamcenter.Services.Strong.Core.DataManagementService DatamanagementService { get; set; }
        /// <summary>
        /// Both services are fetched once, so every call made through this object goes over this
        /// connection.
        /// </summary>
        internal TcDataManagement(Connection connection)
        {
            DatamanagementService = Teamcenter.Services.Strong.Core.DataManagementService.getService(connection);
            DatamanagementServiceForDataset = Teamcenter.Services.Strong.Cad.DataManagementService.getService(connection);
        }

        #region Interface Implementation

        /// <summary>
        /// Fetches only the named attributes of the given objects, through GetProperties.
        /// </summary>
        ServiceData ITcDataManagement.RefreshObjectProperty(ModelObject[] modelObjects, string[] attributes)
        {
            return DatamanagementService.GetProperties(modelObjects, attributes);
        }

        ServiceData ITcDataManagement.RefreshObjects(ModelObject[] modelObjects)
        {
            return DatamanagementService.RefreshObjects(modelObjects);
        }

        #endregion Interface Implementation


        /// <summary>
        /// Explicit interface members like this one can be reached only through an
        /// ITcDataManagement reference, unlike the public methods further down.
        /// </summary>
        GenerateItemIdsAndInitialRevisionIdsResponse ITcDataManagement.GenerateItemIdsAndInitialRevisionIds(GenerateItemIdsAndInitialRevisionIdsProperties[] properties)
        {
            return DatamanagementService.GenerateItemIdsAndInitialRevisionIds(properties);
        }

        CreateItemsResponse ITcDataManagement.CreateItems(ItemProperties[] itemProperties, ModelObject parent, string relation)
        {
            return DatamanagementService.CreateItems(itemProperties, parent, relation);
        }

        #region Dataset and its related interfaces

        /// <summary>
        /// Sent to the CAD service with the part infos and preferences unchanged.
        /// </summary>
        Teamcenter.Services.Strong.Cad._2007_01.DataManagement.CreateOrUpdatePartsResponse ITcDataManagement.CreateOrUpdateParts(PartInfo3[] partInfos, CreateOrUpdatePartsPref pref)
        {
            return DatamanagementServiceForDataset.CreateOrUpdateParts(partInfos, pref);
        }

        public ServiceData DeleteObjects(ModelObject[] modelObjects)
        {
            return DatamanagementService.DeleteObjects(modelObjects);
        }

        public ServiceData DeleteRelation(Relationship[] relationships)
        {
            return DatamanagementService.DeleteRelations(relationships);
        }

        public ServiceData LoadObject(string uid)
        {
            // Wraps the single UID into a one-element array, so each call loads exactly one
            // object.
            return DatamanagementService.LoadObjects(new[] { uid });
        }

        public GenerateRevisionIdsResponse GenerateRevisionIds(GenerateRevisionIdsProperties[] generateRevisionIdsProperties)
        {
            return DatamanagementService.GenerateRevisionIds(generateRevisionIdsProperties);
        }

        public ReviseResponse2 Revise2(ReviseInfo[] reviseInfos)
        {
            return DatamanagementService.Revise2(reviseInfos);
        }

        public ServiceData SetProperties(ModelObject[] objects, Hashtable attributes)
        {
            return DatamanagementService.SetProperties(objects, attributes);
        }

        /// <summary>
        /// Creates the given relations
        /// </summary>
        /// <param name="objects">Array of objects to be processed</param>
        /// <returns>ServiceData with results of execution</returns>
        public ServiceData CreateRelations(Relationship[] objects)
        {
            // Only the ServiceData of the create-relations response is returned, and any other
            // output of that response is dropped.
            return DatamanagementService.CreateRelations(objects).ServiceData;
        }

        /// <summary>
        /// Read from Teamcenter all objects conected with relation to modelObject
        /// </summary>
        /// <param name="modelObject">Source TC obkect</param>
        /// <param name="relationPreference"> prefference of relation e.g MsTN_UpdateNeeded</param>
        public ExpandGRMRelationsResponse2 ExpandGrmRelationsForPrimary(ModelObject[] modelObject, ExpandGRMRelationsPref2 relationPreference)
        {
            // Returns the full expand response, unlike CreateRelations, which keeps only the
            // ServiceData.
            return DatamanagementService.ExpandGRMRelationsForPrimary(modelObject, relationPreference);
        }

        public ServiceData UnloadObjects(ModelObject[] objects)
        {
            return DatamanagementService.UnloadObjects(objects);
        }

        public DisplayableSubBusinessObjectsResponse FindDisplayableSubBusinessObjectsWithDisplayNames(string type)
        {
            // Only the type name is set, so no exclusions are given, and the one input is sent as
            // a one-element array.
            var bo = new BOWithExclusionIn { BoTypeName = type };
            return DatamanagementService.FindDisplayableSubBusinessObjectsWithDisplayNames(new[] { bo });
        }

        public Teamcenter.Services.Strong.Cad._2011_06.DataManagement.GetAllAttrMappingsResponse GetAllAttrMappings2()
        {
            // Takes no input and reads the mappings through the CAD service instead of the core
            // one.
            return DatamanagementServiceForDataset.GetAllAttrMappings2();
        }

        public CreateResponse CreateObjects(CreateIn[] Input)
        {
            // The creation inputs are passed through unchanged, so the caller must build each
            // CreateIn completely.
            return DatamanagementService.CreateObjects(Input);
        }

        public GetItemCreationRelatedInfoResponse GetItemCreationRelatedInfo(string TypeName, ModelObject ParentObject)
        {
            return DatamanagementService.GetItemCreationRelatedInfo(TypeName, ParentObject);
        }

        public ServiceData RemoveNamedReferenceFromDataset(RemoveNamedReferenceFromDatasetInfo[] Inputs)
        {
            // Follows the same pass-through pattern, and the info array alone describes the
            // removals.
            return this.DatamanagementService.RemoveNamedReferenceFromDataset(Inputs);
        }


        #endregion

    }
}

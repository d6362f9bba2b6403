using Teamcenter.Soa.Client.Model;
using Teamcenter.Services.Strong.Core;
using Teamcenter.Services.Strong.Core._2008_06.DataManagement;
using CorModelType = Teamcenter.Soa.Client.Model.Strong;
using Siemens.Automation.TcGateway.Basic;


namespace Siemens.Automation.TcGateway.TcAdapter
{
   /// <summary>
   /// Interface to perform Teamcebter DataManagement operations.
   /// </summary>
   internal interface ITcDataManagement
   {
      /// <summary>
      /// This method will refresh all properties of the modelobject and recursively all properties of all the properties of the modelobject.
      /// </summary>
      /// <param name="modelObjects">Teamcenter Model Object Identifiers</param>
      /// <param name="attributes">Attributes</param>
      /// <returns>Service Data</returns>
      ServiceData RefreshObjectProperty(ModelObject[] modelObjects, string[] attributes);

      /// <summary>
      /// Refreshes objects from cache or the server if the object is not in cache, otherwise only calls server to refresh the object identifier.
      /// </summary>
      /// <param name="modelObjects">Teamcenter Model Object Identifiers</param>
      /// <returns>Service Data</returns>
      ServiceData RefreshObjects(ModelObject[] modelObjects);

      /// <summary>
      /// This method returns item ids and revision ids.
      /// </summary>
      /// <param name="properties">client specified properties for item ids and revision ids.</param>
      /// <returns>GenerateItemIdsAndInitialRevisionIdsResponse</returns>
      Teamcenter.Services.Strong.Core._2006_03.DataManagement.GenerateItemIdsAndInitialRevisionIdsResponse GenerateItemIdsAndInitialRevisionIds(Teamcenter.Services.Strong.Core._2006_03.DataManagement.GenerateItemIdsAndInitialRevisionIdsProperties[] properties);

      /// <summary>
      /// This method creates a new Item object.
      /// </summary>
      /// <param name="itemProperties">Item properties</param>
      /// <param name="parent">Model object of parent</param>
      /// <param name="relation">relation type </param>
      /// <returns>CreateItemsResponse</returns>
      Teamcenter.Services.Strong.Core._2006_03.DataManagement.CreateItemsResponse CreateItems(Teamcenter.Services.Strong.Core._2006_03.DataManagement.ItemProperties[] itemProperties, ModelObject parent, string relation);

      /// <summary>
      /// This method creates or updates the part.
      /// </summary>
      /// <param name="partInfos">part infos</param>
      /// <param name="pref">preference</param>
      /// <returns>CreateOrUpdatePartsResponse</returns>
      Teamcenter.Services.Strong.Cad._2007_01.DataManagement.CreateOrUpdatePartsResponse CreateOrUpdateParts(Teamcenter.Services.Strong.Cad._2008_03.DataManagement.PartInfo3[] partInfos, 
      Teamcenter.Services.Strong.Cad._2007_12.DataManagement.CreateOrUpdatePartsPref pref);

      /// <summary>
      /// This method deletes a list of ModelObjects
      /// </summary>
      /// <param name="modelObjects">List of ModelObjects to be deleted</param>
      /// <returns></returns>
      ServiceData DeleteObjects(ModelObject[] modelObjects);

      /// <summary>
      /// This method deletes the relationship
      /// </summary>
      /// <param name="relationships">list of relationship to be deleted</param>
      /// <returns></returns>
      ServiceData DeleteRelation(Teamcenter.Services.Strong.Core._2006_03.DataManagement.Relationship[] relationships);

      /// <summary>
      /// This method generates revision ids.
      /// </summary>
      /// <param name="generateRevisionIdsPropertieses">GenerateRevisionIdsProperties</param>
      /// <returns>GenerateRevisionIdsResponse</returns>
      Teamcenter.Services.Strong.Core._2006_03.DataManagement.GenerateRevisionIdsResponse GenerateRevisionIds(Teamcenter.Services.Strong.Core._2006_03.DataManagement.GenerateRevisionIdsProperties[] generateRevisionIdsPropertieses);

      /// <summary>
      /// This method revises the objects.
      /// </summary>
      /// <param name="reviseInfos">Revise Info</param>
      /// <returns>ReviseResponse2</returns>
      Teamcenter.Services.Strong.Core._2008_06.DataManagement.ReviseResponse2 Revise2(ReviseInfo[] reviseInfos);

      /// <summary>
      /// This method loads a object.
      /// </summary>
      /// <param name="uid">UID</param>
      /// <returns>ServiceData</returns>
      ServiceData LoadObject(string uid);

      /// <summary>
      /// This method sets the property of the object.
      /// </summary>
      /// <param name="objects">Teamcenter Model Object Identifiers</param>
      /// <param name="attributes">Attributes</param>
      /// <returns>Service Data</returns>
      ServiceData SetProperties(ModelObject[] objects, System.Collections.Hashtable attributes);

      /// <summary>
      /// This method creates the specified relations.
      /// </summary>
      /// <param name="objects">Relationships to be created</param>
      ServiceData CreateRelations(Teamcenter.Services.Strong.Core._2006_03.DataManagement.Relationship[] objects);

      /// <summary>
      /// This method expands grm relations at primary level for the Model Object.
      /// </summary>
      /// <param name="modelObject">Teamcenter Model Object Identifoer</param>
      /// <param name="relationPreference">relation preference</param>
      /// <returns>ExpandGRMRelationsResponse2 response</returns>
      Teamcenter.Services.Strong.Core._2007_09.DataManagement.ExpandGRMRelationsResponse2 ExpandGrmRelationsForPrimary(ModelObject[] modelObject, Teamcenter.Services.Strong.Core._2007_09.DataManagement.ExpandGRMRelationsPref2 relationPreference);

      /// <summary>
      /// This method unloads the Model objects.
      /// </summary>
      /// <param name="objects">Teamcenter Model Object Identifiers</param>
      /// <returns>ServiceData response</returns>
      ServiceData UnloadObjects(ModelObject[] objects);

      /// <summary>
      /// This method finds displayable sub business objects with display names.
      /// </summary>
      /// <param name="type">type name</param>
      /// <returns>DisplayableSubBusinessObjectsResponse</returns>
      Teamcenter.Services.Strong.Core._2010_04.DataManagement.DisplayableSubBusinessObjectsResponse FindDisplayableSubBusinessObjectsWithDisplayNames(string type);

      /// <summary>
      /// This method fetches all attribute mappings.
      /// </summary>
      /// <returns></returns>
      Teamcenter.Services.Strong.Cad._2011_06.DataManagement.GetAllAttrMappingsResponse GetAllAttrMappings2();

      /// <summary>
      /// This method creates and attaches objects to the specified objects using the specified relationships.
      /// </summary>
      /// <param name="Input">Input</param>
      /// <returns></returns>
      CreateResponse CreateObjects(CreateIn[] Input);

      /// <summary>
      /// This method returns item creation related information for the specified object types(e.g. type descriptions, default units for types, rev naming patterns, seq type naming patterns, parent type names.
      /// </summary>
      /// <param name="TypeName">String that identifies the item type for which item creation related information are required</param>
      /// <param name="ParentObject">Model object to which item is being created</param>
      /// <returns>GetItemCreationRelatedInfoResponse</returns>
      Teamcenter.Services.Strong.Core._2007_01.DataManagement.GetItemCreationRelatedInfoResponse GetItemCreationRelatedInfo(string TypeName,ModelObject ParentObject);

      /// <summary>
      /// This operation removes a named reference from a Dataset object. The input allows the user to identify which reference and which Dataset, and the operation removes the file associated with the "imported" active version of the Dataset. If the imports argument is true, the imported form of the file (the "clean" form) is removed; if it is false, the original form (the "dirty" form) is removed. The active version of the imported dataset is then removed from the Dataset and deleted.
      /// </summary>
      /// <param name="Inputs">Inputs</param>
      /// <returns></returns>
      ServiceData RemoveNamedReferenceFromDataset(Teamcenter.Services.Strong.Core._2007_09.DataManagement.RemoveNamedReferenceFromDatasetInfo[] Inputs);
    }
}

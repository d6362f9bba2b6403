using Siemens.Automation.TcGateway.Basic;
using System.Collections.Generic;
namespace Siemens.Automation.TcGateway.TcAdapter
{
   /// <summary>
   /// Class for implementing ITeamcenterAdapterTest methods.
   /// </summary>
   internal class TeamcenterAdapterTest : ITeamcenterAdapterTest
   {
      #region Private Data Members

      private TcAdapterManager m_TcAdapterManager;

      #endregion

      #region Constructor
      /// <summary>
      /// Default Constructor
      /// </summary>
      public TeamcenterAdapterTest()
      {
         // Each instance creates its own TcAdapterManager, so connections are never shared between
         // instances.
         if (m_TcAdapterManager == null)
         {
            m_TcAdapterManager = new TcAdapterManager();
         }
      }
      #endregion

      #region ITeamcenterAdapterTest Members

      /// <summary>
      /// This property gives an instance of the class containing functional implementation of Gateway
      /// </summary>
      public IGatewayAdapter AdapterInstance
      {
         // This returns the same manager that Connect and Disconnect use, so a successful Connect
         // makes this instance usable.
         get { return m_TcAdapterManager; }
      }

      /// <summary>
      /// This method will make a connection to the FCC Server.
      /// After successful completion one will be able to use most of the functional services.
      /// </summary>
      /// <param name="connectionParameters">Mandatory parameters. Here Discriminator will be UnityConnect. It must always be present while making an action.</param>
      /// <param name="encryptedPassword">Encryoted password for sending to the server</param>
      /// <returns>True: if connection is successful
      /// False: If the connection has failed</returns>
      public bool Connect(Dictionary<string, string> connectionParameters, byte[] encryptedPassword)
      {
         return m_TcAdapterManager.Connect(connectionParameters, encryptedPassword);
      }

      /// <summary>
      /// This method is used to disconnect the session created to a logged on user with the FCC server.
      /// </summary>
      /// <returns></returns>
      public bool Disconnect()
      {
         return m_TcAdapterManager.Disconnect();
      }

      /// <summary>
      /// Verifies the existence of any adapter supported Objects
      /// The ModelObjects are searched based on ItemId and RevisionId, if RevisionId is null, 
      /// then ModelObjects with ItemId are fetched.
      /// </summary>
      /// <param name="tcGatewayObject">This input parameter is generic. Here 
      /// information of adapter supported objects can be passed through the same. 
      /// The structure has been defined in the gateway</param>
      /// <returns>True or False</returns>
      public bool IsExists(ITcGatewayObject tcGatewayObject)
      {
         try
         {
            // Any non-null result counts as existing. The revision argument is empty and the flag
            // is false. A TcGatewayAdapterException is reported as not existing, but any other
            // exception reaches the caller.
            if (m_TcAdapterManager.GetModelObjects(tcGatewayObject, string.Empty, false) != null)
               return true;
            return false;
         }
         catch (TcGatewayAdapterException)
         {
            return false;
         }
      }

      /// <summary>
      /// This method gets the Teamcenter Dataset version.
      /// </summary>
      /// <param name="tcGatewayObject">This input parameter is generic. Here 
      /// information of adapter supported objects can be passed through the same. 
      /// The structure has been defined in the gateway</param>
      /// <returns>string version id</returns>
      public string GetLatestDatasetVersion(ITcGatewayObject tcGatewayObject)
      {
         // No null check is done on the result of GetLatestVersionNumber before DatasetVersionId
         // is read.
         return m_TcAdapterManager.GetLatestVersionNumber(tcGatewayObject).DatasetVersionId;
      }

      /// <summary>
      /// This method gets the Related Teamcenter Projects associated with the Library.
      /// </summary>
      /// <param name="tcGatewayObject">This input parameter is generic. Here 
      /// information of adapter supported objects can be passed through the same. 
      /// The structure has been defined in the gateway</param>
      /// <returns></returns>
      public string[] GetRelatedTcProjects(ITcGatewayObject tcGatewayObject)
      {
         return m_TcAdapterManager.GetRelatedTcProjects(tcGatewayObject);
      }

      /// <summary>
      /// This method gets the Total Dataset version count.
      /// </summary>
      /// <param name="itemId">Mandatory Input</param>
      /// <param name="revision">Optional parameter. 
      /// If revision is not passed, then the latest revision will be used</param>
      /// <param name="objectType">This parameter is used to specify if it is Library or Project.
      /// If not specified then an exception will be thrown</param> 
      /// <param name="name">This parameter is used to specify the name of the object.</param>
      public int GetTotalDatasetVersionCount(string itemId, string revision, VersionedObjectType objectType,string name)
      {
         // A fresh gateway object is built on every call. An empty or null revision is passed as
         // given, and the doc comment says the latest revision is then used.
         ITcGatewayObject tcObject = new TcGatewayObject();
         tcObject.ItemId = itemId;
         tcObject.Name = name;
         tcObject.RevisionId = revision;
         tcObject.Type = objectType;
         return m_TcAdapterManager.GetTotalDatasetVersionCount(tcObject);
      }

      /// <summary>
      /// This method gets the Item Level Object properties.
      /// </summary>
      /// <param name="itemId">Mandatory Input</param>
      /// <param name="objectType">This parameter is used to specify if it is Library or Project.
      /// If not specified then an exception will be thrown</param>
      /// <returns></returns>
      public Dictionary<string, string> GetItemObjectProperties(string itemId, VersionedObjectType objectType)
      {
         Dictionary<string, string> responseDictionary = new Dictionary<string, string>();
         ITcGatewayObject tcObject = new TcGatewayObject();
         // Only ItemId and Type are set, so the item-level lookup ignores revision and name.
         tcObject.ItemId = itemId;
         tcObject.Type = objectType;
         ITcGatewayObjectProperties objectProperties = m_TcAdapterManager.GetItemObjectProperties(tcObject);
         // Keys are fixed strings. Each value is copied as the manager returned it, and Add throws
         // if a key repeats, which these fixed keys never do.
         responseDictionary.Add("OwningUser", objectProperties.OwningUser);
         responseDictionary.Add("Description", objectProperties.Description);
         responseDictionary.Add("LastModified", objectProperties.LastModified);
         responseDictionary.Add("Status", objectProperties.Status);
         responseDictionary.Add("ReadWriteAccess", objectProperties.ReadWriteAccess.ToString());
         responseDictionary.Add("Type", objectProperties.Type.ToString());
         return responseDictionary;
      }

      /// <summary>
      /// This method gets the Dataset Level Object properties.
      /// </summary>
      /// <param name="itemId">Mandatory Input</param>
      /// <param name="revision">Optional parameter. 
      /// If revision is not passed, then the latest revision will be fetched.</param>
      /// <param name="objectType">This parameter is used to specify if it is Library or Project.
      /// If not specified then an exception will be thrown</param>
      /// <param name="name">This parameter is used to specify the name of the object.</param>
      public Dictionary<string, string> GetDatasetObjectProperties(string itemId, string revision, VersionedObjectType objectType, string name)
      {
         Dictionary<string, string> responseDictionary = new Dictionary<string, string>();
         ITcGatewayObject tcObject = new TcGatewayObject();
         tcObject.ItemId = itemId;
         tcObject.RevisionId = revision;
         tcObject.Type = objectType;
         tcObject.Name = name;
         List<ITcGatewayObjectProperties> objectProperties =  m_TcAdapterManager.GetRevisionAndDatasetObjectProperties(tcObject);
         // The returned list is indexed by the IconPropertySetter value, so it must hold entries
         // at both the ItemRevision and the DataSet positions.
         responseDictionary.Add("OwningUser", objectProperties[(int)IconPropertySetter.DataSet].OwningUser);
         responseDictionary.Add("LastModified", objectProperties[(int)IconPropertySetter.DataSet].LastModified);
         responseDictionary.Add("Status", objectProperties[(int)IconPropertySetter.DataSet].Status);
         responseDictionary.Add("ReadWriteAccess", objectProperties[(int)IconPropertySetter.DataSet].ReadWriteAccess.ToString());
         responseDictionary.Add("Type", objectProperties[(int)IconPropertySetter.DataSet].Type.ToString());
         return responseDictionary;
      }

      /// <summary>
      /// This method gets the Revision Level Object properties.
      /// </summary>
      /// <param name="itemId">Mandatory Input</param>
      /// <param name="revision">Optional parameter. 
      /// If revision is not passed, then the latest revision will be fetched.</param>
      /// <param name="objectType">This parameter is used to specify if it is Library or Project.
      /// If not specified then an exception will be thrown</param> 
      /// <param name="name">This parameter is used to specify the name of the object.</param>
      public Dictionary<string, string> GetRevisionObjectProperties(string itemId, string revision, VersionedObjectType objectType, string name)
      {
         Dictionary<string, string> responseDictionary = new Dictionary<string, string>();
         ITcGatewayObject tcObject = new TcGatewayObject();
         tcObject.ItemId = itemId;
         tcObject.Name = name;
         tcObject.RevisionId = revision;
         tcObject.Type = objectType;
         List<ITcGatewayObjectProperties> objectProperties = m_TcAdapterManager.GetRevisionAndDatasetObjectProperties(tcObject);
         // Same list as for datasets; only the entry at the ItemRevision index is read.
         responseDictionary.Add("OwningUser", objectProperties[(int)IconPropertySetter.ItemRevision].OwningUser);
         responseDictionary.Add("LastModified", objectProperties[(int)IconPropertySetter.ItemRevision].LastModified);
         responseDictionary.Add("Status", objectProperties[(int)IconPropertySetter.ItemRevision].Status);
         responseDictionary.Add("ReadWriteAccess", objectProperties[(int)IconPropertySetter.ItemRevision].ReadWriteAccess.ToString());
         responseDictionary.Add("Type", objectProperties[(int)IconPropertySetter.ItemRevision].Type.ToString());
         return responseDictionary;
      }


      /// <summary>
      /// This method performs check out on a Library or Project
      /// </summary>
      /// <param name="itemId">Mandatory Input</param>
      /// <param name="revisionId">This parameter is used to specify the revision of the object.</param>
      /// <param name="objectType">This parameter is used to specify if it is Library or Project.
      /// If not specified then an exception will be thrown</param> 
      /// <param name="checkoutObjectType">This parameter is used to specify type of object to be checked-out.</param> 
      /// <param name="name">This parameter is used to specify the name of the object.</param>
      public  void PerformCheckout(string itemId, string revisionId, VersionedObjectType objectType, int checkoutObjectType , string name)
      {
         ITcGatewayObject tcObject = new TcGatewayObject();
         tcObject.Name = name;
         tcObject.ItemId = itemId;
         tcObject.RevisionId = revisionId;
         tcObject.Type = objectType;
         // Only the dataset level goes to CheckOut. Every other value, including values that match
         // no ObjectLevel, goes to CheckOutItemOrRevision unchanged.
         if (checkoutObjectType == (int)ObjectLevel.DatasetObject)
         {
            m_TcAdapterManager.CheckOut(tcObject);
         }
         else
         {
            m_TcAdapterManager.CheckOutItemOrRevision(tcObject,checkoutObjectType);
         }
      }

      /// <summary>
      /// This method performs check-in on a Library or Project
      /// </summary>
      /// <param name="itemId">Mandatory Input</param>
      /// <param name="revisionId">This parameter is used to specify the revision of the object.</param>
      /// <param name="objectType">This parameter is used to specify if it is Library or Project.
      /// If not specified then an exception will be thrown</param> 
      /// <param name="checkinObjectType">This parameter is used to specify type of object to be checked-in</param> 
      /// <param name="name">This parameter is used to specify the name of the object.</param>
      public void PerformCheckin(string itemId, string revisionId, VersionedObjectType objectType, int checkinObjectType, string name)
      {
         ITcGatewayObject tcObject = new TcGatewayObject();
         tcObject.ItemId = itemId;
         tcObject.Name = name;
         tcObject.RevisionId = revisionId;
         tcObject.Type = objectType;
         // Same routing as PerformCheckout: only the dataset level goes to CheckIn.
         if (checkinObjectType == (int)ObjectLevel.DatasetObject)
         {
            m_TcAdapterManager.CheckIn(tcObject);
         }
         else
         {
            m_TcAdapterManager.CheckInItemOrRevision(tcObject,checkinObjectType);
         }
      }

      /// <summary>
      /// This method validates the state of the object provided
      /// </summary>
      /// <param name="objectType">This parameter is used to specify if it is Library or Project.
      /// If not specified then an exception will be thrown</param> 
      /// <param name="typeToValidate">This parameter is used to determine the type of object state to be validated</param>
      /// <param name="itemId">Mandatory Input</param>
      /// <param name="name">This parameter is used to specify the name of the object.</param>
      /// <param name="revision"> Optional parameter if typeToValidate = Revision | Dataset </param>
      public string ValidateState(VersionedObjectType objectType, int typeToValidate, string itemId, string name, string revision = "")
      {
         // Stays empty when typeToValidate matches none of the checked levels.
         string status = string.Empty;
         ITcGatewayObject tcObject = new TcGatewayObject();
         tcObject.ItemId = itemId;
         tcObject.Type = objectType;
         tcObject.Name = name;
         // At item level the revision argument is never applied to the lookup.
         if (typeToValidate == (int)ObjectLevel.Item)
         {
            status = m_TcAdapterManager.GetItemObjectProperties(tcObject).Status;            
         }
         else
         {
            // The revision defaults to an empty string, not null, when the caller omits it.
            tcObject.RevisionId = revision;
            List<ITcGatewayObjectProperties> objectList = m_TcAdapterManager.GetRevisionAndDatasetObjectProperties(tcObject);
            // A single revision and dataset fetch serves both levels. Which status is read depends
            // on typeToValidate.
            if (typeToValidate == (int)ObjectLevel.RevisionObject)
            {
               status = objectList[(int)IconPropertySetter.ItemRevision].Status;
            }
            if (typeToValidate == (int)ObjectLevel.DatasetObject)
            {
               status = objectList[(int)IconPropertySetter.DataSet].Status;
            }
         }
         return status;
      }
      #endregion

   }
}

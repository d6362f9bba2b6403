using Siemens.Automation.TcGateway.Basic;
using System.Collections.Generic;

namespace Siemens.Automation.TcGateway.TcAdapter
{
   /// <summary>
   /// Interface to perform Teamcenter Adapter Test Operations.
   /// </summary>
   internal interface ITeamcenterAdapterTest
   {
      /// <summary>
      /// This property gives an instance of the class containing functional implementation of Gateway
      /// </summary>
      IGatewayAdapter AdapterInstance { get; }

      /// <summary>
      /// This method will make a connection to the FCC Server.
      /// After successful completion one will be able to use most of the functional services.
      /// </summary>
      /// <param name="connectionParameters">Mandatory parameters. Here Discriminator will be UnityConnect. It must always be present while making an action.</param>
      /// <param name="encryptedPassword">Encryoted password for sending to the server</param>
      /// <returns>True: if connection is successful
      /// False: If the connection has failed</returns>
      bool Connect(Dictionary<string, string> connectionParameters, byte[] encryptedPassword);

      /// <summary>
      /// This method is used to disconnect the session created to a logged on user with the FCC server.
      /// </summary>
      /// <returns></returns>
      bool Disconnect();

      /// <summary>
      /// Verifies the existence of any adapter supported Objects
      /// The ModelObjects are searched based on ItemId and RevisionId, if RevisionId is null, 
      /// then ModelObjects with ItemId are fetched.
      /// </summary>
      /// <param name="tcGatewayObject">This input parameter is generic. Here 
      /// information of adapter supported objects can be passed through the same. 
      /// The structure has been defined in the gateway</param>
      /// <returns>True or False</returns>
      bool IsExists(ITcGatewayObject tcGatewayObject);

      /// <summary>
      /// This method gets the Teamcenter Dataset version.
      /// </summary>
      /// <param name="tcGatewayObject">This input parameter is generic. Here 
      /// information of adapter supported objects can be passed through the same. 
      /// The structure has been defined in the gateway</param>
      /// <returns>string version id</returns>
      string GetLatestDatasetVersion(ITcGatewayObject tcGatewayObject);

      /// <summary>
      /// This method gets the Related Teamcenter Projects associated with the Library.
      /// </summary>
      /// <param name="tcGatewayObject">This input parameter is generic. Here 
      /// information of adapter supported objects can be passed through the same. 
      /// The structure has been defined in the gateway</param>
      /// <returns></returns>
      string[] GetRelatedTcProjects(ITcGatewayObject tcGatewayObject);

      /// <summary>
      /// This method gets the Total Dataset version count.
      /// </summary>
      /// <param name="itemId">Mandatory Input</param>
      /// <param name="revision">Optional parameter. 
      /// If revision is not passed, then the latest revision will be used</param>
      /// <param name="objectType">This parameter is used to specify if it is Library or Project.
      /// If not specified then an exception will be thrown</param> 
      /// <param name="name">This parameter is used to specify the name of the object.</param>
      int GetTotalDatasetVersionCount(string itemId, string revision, VersionedObjectType objectType, string name);

      /// <summary>
      /// This method gets the Item Level Object properties.
      /// </summary>
      /// <param name="itemId">Mandatory Input</param>
      /// <param name="objectType">This parameter is used to specify if it is Library or Project.
      /// If not specified then an exception will be thrown</param>
      /// <returns></returns>
      Dictionary<string, string> GetItemObjectProperties(string itemId, VersionedObjectType objectType);

      /// <summary>
      /// This method gets the Dataset Level Object properties.
      /// </summary>
      /// <param name="itemId">Mandatory Input</param>
      /// <param name="revision">Optional parameter. 
      /// If revision is not passed, then the latest revision will be fetched.</param>
      /// <param name="objectType">This parameter is used to specify if it is Library or Project.
      /// If not specified then an exception will be thrown</param>
      /// <param name="name">This parameter is used to specify the name of the object.</param>
      Dictionary<string, string> GetDatasetObjectProperties(string itemId, string revision, VersionedObjectType objectType, string name);

      /// <summary>
      /// This method gets the Revision Level Object properties.
      /// </summary>
      /// <param name="itemId">Mandatory Input</param>
      /// <param name="revision">Optional parameter. 
      /// If revision is not passed, then the latest revision will be fetched.</param>
      /// <param name="objectType">This parameter is used to specify if it is Library or Project.
      /// If not specified then an exception will be thrown</param> 
      /// <param name="name">This parameter is used to specify the name of the object.</param>
      Dictionary<string, string> GetRevisionObjectProperties(string itemId, string revision, VersionedObjectType objectType, string name);

      /// <summary>
      /// This method performs check out on a Library or Project
      /// </summary>
      /// <param name="itemId">Mandatory Input</param>
      /// <param name="revisionId">This parameter is used to specify the revision of the object.</param>
      /// <param name="objectType">This parameter is used to specify if it is Library or Project.
      /// If not specified then an exception will be thrown</param> 
      /// <param name="checkoutObjectType">This parameter is used to specify type of object to be checked-out.</param> 
      /// <param name="name">This parameter is used to specify the name of the object.</param>
      void PerformCheckout(string itemId,string revisionId, VersionedObjectType objectType, int checkoutObjectType, string name);

      /// <summary>
      /// This method performs check-in on a Library or Project
      /// </summary>
      /// <param name="itemId">Mandatory Input</param>
      /// <param name="revisionId">This parameter is used to specify the revision of the object.</param>
      /// <param name="objectType">This parameter is used to specify if it is Library or Project.
      /// If not specified then an exception will be thrown</param> 
      /// <param name="checkinObjectType">This parameter is used to specify type of object to be checked-in</param> 
      /// <param name="name">This parameter is used to specify the name of the object.</param>
      void PerformCheckin(string itemId, string revisionId, VersionedObjectType objectType, int checkinObjectType, string name);

      /// <summary>
      /// This method validates the state of the object provided
      /// </summary>
      /// <param name="objectType">This parameter is used to specify if it is Library or Project.
      /// If not specified then an exception will be thrown</param> 
      /// <param name="typeToValidate">This parameter is used to determine the type of object state to be validated</param>
      /// <param name="itemId">Mandatory Input</param>
      /// <param name="name">This parameter is used to specify the name of the object.</param>
      /// <param name="revision"> Optional parameter if typeToValidate = Revision | Dataset </param>
      string ValidateState(VersionedObjectType objectType, int typeToValidate, string itemId, string name, string revision = "");
   }
}

using Teamcenter.Soa.Client.Model;
using Teamcenter.Soa.Client;
using Teamcenter.Services.Strong.Core;
using Teamcenter.Services.Strong.Core._2006_03.Session;

namespace Siemens.Automation.TcGateway.TcAdapter
{
   /// <summary>
   /// Interface to Open Connection and allow Login Functionality
   /// </summary>
   internal interface ITcAdapterUserSession
   {

      /// <summary>
      /// Login into Teamcenter with below parameters
      /// </summary>
      /// <param name="tcAdapterCredentials">Server, port, user name, password, Session group and role details</param>
      /// <returns>Response containing information about the user session</returns>
      LoginResponse Login(TcAdapterCredentials tcAdapterCredentials);

      /// <summary>
      /// Logout the Teamcenter User Session
      /// </summary>
      /// <returns>Boolean value for Logout Operation</returns>
      bool Logout();

      /// <summary>
      /// Session service of the current connection.
      /// </summary>
      SessionService SessionService { get; }

      /// <summary>
      /// This property returns connection validity which will be true in case of valid connection other will be
      /// returned as false.
      /// </summary>
      bool IsConnected { get; }

      /// <summary>
      /// The Teamcenter connection.
      /// </summary>
      Connection TcConnection { get; }

      /// <summary>
      /// Default GroupMember object for the logged in user
      /// </summary>
      ModelObject SessionGroupMember { get; }

      /// <summary>
      /// This property returns the clientX client meta model for client so as this property can be used
      /// to search for types and check the type hiearchy.
      /// </summary>
      Teamcenter.Soa.Client.Model.ClientMetaModel ClientModel { get; }

      /// <summary>
      /// Indicates whether the server is UTF8 enabled.
      /// </summary>
      bool IsTcServerUTF8Enabled { get; set; }
   }
}

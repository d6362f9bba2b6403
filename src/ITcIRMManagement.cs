using Teamcenter.Services.Strong.Administration._2006_03.IRM;
using Teamcenter.Soa.Client.Model;

namespace Siemens.Automation.TcGateway.TcAdapter
{
   /// <summary>
   /// Interface for Teamcenter Incremental Resource Manger operations.
   /// </summary>
   internal interface ITcIRMManagement
   {
      /// <summary>
      /// This method checks the accessor privilege for the objects specified.
      /// </summary>
      /// <param name="groupMember">groupMember</param>
      /// <param name="objects">Model Objects</param>
      /// <param name="privilegeNames">privilegeNames</param>
      /// <returns>CheckAccessorPrivilegesResponse</returns>
      CheckAccessorsPrivilegesResponse CheckAccessorsPrivileges(ModelObject groupMember, ModelObject[] objects, string[] privilegeNames);
   }
}
